/*
 * Fills a static key-to-text dictionary from the GDE language items for the language stored in
 * PlayerPrefs. It then raises Language_Change_Event so that subscribed components refresh their
 * text. On the first run, Setup picks a default language from the system language, and every call
 * rebuilds txt from scratch.
 */
using System.Collections.Generic;
using GameDataEditor;
using UnityEngine;

//Localisation fournit des membres static qui permettent de traduire du texte dans toute l'appli
public class Localisation : MonoBehaviour
{
    public delegate void Language_Change_Handler();
    public static event Language_Change_Handler Language_Change_Event;

    public static Dictionary<string, string> txt = new Dictionary<string, string>();

    static void Set_Default_Language()
    {
        if (!PlayerPrefs.HasKey("language"))
        {
            if (Application.systemLanguage == SystemLanguage.English)
            {
                PlayerPrefs.SetString("language", "english");
                return;
            }
            else if (Application.systemLanguage == SystemLanguage.French)
            {
                PlayerPrefs.SetString("language", "french");
                return;
            }
            else if (Application.systemLanguage == SystemLanguage.German)
            {
                PlayerPrefs.SetString("language", "german");
                return;
            }
            // Any system language other than English, French or German defaults to french.
            PlayerPrefs.SetString("language", "french");
        }
    }
    
    public static void Setup()
    {
        if (!PlayerPrefs.HasKey("language"))
        {
            Set_Default_Language();
        }


        var Les_Items = GDEDataManager.GetAllItems<GDELanguagesData>();
        // The dictionary is cleared before it is refilled, so a language switch replaces every
        // entry. Add throws if two items share a key.
        txt.Clear();

        // A stored language value other than these three leaves txt empty.
        if (PlayerPrefs.GetString("language") == "english")
        {
            foreach (GDELanguagesData gd in Les_Items)
            {
                txt.Add(gd.Key, gd.US);
            }
        }
        else if (PlayerPrefs.GetString("language") == "french")
        {
            foreach (GDELanguagesData gd in Les_Items)
            {
                txt.Add(gd.Key, gd.FR);
            }
        }
        else if (PlayerPrefs.GetString("language") == "german")
        {
            foreach (GDELanguagesData gd in Les_Items)
            {
                txt.Add(gd.Key, gd.DE);
            }
        }


        // Listeners run after txt has been filled, so they read the new language.
        if (Language_Change_Event != null) Language_Change_Event();
        // Indexing needs a Language key in the loaded items. Without it the indexer throws, after
        // the event has already fired.
        Debug.Log("Quel langue ? --> " + txt["Language"] );
    }
}
