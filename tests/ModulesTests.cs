/*
 * Exercises the modules screen of the main menu, launching a module from its list item, the repeat
 * guard with its password box, the end-of-round window and the in-round menu, each test starting
 * from Game.Fresh. Helpers build the pieces in a fixed order. Profil makes the active profile
 * before any screen is built. Ecran_Modules builds the services the screen uses, then the screen
 * with its buttons and listeners, and only then activates and runs it. Assertions re-read profiles
 * through new GDEProfilsData(key) to check the values written to the data, not just the local
 * object.
 */
using System.Collections.Generic;
using System.Linq;
using GameDataEditor;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>The modules screen, launching a module, the round menu and the end window.</summary>
public class ModulesTests
{
    /// <summary>An active profile cloned from Empty_Profil, as profile creation makes it.</summary>
    static GDEProfilsData Profil(string niveau = "School_Level_CE1")
    {
        // ShallowClone gives the new profile its own key, so the fields set below belong to this
        // profile and not to Empty_Profil itself.
        var p = new GDEProfilsData("Empty_Profil").ShallowClone();
        p.Name = "Lea";
        p.niveau_scolaire = niveau;
        // The screens read index 1 as the current speed (shown as 4.0 at the first test's end) and
        // index 2 as the target speed (rewritten when a level is picked).
        p.vitesse_de_frappe = new List<float> { 2, 4, 10 };
        // Set last so every screen built afterwards finds this profile as the active one.
        Initialization.Active_Profil = p.Key;
        return p;
    }

    /// <summary>The modules screen of Main_Menu, with one button per module number.</summary>
    static Modules_UI Ecran_Modules(params int[] modules)
    {
        Game.Build<GDE_save_manager>();
        Game.Build<Achievements_Manager>();
        Game.Build<Support>();
        Game.Build<Dialog_Box_UI>();
        Game.Build<Typing_Speed_UI>();
        Game.Build<School_Levels>();
        // Built inactive so it does not set itself up before the module buttons and listeners
        // below are attached; activation happens at the end of the helper.
        var ui = Game.Build<Modules_UI>(active: false);
        ui.Profil_Image = Game.Build<Profil_List_Item_UI>(parent: ui.transform);
        ui.Event_Tag.AddComponent<Image>();
        foreach (int n in modules)
        {
            var go = new GameObject("Module" + n);
            go.transform.SetParent(ui.transform, false);
            go.AddComponent<Button>();
            var bouton = go.AddComponent<Modules_Available_Progress_Auto>();
            bouton.module_num = n;
            Game.Wire(bouton);
            ui.boutons_modules.Add(bouton);
        }
        // The second test changes the dropdown value and clicks validation, so both controls must
        // reach the screen's handlers through these listeners.
        ui.Level_Dropdown.onValueChanged.AddListener(v => ui.Select_Level_Event());
        ui.Validation_Button.onClick.AddListener(ui.Fermeture_Fenetre_Niveau_Scolaire);
        ui.gameObject.SetActive(true);
        Game.Run();
        return ui;
    }

    /// <summary>
    /// A module counts as open when its button is interactable; First throws if no button with that
    /// number was built.
    /// </summary>
    static bool Ouvert(Modules_UI ui, int n) { return ui.boutons_modules.First(b => b.module_num == n).GetComponent<Button>().interactable; }

    [Fact]
    public void Modules_screen_shows_profile_unlocked_modules_gold_speed_and_welcomes_the_event_once()
    {
        Game.Fresh();
        var p = Profil();
        p.Money = 5;
        // Listing module 2 as blocked is expected to make its button non-interactable and to show
        // its padlock image.
        p.blocage_modules = new List<int> { 2 };
        // Marks the entry two places after "Reussite_02" as earned, and Set_reussites stores the
        // list; the screen is expected to count it as the single reward shown below.
        p.reussites[p.reussites.IndexOf("Reussite_02") + 2] = "true";
        p.Set_reussites();
        Initialization.Active_Event = "Event_Noel";

        var ui = Ecran_Modules(1, 2);
        Assert.True(ui.Modules_Panel.activeSelf);
        Assert.Equal("Lea", ui.Profil_Image.Profil_Name.text);
        Assert.True(Ouvert(ui, 1));
        Assert.False(Ouvert(ui, 2));
        Assert.True(ui.boutons_modules[1].Image_Cadenas.activeSelf);
        Assert.Equal("5", ui.Nbr_PO.text);
        Assert.Equal("1", ui.Nbr_recompenses.text);
        Assert.Equal("Noël", ui.Event_Tag_Text.text);
        Assert.Equal(4f.ToString("0.0"), Typing_Speed_UI.Instance().texte_vitesse.text);
        var box = Dialog_Box_UI.Instance();
        Assert.True(box.modalPanelObject.activeSelf);
        Assert.Equal("Joyeux Noël !", box.title.text);
        // The welcome is recorded in the profile's last_event, which is what keeps it from showing
        // again.
        Assert.Equal("Event_Noel", new GDEProfilsData(p.Key).last_event);

        box.button1.onClick.Invoke();
        // Running the setup again after the dialog is closed must not reopen it, because
        // last_event already names the active event.
        ui.Setup_Content();
        Assert.False(box.modalPanelObject.activeSelf);

        // Traced by the asserts: after 12 the stored gold is 12, not 5 + 12, and after -3 it is 0,
        // not a negative value.
        ui.Ajust_po(12);
        Assert.Equal(12, new GDEProfilsData(p.Key).Money);
        ui.Ajust_po(-3);
        Assert.Equal(0, new GDEProfilsData(p.Key).Money);
        Assert.Equal("0", ui.Nbr_PO.text);
    }

    [Fact]
    public void Without_a_school_level_the_pick_opens_refuses_the_blank_entry_and_writes_the_level()
    {
        Game.Fresh();
        var p = Profil(niveau: "");
        var ui = Ecran_Modules(1);
        Assert.True(ui.Fenetre_niveau_scolaire.activeSelf);
        // With an empty school level the level picker opens; its list has 11 entries, and entry 0
        // is the blank one that validation must refuse.
        Assert.Equal(11, ui.Level_Dropdown.options.Count);
        Assert.Equal(new GDESchool_LevelsData("School_Level_CM1").name_FR, ui.Level_Dropdown.options[3].text);

        ui.Level_Dropdown.value = 3;
        Assert.True(ui.Validation_Button.interactable);
        ui.Level_Dropdown.value = 0;
        Assert.False(ui.Validation_Button.interactable);

        ui.Level_Dropdown.value = 3;
        ui.Validation_Button.onClick.Invoke();
        p = new GDEProfilsData(p.Key);
        Assert.Equal("School_Level_CM1", p.niveau_scolaire);
        // The chosen level sets the target speed to its vitesse_cible divided by 6 (a
        // vitesse_cible of 60 would store 10) and resets the current speed at index 1 to 0.
        Assert.Equal(new GDESchool_LevelsData("School_Level_CM1").vitesse_cible / 6f, p.vitesse_de_frappe[2]);
        Assert.Equal(0f, p.vitesse_de_frappe[1]);
        Assert.False(ui.Fenetre_niveau_scolaire.activeSelf);
    }

    [Fact]
    public void Automatic_mode_opens_a_module_only_when_the_speed_falls_in_one_of_its_bands()
    {
        Game.Fresh();
        var p = Profil();
        p.mode_automatique = true;
        // Speed 5 lies between the first two values of Module1_vitesses (0 and 10), so module 1
        // opens on its Rank1 preset, and it lies below every value of Module2_vitesses, so module
        // 2 stays closed with its unavailable image.
        p.vitesse_de_frappe_modules = 5;
        var niveau = new GDESchool_LevelsData("School_Level_CE1");
        niveau.Module1_vitesses = new List<float> { 0, 10, 20, 30 };
        niveau.Module2_vitesses = new List<float> { 10, 20, 30, 40 };

        // Built before the screen so that the screen, running in automatic mode, finds it and is
        // expected to hide it.
        var seul_manuel = Game.Build<Mode_auto_Only>();
        var ui = Ecran_Modules(1, 2, 3);
        Assert.False(seul_manuel.gameObject.activeSelf);
        Assert.Equal("School_Level_CE1_Module1_Rank1", Support.Instance().Get_Auto_Preset(1));
        Assert.True(Ouvert(ui, 1));
        Assert.False(Ouvert(ui, 2));
        Assert.True(ui.boutons_modules[1].Image_Non_dispo.activeSelf);
        Assert.True(Ouvert(ui, 3));
        Assert.True(ui.boutons_modules[2].Text_Evaluation_Mode_Auto.activeSelf);
        Assert.True(ui.Text_Progression_auto.gameObject.activeSelf);
    }

    /// <summary>The launch list of the modules screen: one item for module n.</summary>
    static Module_List_Item_UI Bouton_Module(int n)
    {
        Game.Build<GDE_save_manager>();
        Game.Build<Modules_Repetition>();
        // Hidden first, so a launch test can tell whether Load_Module opened the password box.
        Game.Build<MDP_Box_UI>().modalPanelObject.SetActive(false);
        var item = Game.Build<Module_List_Item_UI>("Item_Module" + n);
        // Sets the item's public bool field Module_n by reflection; for a number with no such
        // field GetField returns null and SetValue throws.
        typeof(Module_List_Item_UI).GetField("Module_" + n).SetValue(item, true);
        return item;
    }

    static GDEModule_PresetsData Preset(int n, params string[] mots)
    {
        // With no words given, Module_List2 is left empty, which is the case Load_Module fills
        // with a default list.
        var preset = new GDEModule_PresetsData("Default_Module" + n).ShallowClone();
        preset.Module_List1 = new List<string>();
        preset.Module_List2 = mots.ToList();
        return preset;
    }

    [Fact]
    public void Load_Module_sets_the_module_asks_for_its_scene_and_gives_an_empty_word_preset_the_default_list()
    {
        Game.Fresh();
        var p = Profil();
        var m2 = Preset(2);
        var m5 = Preset(5, "Ma_Liste");
        p.Ref_Module2 = m2.Key;
        p.Ref_Module5 = m5.Key;

        Bouton_Module(2).Load_Module();
        Assert.Equal(2, Initialization.Active_Module);
        Assert.Equal("Module2", SceneManager.GetActiveScene().name);
        // The empty word list of module 2 is filled with List_3_Letters_words, while module 5's
        // own list is left as it was.
        Assert.Equal(new[] { "List_3_Letters_words" }, new GDEModule_PresetsData(m2.Key).Module_List2);

        Bouton_Module(5).Load_Module();
        Assert.Equal(5, Initialization.Active_Module);
        // Loaded records each requested scene in order, so both launches show up one after the
        // other.
        Assert.Equal(new[] { "Module2", "Module5" }, SceneManager.Loaded);
        Assert.Equal(new[] { "Ma_Liste" }, new GDEModule_PresetsData(m5.Key).Module_List2);
    }

    [Fact]
    public void Over_the_repeat_limit_the_password_box_opens_and_the_right_password_launches()
    {
        Game.Fresh();
        var p = Profil();
        // Five earlier plays of module 4 reach the repeat limit: the launch opens the password box
        // on its repetition page, loads nothing and leaves Active_Module at 0.
        p.last_modules = new List<int> { 4, 4, 4, 4, 4 };
        new GDEPasswordData("Password").MDP = "1234";

        Bouton_Module(4).Load_Module();
        var box = MDP_Box_UI.Instance();
        Assert.True(box.modalPanelObject.activeSelf);
        Assert.True(box.Module_Repetition.activeSelf);
        Assert.Empty(SceneManager.Loaded);
        Assert.Equal(0, Initialization.Active_Module);

        box.MDP.text = "1234";
        // The right password finishes the launch that was held back, setting module 4 and loading
        // its scene.
        box.Click_Validation_Button();
        Assert.Equal(4, Initialization.Active_Module);
        Assert.Equal(new[] { "Module4" }, SceneManager.Loaded);
    }

    /// <summary>The end window of a round, as the managers instantiate it.</summary>
    static MPM_End_Game_Feedback Fenetre_Fin()
    {
        Game.Build<GDE_save_manager>();
        Game.Build<Modules_Repetition>();
        return Game.Build<MPM_End_Game_Feedback>();
    }

    [Fact]
    public void End_window_shows_the_round_pays_gold_records_the_play_and_the_menu_reaches_the_manager()
    {
        Game.Fresh();
        var p = Profil();
        p.Money = 2;
        Initialization.Active_Module = 3;
        SceneManager.SetActiveSceneName("Module3");

        var fin = Fenetre_Fin();
        // Arguments traced: previous top 10, speed 12.34, 135 seconds shown as 2 minutes 15
        // seconds, then points and lives. 12.34 beats 10, so the record block shows and 3 gold is
        // paid, bringing 2 up to 5.
        fin.Setup_Content(p.Key, 10f, 12.34f, 135f, "8/10", "2/3");
        Assert.Equal(12.34f.ToString("0.0"), fin.MPM.text);
        Assert.Equal("2 " + Localisation.txt["Abrv_Minutes"] + " 15 " + Localisation.txt["Abrv_Secondes"], fin.Time_Data.text);
        Assert.Equal("8/10", fin.Points_Data.text);
        Assert.Equal("2/3", fin.Lifes_Data.text);
        Assert.True(fin.Block_Best_MPM.activeSelf);
        Assert.Equal("3", fin.PO.text);
        p = new GDEProfilsData(p.Key);
        Assert.Equal(5, p.Money);
        // The play of module 3 is expected as the fifth entry of last_modules.
        Assert.Equal(3, p.last_modules[4]);
        Assert.Equal(10f, p.vitesse_de_frappe[1]);
        Assert.NotEqual("", p.last_evaluation);

        Game.Build<Cursor_Manager>();
        var menu = Game.Build<Module_Menu_UI>();
        // The in-round menu acts on the manager of the active module, here Module_3_Manager, so it
        // is built after the menu with the profile set.
        var m3 = Game.Build<Module_3_Manager>();
        m3.My_Profil = new GDEProfilsData(p.Key);
        m3.Buttons_Panel.SetActive(true);
        menu.Click_Button_Continue();
        Assert.False(m3.Buttons_Panel.activeSelf);

        menu.Click_Button_Retry();
        Assert.True(m3.Panel.activeSelf);
        Assert.False(m3.Button_Menu.activeSelf);
        menu.Click_Button_Close();
        // Retry and Close each leave one log entry marked as unfinished, which gives two, and
        // closing returns to Main_Menu.
        Assert.Equal(2, new GDEProfilsData(p.Key).logs.Count);
        Assert.All(new GDEProfilsData(p.Key).logs, l => Assert.EndsWith(Localisation.txt["Logs_Profil_Non_Termine"], l));
        Assert.Equal("Main_Menu", SceneManager.Loaded.Last());
    }

    [Fact]
    public void End_window_pays_1_for_a_first_or_standard_score_3_for_a_record_and_0_for_no_speed_or_no_life_left()
    {
        Game.Fresh();
        var p = Profil();
        Initialization.Active_Module = 1;
        var fin = Fenetre_Fin();
        // Reads the gold before and after each round, so the result is that round's payment alone.
        int Gain(float top, float vitesse, string vies = "")
        {
            int avant = new GDEProfilsData(p.Key).Money;
            fin.Setup_Content(p.Key, top, vitesse, 30f, "", vies);
            return new GDEProfilsData(p.Key).Money - avant;
        }
        // A top of -1 means there is no earlier score, and 1 gold is paid. Top 5 with speed 6 is a
        // record and pays 3. Top 6 with speed 4 is a standard score and pays 1, and the text names
        // the top of 6.0.
        Assert.Equal(1, Gain(-1f, 5f));
        Assert.Equal(3, Gain(5f, 6f));
        Assert.Equal(1, Gain(6f, 4f));
        Assert.Contains(6f.ToString("0.0"), fin.Standart_Top_Text.text);
        // Speed 0 pays nothing and shows the zero-speed block; lives of 0/3 also pay nothing and
        // hide the gold image.
        Assert.Equal(0, Gain(6f, 0f));
        Assert.True(fin.Block_Zero_MPM.activeSelf);
        Assert.Equal(0, Gain(-1f, 5f, "0/3"));
        Assert.False(fin.Image_PO.activeSelf);
        // The stored module speed stays at 6, the speed of the record round, after the rounds with
        // lower or zero speed.
        Assert.Equal(6f, new GDEProfilsData(p.Key).vitesse_de_frappe_modules);
    }

    [Fact]
    public void A_module_played_four_times_running_goes_through_the_password_box_on_retry()
    {
        Game.Fresh();
        var p = Profil();
        Initialization.Active_Module = 7;
        SceneManager.SetActiveSceneName("Module7");
        var repetition = Game.Build<Modules_Repetition>();
        Game.Build<MDP_Box_UI>().modalPanelObject.SetActive(false);
        Game.Build<Module7_Manager>();
        var menu = Game.Build<Module_Menu_UI>();
        // Three plays in a row still leave module 7 available, so a retry goes straight through
        // without the password box.
        for (int i = 0; i < 3; i++) repetition.New(7);
        Assert.True(repetition.Available(7));
        menu.Click_Button_Retry();
        Assert.False(MDP_Box_UI.Instance().modalPanelObject.activeSelf);

        // The fourth play in a row blocks module 7 but no other module, and a retry now opens the
        // password box.
        repetition.New(7);
        Assert.False(repetition.Available(7));
        Assert.True(repetition.Available(1));
        menu.Click_Button_Retry();
        Assert.True(MDP_Box_UI.Instance().modalPanelObject.activeSelf);

        // Playing another module breaks the run, and module 7 becomes available again.
        repetition.New(1);
        Assert.True(repetition.Available(7));
    }

    [Fact]
    public void The_point_meter_counts_from_zero_again_after_a_retry()
    {
        Game.Fresh();
        var meter = Game.Build<Point_Meter_Script>();
        meter.gameObject.AddComponent<Animator>();
        meter.Init(10);
        meter.Change(1);
        // A second Init after a Change must start again from 0/10, and the next Change then counts
        // 1/10.
        meter.Init(10);
        Assert.Equal("0/10", meter.Meter_Text.text);
        meter.Change(1);
        Assert.Equal("1/10", meter.Meter_Text.text);
    }
}
