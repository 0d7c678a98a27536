/*
 * Exercises the password box and the screens it guards, the access-settings window that stores the
 * password and its guard flags in GDEPasswordData, the daily backup with export and import of the
 * data file, the restore offer of the profile list, and the reset of PlayerPrefs. Dialog and Box
 * build the confirmation dialog and the password box hidden, so a test can tell when an action
 * opens them. Type_Password drives the box directly with a key naming the guarded action.
 * Acces_Scene attaches the Preset_* components to the window's controls, so changing a control
 * writes the password data. Host feeds key presses and frames and collects requests such as Quit.
 */
using System;
using System.IO;
using GameDataEditor;
using SFB;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>Password box, access settings, backups and the reset of preferences.</summary>
public class PasswordBackupTests
{
    static Dialog_Box_UI Dialog()
    {
        var d = Game.Build<Dialog_Box_UI>();
        d.modalPanelObject.SetActive(false);
        return d;
    }

    static MDP_Box_UI Box()
    {
        var b = Game.Build<MDP_Box_UI>();
        b.modalPanelObject.SetActive(false);
        return b;
    }

    /// <summary>
    /// The key names the action run once the typed text matches the stored password; the keys used
    /// here are profil_options, module7, access_manager, evaluation and launch_moduleN.
    /// </summary>
    static void Type_Password(MDP_Box_UI box, string key, string text)
    {
        box.New_MDP(key, true);
        box.MDP.text = text;
        box.Click_Validation_Button();
    }

    /// <summary>The settings window as its scene holds it: each Preset_* on its field, wired.</summary>
    static Acces_Manager_UI Acces_Scene()
    {
        var acces = Game.Build<Acces_Manager_UI>();
        // Each Preset_* sits on the control it edits, and the control's event is forwarded to its
        // Preset_Change, as the scene binds it.
        var mdp = acces.MDP.gameObject.AddComponent<Preset_MDP>();
        acces.MDP.onEndEdit.AddListener(t => mdp.Preset_Change());
        // Preset_Access gets the three edition toggles; the tests expect them to be interactable
        // only while restricted access is on.
        var access = acces.Acces_Restreint.gameObject.AddComponent<Preset_Access>();
        access.Edition_Profiles = acces.Edition_Profiles;
        access.Edition_Modules = acces.Edition_Modules;
        access.Styles = acces.Edition_Styles;
        acces.Acces_Restreint.onValueChanged.AddListener(v => access.Preset_Change());
        var profiles = acces.Edition_Profiles.gameObject.AddComponent<Preset_Profiles_Access>();
        acces.Edition_Profiles.onValueChanged.AddListener(v => profiles.Preset_Change());
        var modules = acces.Edition_Modules.gameObject.AddComponent<Preset_Modules_Access>();
        acces.Edition_Modules.onValueChanged.AddListener(v => modules.Preset_Change());
        var styles = acces.Edition_Styles.gameObject.AddComponent<Preset_Styles_Access>();
        acces.Edition_Styles.onValueChanged.AddListener(v => styles.Preset_Change());
        var message = new GameObject("Panel_Message");
        Game.Wire(message.AddComponent<Panel_Message_UI>());
        message.AddComponent<CanvasGroup>();
        // The message object, wired and given a CanvasGroup, becomes the prefab the window
        // instantiates for its confirmation messages.
        acces.Panel_Message_Prefab = Host.Prefab(message);
        return acces;
    }

    [Fact]
    public void Right_password_opens_each_guarded_screen_wrong_one_warns_Escape_closes()
    {
        Game.Fresh();
        new GDEPasswordData("Password").MDP = "chat";
        Dialog();
        Game.Build<GDE_save_manager>();
        var box = Box();
        var acces = Game.Build<Acces_Manager_UI>();
        Game.Build<School_Levels>();
        var options = Game.Build<Profil_Options_UI>();
        var presets = Game.Build<Module_Presets_UI>();
        presets.Module7_Preset_Panel.AddComponent<Module7_Preset_UI>();
        Game.Run();

        acces.Click_Open_Button();
        box.MDP.text = "chien";
        // Return validates the box like its button: a wrong password shows the warning, keeps the
        // box open and leaves the guarded panel closed.
        Host.Press(KeyCode.Return);
        Host.Frame();
        Assert.True(box.Warning.activeSelf);
        Assert.True(box.modalPanelObject.activeSelf);
        Assert.False(acces.Panel.activeSelf);
        // Escape closes the box together with its blocker.
        Host.Press(KeyCode.Escape);
        Host.Frame();
        Assert.False(box.modalPanelObject.activeSelf);
        Assert.False(box.Blocker.activeSelf);

        acces.Click_Open_Button();
        // Opening the box again clears the earlier warning.
        Assert.False(box.Warning.activeSelf);
        box.MDP.text = "chat";
        Host.Press(KeyCode.Return);
        Host.Frame();
        Assert.True(acces.Panel.activeSelf);
        Assert.False(box.modalPanelObject.activeSelf);

        Type_Password(box, "profil_options", "chat");
        Assert.True(options.Options_Window.activeSelf);
        Type_Password(box, "module7", "chat");
        Assert.True(presets.Module7_Preset_Panel.activeSelf);

        // Each launch loads its scene, which takes the box with it: the next scene has its own.
        for (int n = 1; n <= 16; n++)
        {
            // Keys launch_module1 to launch_module15 start their own modules, and the key
            // evaluation starts module 3; Loaded[n - 1] checks that each launch added exactly one
            // scene, in order.
            Type_Password(Box(), n == 16 ? "evaluation" : "launch_module" + n, "chat");
            Assert.Equal(n == 16 ? 3 : n, Initialization.Active_Module);
            Assert.Equal("Module" + (n == 16 ? 3 : n), SceneManager.Loaded[n - 1]);
        }
    }

    [Fact]
    public void Forgotten_password_asks_the_unreachable_server_and_still_ends_on_the_mail_notice()
    {
        Game.Fresh();
        new GDEPasswordData("Password").MDP = "chat";
        var dialog = Dialog();
        var box = Box();
        Game.Run();

        // The first dialog asks to confirm; after Yes it closes, and half a simulated second later
        // it comes back with the second notice while the stored password is unchanged.
        box.mdp_oublie();
        Assert.Equal(Localisation.txt["Dialog_MDP_Desc1"], dialog.question.text);
        dialog.button1.onClick.Invoke();
        Assert.False(dialog.modalPanelObject.activeSelf);
        Game.Run(0.5f);

        Assert.True(dialog.modalPanelObject.activeSelf);
        Assert.Equal(Localisation.txt["Dialog_MDP_Desc2"], dialog.question.text);
        Assert.Equal("chat", new GDEPasswordData("Password").MDP);
    }

    [Fact]
    public void Access_settings_write_the_password_and_what_it_guards_then_those_screens_ask()
    {
        Game.Fresh();
        Dialog();
        Game.Build<GDE_save_manager>();
        var box = Box();
        var acces = Acces_Scene();
        var presets = Game.Build<Module_Presets_UI>();
        presets.Module7_Preset_Panel.AddComponent<Module7_Preset_UI>();
        Game.Run();

        acces.Click_Open_Button();
        // The empty text is accepted here and opens the window. While restricted access is off,
        // the edition toggles stay non-interactable, and the school-system label shows France.
        Type_Password(box, "access_manager", "");
        Assert.True(acces.Panel.activeSelf);
        Assert.False(acces.Edition_Modules.interactable);
        Assert.Equal("France", acces.School_System_Label.text);

        acces.MDP.text = "chat";
        // Setting the text does not raise onEndEdit, so it is invoked by hand to let Preset_MDP
        // write the password.
        acces.MDP.onEndEdit.Invoke("chat");
        acces.Acces_Restreint.isOn = true;
        Assert.True(acces.Edition_Modules.interactable);
        acces.Edition_Modules.isOn = true;
        acces.Edition_Styles.isOn = true;

        var data = new GDEPasswordData("Password");
        Assert.Equal("chat", data.MDP);
        Assert.True(data.MDP_Activated && data.Module_Parameters && data.Styles);
        // Only the toggles that were ticked are stored: profile edition stays off.
        Assert.False(data.Profile_Edition);

        // Opened again, the window shows what is stored, and the password stays.
        acces.Click_Close_Button();
        acces.Setup_Content();
        Assert.Equal("chat", acces.MDP.text);
        Assert.Equal("chat", new GDEPasswordData("Password").MDP);
        Assert.True(acces.Edition_Modules.isOn && !acces.Edition_Profiles.isOn);

        // While restricted access guards module parameters, opening the module 7 settings asks for
        // the password and leaves the panel closed.
        presets.Module_Preset_Authorization(7);
        Assert.True(box.modalPanelObject.activeSelf);
        Assert.False(presets.Module7_Preset_Panel.activeSelf);
        box.ClosePanel();

        // Turning restricted access off clears MDP_Activated, greys the edition toggles again and
        // lets the module 7 settings open directly.
        acces.Acces_Restreint.isOn = false;
        Assert.False(new GDEPasswordData("Password").MDP_Activated);
        Assert.False(acces.Edition_Modules.interactable);
        presets.Module_Preset_Authorization(7);
        Assert.False(box.modalPanelObject.activeSelf);
        Assert.True(presets.Module7_Preset_Panel.activeSelf);
    }

    [Fact]
    public void Backup_is_made_once_a_day_shown_restored_exported_and_imported()
    {
        string dir = Game.Fresh();
        var dialog = Dialog();
        var saver = Game.Build<GDE_save_manager>();
        var acces = Acces_Scene();
        Game.Run();
        string live = Path.Combine(dir, "gde_mod_data.bytes");
        string backup = Path.Combine(dir, "gde_mod_data_backup.bytes");
        string export = Path.Combine(dir, "export.bytes");

        // No backup yet: nothing to show or restore.
        acces.Open_Save_Management_Window();
        // Before any backup exists, the window shows the no-save text, and the restore button
        // opens no dialog.
        Assert.Equal(Localisation.txt["Save_System_noSaveData"], acces.Auto_Save_Date.text);
        acces.Click_Auto_Save_Loading_Button();
        Assert.False(dialog.modalPanelObject.activeSelf);

        new GDEPasswordData("Password").MDP = "chat";
        // The first save of the day also writes the backup, so both files match and the window
        // shows today's date.
        saver.Save(true);
        Assert.Equal(File.ReadAllText(live), File.ReadAllText(backup));
        acces.Open_Save_Management_Window();
        Assert.StartsWith("le " + DateTime.Today.ToString("dd-MM-yyyy") + " à ", acces.Auto_Save_Date.text);

        // Later the same day: the data is saved, the day's backup kept.
        new GDEPasswordData("Password").MDP = "souris";
        // Later the same day the save updates the live file only, so the backup still holds the
        // earlier password.
        Game.Run(3.5f);
        saver.Save(true);
        Assert.Contains("souris", File.ReadAllText(live));
        Assert.Contains("chat", File.ReadAllText(backup));

        // Without an Answer the file dialog is cancelled and nothing is exported; with one, the
        // live file is copied to that path and a message panel confirms it.
        acces.Click_Save_Button(); // cancelled dialog
        Assert.False(File.Exists(export));
        StandaloneFileBrowser.Answer(export);
        acces.Click_Save_Button();
        Assert.Equal(File.ReadAllText(live), File.ReadAllText(export));
        Assert.Equal(Localisation.txt["Save_System_Save_Message"],
            ((Panel_Message_UI)UnityEngine.Object.FindObjectOfType(typeof(Panel_Message_UI))).Message_Text.text);

        acces.Click_Auto_Save_Loading_Button();
        // Confirming the restore copies the backup over the live file and asks to quit.
        dialog.button1.onClick.Invoke();
        Assert.Equal(File.ReadAllText(backup), File.ReadAllText(live));
        Assert.Contains("Quit", Host.Requests);

        Host.Requests.Clear();
        StandaloneFileBrowser.Answer(export);
        acces.Click_Load_Button();
        dialog.button1.onClick.Invoke();
        Assert.Contains("Quit", Host.Requests);
        // Re-initialising the data reads the imported export, whose password is the later one.
        GDEDataManager.Init("gde_data");
        Assert.Equal("souris", new GDEPasswordData("Password").MDP);
    }

    [Fact]
    public void Profile_list_finds_the_backup_the_save_manager_wrote_and_restores_it_on_Yes()
    {
        string dir = Game.Fresh();
        var dialog = Dialog();
        var saver = Game.Build<GDE_save_manager>();
        new GDEPasswordData("Password").MDP = "chat";
        saver.Save(true);
        new GDEPasswordData("Password").MDP = "souris";
        // Writes the later password to the live file without touching the backup, so the two
        // differ when the profile list checks.
        GDEDataManager.Save();

        // Built inactive so the new-profile button can be renamed and moved into the container
        // first, as the list's scene holds it.
        var profils = Game.Build<Profils_UI>(null, null, false);
        profils.New_Profil_Button.name = "Button_Icon_New_Profile";
        profils.New_Profil_Button.transform.SetParent(profils.Profils_Container, false);
        profils.gameObject.SetActive(true);
        Game.Run();

        Assert.Equal(Localisation.txt["Dialog_Restaure_Desc"], dialog.question.text);
        // Yes restores the backup and asks to quit; after reloading, the backup's password is
        // back.
        dialog.button1.onClick.Invoke();
        Assert.Contains("Quit", Host.Requests);
        GDEDataManager.Init("gde_data");
        Assert.Equal("chat", new GDEPasswordData("Password").MDP);
    }

    [Fact]
    public void Reset_empties_the_preferences_only_after_Yes_then_asks_to_quit()
    {
        Game.Fresh();
        var dialog = Dialog();
        Game.Build<GDE_save_manager>();
        var reset = Game.Build<Reset_Player_Prefs>();
        Game.Run();
        PlayerPrefs.SetString("language", "english");
        PlayerPrefs.SetString("KEYBOARD", "QWERTY");

        reset.Reset_Playerprefs();
        // The second button (No) leaves the preferences and makes no request; only Yes deletes
        // them and asks to quit.
        dialog.button2.onClick.Invoke();
        Assert.True(PlayerPrefs.HasKey("KEYBOARD"));
        Assert.Empty(Host.Requests);

        reset.Reset_Playerprefs();
        Assert.Equal(Localisation.txt["Dialog_Delete_Prefs_Desc"], dialog.question.text);
        dialog.button1.onClick.Invoke();
        Assert.False(PlayerPrefs.HasKey("language") || PlayerPrefs.HasKey("KEYBOARD"));
        Assert.Contains("Quit", Host.Requests);
    }
}
