/*
 * Lets the user pick a keyboard layout, stored under the KEYBOARD PlayerPrefs key, and moves a
 * selector marker onto the chosen layout's button. On a first start with no saved layout, it opens
 * the panel and stores AZERTY as the default.
 */
using UnityEngine;

public class Keyboard_UI : MonoBehaviour
{
    public GameObject Panel;

    public Transform AZERTY_Transform;
    public Transform QWERTY_Transform;
    public Transform QWERTZ_Transform;
    public Transform Selector_Transform;

    static Keyboard_UI Keyboard_Panel;

    public static Keyboard_UI Instance()
    {
        if (!Keyboard_Panel)
        {
            Keyboard_Panel = FindObjectOfType(typeof(Keyboard_UI)) as Keyboard_UI;
            if (!Keyboard_Panel)
            {
                Debug.LogError("There needs to be one active ModalPanel script on a GameObject in your scene.");
            }
        }

        return Keyboard_Panel;
    }

    void Start()
    {
        // GetString returns an empty string for a missing key, which is how a first run is
        // detected.
        if (PlayerPrefs.GetString("KEYBOARD") == "")
        { 
            Setup_Content();
        }
    }

    public void Setup_Content()
    {
        Panel.SetActive(true);
        if (PlayerPrefs.GetString("KEYBOARD") == "")
        {
            PlayerPrefs.SetString("KEYBOARD", "AZERTY");
            PlayerPrefs.Save();
        }
        // A stored value other than the three layouts leaves the selector where it is.
        if ((PlayerPrefs.GetString("KEYBOARD") == "AZERTY") || (PlayerPrefs.GetString("KEYBOARD") == "") )
        {
            Selector_Transform.position = AZERTY_Transform.position;
        }
        else if (PlayerPrefs.GetString("KEYBOARD") == "QWERTY")
        {
            Selector_Transform.position = QWERTY_Transform.position;
        }
        else if (PlayerPrefs.GetString("KEYBOARD") == "QWERTZ")
        {
            Selector_Transform.position = QWERTZ_Transform.position;
        }

    }

    public void Setup_Keyboard(string KEYBOARD)
    {
        // The value is saved before Setup_Content runs, so the selector moves to the new layout at
        // once and the panel is shown.
        PlayerPrefs.SetString("KEYBOARD", KEYBOARD);
        PlayerPrefs.Save();

        Setup_Content();
    }
}
