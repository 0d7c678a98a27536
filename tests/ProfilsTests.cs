/*
 * Tests of the profiles scene, driven through the same calls a player's clicks make. Profils_Scene
 * builds the scene's services and windows, most of them inactive so that prefabs and listeners can
 * be wired before they are switched on. Its helpers create and choose profiles through those
 * windows. The tests then check the list rows and the GDE data. Many of them call
 * GDEDataManager.Init("gde_data") before asserting, so the values are read back from the saved
 * data rather than from the objects in memory. Each test constructs its own scene, and the
 * constructor calls Game.Fresh before anything else.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GameDataEditor;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>The profiles scene: list, edit window, teacher options, avatar window, modules panel.</summary>
public class Profils_Scene
{
    /// <summary>
    /// The windows the tests drive. Portrait_Actif is a separate portrait that stays inactive until
    /// the avatar test switches it on to watch picks being redrawn.
    /// </summary>
    public Profils_UI Liste;
    public Profil_Edition_UI Edition;
    public Profil_Options_UI Options;
    public Portrait_UI Portraits;
    public Modules_UI Modules;
    public Dialog_Box_UI Dialog;
    public MDP_Box_UI MDP;
    public Profil_List_Item_UI Portrait_Actif;

    public Profils_Scene()
    {
        Game.Fresh();
        // Set before any component is built.
        Initialization.Version = "famille";
        // These services have no field here because the tests never touch them directly; they only
        // have to be present in the scene.
        Game.Build<GDE_save_manager>(); Game.Build<School_Levels>(); Game.Build<Monitoring>(); Game.Build<Support>();
        Game.Build<Achievements_Manager>(); Game.Build<Typing_Speed_UI>(); Game.Build<Update_Profil>();
        Dialog = Game.Build<Dialog_Box_UI>();
        MDP = Game.Build<MDP_Box_UI>();

        Liste = Game.Build<Profils_UI>(active: false);
        Liste.Profil_ListItem_Prefab = Prefab<Profil_List_Item_UI>();
        Liste.New_Profil_Button.name = "Button_Icon_New_Profile";
        Liste.New_Profil_Button.transform.SetParent(Liste.Profils_Container, false);

        Edition = Game.Build<Profil_Edition_UI>(active: false);
        Edition.Profil_Image_Prefab = Prefab<Profil_Image_List_Item_UI>();
        Edition.Panel_Message_Prefab = Prefab<Panel_Message_UI>();
        Edition.Panel_Message_Prefab.AddComponent<CanvasGroup>();
        // These listeners ignore the new value and just call the handler. Setting .text or .value
        // from a test therefore runs the same checks a keystroke would, and that is what makes
        // Validation_Button interactable once a name is set.
        Edition.Name_InputField.onValueChanged.AddListener(_ => Edition.Name_Input_Event());
        Edition.Level_Dropdown.onValueChanged.AddListener(_ => Edition.Select_Level_Event());

        Options = Game.Build<Profil_Options_UI>(active: false);
        Options.Panel_Message_Prefab = Edition.Panel_Message_Prefab;
        Options.Toggle_Progression_Auto.onValueChanged.AddListener(_ => Options.Switch_Progression_Auto());

        Portraits = Game.Build<Portrait_UI>(active: false);
        Portraits.Profil_Image_Prefab = Prefab<Profil_Image_List_Item_UI>();
        Portraits.Profil_Image_Prefab.GetComponent<Profil_Image_List_Item_UI>().Portrait_screen = true;
        Portraits.Pet_Image_Prefab = Prefab<Pet_Image_List_Item_UI>();
        Portraits.Frame_Image_Prefab = Prefab<Frame_Image_List_Item_UI>();
        Portraits.Smiley_Image_Prefab = Prefab<Smiley_Image_List_Item_UI>();
        Portraits.no_Pet_Prefab = Prefab<no_Pet_Image_List_Item>();
        Portraits.no_Frame_Prefab = Prefab<no_Frame_Image_List_Item>();
        Portraits.no_Smiley_Prefab = Prefab<no_Smiley_Image_List_Item>();

        Modules = Game.Build<Modules_UI>(active: false);
        Modules.Profil_Image = Game.Build<Profil_List_Item_UI>("Profil_Image", Modules.transform);

        // All five windows are switched on together, after every field they read has been set.
        foreach (var c in new Component[] { Liste, Edition, Options, Portraits, Modules }) c.gameObject.SetActive(true);
        Portrait_Actif = Game.Build<Profil_List_Item_UI>("Portrait_Actif", null, false);
        // Refresh_Portrait is added while Portrait_Actif is still inactive, so it only starts
        // working once a test activates the object.
        Portrait_Actif.gameObject.AddComponent<Refresh_Portrait>();
        // Lets the newly activated components run a first frame.
        Game.Run(0.05f);
    }

    static GameObject Prefab<T>() where T : Component
    {
        // Every prefab made here also gets a Button.
        var go = Game.Prefab<T>();
        go.AddComponent<Button>();
        return go;
    }

    /// <summary>The images a window lists.</summary>
    public static List<T> Cards<T>(Transform container) where T : Component
    {
        // Enumerating a Transform yields only its direct children. Each child is mapped to its T,
        // and Unity's bool conversion drops the children without one. For example, a container
        // holding the "+" button and two rows gives two items.
        return container.Cast<Transform>().Select(t => t.GetComponent<T>()).Where(c => c).ToList();
    }

    public List<Profil_List_Item_UI> Rows() { return Cards<Profil_List_Item_UI>(Liste.Profils_Container); }

    /// <summary>The "+" button of the list, a name, a level (dropdown index), a picture, Save, then "No" to the evaluation.</summary>
    public GDEProfilsData Creer(string nom, int niveau, string image)
    {
        // Opens the edit window, as test 3 asserts. Step by step: First throws if no card has that
        // sprite name. The check asserts that the name made the form valid. button2 answers "No"
        // to the evaluation. The returned wrapper points at Initialization.Active_Profil, so
        // creation has to leave the new profile active.
        Liste.Profil_Creation_Authorization();
        Edition.Name_InputField.text = nom;
        Edition.Level_Dropdown.value = niveau;
        Cards<Profil_Image_List_Item_UI>(Edition.Profil_Images_Container).First(c => c.My_Sprite_Name == image).Select();
        Assert.True(Edition.Validation_Button.interactable);
        Game.Run(3.1f);
        Edition.Click_Button_Save();
        Dialog.button2.onClick.Invoke();
        Game.Run(3.1f);
        return new GDEProfilsData(Initialization.Active_Profil);
    }

    /// <summary>A click on a row opens the modules screen (which saves); the player then takes a few seconds.</summary>
    public void Choisir(string nom)
    {
        // First throws when no row shows that name.
        Rows().First(r => r.Profil_Name.text == nom).Click_Start_Button();
        Game.Run(3.1f);
    }

    /// <summary>
    /// Inactive items, such as the Empty_Profil template (test 3 checks it stays inactive), are
    /// left out.
    /// </summary>
    public static List<GDEProfilsData> Profils() { return GDEDataManager.GetAllItems<GDEProfilsData>().Where(p => p.Active).ToList(); }
}

public class ProfilsTests
{
    [Fact]
    public void List_shows_live_or_archived_purges_incomplete_and_migrates_older_profiles()
    {
        // Tom is archived. Léa is given an older version with money and zeroed module limits, so
        // the migration can be checked for what it keeps and what it resets. A third creation is
        // opened but never saved, which leaves an incomplete active profile and its presets
        // behind.
        var s = new Profils_Scene();
        var lea = s.Creer("Léa", 3, "Profile_Image_01");
        var tom = s.Creer("Tom", 1, "Profile_Image_02");
        tom.Archived = true;
        Application.version = "1.10";
        lea.Version = "1.9";
        lea.Money = 40;
        new GDEModule_PresetsData(lea.Ref_Module1).Max_Game_Duration = 0;
        new GDEModule_PresetsData(lea.Ref_Module1).Max_Lifes = 0;
        s.Liste.Profil_Creation_Authorization();   // left without saving
        string abandon = Initialization.Active_Profil;
        string abandonModule = new GDEProfilsData(abandon).Ref_Module4;

        // Loading the live list shows only Léa. It removes the unsaved profile together with its
        // module preset, and it re-creates Léa under a new key with the current version. Money and
        // picture carry over, while Max_Game_Duration goes back to 180 and the portraits list
        // holds 16 entries.
        s.Liste.Setup_Content(false);
        Assert.Equal(new[] { "Léa" }, s.Rows().Select(r => r.Profil_Name.text));
        Assert.DoesNotContain(GDEDataManager.GetAllItems<GDEProfilsData>(), p => p.Key == abandon);
        Assert.DoesNotContain(GDEDataManager.GetAllItems<GDEModule_PresetsData>(), m => m.Key == abandonModule);
        var migre = Profils_Scene.Profils().Single(p => p.Name == "Léa");
        Assert.NotEqual(lea.Key, migre.Key);
        Assert.Equal(Application.version, migre.Version);
        Assert.Equal(40, migre.Money);
        Assert.Equal("Profile_Image_01", migre.Image);
        Assert.Equal(180f, new GDEModule_PresetsData(migre.Ref_Module1).Max_Game_Duration);
        Assert.Equal(16, migre.portraits.Count);

        // With true, the archive list shows only Tom, shows the archive title, and hides "+".
        s.Liste.Setup_Content(true);
        Assert.Equal(new[] { "Tom" }, s.Rows().Select(r => r.Profil_Name.text));
        Assert.True(s.Liste.Titre_profils_archives.activeSelf);
        Assert.False(s.Liste.New_Profil_Button.activeSelf);
    }

    [Fact]
    public void With_no_profile_left_the_daily_backup_is_offered_and_restored()
    {
        var s = new Profils_Scene();
        var lea = s.Creer("Léa", 3, "Profile_Image_01");
        // Choosing a profile opens the modules screen, whose save also writes the backup file
        // under persistentDataPath.
        s.Choisir("Léa");   // the modules screen saves with the daily backup
        Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "gde_mod_data_backup.bytes")));
        // An empty name is enough to keep Léa out of the rows, which leaves the list empty.
        lea.Name = "";
        s.Liste.Setup_Content(false);

        Assert.Empty(s.Rows());
        Assert.True(s.Dialog.modalPanelObject.activeSelf);
        Assert.Equal(Localisation.txt["Dialog_Restaure_Title"], s.Dialog.title.text);
        // Accepting the restore asks the host to quit. After reloading gde_data, Léa is there
        // again.
        s.Dialog.button1.onClick.Invoke();
        Assert.Contains("Quit", Host.Requests);
        GDEDataManager.Init("gde_data");
        Assert.Equal("Léa", Profils_Scene.Profils().Single().Name);
    }

    [Fact]
    public void Create_clones_template_and_presets_saves_name_level_picture_and_caps_at_two()
    {
        var s = new Profils_Scene();
        s.Liste.Profil_Creation_Authorization();
        Assert.True(s.Edition.Edit_Window.activeSelf);
        // The edit window offers 12 pictures. The level and picture are chosen first, and Save
        // stays disabled until a name is typed.
        Assert.Equal(12, Profils_Scene.Cards<Profil_Image_List_Item_UI>(s.Edition.Profil_Images_Container).Count);
        s.Edition.Level_Dropdown.value = 3;
        Profils_Scene.Cards<Profil_Image_List_Item_UI>(s.Edition.Profil_Images_Container)[1].Select();
        Assert.False(s.Edition.Validation_Button.interactable);   // no name yet
        s.Edition.Name_InputField.text = "Léa";
        Assert.True(s.Edition.Validation_Button.interactable);
        Game.Run(3.1f);
        s.Edition.Click_Button_Save();
        // The evaluation question contains the speed for dropdown index 3, which maps to
        // School_Level_CM1: 60 / 6 = 10.0, also stored as the third entry of vitesse_de_frappe.
        Assert.Contains("10.0", s.Dialog.question.text);   // CM1: 60 / 6
        s.Dialog.button2.onClick.Invoke();
        Game.Run(3.1f);

        // "+" is visible with one profile and hidden once a second one exists.
        Assert.True(s.Liste.New_Profil_Button.activeSelf);
        s.Creer("Tom", 1, "Profile_Image_03");
        Assert.False(s.Liste.New_Profil_Button.activeSelf);
        Assert.Equal(new[] { "Léa", "Tom" }, s.Rows().Select(r => r.Profil_Name.text));

        GDEDataManager.Init("gde_data");
        var lea = Profils_Scene.Profils().Single(p => p.Name == "Léa");
        Assert.Equal("Profile_Image_02", lea.Image);
        Assert.Equal("School_Level_CM1", lea.niveau_scolaire);
        Assert.Equal(new List<float> { 0f, 0f, 10f }, lea.vitesse_de_frappe);
        // Each new profile gets its own preset clones, and each clone keeps its module number. For
        // example, Ref_Module4 points at a preset with Module 4, and Léa's and Tom's Ref_Module1
        // keys differ.
        Assert.Equal(4, new GDEModule_PresetsData(lea.Ref_Module4).Module);
        Assert.Equal(15, new GDEModule_PresetsData(lea.Ref_Module15).Module);
        Assert.NotEqual(lea.Ref_Module1, Profils_Scene.Profils().Single(p => p.Name == "Tom").Ref_Module1);
        Assert.False(new GDEProfilsData("Empty_Profil").Active);
    }

    [Fact]
    public void Edit_saves_new_name_and_level_and_keeps_the_profiles_own_picture()
    {
        var s = new Profils_Scene();
        s.Creer("Léa", 3, "Profile_Image_01");
        // Tom's picture is the last one selected. The edit below must still save Léa's own picture
        // and not that last selection.
        s.Creer("Tom", 1, "Profile_Image_05");   // the last picture clicked belongs to Tom
        s.Choisir("Léa");
        s.Modules.Profil_Edit_Authorization();
        Assert.Equal("Léa", s.Edition.Name_InputField.text);
        Assert.True(s.Edition.Validation_Button.interactable);
        s.Edition.Name_InputField.text = "Léane";
        // Index 4 maps to School_Level_CM2.
        s.Edition.Level_Dropdown.value = 4;
        s.Edition.Click_Button_Save();
        s.Dialog.button2.onClick.Invoke();
        Game.Run(3.1f);

        Assert.Equal(new[] { "Léane", "Tom" }, s.Rows().Select(r => r.Profil_Name.text));
        GDEDataManager.Init("gde_data");
        var lea = Profils_Scene.Profils().Single(p => p.Name == "Léane");
        Assert.Equal("Profile_Image_01", lea.Image);
        Assert.Equal("School_Level_CM2", lea.niveau_scolaire);
        Assert.Equal("Profile_Image_05", Profils_Scene.Profils().Single(p => p.Name == "Tom").Image);
    }

    [Fact]
    public void Delete_after_yes_removes_profile_and_presets_from_list_and_saved_data()
    {
        var s = new Profils_Scene();
        var lea = s.Creer("Léa", 3, "Profile_Image_01");
        var tom = s.Creer("Tom", 1, "Profile_Image_02");
        s.Choisir("Léa");
        s.Modules.Profil_Edit_Authorization();
        // The first "No" keeps both profiles. "Yes" then removes Léa from the rows, closes the
        // modules panel and shows the confirmation message.
        s.Edition.Click_Button_Delete_Profil();
        s.Dialog.button2.onClick.Invoke();   // "No" keeps it
        Assert.Equal(2, Profils_Scene.Profils().Count);
        s.Edition.Click_Button_Delete_Profil();
        s.Dialog.button1.onClick.Invoke();
        Assert.Equal(new[] { "Tom" }, s.Rows().Select(r => r.Profil_Name.text));
        Assert.False(s.Modules.Modules_Panel.activeSelf);
        Assert.Equal(Localisation.txt["Dialog_Delete_Profile_Confirm"], Object.FindObjectOfType<Panel_Message_UI>().Message_Text.text);
        Game.Run(3.1f);

        s.Choisir("Tom");
        // The options window has a second delete path, used here for Tom.
        s.Options.Setup_Content();
        s.Options.Click_Button_Delete_Profil();
        s.Dialog.button1.onClick.Invoke();
        Assert.Empty(s.Rows());

        GDEDataManager.Init("gde_data");
        // After the reload only the template profile is left. The deleted profiles' presets are
        // gone, while the Default_Module presets remain.
        Assert.DoesNotContain(GDEDataManager.GetAllItems<GDEProfilsData>(), p => p.Key != "Empty_Profil");
        var presets = GDEDataManager.GetAllItems<GDEModule_PresetsData>().Select(m => m.Key).ToList();
        Assert.DoesNotContain(lea.Ref_Module1, presets);
        Assert.DoesNotContain(tom.Ref_Module15, presets);
        Assert.Contains("Default_Module1", presets);
    }

    [Fact]
    public void Teacher_options_after_password_write_every_field_and_refuse_an_empty_name()
    {
        var s = new Profils_Scene();
        s.Creer("Léa", 3, "Profile_Image_01");
        s.Creer("Tom", 1, "Profile_Image_02");
        // Sets the stored password so that the same value typed into the password box opens the
        // options window.
        new GDEPasswordData("Password").MDP = "1234";
        s.Choisir("Léa");
        s.Options.Click_Open_Button();
        s.MDP.MDP.text = "1234";
        s.MDP.Click_Validation_Button();
        Assert.True(s.Options.Options_Window.activeSelf);
        Assert.Equal("Léa", s.Options.Name_InputField.text);
        Assert.Equal(3, s.Options.Level_Dropdown.value);

        // An empty name, and later an empty gold field, both leave the window open and the saved
        // name unchanged.
        s.Options.Name_InputField.text = "";
        s.Options.Validation();
        Assert.True(s.Options.Options_Window.activeSelf);
        Assert.Equal("Léa", new GDEProfilsData(Initialization.Active_Profil).Name);
        s.Options.Name_InputField.text = "Léane";
        s.Options.Gold_InputField.text = "";
        s.Options.Validation();
        Assert.True(s.Options.Options_Window.activeSelf);
        Assert.Equal("Léa", new GDEProfilsData(Initialization.Active_Profil).Name);

        s.Options.Name_InputField.text = "Léane";
        s.Options.Gold_InputField.text = "120";
        // Index 5 maps to School_Level_6eme, whose stored speed is 15. Turning on automatic
        // progression makes the module-lock group non-interactable. Archiving takes Léa out of the
        // live rows once Validation succeeds.
        s.Options.Level_Dropdown.value = 5;
        s.Options.toggle_blocage_module2.isOn = true;
        s.Options.toggle_blocage_module5.isOn = true;
        Assert.True(s.Options.Toggle_Son_Victoire.isOn);
        s.Options.Toggle_Son_Victoire.isOn = false;
        s.Options.Toggle_Progression_Auto.isOn = true;
        Assert.False(s.Options.CanvasGroup_Blocage.interactable);
        s.Options.Toggle_Archivage.isOn = true;
        s.Options.Validation();
        Assert.False(s.Options.Options_Window.activeSelf);
        Assert.Equal(new[] { "Tom" }, s.Rows().Select(r => r.Profil_Name.text));

        var lea = Profils_Scene.Profils().Single(p => p.Name == "Léane");
        Assert.Equal(120, lea.Money);
        Assert.Equal("School_Level_6eme", lea.niveau_scolaire);
        Assert.Equal(15f, lea.vitesse_de_frappe[2]);
        Assert.Equal(new List<int> { 2, 5 }, lea.blocage_modules);
        Assert.True(lea.Archived && !lea.son_victoire && lea.mode_automatique);
        Assert.NotEqual("", lea.last_evaluation);
    }

    [Fact]
    public void Avatar_chooser_lists_owned_and_starting_items_and_writes_and_redraws_a_pick()
    {
        var s = new Profils_Scene();
        var lea = s.Creer("Léa", 3, "Profile_Image_01");
        // Adding an owned portrait and an owned pet changes which cards the chooser lists.
        lea.portraits.Add("Profile_Image_13"); lea.Set_portraits();
        lea.pets.Add("Pet_Chat"); lea.Set_pets();
        s.Portrait_Actif.gameObject.SetActive(true);
        var c = s.Portraits.Profil_Images_Container;

        // 13 portraits are listed, and the selector marks the profile's current picture. Selecting
        // a card redraws Portrait_Actif straight away.
        s.Portraits.Setup_Content("Profil");
        var portraits = Profils_Scene.Cards<Profil_Image_List_Item_UI>(c);
        Assert.Equal(13, portraits.Count);
        Assert.True(portraits.Single(p => p.My_Sprite_Name == "Profile_Image_01").Selector.activeSelf);
        portraits.Single(p => p.My_Sprite_Name == "Profile_Image_13").Select();
        Assert.Equal("Profile_Image_13", s.Portrait_Actif.Profil_Image.sprite.name);

        s.Portraits.Setup_Content("Pet");
        // Only the owned pet is listed, plus one "no pet" card.
        Assert.Equal(new[] { "Pet_Chat" }, Profils_Scene.Cards<Pet_Image_List_Item_UI>(c).Select(p => p.My_Sprite_Name));
        Assert.Single(Profils_Scene.Cards<no_Pet_Image_List_Item>(c));
        Profils_Scene.Cards<Pet_Image_List_Item_UI>(c)[0].Select();
        Assert.True(s.Portrait_Actif.Pet_Image.gameObject.activeSelf);
        Assert.Equal("Pet_Chat", s.Portrait_Actif.Pet_Image.sprite.name);

        s.Portraits.Setup_Content("Smiley");
        // Six smileys are listed; the card at index 2 is Smiley_003.
        Assert.Equal(6, Profils_Scene.Cards<Smiley_Image_List_Item_UI>(c).Count);
        Profils_Scene.Cards<Smiley_Image_List_Item_UI>(c)[2].Select();
        Assert.Equal("Smiley_003", s.Portrait_Actif.Smiley_Image.sprite.name);

        s.Portraits.Setup_Content("Frame");
        // Only the default frame is listed. Picking "no frame" after it hides the frame image, and
        // the saved cadre ends up empty.
        Assert.Equal(new[] { "Recompense_Frame_default" }, Profils_Scene.Cards<Frame_Image_List_Item_UI>(c).Select(p => p.My_Sprite_Name));
        Profils_Scene.Cards<Frame_Image_List_Item_UI>(c)[0].Select();
        Profils_Scene.Cards<no_Frame_Image_List_Item>(c)[0].Select();
        Assert.False(s.Portrait_Actif.Frame_Image.gameObject.activeSelf);
        Game.Run(3.1f);
        // Closing the window saves, so after the reload all four picks read back from the saved
        // data.
        s.Portraits.Close_Portrait_Window();

        GDEDataManager.Init("gde_data");
        lea = Profils_Scene.Profils().Single();
        Assert.Equal(("Profile_Image_13", "Pet_Chat", "Smiley_003", ""), (lea.Image, lea.pet, lea.smiley, lea.cadre));
    }
}
