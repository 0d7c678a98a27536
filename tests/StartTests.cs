/*
 * Tests for start-up: data loading, language choice, the splash-to-menu timing, and picking the
 * current seasonal event from date ranges in the game data. Language rules are tested by calling
 * GDEDataManager.Init and Localisation.Setup directly on a fresh state without preloaded data.
 */
using System;
using System.Linq;
using GameDataEditor;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class StartTests
{
    [Fact]
    public void Start_loads_data_picks_language_then_asks_for_the_main_menu()
    {
        Game.Fresh(loadData: false);
        Application.systemLanguage = SystemLanguage.German;
        var init = Game.Build<Initialization>();
        init.gameObject.AddComponent<Splash_To_Menu_Script>();

        // After one second, the German system language has been stored and the localised texts are
        // German, but no scene has loaded. The menu is requested once the total reaches 3.5 s.
        Game.Run(1f);
        Assert.Equal("german", PlayerPrefs.GetString("language"));
        Assert.Equal("Deutsch", Localisation.txt["Language"]);
        Assert.Empty(SceneManager.Loaded);

        Game.Run(2.5f);
        Assert.Equal("Main_Menu", SceneManager.Loaded.First());
    }

    /// <summary>
    /// A stored language takes priority over the system language. A system language with no match,
    /// Spanish here, stores french.
    /// </summary>
    [Fact]
    public void A_saved_language_wins_over_the_system_one_and_others_fall_back_to_french()
    {
        Game.Fresh(loadData: false);
        PlayerPrefs.SetString("language", "english");
        Application.systemLanguage = SystemLanguage.German;
        GDEDataManager.Init("gde_data");
        Localisation.Setup();
        Assert.Equal("English", Localisation.txt["Language"]);

        Game.Fresh(loadData: false);
        Application.systemLanguage = SystemLanguage.Spanish;
        GDEDataManager.Init("gde_data");
        Localisation.Setup();
        Assert.Equal("french", PlayerPrefs.GetString("language"));
    }

    [Fact]
    public void Current_event_is_the_first_whose_range_holds_today()
    {
        Game.Fresh();
        // Today is encoded as the number MMdd, so 2 March gives 302. Event 0 starts tomorrow,
        // while event 1 covers only today and is chosen. When event 1 then ends the day before it
        // starts, no range holds today and the result is empty.
        int today = int.Parse(DateTime.Now.ToString("MMdd"));
        var events = GDEDataManager.GetAllItems<GDEEventsData>();
        events[0].Start_Date = today + 1;
        events[0].End_Date = today + 2;
        events[1].Start_Date = today;
        events[1].End_Date = today;
        Assert.Equal(events[1].Key, Initialization.Get_Current_Event());

        events[1].End_Date = today - 1;
        Assert.Equal("", Initialization.Get_Current_Event());
    }
}
