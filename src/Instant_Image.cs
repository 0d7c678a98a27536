/*
 * Picks a sprite for an Image from the language stored in PlayerPrefs. It does this at start and
 * again each time Localisation raises its language change event. The handler is subscribed while
 * the component is enabled and removed when it is disabled.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class Instant_Image : MonoBehaviour
{
    public Image Source_Image;
    public Sprite Image_FR_PRO;
    public Sprite Image_EN_PRO;
    public Sprite Image_DE_PRO;
    public Sprite Image_FR_famille;
    public Sprite Image_EN_famille;
    public Sprite Image_DE_famille;
    public Sprite Image_FR_Demo;
    public Sprite Image_EN_Demo;
    public Sprite Image_DE_Demo;

    void OnEnable()
    {
        Localisation.Language_Change_Event += new Localisation.Language_Change_Handler(Dynamic_Setup);
    }

    void OnDisable()
    {
        // Removing a newly created delegate works because delegate equality compares target and
        // method, so this removes the handler added in OnEnable.
        Localisation.Language_Change_Event -= new Localisation.Language_Change_Handler(Dynamic_Setup);
    }

    void Start()
    {
        Setup();
    }

    void Dynamic_Setup()
    {
        Setup();
    }

    public void Setup()
    {
        if (Source_Image == null)
        {
            // Falls back to the Image on the same object when none is assigned.
            Source_Image = GetComponent<Image>();
        }
        // A language value other than these three leaves the current sprite unchanged.
        if (PlayerPrefs.GetString("language") == "english")
        {
            Source_Image.sprite = Image_EN_famille;
        }
        else if (PlayerPrefs.GetString("language") == "french")
        {
            Source_Image.sprite = Image_FR_famille;
        }
        else if (PlayerPrefs.GetString("language") == "german")
        {
            Source_Image.sprite = Image_DE_famille;
        }
    }
}
