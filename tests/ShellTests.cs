/*
 * Tests for shell-level behaviour: terms of use, quitting and the escape key, speech, cursor
 * hiding, seasonal events, the file-browser samples and the file manager panel. Each test starts
 * from Game.Fresh, builds components with Game.Build and advances frames or seconds with Game.Run.
 * Outside effects are read from Host.Requests, SceneManager.Loaded, Speaker.Instance.Spoken and
 * files in the directory that Fresh returns.
 */
using System;
using System.IO;
using System.Linq;
using Crosstales.RTVoice;
using SFB;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class ShellTests
{
    /// <summary>
    /// On the first launch the terms window shows. After accepting, a second CGU_UI with the same
    /// version keeps the window hidden, so the acceptance outlives the first component. It also
    /// labels the version as "CGU v2".
    /// </summary>
    [Fact]
    public void Terms_show_until_accepted_and_the_policy_link_opens()
    {
        Game.Fresh();
        var terms = Game.Build<CGU_UI>();
        terms.CGU_version = "2";
        Game.Run();
        Assert.True(terms.CGU_Window.activeSelf);
        terms.Click_Button_Accept();

        var next_launch = Game.Build<CGU_UI>();
        next_launch.CGU_version = "2";
        Game.Run();
        Assert.False(next_launch.CGU_Window.activeSelf);
        Assert.Equal("CGU v2", next_launch.CGU_version_Text.text);

        Game.Build<Privacy_Policy_Script>().Go_To_Privacy_Policy();
        // The privacy link opens a URL on the downloads.example host and makes exactly one
        // request.
        Assert.StartsWith("OpenURL:https://downloads.example/", Host.Requests.Single());
    }

    /// <summary>
    /// Quit opens a confirmation. Answering with button2 does nothing, while button1 shows
    /// Canvas_Quit and records a single Quit request.
    /// </summary>
    [Fact]
    public void Quit_asks_first_escape_presses_the_back_button_unless_a_settings_panel_is_open()
    {
        Game.Fresh();
        var dialog = Game.Build<Dialog_Box_UI>();
        var quit = Game.Build<Application_Quit>();
        quit.Canvas_Quit.SetActive(false);
        quit.Quit();
        dialog.button2.onClick.Invoke();
        Assert.Empty(Host.Requests);
        quit.Quit();
        dialog.button1.onClick.Invoke();
        Assert.True(quit.Canvas_Quit.activeSelf);
        Assert.Equal("Quit", Host.Requests.Single());

        var presets = Game.Build<Module_Presets_UI>();
        Game.Build<Profil_Options_UI>();
        Game.Build<Styles_UI>();
        var back = Game.Build<Escape_Go_Back_Modules>(active: false);
        // The back object gets a Button that loads the menu; the listener is added while the
        // object is inactive, so the escape script finds it when it starts.
        back.gameObject.AddComponent<Button>().onClick.AddListener(() => Game.Build<Go_To_Menu_Script>().Click_Go_To_Menu());
        back.gameObject.SetActive(true);
        Game.Run();
        // While the preset panel is open, Escape loads no scene. Once the panel is closed, Escape
        // presses the back button and Main_Menu is loaded once.
        presets.Module3_Preset_Panel.SetActive(true);
        Host.Press(KeyCode.Escape);
        Game.Run();
        Assert.Empty(SceneManager.Loaded);

        presets.Module3_Preset_Panel.SetActive(false);
        Host.Press(KeyCode.Escape);
        Game.Run();
        Assert.Equal("Main_Menu", SceneManager.Loaded.Single());
    }

    /// <summary>
    /// With no language set, "5" is spoken as "cinq" with the fr-FR voice. In English, "Hello" uses
    /// en-US. The German "Hallo" adds nothing to Spoken, so the list holds exactly two entries.
    /// Stop leaves the speaker silent.
    /// </summary>
    [Fact]
    public void Speech_says_a_single_character_as_its_word_with_the_language_voice()
    {
        Game.Fresh();
        Game.Build<Game_Sounds>();
        var speaker = Game.Build<RT_Speaker_Script>();
        speaker.Speak("5");
        PlayerPrefs.SetString("language", "english");
        speaker.Speak("Hello", true);
        PlayerPrefs.SetString("language", "german");
        speaker.Speak("Hallo");
        Assert.Equal(new[] { ("cinq", "fr-FR"), ("Hello", "en-US") }, Speaker.Instance.Spoken);
        speaker.Stop();
        Assert.False(Speaker.Instance.isSpeaking);
    }

    [Fact]
    public void Cursor_hides_after_three_still_seconds_and_shows_on_move()
    {
        Game.Fresh();
        var cursor = Game.Build<Cursor_Manager>();
        Game.Run();
        // is_active(false) hides the cursor at once. Moving the mouse shows it again.
        cursor.is_active(false);
        Assert.False(Cursor.visible);
        Host.MousePosition = new Vector3(40, 30);
        Game.Run();
        Assert.True(Cursor.visible);
        // The cursor is still visible after 2.5 seconds without movement and hidden after 3.5
        // seconds, so the hide threshold falls between those two times.
        Game.Run(2.5f);
        Assert.True(Cursor.visible);
        Game.Run(1f);
        Assert.False(Cursor.visible);
        cursor.is_active(true);
        Assert.True(Cursor.visible);
    }

    /// <summary>
    /// Change stores the event key in Initialization.Active_Event. Each event-aware sprite is then
    /// named after that key, for example module_lettres_Event_Halloween.
    /// </summary>
    [Fact]
    public void Events_change_by_button_and_choose_their_art()
    {
        Game.Fresh();
        Game.Build<Change_Event>().Change("Event_Halloween");
        Assert.Equal("Event_Halloween", Initialization.Active_Event);
        var letters = Game.Build<Background_Lettres_event>();
        var saucer = Game.Build<Soucoupe_event>();
        // The active scene is set to Module4 and the Image is added while the lion is inactive, so
        // when it enables it puts Module4_Lion into that Image.
        SceneManager.SetActiveSceneName("Module4");
        var lion = Game.Build<GetLion>(active: false);
        lion.gameObject.AddComponent<Image>();
        lion.gameObject.SetActive(true);
        Game.Run();
        Assert.Equal("module_lettres_Event_Halloween", letters.background_spriteRenderer.sprite.name);
        Assert.Equal("soucoupe_Event_Halloween", saucer.soucoupe.sprite.name);
        Assert.Same(lion.Module4_Lion, lion.GetComponent<Image>().sprite);
    }

    [Fact]
    public void File_samples_read_the_chosen_files_and_write_a_red_png()
    {
        string dir = Game.Fresh();
        File.WriteAllText(Path.Combine(dir, "a.txt"), "abc");
        File.WriteAllText(Path.Combine(dir, "b.txt"), "def");
        var save = Game.Build<CanvasSampleSaveFileImage>();
        var open_image = Game.Build<CanvasSampleOpenFileImage>();
        var open_text = Game.Build<CanvasSampleOpenFileText>();
        var open_texts = Game.Build<CanvasSampleOpenFileTextMultiple>();
        Game.Run();

        // The first save click has no queued answer, which acts like a cancelled dialog, so no PNG
        // is written. Every later click is preceded by the path or paths the browser should
        // return.
        save.GetComponent<Button>().onClick.Invoke();
        Assert.Empty(Directory.GetFiles(dir, "*.png"));
        StandaloneFileBrowser.Answer(Path.Combine(dir, "red.png"));
        save.GetComponent<Button>().onClick.Invoke();
        StandaloneFileBrowser.Answer(Path.Combine(dir, "red.png"));
        open_image.GetComponent<Button>().onClick.Invoke();
        StandaloneFileBrowser.Answer(Path.Combine(dir, "a.txt"));
        open_text.GetComponent<Button>().onClick.Invoke();
        StandaloneFileBrowser.Answer(Path.Combine(dir, "a.txt"), Path.Combine(dir, "b.txt"));
        open_texts.GetComponent<Button>().onClick.Invoke();
        Game.Run();

        byte[] png = File.ReadAllBytes(Path.Combine(dir, "red.png"));
        // The saved file starts with the PNG signature, and reading it back through the image
        // sample gives a texture 100 pixels wide.
        Assert.Equal(new byte[] { 137, 80, 78, 71 }, png.Take(4));
        Assert.Equal(100, open_image.output.texture.width);
        Assert.Equal("abc", open_text.output.text);
        // Two chosen text files are read and joined in the order they were picked.
        Assert.Equal("abcdef", open_texts.output.text);
    }

    [Fact]
    public void File_panel_saves_lists_and_deletes_in_its_documents_folder()
    {
        // Game.Fresh's directory is passed through WordListTests.Documents. Starting File_manager
        // creates the YourFolderName folder inside the returned documents folder.
        string documents = WordListTests.Documents(Game.Fresh());
        var item = Game.Build<File_List_Item_Script>(active: false);
        // The row template is registered as a prefab, so it stays out of the lifecycle and its
        // copies come out active.
        Host.Prefab(item.gameObject).SetActive(true);
        var files = Game.Build<File_manager>();
        files.file_list_item = item.gameObject;
        Game.Run();
        string folder = Path.Combine(documents, "YourFolderName");
        Assert.True(Directory.Exists(folder));

        // Each save round opens the panel, sets the file name, fixes the target path and
        // concludes. After the last round the panel is closed.
        foreach (var name in new[] { "one.txt", "two.txt" })
        {
            files.SaveFile(folder, "", "");
            files.File_Name_Field.text = name;
            files.Set_Target_Path();
            files.SaveFileUIConclusion();
        }
        Assert.False(files.Panel.activeSelf);
        files.OpenFile();
        var listed = files.open_file_container.GetComponentsInChildren<File_List_Item_Script>();
        // The listed order is not asserted, so the names are sorted before comparing.
        Assert.Equal(new[] { "one.txt", "two.txt" }, listed.Select(l => l.file_name.text).OrderBy(n => n));

        // Deleting one.txt leaves only two.txt on disk and a single row in the save list.
        files.Prepare_Delete_File(Path.Combine(folder, "one.txt"), false);
        files.Delete_File();
        Assert.Equal(new[] { "two.txt" }, Directory.GetFiles(folder).Select(Path.GetFileName));
        Assert.Single(files.save_file_container.GetComponentsInChildren<File_List_Item_Script>());
    }
}
