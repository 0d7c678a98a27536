/*
 * Tests for the statistics chart, CSV export, achievements and the store, all working on one
 * active profile made by Profil. Records appends speed records through reflection onto per-module
 * list properties. Ecran_Stats, Ecran_Reussites and Boutique build each screen with prefab
 * templates made by Modele. Etat and the fresh GDEProfilsData reads take values back by profile
 * key, so the asserts see what the code saved rather than the test's own object.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using AwesomeCharts;
using GameDataEditor;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Statistics, CSV export, achievements and the store.</summary>
public class StatsAchievementsStoreTests
{
    /// <summary>An active profile cloned from Empty_Profil, as profile creation makes it.</summary>
    static GDEProfilsData Profil()
    {
        // These managers are built before the profile, so screens built later reach them through
        // Instance().
        Game.Build<Support>();
        Game.Build<GDE_save_manager>();
        Game.Build<Dialog_Box_UI>();
        Game.Build<Achievements_Manager>();
        // The clone gets its own key, and making it Active_Profil is what the screens read.
        var p = new GDEProfilsData("Empty_Profil").ShallowClone();
        p.Name = "Lea";
        p.niveau_scolaire = "School_Level_CE1";
        Initialization.Active_Profil = p.Key;
        return p;
    }

    /// <summary>A prefab asset: kept out of the lifecycle, its copies come out active.</summary>
    static T Modele<T>() where T : Component
    {
        var c = Game.Build<T>(active: false);
        Host.Prefab(c.gameObject);
        c.gameObject.SetActive(true);
        return c;
    }

    static GameObject Message()
    {
        var m = Modele<Panel_Message_UI>();
        m.gameObject.AddComponent<CanvasGroup>();
        return m.gameObject;
    }

    static void Records(GDEProfilsData p, int module, params (string date, float speed)[] records)
    {
        // The module number picks the properties, so module 6 uses Module6_Date_Records and
        // Module6_Speed_Records. Both lists are appended in step, so index i pairs a date with its
        // speed.
        var dates = (List<string>)typeof(GDEProfilsData).GetProperty("Module" + module + "_Date_Records").GetValue(p);
        var speeds = (List<float>)typeof(GDEProfilsData).GetProperty("Module" + module + "_Speed_Records").GetValue(p);
        dates.AddRange(records.Select(r => r.date));
        speeds.AddRange(records.Select(r => r.speed));
        // The lists were changed in place, so the matching Set_ methods are invoked afterwards, as
        // Set_pets is for pets in the store test.
        typeof(GDEProfilsData).GetMethod("Set_Module" + module + "_Date_Records").Invoke(p, null);
        typeof(GDEProfilsData).GetMethod("Set_Module" + module + "_Speed_Records").Invoke(p, null);
    }

    static Stats_UI Ecran_Stats()
    {
        var stats = Game.Build<Stats_UI>();
        stats.Panel_Message_Prefab = Message();
        Game.Run();
        return stats;
    }

    /// <summary>
    /// Each chart point is returned as a (position, value) pair from the chart's single data set.
    /// </summary>
    static List<(float, float)> Points(Stats_UI stats)
    {
        return stats.chart.GetChartData().DataSets.Single().Entries.Select(e => (e.Position, e.Value)).ToList();
    }

    [Fact]
    public void Stats_button_charts_the_best_speed_per_day_overall_and_per_module_or_says_there_is_none()
    {
        Game.Fresh();
        var p = Profil();
        var stats = Ecran_Stats();
        var modules = Game.Build<Modules_UI>(active: false);

        // With no records at all, the stats panel stays closed and a dialog with the empty-stats
        // title opens instead.
        modules.Click_Stats_Button();
        Assert.False(stats.Stats_Panel.activeSelf);
        Assert.True(Dialog_Box_UI.Instance().modalPanelObject.activeSelf);
        Assert.Equal(Localisation.txt["Dialog_Empty_Stats_Title"], Dialog_Box_UI.Instance().title.text);
        Dialog_Box_UI.Instance().button1.onClick.Invoke();

        // Records only for module 6 open the panel, but with the no-stats text.
        Records(p, 6, ("2026-03-02", 20));   // a module the chart does not show
        modules.Click_Stats_Button();
        Assert.True(stats.Stats_Panel.activeSelf);
        Assert.True(stats.No_Stats_Text.gameObject.activeSelf);

        // The overall chart keeps the best speed per day across modules 1 and 2. On 2026-03-02
        // that is max(9, 15, 11) = 15, giving 8, 12, 15, 26 in date order.
        Records(p, 1, ("2026-02-10", 12), ("2026-03-02", 9), ("2026-03-02", 15));
        Records(p, 2, ("2026-01-20", 8), ("2026-03-02", 11), ("2026-04-06", 26));
        modules.Click_Stats_Button();
        Assert.True(stats.Stats_Panel.activeSelf);
        Assert.Equal(Localisation.txt["Statistiques_Global_DESC"], stats.Global_Stats_Information_Text.text);
        var axe = stats.chart.AxisConfig.HorizontalAxisConfig;
        // The month labels run from the first record's month to the month after the last one:
        // January to May, so five labels.
        Assert.Equal(new[] { "2026-01", "2026-02", "2026-03", "2026-04", "2026-05" }, axe.ValueFormatterConfig.CustomValues);
        Assert.Equal(5, axe.LabelsCount);
        Assert.Equal(40f, stats.chart.AxisConfig.VerticalAxisConfig.Bounds.Max);
        var jours = Points(stats);
        Assert.Equal(new[] { 8f, 12f, 15f, 26f }, jours.Select(j => j.Item2));
        Assert.True(axe.Bounds.Min <= jours[0].Item1 && jours[0].Item1 < jours[1].Item1 && jours[3].Item1 < axe.Bounds.Max);

        // Module 1 alone gives February to April and the points 12 and 15, the best of 9 and 15 on
        // 2 March.
        stats.Setup_Module1_Stats();
        Assert.Equal(new[] { "2026-02", "2026-03", "2026-04" }, axe.ValueFormatterConfig.CustomValues);
        Assert.Equal(new[] { 12f, 15f }, Points(stats).Select(j => j.Item2));
        Assert.False(stats.No_Stats_Text.gameObject.activeSelf);

        // Module 3 has no records, so the chart is left with no data set and the no-stats text
        // shows.
        stats.Setup_Module3_Stats();
        Assert.True(stats.No_Stats_Text.gameObject.activeSelf);
        Assert.Empty(stats.chart.GetChartData().DataSets);
    }

    [Fact]
    public void Export_writes_one_row_per_record_to_the_chosen_file_and_nothing_when_cancelled()
    {
        string dir = Game.Fresh();
        var p = Profil();
        Records(p, 1, ("2026-02-10", 12.4f), ("2026-03-02", 15.6f));
        Records(p, 4, ("2026-03-03", 7f));
        var stats = Ecran_Stats();
        Game.Build<Modules_UI>(active: false).Click_Stats_Button();

        // No answer is queued, so the save dialog acts as cancelled and no CSV is written.
        stats.SaveCSV();
        Assert.Empty(Directory.GetFiles(dir, "*.csv"));

        string file = Path.Combine(dir, "Lea.csv");
        SFB.StandaloneFileBrowser.Answer(file);
        stats.SaveCSV();
        var lignes = File.ReadAllLines(file).Where(l => l != "").ToArray();
        string lf = Localisation.txt["Module_LettresFlash_Titre_LABEL"];
        // One header row, then one row per record, with the module's localised title and the speed
        // rounded: 12.4 gives 12 and 15.6 gives 16.
        Assert.Equal(new[]
        {
            "Profile,Module,Date,Speed",
            "Lea," + lf + ",2026-02-10,12",
            "Lea," + lf + ",2026-03-02,16",
            "Lea," + Localisation.txt["Module_PluiedeLettres_Titre_LABEL"] + ",2026-03-03,7",
        }, lignes);
        // After both exports, exactly one message panel exists.
        Assert.Single(Object.FindObjectsOfType<Panel_Message_UI>());
    }

    static Achievements_UI Ecran_Reussites()
    {
        // The row template holds a progress bar template, and the reward screen is built so that
        // claiming a reward can show the coin count.
        var ui = Game.Build<Achievements_UI>();
        var ligne = Modele<Achievement_List_Item>();
        ligne.Progress_bar = Modele<Progress_bar>().gameObject;
        ui.Reussite_Prefab = ligne.gameObject;
        Game.Build<Achievements_Reward_UI>();
        Game.Run();
        return ui;
    }

    static Achievement_List_Item Ligne(Achievements_UI ui, string cle)
    {
        return ui.Reussites_Container.GetComponentsInChildren<Achievement_List_Item>().Single(l => l.My_Reussite.Key == cle);
    }

    /// <summary>
    /// Within the profile's reussites list, each key is followed by its progress string (offset 1)
    /// and its done flag (offset 2). These are read from a newly loaded profile.
    /// </summary>
    static string Etat(GDEProfilsData p, string cle, int decalage) { return new GDEProfilsData(p.Key).reussites[p.reussites.IndexOf(cle) + decalage]; }

    [Fact]
    public void Rounds_fill_achievements_the_list_shows_them_and_a_reward_is_paid_once()
    {
        Game.Fresh();
        var p = Profil();
        var manager = Achievements_Manager.Instance();
        // Five points on Reussite_04's only objective set its flag to true. One point on objective
        // 2 of Reussite_19 gives "0;0;1;0", so that achievement has four objectives and stays
        // undone, leaving one done in all.
        for (int i = 0; i < 5; i++) manager.Add_Achievement("Reussite_04", 1, 0);
        manager.Add_Achievement("Reussite_19", 1, 2);
        Assert.Equal("true", Etat(p, "Reussite_04", 2));
        Assert.Equal("0;0;1;0", Etat(p, "Reussite_19", 1));
        Assert.Equal(1, manager.Get_Done_Num());

        var ui = Ecran_Reussites();
        ui.Setup_Content();
        int actives = GDEDataManager.GetAllItems<GDEReussitesData>().Count(r => r.Active);
        // The list shows one row per active achievement, and Reussite_19's row has one bar per
        // objective.
        Assert.Equal(actives, ui.Reussites_Container.childCount);
        var bars = Ligne(ui, "Reussite_19").Progress_bar_container.GetComponentsInChildren<Progress_bar>();
        Assert.Equal(4, bars.Length);
        Assert.Equal(Localisation.txt["Objectif_Mots_Flash"] + " 1/1", bars[2].Chiffres_Progression_Reussite.text);
        var ligne = Ligne(ui, "Reussite_04");
        Assert.True(ligne.Recompense_a_recuperer.activeSelf);
        Assert.Equal(Localisation.txt["Reussite_04_Name"], ligne.Titre_reussite.text);

        // Claiming the reward pays 10 coins into the saved profile, shows 10 on the reward screen
        // and switches the row to already-claimed.
        ligne.Clique_Recompense();
        Assert.Equal(10, new GDEProfilsData(p.Key).Money);
        Assert.Equal("10", Achievements_Reward_UI.Instance().Nbr_Pieces.text);
        Assert.True(ligne.Recompense_deja_recuperee.activeSelf);
        Assert.False(ligne.Recompense_a_recuperer.activeSelf);
        // After the claim, more progress leaves the flag false and the done count drops to 0, so a
        // reward is paid once.
        manager.Add_Achievement("Reussite_04", 1, 0);
        Assert.Equal("false", Etat(p, "Reussite_04", 2));
        Assert.Equal(0, manager.Get_Done_Num());

        // Overshooting the target, then claiming and adding one more, still leaves the flag false.
        manager.Add_Achievement("Reussite_07", 7, 0);   // one step past the target of 5
        Ligne(ui, "Reussite_07").Clique_Recompense();
        manager.Add_Achievement("Reussite_07", 1, 0);
        Assert.Equal("false", Etat(p, "Reussite_07", 2));
    }

    [Fact]
    public void Achievements_flag_only_when_all_objectives_are_met_and_weekly_ones_reset_once_a_day()
    {
        Game.Fresh();
        var p = Profil();
        var manager = Achievements_Manager.Instance();
        // Progress on an objective stops at its target: four points give "3;0". The flag waits
        // until objective 1 also has its three.
        for (int i = 0; i < 3; i++) manager.Add_Achievement("Reussite_17", 1, 0);
        manager.Add_Achievement("Reussite_17", 1, 0);
        Assert.Equal("3;0", Etat(p, "Reussite_17", 1));
        Assert.Equal("false", Etat(p, "Reussite_17", 2));
        for (int i = 0; i < 3; i++) manager.Add_Achievement("Reussite_17", 1, 1);
        Assert.Equal("true", Etat(p, "Reussite_17", 2));
        manager.Add_Achievement("Reussite_02", 1);
        new GDEReussitesData("Reussite_16").Hebdomadaire = true;   // inactive, so not in the profile's list

        // Check_Hebdos resets Reussite_17's progress and flag but leaves Reussite_02 at 1.
        // Reussite_16, though marked weekly, is inactive and does not become the first entry,
        // which stays Reussite_01.
        manager.Check_Hebdos();
        Assert.Equal("Reussite_01", new GDEProfilsData(p.Key).reussites[0]);
        Assert.Equal("0;0", Etat(p, "Reussite_17", 1));
        Assert.Equal("false", Etat(p, "Reussite_17", 2));
        Assert.Equal("1", Etat(p, "Reussite_02", 1));

        // A second check on the same day keeps new progress on Reussite_01, so the reset happens
        // once a day.
        manager.Add_Achievement("Reussite_01", 1);
        manager.Check_Hebdos();
        Assert.Equal("1", Etat(p, "Reussite_01", 1));
    }

    static Store_UI Boutique()
    {
        // Monitoring is built alongside the store. The item template gets an Image on its event
        // tag and a message template for purchase feedback.
        Game.Build<Monitoring>();
        var store = Game.Build<Store_UI>();
        var article = Modele<Store_List_Item>();
        article.Event_Tag.AddComponent<Image>();
        article.Panel_Message_Prefab = Message();
        store.Store_Item_Prefab = article.gameObject;
        Game.Run();
        return store;
    }

    static Store_List_Item Article(Store_UI store, string cle)
    {
        return store.Store_Container.GetComponentsInChildren<Store_List_Item>().Single(a => a.My_Item.Key == cle);
    }

    /// <summary>
    /// Returns the text of the last message panel that FindObjectsOfType reports.
    /// </summary>
    static string Dernier_Message() { return Object.FindObjectsOfType<Panel_Message_UI>().Last().Message_Text.text; }

    [Fact]
    public void Store_lists_a_category_with_price_and_state_and_a_confirmed_buy_takes_the_gold()
    {
        Game.Fresh();
        var p = Profil();
        // 50 gold, Pet_Chien already owned and the Christmas event active: Pet_Renne is listed
        // with its event tag shown.
        p.Money = 50;
        p.pets.Add("Pet_Chien");
        p.Set_pets();
        Initialization.Active_Event = "Event_Noel";
        var store = Boutique();

        store.Setup_Content("Pet");
        Assert.True(store.Store_Window.activeSelf);
        Assert.Equal("50", store.Text_PO.text);
        var cles = store.Store_Container.GetComponentsInChildren<Store_List_Item>().Select(a => a.My_Item.Key);
        Assert.Equal(new[] { "Pet_Chat", "Pet_Chien", "Pet_Lapin", "Pet_Renne" }, cles);
        Assert.Equal("40", Article(store, "Pet_Chat").Prix_item.text);
        Assert.True(Article(store, "Pet_Renne").Event_Tag.activeSelf);
        // Statut is 0 for an affordable item not yet owned (Chat at 40 of 50), 1 for an owned one,
        // and -1 for one costing more than the gold.
        Assert.Equal(new[] { 0, 1, -1 }, new[] { "Pet_Chat", "Pet_Chien", "Pet_Lapin" }.Select(k => Article(store, k).Statut));

        // Buying too dear an item or an owned one only shows a message. No purchase dialog opens
        // and the gold stays at 50.
        Article(store, "Pet_Lapin").Clique_Achat();
        Assert.Equal(Localisation.txt["Dialog_Store_Not_Enough_Gold"], Dernier_Message());
        Article(store, "Pet_Chien").Clique_Achat();
        Assert.Equal(Localisation.txt["Dialog_Store_Already_Own"], Dernier_Message());
        Assert.NotEqual(Localisation.txt["Dialog_Store_Purchase_Title"], Dialog_Box_UI.Instance().title.text);
        Assert.Equal(50, new GDEProfilsData(p.Key).Money);

        // After confirming with button1, the saved profile owns Pet_Chat, the gold is 50 - 40 = 10
        // both stored and shown, and the row's Statut becomes 1.
        Article(store, "Pet_Chat").Clique_Achat();
        Dialog_Box_UI.Instance().button1.onClick.Invoke();
        Game.Run();
        p = new GDEProfilsData(p.Key);
        Assert.Contains("Pet_Chat", p.pets);
        Assert.Equal(10, p.Money);
        Assert.Equal("10", store.Text_PO.text);
        Assert.Equal(1, Article(store, "Pet_Chat").Statut);
        Assert.Equal(Localisation.txt["Dialog_Store_Confirmation"], Dernier_Message());

        // With no active event, listing the category again shows no event items.
        Initialization.Active_Event = "";
        store.Setup_Content("Pet");
        Game.Run();
        Assert.DoesNotContain(store.Store_Container.GetComponentsInChildren<Store_List_Item>(), a => a.My_Item.Event != "");
    }
}
