/*
 * Tests the module settings window, its per-module panels and the small editor components that
 * each write one preset field. Presets_Scene.Panel gives a fresh profile its own clone of
 * Default_ModuleN, builds panel T inactive under the window, fills the panel's component fields,
 * registers it on the window and runs one frame. Tests then open the panel through
 * Module_Preset_Authorization(n), which goes through the password box when the password guards
 * module parameters. They read the preset back by key to check what the editors wrote.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using GameDataEditor;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The module settings window as its scene holds it: services, window, panel N.</summary>
static class Presets_Scene
{
    /// <summary>
    /// A profile with its own clone of Default_ModuleN, the window, and panel N holding T (with
    /// its Animator, Preset_Time and colour picker filled); then the first frame.
    /// </summary>
    public static T Panel<T>(int n, out GDEModule_PresetsData preset) where T : MonoBehaviour
    {
        Game.Build<Support>(); Game.Build<Monitoring>(); Game.Build<GDE_save_manager>();
        Game.Build<RT_Speaker_Script>();
        var sounds = Game.Build<Game_Sounds>();
        // One music clip is loaded so Game_Sounds has a track to play in the audio test.
        sounds.My_Musics = new System.Collections.Generic.List<AudioClip> { Resources.Load<AudioClip>("Musics/Music_1") };
        var profil = new GDEProfilsData("Empty_Profil").ShallowClone();
        preset = new GDEModule_PresetsData("Default_Module" + n).ShallowClone();
        // Ref_ModuleN is set by reflection to the clone's key, so the window edits this clone and
        // not Default_ModuleN.
        typeof(GDEProfilsData).GetProperty("Ref_Module" + n).SetValue(profil, preset.Key);
        Initialization.Active_Profil = profil.Key;

        var window = Game.Build<Module_Presets_UI>();
        // Built inactive; opening it through Module_Preset_Authorization is what activates it.
        var ui = Game.Build<T>("Module" + n + "_Preset_Panel", window.transform, false);
        ui.gameObject.AddComponent<Animator>();
        // Every public field of T whose type derives from MonoBehaviour gets a new child
        // component, so parts such as My_Preset_Time and Background_Color_Picker exist when the
        // panel runs.
        foreach (var f in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public))
            if (typeof(MonoBehaviour).IsAssignableFrom(f.FieldType))
            {
                var part = (MonoBehaviour)new GameObject(f.Name).AddComponent(f.FieldType);
                part.transform.SetParent(ui.transform, false);
                Game.Wire(part);
                f.SetValue(ui, part);
            }
        // The picker type is set only when T has a Background_Color_Picker field; otherwise the
        // chain yields null and nothing is set.
        var picker = typeof(T).GetField("Background_Color_Picker")?.GetValue(ui) as Script_Standart_Color_Picker;
        if (picker) picker.Color_Picker_Type = "Preset_Background_color_picker";
        // Reflection throws if the window has no ModuleN_Preset_Panel field for n.
        typeof(Module_Presets_UI).GetField("Module" + n + "_Preset_Panel").SetValue(window, ui.gameObject);
        Host.Frame();
        return ui;
    }

    /// <summary>A Panel_Message_UI prefab, as the message fields of the scene point to.</summary>
    public static GameObject Message_Prefab()
    {
        var go = Game.Build<Panel_Message_UI>("Panel_Message").gameObject;
        go.AddComponent<CanvasGroup>();
        return Host.Prefab(go);
    }

    /// <summary>
    /// Counts the message panels alive in the scene; tests compare the count before and after an
    /// edit to see whether a warning was shown.
    /// </summary>
    public static int Messages() { return UnityEngine.Object.FindObjectsOfType<Panel_Message_UI>().Length; }
}

public class PresetsTests
{
    [Fact]
    public void Settings_window_shows_the_profile_preset_of_the_module_and_close_saves()
    {
        Game.Fresh();
        var ui = Presets_Scene.Panel<Module2_Preset_UI>(2, out var preset);
        // Two word-list names tick the 2-letter and special-word toggles and leave the 3-letter
        // one off; Module_List1 shows as a comma-joined text.
        preset.Module_List2 = new System.Collections.Generic.List<string> { "List_2_Letters_words", "List_Special_dictation" };
        preset.Set_Module_List2();
        preset.Module_List1 = new System.Collections.Generic.List<string> { "chat", "chien" };
        preset.Set_Module_List1();
        preset.End_Points = 12;

        Module_Presets_UI.Instance().Module_Preset_Authorization(2);
        Assert.True(ui.gameObject.activeSelf);
        Assert.Equal(preset.Key, ui.Ref_Current_Module_Preset);
        Assert.Equal("Standard", ui.Dropdown_Styles.options.Single().text);
        Assert.True(ui.Toggle_2_letters.isOn);
        Assert.False(ui.Toggle_3_letters.isOn);
        Assert.True(ui.Toggle_Special_words.isOn);
        Assert.Equal("chat,chien", ui.InputField_Module_List.text);
        Assert.Equal("12", ui.InputField_End_Points.text);
        // The default duration shows as 3 minutes, which matches the 180 seconds seen in the
        // editors test.
        Assert.Equal("3", ui.My_Preset_Time.InputField_Duration_M.text);

        Module_Presets_UI.Instance().Close();
        Assert.False(ui.gameObject.activeSelf);
        // Closing hides the panel and saves: the data file then holds the preset's key and its
        // word.
        string saved = System.IO.File.ReadAllText(Application.persistentDataPath + "/gde_mod_data.bytes");
        Assert.Contains(preset.Key, saved);
        Assert.Contains("chien", saved);
    }

    [Fact]
    public void Guarded_module_settings_open_only_through_the_right_password()
    {
        Game.Fresh();
        var ui = Presets_Scene.Panel<Module1_Preset_UI>(1, out var preset);
        var box = Game.Build<MDP_Box_UI>();
        var pw = new GDEPasswordData("Password");
        pw.MDP = "chat"; pw.MDP_Activated = true; pw.Module_Parameters = true;

        Module_Presets_UI.Instance().Module_Preset_Authorization(1);
        Assert.False(ui.gameObject.activeSelf);
        Assert.True(box.modalPanelObject.activeSelf);
        // A wrong password leaves the panel closed; the right one opens it showing the default
        // preset's word list.
        box.MDP.text = "chien";
        box.Click_Validation_Button();
        Assert.False(ui.gameObject.activeSelf);
        box.MDP.text = "chat";
        box.Click_Validation_Button();
        Assert.True(ui.gameObject.activeSelf);
        Assert.Equal("fdsqjklm", ui.InputField_Module_List.text);
    }

    [Fact]
    public void Module3_panel_shows_its_style_in_the_caption_and_styles_the_preview_once()
    {
        Game.Fresh();
        var ui = Presets_Scene.Panel<Module3_Preset_UI>(3, out var preset);
        // A Dropdown made in code has no caption Text, so one is attached before opening to let
        // the panel write the style name into it.
        ui.Dropdown_Styles.captionText = new GameObject("Label").AddComponent<Text>();
        ui.Text_Preset_Preview.text = "Abc";
        Module_Presets_UI.Instance().Module_Preset_Authorization(3);
        Assert.Equal("Standard", ui.Dropdown_Styles.captionText.text);

        var gras = new GDEStylesData("Default_Style").ShallowClone();
        gras.Bold = true;
        preset.Ref_Style = gras.Key;
        Module_Presets_UI.Instance().Setup_Content();
        // Setup runs twice, yet the preview is wrapped in bold once, so styling does not stack on
        // an already styled text.
        Module_Presets_UI.Instance().Setup_Content();
        Assert.Equal("<b>Abc</b>", ui.Text_Preset_Preview.text);
    }
}

public class PresetEditorsTests
{
    [Fact]
    public void Editors_write_their_field_and_keep_one_end_condition()
    {
        Game.Fresh();
        var ui = Presets_Scene.Panel<Module4_Preset_UI>(4, out var preset);
        var end = ui.gameObject.AddComponent<End_Game_Toggles>();
        end.Toggle_Max_Game_Duration = ui.Toggle_Max_Game_Duration;
        end.Toggle_End_Points = ui.Toggle_End_Points;
        end.Toggle_Max_Lifes = ui.Toggle_Max_Lifes;
        end.Panel_Message_Prefab = Presets_Scene.Message_Prefab();
        var lpm = ui.InputField_LPM.gameObject.AddComponent<Preset_LPM>();
        var lives = ui.InputField_Max_Lifes.gameObject.AddComponent<Preset_Lifes>();
        var music = ui.Toggle_Musique.gameObject.AddComponent<Toggle_Musique>();
        music.Bloc_Musique = ui.Music_Bloc;
        var voice = ui.Toggle_Voice_Background.gameObject.AddComponent<Preset_Voice>();
        voice.Volume_Slider = ui.Slider_Voice_Background_Volume.gameObject;
        ui.Toggle_Max_Game_Duration.onValueChanged.AddListener(b => end.Click_Toggle_Max_Game_Duration());
        ui.Toggle_Max_Lifes.onValueChanged.AddListener(b => end.Click_Toggle_Max_Lifes());
        ui.InputField_LPM.onEndEdit.AddListener(s => lpm.Preset_Change());
        ui.InputField_Max_Lifes.onEndEdit.AddListener(s => lives.Preset_Change());
        ui.Toggle_Musique.onValueChanged.AddListener(b => music.Toggle_Musique_Change());
        ui.Toggle_Voice_Background.onValueChanged.AddListener(b => voice.Preset_Change());
        Module_Presets_UI.Instance().Module_Preset_Authorization(4);

        // the only end condition cannot be turned off
        ui.Toggle_Max_Game_Duration.isOn = false;
        Assert.True(ui.Toggle_Max_Game_Duration.isOn);
        Assert.Equal(180f, preset.Max_Game_Duration);
        Assert.Equal(1, Presets_Scene.Messages());
        // with lives on, it can; zero lives is then refused
        ui.Toggle_Max_Lifes.isOn = true;
        ui.Toggle_Max_Game_Duration.isOn = false;
        Assert.Equal(15, preset.Max_Lifes);
        Assert.Equal(0f, preset.Max_Game_Duration);
        ui.InputField_Max_Lifes.text = "0";
        // Zero lives is refused with a second message, and the field is refilled with 15.
        ui.InputField_Max_Lifes.onEndEdit.Invoke("0");
        Assert.Equal(15, preset.Max_Lifes);
        Assert.Equal("15", ui.InputField_Max_Lifes.text);
        Assert.Equal(2, Presets_Scene.Messages());
        // an empty or non-numeric field is refused too, with no message
        ui.InputField_Max_Lifes.text = "";
        ui.InputField_Max_Lifes.onEndEdit.Invoke("");
        Assert.Equal(15, preset.Max_Lifes);
        Assert.Equal("15", ui.InputField_Max_Lifes.text);
        ui.InputField_End_Points.text = "dix";
        // An empty or non-numeric entry is refused without a message: lives stay 15, points show
        // 0, duration stores 0, and the count stays at 2.
        ui.InputField_End_Points.gameObject.AddComponent<Preset_Points>().Preset_Change();
        Assert.Equal("0", ui.InputField_End_Points.text);
        ui.My_Preset_Time.InputField_Duration_M.text = "trois";
        ui.My_Preset_Time.Preset_Change();
        Assert.Equal(0f, preset.Max_Game_Duration);
        Assert.Equal("0", ui.My_Preset_Time.InputField_Duration_M.text);
        Assert.Equal(2, Presets_Scene.Messages());

        ui.InputField_LPM.text = "15";
        ui.InputField_LPM.onEndEdit.Invoke("15");
        // An LPM of 15 stores an MPM of 3, shown as 3.0.
        Assert.Equal(3f, preset.MPM);
        Assert.Equal("3.0", ui.InputField_MPM.text);

        ui.Toggle_Musique.isOn = false;
        // Turning music off sets its volume to 0 and hides the music block.
        Assert.Equal(0, preset.Background_Music_Volume);
        Assert.False(ui.Music_Bloc.activeSelf);

        // a swatch sends its colour up to the picker, which writes UI_Bg_Color
        var picker = ui.Background_Color_Picker;
        var swatch = new GameObject("Swatch");
        swatch.transform.SetParent(picker.Colors_Object.transform, false);
        swatch.AddComponent<Image>().color = new Color(1f, 0.5f, 0f, 1f);
        // The swatch is a child of the picker's colour list; clicking it stores its colour as four
        // strings (1, 0.5, 0, 1) and closes the list.
        swatch.AddComponent<Script_Standart_Color>().Click_Me();
        Assert.Equal(new[] { "1", "0.5", "0", "1" }, new GDEModule_PresetsData(preset.Key).UI_Bg_Color);
        Assert.False(picker.Colors_Object.activeSelf);

        // the audio test plays the music, speaks with the voice on, then stops
        preset.Background_Music = 1;
        ui.Toggle_Musique.isOn = true;
        ui.Toggle_Voice_Background.isOn = true;
        // Turning the voice on gives it a volume of 5.
        Assert.Equal(5, preset.Background_Voice_Volume);
        ui.Click_Button_Audio_test();
        Assert.True(Game_Sounds.Instance().Music_Audio_Source.isPlaying);
        // Ten simulated seconds let the test speak its six letters with the fr-FR voice and then
        // stop the music.
        Game.Run(10f);
        Assert.Equal(new[] { "a", "b", "c", "d", "e", "f" }, Crosstales.RTVoice.Speaker.Instance.Spoken.Select(s => s.Text));
        Assert.Equal("fr-FR", Crosstales.RTVoice.Speaker.Instance.Spoken[0].Culture);
        Assert.False(Game_Sounds.Instance().Music_Audio_Source.isPlaying);
    }

    [Fact]
    public void Speeds_typed_with_a_decimal_comma_are_read_as_decimals()
    {
        Game.Fresh();
        var ui = Presets_Scene.Panel<Module4_Preset_UI>(4, out var preset);
        var lpm = ui.InputField_LPM.gameObject.AddComponent<Preset_LPM>();
        var mpm = ui.InputField_MPM.gameObject.AddComponent<Preset_MPM>();
        Module_Presets_UI.Instance().Module_Preset_Authorization(4);

        ui.InputField_MPM.text = "2,5";
        mpm.Preset_Change();
        // A comma is read as a decimal point: MPM 2.5 is stored and shows as LPM 15.0, and LPM
        // 10.5 stores MPM 2.25.
        Assert.Equal(2.5f, preset.MPM);
        Assert.Equal("15.0", ui.InputField_LPM.text);
        ui.InputField_LPM.text = "10,5";
        lpm.Preset_Change();
        Assert.Equal(2.25f, preset.MPM);
        var float1 = new GameObject("Float1").AddComponent<InputField>();
        var duration = new GameObject("Duration").AddComponent<InputField>();
        float1.text = "2,5";
        float1.gameObject.AddComponent<Preset_float1>().Preset_Change();
        duration.text = "90.5";
        duration.gameObject.AddComponent<Preset_Duration>().Preset_Change();
        // The generic float and duration editors take both "2,5" and "90.5" as decimals.
        Assert.Equal(2.5f, preset.Module_float1);
        Assert.Equal(90.5f, preset.Max_Game_Duration);

        // on a device that writes a decimal comma; an empty field keeps the speed
        var culture = CultureInfo.CurrentCulture;
        // The culture is switched to one that writes a decimal comma, and it is restored in
        // finally so later tests are not affected.
        CultureInfo.CurrentCulture = new CultureInfo("fr-FR");
        try
        {
            ui.InputField_MPM.text = "3,5";
            mpm.Preset_Change();
            Assert.Equal(3.5f, preset.MPM);
            ui.InputField_LPM.text = "";
            // An empty LPM keeps the MPM of 3.5 and refills the field as 21,0, written with the
            // current culture's comma.
            lpm.Preset_Change();
            Assert.Equal(3.5f, preset.MPM);
            Assert.Equal("21,0", ui.InputField_LPM.text);
        }
        finally { CultureInfo.CurrentCulture = culture; }
    }

    [Fact]
    public void Module6_custom_level_keeps_the_ticked_click_speed_and_size()
    {
        Game.Fresh();
        var ui = Presets_Scene.Panel<Module6_Preset_UI>(6, out var preset);
        // Four level entries are added to NiveauP before the panel opens.
        for (int i = 0; i < 4; i++) ui.NiveauP.Add(new GameObject("Niveau" + i).AddComponent<RectTransform>());
        Module_Presets_UI.Instance().Module_Preset_Authorization(6);
        Assert.True(ui.Toggle_click_gauche.isOn);

        ui.Toggle_click_gauche.isOn = false;
        ui.Toggle_click_droit.isOn = true;
        // With right click ticked instead of left, the custom level stores click_droit with the
        // slow speed and large size, and Module_int1 is 0.
        ui.Change_Param_100pc_Parametrable();
        ui.Select_Niveau(0);
        var saved = new GDEModule_PresetsData(preset.Key);
        Assert.Equal(new[] { "click_droit", "vitesse_lente", "taille_grande" }, saved.Module_List2);
        Assert.Equal(0, saved.Module_int1);
    }
}
