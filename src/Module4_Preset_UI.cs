/*
 * Fills a settings panel with the module preset chosen in Module_Presets_UI. OnEnable rebuilds the
 * style dropdown from the active styles and keeps My_Styles in step with it, then collapses the
 * extra parameters. Setup_Content reads the preset into the controls and turns the stored style
 * key back into a dropdown index through My_Styles. It also stores Ref_Current_Module_Preset,
 * which the MPM and LPM buttons and the audio test read afterwards, so Setup_Content has to run
 * before them. The audio test plays the preset's sounds and speaks six letters if voice is on. It
 * then fades noises and music over about a second and stops.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using GameDataEditor;
using TMPro;

public class Module4_Preset_UI : MonoBehaviour
{
    // Variables providing to the UI
    public string Ref_Current_Module_Preset;

    /// <summary>
    /// Holds style keys in the same order as the Dropdown_Styles options, so dropdown index i
    /// stands for My_Styles[i].
    /// </summary>
    public List<string> My_Styles = new List<string>();

    // Panel
    public Slider Slider_Size;
    public GameObject Slider_Size_Mask;
    public Toggle Toggle_Musique;
    public Dropdown Dropdown_Music;
    public Slider Slider_Music_Volume;
    public GameObject Music_Bloc;
    public Toggle Toggle_Noises_Background;
    public Slider Slider_Noises_Background_Volume;
    public Toggle Toggle_Voice_Background;
    public Slider Slider_Voice_Background_Volume;
    public Dropdown Dropdown_Styles;
    public TextMeshProUGUI Text_Preset_Preview;
    /// <summary>
    /// The preview's unstyled text, captured on the first Setup_Content call and restored before
    /// each new style is applied.
    /// </summary>
    string Texte_Preview;
    public Toggle Toggle_FacilORDYS_Colors;
    public Toggle Toggle_Bg_Image;

    // Module 4 Vars
    public InputField InputField_Module_List;
    public Toggle Toggle_Letter_Sort;
    public Toggle Toggle_Sequence;
    public Toggle Toggle_MPM;
    public GameObject MPM_Cache;
    public InputField InputField_MPM;
    public InputField InputField_LPM;
    public Slider Slider_Speed;
    public Slider Slider_Screen_Size;
    public Toggle Toggle_Max_Game_Duration;
    public GameObject GameObject_Max_Game_Duration;
    public Preset_Time My_Preset_Time;
    public Toggle Toggle_End_Points;
    public GameObject GameObject_End_Points;
    public InputField InputField_End_Points;
    public Toggle Toggle_Max_Lifes;
    public GameObject GameObject_Max_Lifes;
    public InputField InputField_Max_Lifes;


    // Other
    public Script_Standart_Color_Picker Background_Color_Picker;

    public Text More_Parameters_Button_Text;
    public GameObject More_Parameters_Panel;
    /// <summary>
    /// Read by Parameters_Button_Click to choose between opening and closing the extra parameters.
    /// </summary>
    private bool More_Parameters_Open;

    // ****************************************************************
    // Can't use singleton thanks to DontDestroyOnLoad
    private static Module4_Preset_UI Module4_Preset_Window;

    /// <summary>
    /// Runs each time the panel is enabled, so both lists are cleared first; otherwise the options
    /// would be added again on every enable.
    /// </summary>
    private void OnEnable()
    {
        // Setup Styles List
        List<GDEStylesData> alldata = GDEDataManager.GetAllItems<GDEStylesData>();
        Dropdown_Styles.ClearOptions();
        My_Styles.Clear();
        for (int i = 0; i < alldata.Count; i++)
        {
            GDEStylesData item = alldata[i];
            // Inactive styles go into neither list, which keeps the dropdown indices and My_Styles
            // aligned.
            if (item.Active)
            {
                Dropdown.OptionData dropdownItemOne = new Dropdown.OptionData(item.Name);
                Dropdown_Styles.options.Add(dropdownItemOne);
                My_Styles.Add(item.Key);
            }
        }
        // Options added to the list do not show by themselves: the caption shows the chosen one.
        Dropdown_Styles.RefreshShownValue();

        More_Parameters_Panel.SetActive(false);
        // Resets the flag, the button label and the animator, so the panel always reopens in its
        // smaller state.
        Less_Parameters_Button_Click();
    }

    private void OnDisable()
    {

    }

    /// <summary>
    /// Caches the first instance found by FindObjectOfType, which searches only active objects; if
    /// none is found it logs an error and returns null.
    /// </summary>
    public static Module4_Preset_UI Instance()
    {
        if (!Module4_Preset_Window)
        {
            Module4_Preset_Window = FindObjectOfType(typeof(Module4_Preset_UI)) as Module4_Preset_UI;
            if (!Module4_Preset_Window)
                Debug.LogError("There needs to be one active script on a GameObject in your scene.");
        }
        return Module4_Preset_Window;
    }
    // ****************************************************************

    public void Setup_Content()
    {
        // Get Ref_Current_Module_Preset
        Ref_Current_Module_Preset = Module_Presets_UI.Instance().Ref_Current_Module_Preset;

        // Get GDEModule_PresetsData
        GDEModule_PresetsData My_Module = new GDEModule_PresetsData(Ref_Current_Module_Preset);

        // Left
        // Musique
        Dropdown_Music.value = My_Module.Background_Music;
        // A stored volume of zero leaves the slider at its previous position, so switching music
        // back on shows the last level.
        if (My_Module.Background_Music_Volume > 0)
            Slider_Music_Volume.value = My_Module.Background_Music_Volume;
        // Music has no on/off flag of its own: it counts as on whenever its stored volume is not
        // zero, unlike noises and voice.
        Toggle_Musique.isOn = My_Module.Background_Music_Volume != 0;
        Music_Bloc.SetActive(My_Module.Background_Music_Volume != 0);

        // Bruitage
        Toggle_Noises_Background.isOn = My_Module.Background_Noises;
        if (My_Module.Background_Noises_Volume > 0)
            Slider_Noises_Background_Volume.value = My_Module.Background_Noises_Volume;
        Slider_Noises_Background_Volume.gameObject.SetActive(My_Module.Background_Noises);

        // Voice
        Toggle_Voice_Background.isOn = My_Module.Background_Voice;
        if (My_Module.Background_Voice_Volume > 0)
            Slider_Voice_Background_Volume.value = My_Module.Background_Voice_Volume;
        Slider_Voice_Background_Volume.gameObject.SetActive(My_Module.Background_Voice);

        // Colors
        Background_Color_Picker.SetUp(Support.Instance().List2Color(My_Module.UI_Bg_Color));

        // Middle
        Slider_Size.value = My_Module.Text_Size;

        // Modules
        InputField_Module_List.text = "";
        // Entries are joined with no separator; for example ["ab", "cd"] shows as "abcd".
        foreach (String item in My_Module.Module_List1)
        {
            InputField_Module_List.text += item;
        }

        // Inverted: Module_bool1 true, which makes capsules draw a random letter, shows the letter
        // sort toggle off.
        Toggle_Letter_Sort.isOn = !My_Module.Module_bool1;

        // The speed slider is set to 1 on each call rather than read from the preset.
        Slider_Speed.value = 1;

        Slider_Screen_Size.value = My_Module.Module_int1;

        // MPM
        InputField_MPM.text = My_Module.MPM.ToString("0.0"); ;
        // LPM is shown as MPM times 6; for example MPM 2.5 gives "2.5" and "15.0".
        InputField_LPM.text = (My_Module.MPM * 6f).ToString("0.0");

        InputField_End_Points.text = My_Module.End_Points.ToString();
        // An End_Points value of 0 or less means the limit is off and its input is hidden; the
        // same holds for Max_Game_Duration and Max_Lifes below.
        Toggle_End_Points.isOn = My_Module.End_Points > 0;
        GameObject_End_Points.SetActive(My_Module.End_Points > 0);

        // Max_Game_Duration
        My_Preset_Time.Setup_Content();
        Toggle_Max_Game_Duration.isOn = My_Module.Max_Game_Duration > 0;
        GameObject_Max_Game_Duration.SetActive(My_Module.Max_Game_Duration > 0);

        // Max_Life
        InputField_Max_Lifes.text = My_Module.Max_Lifes.ToString();
        Toggle_Max_Lifes.isOn = My_Module.Max_Lifes > 0;
        GameObject_Max_Lifes.SetActive(My_Module.Max_Lifes > 0);

        // Sequence
        Toggle_Sequence.isOn = false;

        // MPM
        Toggle_MPM.isOn = true;
        MPM_Cache.SetActive(false);

        Slider_Size_Mask.SetActive(false);

        // Right
        for (int i = 0; i < My_Styles.Count; i++)
        {
            if (My_Module.Ref_Style == My_Styles[i])
            {
                Dropdown_Styles.value = i;
            }
        }

        // Preview
        GDEStylesData My_Style = new GDEStylesData(My_Module.Ref_Style);
        // The style is applied to the preview's own text each time, so its tags do not pile up.
        if (Texte_Preview == null) { Texte_Preview = Text_Preset_Preview.text; }
        Text_Preset_Preview.text = Texte_Preview;
        Styles_Manager.Apply_Style(Text_Preset_Preview, My_Style);

        Toggle_FacilORDYS_Colors.isOn = My_Module.Module_bool3;

        // Inverted: the toggle is on when the preset has no background image.
        Toggle_Bg_Image.isOn = !My_Module.UI_Bg_Image;

    }

    /// <summary>
    /// Adds value to MPM on a newly built preset object and redraws both fields from it; for
    /// example 2.0 plus 0.5 shows "2.5" and "15.0". It does not read what the user typed.
    /// </summary>
    public void Change_MPM_Button(float value)
    {
        // Get GDEModule_PresetsData
        GDEModule_PresetsData My_Module = new GDEModule_PresetsData(Ref_Current_Module_Preset);

        My_Module.MPM += value;
        InputField_MPM.text = My_Module.MPM.ToString("0.0");
        InputField_LPM.text = (My_Module.MPM * 6f).ToString("0.0");
    }

    public void Change_LPM_Button(float value)
    {
        // Get GDEModule_PresetsData
        GDEModule_PresetsData My_Module = new GDEModule_PresetsData(Ref_Current_Module_Preset);

        // An LPM step is turned into MPM by dividing by 6; for example value 3 adds 0.5 MPM.
        My_Module.MPM += (value / 6f);
        InputField_MPM.text = My_Module.MPM.ToString("0.0");
        InputField_LPM.text = (My_Module.MPM * 6f).ToString("0.0");
    }

    public void Parameters_Button_Click()
    {
        if (More_Parameters_Open) Less_Parameters_Button_Click();
        else More_Parameters_Button_Click();
    }

    public void More_Parameters_Button_Click()
    {
        More_Parameters_Open = true;
        More_Parameters_Button_Text.text = Localisation.txt["Bouton_Moins_de_param"];
        // Opening the extra parameters fires the "2Small" animator trigger; closing them fires
        // "2Large".
        GetComponent<Animator>().SetTrigger("2Small");
    }

    public void Less_Parameters_Button_Click()
    {
        More_Parameters_Open = false;
        More_Parameters_Button_Text.text = Localisation.txt["Bouton_Plus_de_param"];
        GetComponent<Animator>().SetTrigger("2Large");
    }

    public void Click_Button_Audio_test()
    {
        // Cancels an audio test that is still running, so repeated clicks do not overlap their
        // letters, fades and stop calls.
        StopAllCoroutines();
        Game_Sounds.Instance().Setup(Ref_Current_Module_Preset);
        Game_Sounds.Instance().Setup_Sound_Volumes();
        Game_Sounds.Instance().Start_Sound();
        StartCoroutine(stop_test());
    }

    IEnumerator stop_test()
    {
        // The preset is read once, so a change to the voice setting during the test has no effect
        // until the next click.
        GDEModule_PresetsData My_Module = new GDEModule_PresetsData(Ref_Current_Module_Preset);

        // Six letters one second apart, then two seconds of silence: the fade starts about 8
        // seconds after the click.
        yield return new WaitForSeconds(1f);
        if (My_Module.Background_Voice) RT_Speaker_Script.Instance().Speak("a", true);
        yield return new WaitForSeconds(1f);
        if (My_Module.Background_Voice) RT_Speaker_Script.Instance().Speak("b", true);
        yield return new WaitForSeconds(1f);
        if (My_Module.Background_Voice) RT_Speaker_Script.Instance().Speak("c", true);
        yield return new WaitForSeconds(1f);
        if (My_Module.Background_Voice) RT_Speaker_Script.Instance().Speak("d", true);
        yield return new WaitForSeconds(1f);
        if (My_Module.Background_Voice) RT_Speaker_Script.Instance().Speak("e", true);
        yield return new WaitForSeconds(1f);
        if (My_Module.Background_Voice) RT_Speaker_Script.Instance().Speak("f", true);
        yield return new WaitForSeconds(2f);
        // Begin to Lerp to turn off the volume, from its current level, and take 1s to finish
        float currentTime = 0.0f;
        // Only noises and music are faded; the voice itself is not.
        float start_Noises_Audio_Source = Game_Sounds.Instance().Noises_Audio_Source.volume;
        float start_Music_Audio_Source = Game_Sounds.Instance().Music_Audio_Source.volume;
        do
        {
            // Elapsed seconds are used as the Lerp factor, which clamps at 1, so both volumes
            // reach 0 after about one second; for example a start of 0.8 is 0.4 at half a second.
            currentTime += Time.deltaTime;
            Game_Sounds.Instance().Noises_Audio_Source.volume = Mathf.Lerp(start_Noises_Audio_Source, 0f, currentTime);
            Game_Sounds.Instance().Music_Audio_Source.volume = Mathf.Lerp(start_Music_Audio_Source, 0f, currentTime);
            yield return null;
        } while (currentTime < 1f);

        // Stops playback after the volumes have reached zero.
        Game_Sounds.Instance().Stop_Sound();
    }
}
