/*
 * Tests for saving, listing, opening, replacing and deleting word lists, first through
 * Load_save_manager's own file panels and then through the system file dialog route of
 * Load_save_Inputfield. Documents points the user documents folder at a fresh per-run directory,
 * so every file the tests write or check stays inside that directory.
 */
using System;
using System.IO;
using System.Linq;
using GameDataEditor;
using UnityEngine;
using Xunit;

public class WordListTests
{
    /// <summary>The documents folder of this run, inside its fresh data folder.</summary>
    public static string Documents(string dir)
    {
        string docs = Path.Combine(dir, "Documents");
        Directory.CreateDirectory(docs);
        // On Unix, .NET resolves MyDocuments from XDG_DOCUMENTS_DIR and HOME; the assert fails
        // early if the redirect did not take effect.
        Environment.SetEnvironmentVariable("HOME", dir);
        Environment.SetEnvironmentVariable("XDG_DOCUMENTS_DIR", docs);
        Assert.StartsWith(dir, Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments));
        return Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
    }

    [Fact]
    public void Word_lists_are_saved_listed_opened_replaced_and_deleted_in_the_documents_folder()
    {
        string documents = Documents(Game.Fresh());
        var ui = Presets_Scene.Panel<Module2_Preset_UI>(2, out var preset);
        ui.InputField_Module_List.gameObject.AddComponent<Preset_List1_coma>();
        Module_Presets_UI.Instance().Module_Preset_Authorization(2);
        var manager = Game.Build<Load_save_manager>();
        manager.Panel_Message_Prefab = Presets_Scene.Message_Prefab();
        var item = Game.Build<File_List_Item_Script>("File_Item");
        manager.file_list_item = Host.Prefab(item.gameObject);
        Host.Frame();
        // After one frame exactly one folder exists under documents, and the word list files are
        // written there.
        string folder = Directory.GetDirectories(documents).Single();

        // save "animaux" from the field, then open the panel again: it is listed
        ui.InputField_Module_List.text = "chat, chien";
        // The first call opens the save panel; the name, Set_Target_Path and
        // Save_File_Word_List_try then write the field text with a trailing newline.
        manager.Save_File_Word_List();
        manager.File_Name_Field.text = "animaux";
        manager.Set_Target_Path();
        manager.Save_File_Word_List_try();
        Assert.Equal("chat, chien\n", File.ReadAllText(folder + "/animaux"));
        Assert.Equal(1, Presets_Scene.Messages());
        // Opening the save panel again lists the saved file as a row.
        manager.Save_File_Word_List();
        var row = manager.save_file_container.GetComponentsInChildren<File_List_Item_Script>().Single();
        Assert.Equal("animaux", row.file_name.text);

        // saving under a listed name asks first, then replaces
        ui.InputField_Module_List.text = "lion,loup";
        // Selecting a row copies its name into the name field, so the next save hits an existing
        // file and asks via Panel_Remplacement before Conclusion overwrites it.
        row.Select_File();
        Assert.Equal("animaux", manager.File_Name_Field.text);
        manager.Save_File_Word_List_try();
        Assert.True(manager.Panel_Remplacement.activeSelf);
        manager.Save_File_Word_List_Conclusion();
        Assert.Equal("lion,loup\n", File.ReadAllText(folder + "/animaux"));

        // open it into the field and the preset
        ui.InputField_Module_List.text = "";
        manager.Open_File_Word_List();
        Host.Frame();
        var open = manager.open_file_container.GetComponentsInChildren<File_List_Item_Script>().Single();
        open.Select_File();
        Assert.True(manager.Open_Button.interactable);
        // Opening "lion,loup\n" splits on commas into the preset's Module_List1, puts the text
        // into the field without the newline, and closes the panel.
        manager.Open_File_Word_List_Conclusion();
        Assert.Equal(new[] { "lion", "loup" }, new GDEModule_PresetsData(preset.Key).Module_List1);
        Assert.Equal("lion,loup", ui.InputField_Module_List.text);
        Assert.False(manager.Panel.activeSelf);

        // delete from the open list: gone from the folder and the list
        manager.Open_File_Word_List();
        Host.Frame();
        // The row's Delete_File is followed by the manager's; after a frame the file and its row
        // are gone.
        manager.open_file_container.GetComponentsInChildren<File_List_Item_Script>().Single().Delete_File();
        manager.Delete_File();
        Host.Frame();
        Assert.False(File.Exists(folder + "/animaux"));
        Assert.Empty(manager.open_file_container.GetComponentsInChildren<File_List_Item_Script>());
    }

    [Fact]
    public void The_file_dialog_route_saves_and_opens_a_list_and_a_cancel_does_nothing()
    {
        string docs = Documents(Game.Fresh());
        var profil = new GDEProfilsData("Empty_Profil").ShallowClone();
        Initialization.Active_Profil = profil.Key;
        var field = Game.Build<UnityEngine.UI.InputField>("Liste");
        var io = field.gameObject.AddComponent<Load_save_Inputfield>();
        io.Panel_Message_Prefab = Presets_Scene.Message_Prefab();

        field.text = "chat,chien";
        // Answer supplies the path the next file dialog returns.
        SFB.StandaloneFileBrowser.Answer(docs + "/liste.txt");
        io.Save_Inpufield();
        Assert.Equal("chat,chien\n", File.ReadAllText(docs + "/liste.txt"));
        Assert.Equal(1, Presets_Scene.Messages());

        // With no answer supplied, saving and opening change nothing: the field keeps its text and
        // only one file exists.
        io.Save_Inpufield();
        io.Open_Words_List();
        Assert.Equal("chat,chien", field.text);
        Assert.Single(Directory.GetFiles(docs));

        SFB.StandaloneFileBrowser.Answer(docs + "/liste.txt");
        field.text = "";
        io.Open_Words_List();
        // This route puts the file text into the field as it is, trailing newline included.
        Assert.Equal("chat,chien\n", field.text);
    }
}
