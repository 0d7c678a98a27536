/*
 * Tests of the "Evaluateur" typing test, its menu and its results window, and of the speed bar
 * with its level-up. The scene is assembled from script objects with Game.Build, time passes with
 * Game.Run, and typing is simulated by setting the answer field to one more character of a string
 * at each step. Every test starts from Game.Fresh with a new profile made active. Saved values are
 * checked by reading the profile again through its key; one test then reloads the game data from
 * "gde_data" to show that the speed was written to disk.
 */
using System.Linq;
using GameDataEditor;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class EvaluationTests
{
    /// <summary>A live profile at the given school level, made the active one.</summary>
    static GDEProfilsData Profil(string level)
    {
        var p = new GDEProfilsData("Empty_Profil").ShallowClone();
        p.Active = true;
        p.Name = "Lea";
        p.niveau_scolaire = level;
        Initialization.Active_Profil = p.Key;
        return p;
    }

    /// <summary>Scene "Evaluateur": the test, its menu and its results window.</summary>
    static (Menu_Manager menu, Evaluateur_Manager eval, Results_Manager res) Evaluateur(string level)
    {
        // Fresh comes first because it restores static state as at launch, which would undo an
        // Active_Profil set before it.
        Game.Fresh();
        // The profile is made active before any Build, since Build activates each object as soon
        // as its fields are wired.
        Profil(level);
        Game.Build<GDE_save_manager>();
        var eval = Game.Build<Evaluateur_Manager>();
        var res = Game.Build<Results_Manager>();
        // The results panel gets an Animator so the first test can count the triggers it receives.
        res.Panel.AddComponent<Animator>();
        var menu = Game.Build<Menu_Manager>();
        // Lets the scene play its first 0.1 s before the test acts.
        Game.Run();
        return (menu, eval, res);
    }

    /// <summary>
    /// Fills the field with ever longer prefixes of typed, from length from + 1 up to its whole
    /// length, playing perChar seconds after each one. For example, "Lz chat jpue." with from = 5
    /// gives prefixes of lengths 6 to 13: eight steps, or 24 s of play at 3 s per character.
    /// </summary>
    static void Type(Evaluateur_Manager eval, string typed, float perChar, int from = 0)
    {
        for (int i = from + 1; i <= typed.Length; i++)
        {
            eval.InputField_Answer.text = typed.Substring(0, i);
            Game.Run(perChar);
        }
    }

    [Fact]
    public void Evaluation_test_counts_faults_pauses_and_writes_the_speeds()
    {
        var (menu, eval, res) = Evaluateur("School_Level_CE1");
        Assert.True(menu.Start_Button.activeSelf);
        Assert.False(menu.Continue_Button.activeSelf);

        menu.Click_Start_Button();
        string phrase = Localisation.txt["Evaluation_Initiale_Level_CE1"];
        Assert.Equal(phrase, eval.Right_Answer);
        Assert.True(eval.Start_Message.activeSelf);
        // 3.6 s covers the start message and the countdown; only after that is GameOn true.
        Game.Run(3.6f);
        Assert.True(eval.GameOn);

        string typed = "Lz chat jpue.";
        Type(eval, typed.Substring(0, 5), 3f);
        // The test expects exactly one fault among the first five characters typed. The rest of
        // the sentence then starts with an orange character.
        Assert.Equal("1 faute", eval.Fautes_Text.text);
        Assert.StartsWith("<color=#FF9900>a</color>", eval.Text_Rest.text);

        // Escape pauses the test. The Timer must stay frozen for the 2 s that follow, until
        // Continue resumes it.
        Host.Press(KeyCode.Escape);
        Game.Run(1f);
        Assert.False(eval.GameOn);
        Assert.True(menu.Panel.activeSelf && menu.Continue_Button.activeSelf);
        float paused = eval.Timer;
        Game.Run(2f);
        Assert.Equal(paused, eval.Timer);
        menu.Click_Continue_Button();

        // Continues from the sixth character, so the first five are not typed a second time.
        Type(eval, typed, 3f, 5);
        Assert.Equal("2 fautes", eval.Fautes_Text.text);
        // Another 0.6 s after the last character lets the results panel open.
        Game.Run(0.6f);
        Assert.True(res.Panel.activeSelf);
        var p = new GDEProfilsData(Initialization.Active_Profil);
        // The expected speed is words per minute, counting six characters as one word. A
        // 30-character phrase typed in a Timer of 60 s gives 60 / 60 * 5 = 5.
        float speed = 60 / eval.Timer * (phrase.Length / 6f);
        Assert.Equal(speed, p.vitesse_de_frappe[1], 3);
        Assert.Equal(speed, p.vitesse_de_frappe_modules, 3);
        // Slot 1 of vitesse_de_frappe holds the measured speed and slot 2 holds 5, the target that
        // the CE1 advice text also quotes. Slot 0 stays 0.
        Assert.Equal(new[] { 0f, 5f }, new[] { p.vitesse_de_frappe[0], p.vitesse_de_frappe[2] });
        Assert.Equal(speed.ToString("0.0"), res.Speed_Text.text);
        Assert.Contains("CE1", res.Level_Text.text);
        Assert.Contains((5f).ToString("0.0"), res.Advice_Text.text);
        // After 2.1 s the results panel has received exactly one animator trigger, and the start
        // menu is back.
        Game.Run(2.1f);
        Assert.Single(res.Panel.GetComponent<Animator>().Triggers);
        Assert.True(menu.Start_Button.activeSelf);
        // Reloads the data from disk; the measured speed must still be there.
        GDEDataManager.Init("gde_data");
        Assert.Equal(speed, new GDEProfilsData(Initialization.Active_Profil).vitesse_de_frappe[1], 3);

        res.Click_Retry_Button();
        Assert.Equal("Evaluateur", SceneManager.Loaded.Last());
    }

    [Fact]
    public void A_speed_over_the_target_is_shown_but_saved_at_the_target()
    {
        var (menu, eval, res) = Evaluateur("School_Level_CE2");
        menu.Click_Start_Button();
        Game.Run(3.6f);
        // At 0.05 s per character the speed ends far above the CE2 target of 7.5. The screen shows
        // the real speed, while both saved fields hold exactly 7.5.
        Type(eval, eval.Right_Answer, 0.05f);
        Game.Run(0.6f);

        var p = new GDEProfilsData(Initialization.Active_Profil);
        Assert.Equal(7.5f, p.vitesse_de_frappe[1]);
        Assert.Equal(7.5f, p.vitesse_de_frappe_modules);
        Assert.True(float.Parse(res.Speed_Text.text) > 7.5f);
        Assert.Equal(Localisation.txt["Evaluation_Initiale_Vitesse_Superieure"], res.Advice_Text.text);
    }

    [Fact]
    public void Stop_returns_to_the_start_menu_a_new_start_begins_from_zero_and_Close_leaves()
    {
        var (menu, eval, res) = Evaluateur("School_Level_CE1");
        menu.Click_Start_Button();
        Game.Run(3.6f);
        // "Le ch" at 0.5 s per character leaves a round in progress, which is then paused and
        // stopped.
        Type(eval, "Le ch", 0.5f);
        Host.Press(KeyCode.Escape);
        Game.Run();
        menu.Click_Stop_Button();
        Assert.True(menu.Start_Button.activeSelf && !menu.Continue_Button.activeSelf);
        Game.Run(1f);

        // A new start after Stop must reset the Timer to 0, empty the answer field and keep the
        // results panel hidden.
        menu.Click_Start_Button();
        Assert.Equal(0f, eval.Timer);
        Assert.Equal("", eval.InputField_Answer.text);
        Assert.False(res.Panel.activeSelf);
        menu.Click_Close_Button();
        Assert.Equal("Main_Menu", SceneManager.Loaded.Last());
    }

    /// <summary>
    /// Formats a speed with one decimal, as the speed texts show it.
    /// </summary>
    static string Shown(float v) { return v.ToString("0.0"); }

    [Fact]
    public void Speed_bar_counts_up_to_each_new_best_and_the_target_moves_the_profile_up_a_level()
    {
        Game.Fresh();
        var p = Profil("School_Level_CE1");
        Game.Build<GDE_save_manager>();
        Game.Build<Support>();
        Game.Build<Achievements_Manager>();
        Game.Build<Profil_Options_UI>();
        var box = Game.Build<Dialog_Box_UI>();
        var ui = Game.Build<Typing_Speed_UI>();
        Game.Run();

        // New declares a starting speed of 2. Setup then shows 2.0 as both the initial and the
        // current speed, with the CE1 target of 5.0 and an empty bar.
        Typing_Speed.New(2f);
        ui.Setup();
        Assert.Equal(new[] { Shown(2), Shown(2), Shown(5) }, new[] { ui.texte_vitesse_initiale.text, ui.texte_vitesse.text, ui.texte_vitesse_objectif.text });
        Assert.Equal(0f, ui.barre_progression.GetComponent<RectTransform>().anchorMax.x);

        // A speed of 1 is below the best of 2, so the saved speed stays 2.
        Typing_Speed.Change(1f);
        Assert.Equal(2f, new GDEProfilsData(p.Key).vitesse_de_frappe[1]);
        Typing_Speed.Change(3.5f);
        ui.Setup();
        Assert.Equal(Shown(2), ui.texte_vitesse.text);
        // After Setup the text still reads the old 2.0 and counts up to 3.5 over one second. The
        // bar fills to (3.5 - 2) / (5 - 2) = 0.5, and the speed tag gets one "bump".
        Game.Run(1f);
        Assert.Equal(Shown(3.5f), ui.texte_vitesse.text);
        Assert.Equal(0.5f, ui.barre_progression.GetComponent<RectTransform>().anchorMax.x, 3);
        Assert.Equal("bump", ui.Speed_Tag_Animator.Triggers.Single());
        Assert.Equal("School_Level_CE1", new GDEProfilsData(p.Key).niveau_scolaire);

        // A speed of 9 is saved as 5, the target. Two seconds after Setup the profile is at CE2
        // with speeds reset to 0, 0 and a target of 7.5. A dialog names CE2, and the achievements
        // list holds three entries for each active achievement.
        Typing_Speed.Change(9f);
        Assert.Equal(5f, new GDEProfilsData(p.Key).vitesse_de_frappe[1]);
        ui.Setup();
        Game.Run(2f);
        p = new GDEProfilsData(p.Key);
        Assert.Equal("School_Level_CE2", p.niveau_scolaire);
        Assert.Equal(new[] { 0f, 0f, 7.5f }, p.vitesse_de_frappe.ToArray());
        Assert.Contains("CE2", box.question.text);
        Assert.Equal("bump", ui.Final_Speed_Animator.Triggers.Single());
        Assert.Equal(3 * GDEDataManager.GetAllItems<GDEReussitesData>().Count(r => r.Active), p.reussites.Count);

        Typing_Speed.New(9f);   // a declared speed past the target: the span starts at its end
        ui.Setup();
        Assert.Equal(1f, ui.barre_progression.GetComponent<RectTransform>().anchorMax.x);
    }
}
