/*
 * Tests for small UI parts: the modal dialog box, fading messages, info panels and tooltips,
 * splash tips, the news carousel, the end-of-video closer, delayed fade-in, timed
 * self-destruction, and layout or platform helpers. Each part is built with Game.Build, often
 * inactive so components or settings can be added first, then driven by Game.Run with a duration
 * in seconds. Results are read from component state, animator triggers, host requests and spoken
 * text.
 */
using System.Linq;
using Crosstales.RTVoice;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
using Xunit;

public class SmallPartsTests
{
    [Fact]
    public void Dialog_box_shows_its_choices_runs_the_chosen_one_and_closes_on_enter()
    {
        Game.Fresh();
        var dialog = Game.Build<Dialog_Box_UI>();
        string chosen = "";
        // Only two button details are given, so button 2 is shown with its title and button 3
        // stays hidden.
        dialog.NewChoice(new Dialog_Box_Details
        {
            title = "T",
            question = "Q",
            button1Details = new EventButtonDetails { buttonTitle = "Oui", action = () => chosen += "1" },
            button2Details = new EventButtonDetails { buttonTitle = "Non", action = () => chosen += "2" },
        });
        Assert.True(dialog.GameObjectbutton2.activeSelf);
        Assert.False(dialog.GameObjectbutton3.activeSelf);
        Assert.Equal("Non", dialog.button2Text.text);
        // Return is handled over the next two frames. After them, only the first button's action
        // has run and the modal is closed.
        Host.Press(KeyCode.Return);
        Game.Run();
        Game.Run();
        Assert.Equal("1", chosen);
        Assert.False(dialog.modalPanelObject.activeSelf);
    }

    [Fact]
    public void Messages_infos_and_tips_show_their_texts_then_go()
    {
        Game.Fresh();
        var message = Game.Build<Panel_Message_UI>(active: false);
        message.gameObject.AddComponent<CanvasGroup>();
        // The fade delay is 1, and the CanvasGroup is added before activation. The message still
        // exists at 1.5 s and is destroyed by 2.5 s, which the Unity object-to-bool conversion
        // reports as false.
        message.Message_Fading_Delay = 1;
        message.gameObject.SetActive(true);
        Game.Run(1.5f);
        Assert.True(message);
        Game.Run(1f);
        Assert.False(message);

        Game.Build<Game_Sounds>();
        Game.Build<RT_Speaker_Script>();
        var infos = Game.Build<Panel_Infos>();
        infos.Infos.AddComponent<VerticalLayoutGroup>();
        // Title_Ref and Content_Ref are localisation keys. The spoken text joins their texts as
        // "Oui. Non".
        infos.Title_Ref = "Bouton_Oui";
        infos.Content_Ref = "Bouton_Non";
        Game.Run();
        infos.Click_Open_Button();
        Game.Run(0.6f);
        Assert.True(infos.Infos.activeSelf);
        infos.Speech_Text();
        Assert.Equal("Oui. Non", Speaker.Instance.Spoken.Last().Text);
        infos.Click_Close_Button();
        Assert.False(infos.Infos.activeSelf);

        var button_infos = Game.Build<Button_Infos>();
        button_infos.Infos.AddComponent<VerticalLayoutGroup>();
        button_infos.Info = "Bouton_Non";
        Game.Run();
        // Leaving the button before the delay cancels the tooltip. Entering and waiting 0.6 s
        // shows it, and leaving hides it at once.
        button_infos.Pointer_Enter();
        button_infos.Pointer_Exit();
        Game.Run(0.6f);
        Assert.False(button_infos.Infos.activeSelf);
        button_infos.Pointer_Enter();
        Game.Run(0.6f);
        Assert.True(button_infos.Infos.activeSelf);
        button_infos.Pointer_Exit();
        Assert.False(button_infos.Infos.activeSelf);

        var tip = Game.Build<Splash_Astuces>(active: false);
        var tip_text = tip.gameObject.AddComponent<TextMeshProUGUI>();
        tip.Astuces.Add("Bouton_Oui");
        tip.gameObject.SetActive(true);
        Game.Run();
        // The tip key is localised and prefixed with a bold "Astuce" label.
        Assert.Equal("<b>Astuce</b>: Oui", tip_text.text);
    }

    [Fact]
    public void News_video_fade_and_self_destroy_run_on_their_timers()
    {
        Game.Fresh();
        Game.Build<Monitoring>();
        var news = Game.Build<Actu_Script>();
        var banner = Game.Build<Block_Actu_Script>("banner", news.transform);
        var last = Game.Build<Block_Actu_Script>("last", news.transform);
        var animator = last.gameObject.AddComponent<Animator>();
        banner.gameObject.AddComponent<Animator>();
        // With Frequence 1, after 1.2 s the last block's animator has received "move" exactly
        // once. The banner's animator gets nothing the test checks.
        news.Frequence = 1;
        Game.Run(1.2f);
        Assert.Equal("move", animator.Triggers.Single());
        // Last moves the block to sibling index 0. Clicking the banner opens its own url.
        last.Last();
        Assert.Equal(0, last.transform.GetSiblingIndex());
        banner.click();
        Assert.Equal("OpenURL:" + banner.url, Host.Requests.Single());

        var video = Game.Build<Video_CloseAtEnd>(active: false);
        video.gameObject.AddComponent<VideoPlayer>();
        var video_animator = video.gameObject.AddComponent<Animator>();
        video.gameObject.SetActive(true);
        Game.Run();
        // Reaching the loop point counts as the video's end. 0.6 s later, the finishing animation
        // has played once and the object is off.
        video.GetComponent<VideoPlayer>().ReachLoopPoint();
        Game.Run(0.6f);
        Assert.Equal("Video_finishing_Animation", video_animator.Played.Single());
        Assert.False(video.gameObject.activeSelf);

        var fade = Game.Build<UI_Element_FadeIn>();
        var fade_animator = fade.gameObject.AddComponent<Animator>();
        fade.Enable_Time = 1;
        // Re-enabling hides the element. After Enable_Time of 1 s it shows again and the Fade
        // trigger fires once.
        fade.gameObject.SetActive(false);
        fade.gameObject.SetActive(true);
        Assert.False(fade.My_UI_Element.activeSelf);
        Game.Run(1.1f);
        Assert.True(fade.My_UI_Element.activeSelf);
        Assert.Equal("Fade", fade_animator.Triggers.Single());

        var doomed = Game.Build<Self_Destroy>();
        // With a delay of 0.5 s, the object is gone by 0.7 s.
        doomed.Delay = 0.5f;
        Game.Run(0.7f);
        Assert.False(doomed);
    }

    [Fact]
    public void Layout_parts_set_their_component_or_hide_their_object()
    {
        Game.Fresh();
        var scrollbar = new GameObject("bar", typeof(Scrollbar), typeof(Scrollbar_Top)).GetComponent<Scrollbar>();
        var scaler = new GameObject("canvas", typeof(CanvasScaler), typeof(iOSCanvasScaler)).GetComponent<CanvasScaler>();
        var tablets = new GameObject("tablets", typeof(Tablets_Only));
        var pro = Game.Build<Version_Only>();
        pro.version_PRO = true;
        var pc = Game.Build<PC_Only>();
        Game.Run();
        // Each helper acts on its own object when the frame runs. The scrollbar goes to the top
        // value 1, the scaler matches height (1), the tablet-only object is hidden, and the
        // PRO-only object hides under this edition. PC_Only leaves its component alive.
        Assert.Equal(1, scrollbar.value);
        Assert.Equal(1, scaler.matchWidthOrHeight);
        Assert.False(tablets.activeSelf);
        Assert.False(pro.gameObject.activeSelf);
        Assert.True(pc);

        Host.HeldKeys.Add(KeyCode.LeftShift);
        // A single letter follows the shift key: uppercase while it is held, lowercase otherwise.
        // Longer text comes back unchanged.
        Assert.Equal("A", iOS_Support.InputField_First_Letter("a"));
        Host.HeldKeys.Clear();
        Assert.Equal("b", iOS_Support.InputField_First_Letter("B"));
        Assert.Equal("Bc", iOS_Support.InputField_First_Letter("Bc"));

        int raised = 0;
        DefaultScript.DefaultEvent += () => raised++;
        // DefaultMethode raises DefaultEvent exactly once per call.
        DefaultScript.DefaultMethode();
        Assert.Equal(1, raised);
    }
}
