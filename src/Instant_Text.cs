/*
 * Shows a localized string, looked up by key in Localisation.txt, on a TextMeshPro or legacy UI
 * Text component on the same object. The text is refreshed when the component is enabled and on
 * each language change. Calling Setup with a new key switches the text.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class Instant_Text : MonoBehaviour
{
    public string RefTexte;

    void OnEnable()
    {
        Localisation.Language_Change_Event += new Localisation.Language_Change_Handler(Dynamic_Setup);
        Setup();
    }
    void OnDisable()
    {
        Localisation.Language_Change_Event -= new Localisation.Language_Change_Handler(Dynamic_Setup);
    }

    void Dynamic_Setup()
    {
        Setup();
    }

    public void Setup(string Ref = "")
    {
        // A non-empty argument replaces the stored key. If there is no key at all, nothing is
        // written.
        if (Ref != "")
            RefTexte = Ref;

        if (RefTexte == "")
            return;


        // TextMeshProUGUI takes precedence when both components are present. A missing key or a
        // null value writes the word Error instead of throwing.
        if (gameObject.GetComponent<TextMeshProUGUI>() != null)
        {
            if (Localisation.txt.ContainsKey(RefTexte) && Localisation.txt[RefTexte] != null)
            {
                gameObject.GetComponent<TextMeshProUGUI>().text = Localisation.txt[RefTexte];
            }
            else
            {
                gameObject.GetComponent<TextMeshProUGUI>().text = "Error";
            }
        }
        else if (gameObject.GetComponent<Text>() != null)
        {
            if (Localisation.txt.ContainsKey(RefTexte) && Localisation.txt[RefTexte] != null)

            {
                gameObject.GetComponent<Text>().text = Localisation.txt[RefTexte];
            }
            else
            {
                gameObject.GetComponent<Text>().text = "Error";
            }
        }
    }
}
