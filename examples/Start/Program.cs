using System;
using System.Linq;
using GameDataEditor;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The start: does the host's part. It builds the first scene's object (Initialization and the
/// splash timer), runs frames until the game asks for "Main_Menu", and prints what happened.
/// The game's data and PlayerPrefs live in UNITY_PERSISTENT_DATA_PATH (or the user's data folder).
/// </summary>
public static class Program
{
    public static int Main()
    {
        Host.Reset();
        Console.WriteLine("Data folder: " + Application.persistentDataPath);
        Console.WriteLine("Saved language: " + (PlayerPrefs.HasKey("language") ? PlayerPrefs.GetString("language") : "(none, system language " + Application.systemLanguage + ")"));

        var first = new GameObject("Initialization");
        first.AddComponent<Initialization>();
        first.AddComponent<Splash_To_Menu_Script>();

        for (int frame = 0; frame < 600 && !SceneManager.Loaded.Contains("Main_Menu"); frame++)
        {
            Host.Frame(1f / 60f);
            if (frame == 0)
            {
                Console.WriteLine("Data loaded: " + GDEDataManager.GetAllItems<GDELanguagesData>().Count + " texts, "
                    + GDEDataManager.GetAllItems<GDEEventsData>().Count + " events");
                Console.WriteLine("Edition: " + Initialization.Version);
                Console.WriteLine("Event of today: " + (Initialization.Active_Event == "" ? "(none)" : Initialization.Active_Event));
                Console.WriteLine("Language: " + PlayerPrefs.GetString("language") + " (" + Localisation.txt["Language"] + ")");
            }
        }
        if (!SceneManager.Loaded.Contains("Main_Menu"))
        {
            Console.WriteLine("The game did not ask for Main_Menu.");
            return 1;
        }
        Console.WriteLine("Scene asked for after " + Time.time.ToString("0.00") + " s: " + SceneManager.GetActiveScene().name);
        return 0;
    }
}
