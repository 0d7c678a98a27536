/*
 * Tests for the style editor window and for Styles_Manager's formatting of TextMeshPro text, run
 * against a scene rebuilt by Styles_Scene before each UI test. Styles_Scene wires each form
 * control to its Style_* editor through onValueChanged listeners, so the tests act only through
 * the controls and then read the result back from a fresh GDEStylesData. The shared box and
 * outline fields are set by Styles_Scene and read afterwards, so Styles_Scene must run first in
 * each test that uses them.
 */
using System.Collections.Generic;
using System.Linq;
using GameDataEditor;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StylesTests
{
    /// <summary>
    /// Dialog box of the current scene; tests confirm its dialogs through button1.
    /// </summary>
    static Dialog_Box_UI box;
    /// <summary>
    /// Outline toggle that the scene builds itself, kept here so the tests can switch it.
    /// </summary>
    static Toggle outline;

    /// <summary>The style window as its scene holds it: list item prefab, form fields wired to the Style_* editors.</summary>
    static Styles_UI Styles_Scene()
    {
        Game.Fresh();
        Game.Build<GDE_save_manager>();
        Game.Build<Support>();
        Game.Build<Monitoring>();
        Game.Build<Module_Presets_UI>();
        box = Game.Build<Dialog_Box_UI>();
        // The list item and message prefabs are built inactive, and only the objects returned by
        // Host.Prefab are activated before they are handed to the Styles_UI prefab fields.
        var item = Game.Build<Styles_List_Item_UI>(active: false);
        Host.Prefab(item.gameObject).SetActive(true);
        var message = Game.Build<Panel_Message_UI>(active: false);
        message.gameObject.AddComponent<CanvasGroup>();
        Host.Prefab(message.gameObject).SetActive(true);

        var ui = Game.Build<Styles_UI>();
        ui.Style_List_Item = item.gameObject;
        ui.Panel_Message_Prefab = message.gameObject;
        ui.Text_Style_Preview.text = "Abc";
        // Option order sets the dropdown indices: index 2 is "OpenDyslexic", which the first test
        // picks and expects back as the stored font.
        ui.Dropdown_Font.options.AddRange(new[] { "Police", "Arial", "OpenDyslexic" }.Select(f => new Dropdown.OptionData(f)));
        ui.Font_Color_Picker = Game.Build<Script_Standart_Color_Picker>("Font_Color_Picker", ui.Styles_Panel.transform);
        ui.Font_Color_Picker.Color_Picker_Type = "font_color_picker";
        ui.Font_Color_Picker.gameObject.AddComponent<Button>();
        // Each control gets its Style_* editor plus a listener, so changing the control's value
        // calls Style_Change on it.
        var name = ui.InputField_Name.gameObject.AddComponent<Style_Name>();
        ui.InputField_Name.onValueChanged.AddListener(_ => name.Style_Change());
        var font = ui.Dropdown_Font.gameObject.AddComponent<Style_Font>();
        ui.Dropdown_Font.onValueChanged.AddListener(_ => font.Style_Change());
        Toggle(ui.Toggle_Bold, ui.Toggle_Bold.gameObject.AddComponent<Style_Bold>().Style_Change);
        Toggle(ui.Toggle_Italic, ui.Toggle_Italic.gameObject.AddComponent<Style_Italic>().Style_Change);
        Toggle(ui.Toggle_Uppercase, ui.Toggle_Uppercase.gameObject.AddComponent<Style_Uppercase>().Style_Change);
        Toggle(ui.Toggle_Lowercase, ui.Toggle_Lowercase.gameObject.AddComponent<Style_Lowercase>().Style_Change);
        // The outline toggle has no Styles_UI field, so it is created under Styles_Panel and wired
        // the same way as the others.
        outline = new GameObject("Toggle_Outline").AddComponent<Toggle>();
        outline.transform.SetParent(ui.Styles_Panel.transform, false);
        Toggle(outline, outline.gameObject.AddComponent<Style_Outline>().Style_Change);
        Game.Run();
        return ui;
    }

    /// <summary>
    /// Drops the toggle's bool so the parameterless Style_Change can serve as the listener.
    /// </summary>
    static void Toggle(Toggle t, UnityEngine.Events.UnityAction change) { t.onValueChanged.AddListener(_ => change()); }

    static List<Styles_List_Item_UI> Items(Styles_UI ui)
    {
        // Without includeInactive, only active rows are counted.
        return ui.Styles_Container.GetComponentsInChildren<Styles_List_Item_UI>().ToList();
    }

    [Fact]
    public void Style_editor_lists_creates_edits_duplicates_and_deletes_styles()
    {
        var ui = Styles_Scene();
        // With no password data set up, authorization opens the panel directly and selects
        // Default_Style.
        ui.Styles_Authorization();
        Game.Run();
        Assert.True(ui.Styles_Panel.activeSelf);
        Assert.Equal("Default_Style", ui.Ref_Current_Style);
        var standard = Items(ui).Single();
        Assert.True(standard.Selector.activeSelf && standard.Locked_Image.activeSelf);

        // A locked style: the form refuses clicks, delete only informs.
        ui.Toggle_Bold.OnPointerClick(null);
        Assert.False(new GDEStylesData("Default_Style").Bold);
        ui.Click_Button_Delete_Style();
        Assert.Equal(Localisation.txt["Dialog_Locked_Style_Title"], box.title.text);
        // Confirming the locked-style dialog leaves Default_Style active.
        box.button1.onClick.Invoke();
        Game.Run();
        Assert.True(new GDEStylesData("Default_Style").Active);

        ui.Click_Button_New_Style();
        Game.Run();
        string key = ui.Ref_Current_Style;
        Assert.NotEqual("Default_Style", key);
        Assert.Equal(2, Items(ui).Count);
        Assert.Equal("New Style", ui.InputField_Name.text);
        Assert.True(ui.Toggle_Bold.interactable);

        ui.InputField_Name.text = "Grand";
        ui.Toggle_Bold.OnPointerClick(null);
        ui.Toggle_Italic.isOn = true;
        outline.isOn = true;
        // Index 2 selects "OpenDyslexic" from the options added in Styles_Scene.
        ui.Dropdown_Font.value = 2;
        ui.Font_Color_Picker.Apply_Color(Color.red);
        Game.Run();
        var style = new GDEStylesData(key);
        Assert.Equal("Grand", style.Name);
        Assert.True(style.Bold && style.Italic && style.Outline && !style.Uppercase);
        Assert.Equal("OpenDyslexic", style.Font);
        // Color.red is stored as four strings, one per channel: "1","0","0","1".
        Assert.Equal(new[] { "1", "0", "0", "1" }, style.Color);
        Assert.Equal(Color.red, ui.Text_Style_Preview.color);
        // Only bold and italic appear as tags in the preview; outline, font and colour are not
        // written into the text.
        Assert.Equal("<b><i>Abc</i></b>", ui.Text_Style_Preview.text);
        Assert.Equal(key, Items(ui).Single(i => i.Selector.activeSelf).My_Style.Key);

        ui.Click_Button_Duplicate_Style();
        Game.Run();
        string copy = ui.Ref_Current_Style;
        Assert.Equal(3, Items(ui).Count);
        // The copy keeps Bold but its Name reads "New Style", not the edited "Grand".
        Assert.True(new GDEStylesData(copy).Bold);
        Assert.Equal("New Style", new GDEStylesData(copy).Name);

        ui.Click_Button_Delete_Style();
        // button1 confirms the delete; the editor falls back to Default_Style, whose empty Font
        // maps to dropdown index 0.
        box.button1.onClick.Invoke();
        Game.Run();
        Assert.Equal(2, Items(ui).Count);
        Assert.DoesNotContain(GDEDataManager.GetAllItems<GDEStylesData>(), s => s.Key == copy);
        Assert.Equal("Default_Style", ui.Ref_Current_Style);
        Assert.Equal(0, ui.Dropdown_Font.value);
        Assert.Equal("", new GDEStylesData("Default_Style").Font);
        Assert.Equal(Localisation.txt["Dialog_Delete_Style_Confirm"], Object.FindObjectOfType<Panel_Message_UI>().Message_Text.text);
    }

    [Fact]
    public void Apply_Style_gives_size_case_bold_italic_colour_font_outline_and_Get_Style_finds_by_name()
    {
        Game.Fresh();
        Game.Build<Support>();
        // The clone's name "Grand" is what Get_Style searches for below.
        var style = new GDEStylesData("Default_Style").ShallowClone();
        style.Name = "Grand";
        style.Size = 150;
        style.Uppercase = true;
        style.Italic = true;
        style.Bold = true;
        style.Outline = true;
        style.Font = "Arial";
        style.Color = new List<string> { "0", "0", "1", "1" };
        // Set_Color turns the string list into a colour; "0","0","1","1" gives Color.blue.
        style.Set_Color();
        var text = new GameObject("t").AddComponent<TextMeshProUGUI>();
        text.text = "abc";

        Styles_Manager.Apply_Style(text, Styles_Manager.Get_Style("Grand"));
        // Tags nest bold, italic, uppercase and then size, with Size 150 written as a percentage.
        Assert.Equal("<b><i><uppercase><size=150%>abc</size></uppercase></i></b>", text.text);
        Assert.Equal(Color.blue, text.color);
        Assert.Equal("Arial", text.font.name);
        Assert.Equal(0.3f, text.fontSharedMaterial.GetFloat("_OutlineWidth"));
        Assert.Null(Styles_Manager.Get_Style("Inconnu"));

        // two texts of one font keep their own outline
        var outlined = new GameObject("o").AddComponent<TextMeshProUGUI>();
        var plain = new GameObject("p").AddComponent<TextMeshProUGUI>();
        // With an empty Font both texts keep the same font, so the outline must be set per text
        // rather than on a material the font shares.
        style.Font = "";
        Styles_Manager.Apply_Style(outlined, style);
        // Default_Style has no outline, so its width stays 0 while the other text keeps 0.3.
        Styles_Manager.Apply_Style(plain, new GDEStylesData("Default_Style"));
        Assert.Equal(0.3f, outlined.fontSharedMaterial.GetFloat("_OutlineWidth"));
        Assert.Equal(0f, plain.fontSharedMaterial.GetFloat("_OutlineWidth"));
    }

    [Fact]
    public void Guarded_styles_open_only_after_the_right_password()
    {
        var ui = Styles_Scene();
        var mdp = Game.Build<MDP_Box_UI>();
        // The guard applies only while MDP_Activated is set and Styles is marked as guarded.
        var password = new GDEPasswordData("Password");
        password.MDP = "chat";
        password.MDP_Activated = true;
        password.Styles = true;

        ui.Styles_Authorization();
        // A wrong entry shows the warning and keeps the style panel closed.
        mdp.MDP.text = "chien";
        mdp.Click_Validation_Button();
        Game.Run();
        Assert.True(mdp.Warning.activeSelf);
        Assert.False(ui.Styles_Panel.activeSelf);

        mdp.MDP.text = "chat";
        mdp.Click_Validation_Button();
        Game.Run();
        // The right entry closes the modal and opens the panel on Default_Style.
        Assert.False(mdp.modalPanelObject.activeSelf);
        Assert.True(ui.Styles_Panel.activeSelf);
        Assert.Equal("Default_Style", ui.Ref_Current_Style);
    }
}
