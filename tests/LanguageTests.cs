/*
 * Tests of the language switch and of text lookup, on components built outside any scene.
 * Switch_Language.Switch must save the choice in PlayerPrefs, refresh labels, images and the
 * version text, and show a message panel. A key missing from the table shows "Error".
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LanguageTests
{
    [Fact]
    public void Switch_saves_the_language_rebuilds_the_table_and_refreshes_texts_images_and_version()
    {
        Game.Fresh();
        // "famille" selects the famille images and the "Family" version label.
        Initialization.Version = "famille";
        var switcher = Game.Build<Switch_Language>();
        switcher.Panel_Message_Prefab = Game.Prefab<Panel_Message_UI>();

        // Built inactive so that the text component and RefTexte are in place before the lookup
        // that runs on activation.
        var label = Game.Build<Instant_Text>(active: false);
        var label_text = label.gameObject.AddComponent<TextMeshProUGUI>();
        label.RefTexte = "Bouton_Oui";
        label.gameObject.SetActive(true);
        var image = Game.Build<Instant_Image>();
        var version = Game.Build<Version>(active: false);
        var version_text = version.gameObject.AddComponent<Text>();
        version.gameObject.SetActive(true);
        Game.Run();
        Assert.Equal("Oui", label_text.text);
        Assert.Same(image.Image_FR_famille, image.Source_Image.sprite);

        switcher.Switch("english");

        Assert.Equal("english", PlayerPrefs.GetString("language"));
        Assert.Equal("Yes", label_text.text);
        Assert.Same(image.Image_EN_famille, image.Source_Image.sprite);
        Assert.Equal("v1.0.0 Family English", version_text.text);
        var message = switcher.Message_Parent.GetComponentInChildren<Panel_Message_UI>();
        Assert.Equal(Localisation.txt["Dialog_Language_Switch"], message.Message_Text.text);
    }

    [Fact]
    public void A_text_with_an_unknown_key_shows_Error()
    {
        Game.Fresh();
        var label = Game.Build<Instant_Text>(active: false);
        var text = label.gameObject.AddComponent<Text>();
        label.RefTexte = "No_Such_Key";
        label.gameObject.SetActive(true);
        // Checked without running a frame, so the text is set as soon as the object is activated.
        Assert.Equal("Error", text.text);
    }
}
