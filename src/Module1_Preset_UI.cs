/*
 * Fills the settings panel for one module preset from stored data. OnEnable rebuilds the style
 * dropdown from the active styles, keeping their keys in My_Styles in the same order, and
 * collapses the extra parameters. Setup_Content then reads the preset chosen in Module_Presets_UI
 * and sets each toggle, slider, field and preview to match. The audio test plays that preset's
 * sounds for about nine seconds and fades them out.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using SimpleFileBrowser;
using System.Diagnostics;
using GameDataEditor;
using UnityEngine.SceneManagement;
using TMPro;
using System;
using System.Collections;

public class Module1_Preset_UI : MonoBehaviour
{
    [Header("Current Preset")]
    public string Ref_Current_Module_Preset;


    [Header("Musique")]
    public Toggle Toggle_Musique;
    public Dropdown Dropdown_Music;
    public Slider Slider_Music_Volume;
    public GameObject Music_Bloc;

    [Header("Bruitages Fonds")]
    public Toggle Toggle_Noises_Background;
    public Slider Slider_Noises_Background_Volume;

    [Header("Voix fonds")]
    public Toggle Toggle_Voice_Background;
    public Slider Slider_Voice_Background_Volume;

    [Header("Visual")]
    public Dropdown Dropdown_Styles;
    public TextMeshProUGUI Text_Preset_Preview;
    string Texte_Preview;
    public Toggle Toggle_FacilORDYS_Colors;
    public Toggle Toggle_Bg_Image;

    [Header("Random")]
    public Toggle Toggle_Next_Letter;
    public InputField InputField_Module_List;
    public Toggle Toggle_Letter_Sort;

    [Header("Algorythm")]
    public Toggle Toggle_Max_Game_Duration;
    public GameObject GameObject_Max_Game_Duration;
    public Preset_Time My_Preset_Time;

    public Toggle Toggle_End_Points;
    public GameObject GameObject_End_Points;
    public InputField InputField_End_Points;

    public Toggle Toggle_Max_Lifes;
    public GameObject GameObject_Max_Lifes;
    public InputField InputField_Max_Lifes;

    [Header("Color Pickers")]
    public Script_Standart_Color_Picker Background_Color_Picker;

    [Header("Parameters Toggle Text")]
    public Text More_Parameters_Button_Text;
    public GameObject More_Parameters_Panel;
    /// <summary>
    /// Tracks which animator trigger was sent last, so the one button can toggle between them.
    /// </summary>
    private Boolean More_Parameters_Open;
    /// <summary>
    /// My_Styles[i] is the style key for dropdown option i, so a dropdown index maps straight to a
    /// key.
    /// </summary>
    public List<string> My_Styles = new List<string>();

    void OnEnable()
    {
        // Recup des styles
        List<GDEStylesData> list = GDEDataManager.GetAllItems<GDEStylesData>();

        // Efface les styles precedens
        Dropdown_Styles.ClearOptions();
        My_Styles.Clear();

        // Met a jour les styles
        for (int i = 0; i < list.Count; i++)
        {
            GDEStylesData T = list[i];

            // Inactive styles are left out of both lists together, keeping option indexes and keys
            // aligned.
            if (T.Active)
            {
                Dropdown.OptionData My_Option = new Dropdown.OptionData(T.Name);
                Dropdown_Styles.options.Add(My_Option);
                My_Styles.Add(T.Key);
            }
        }
        // Options added to the list do not show by themselves: the caption shows the chosen one.
        Dropdown_Styles.RefreshShownValue();

        More_Parameters_Panel.SetActive(false);
        // The panel starts collapsed each time it is enabled, with label and animator reset to
        // match.
        Less_Parameters_Button_Click();

    }
    void OnDisable()
    {

    }

    private static Module1_Preset_UI Module1_Preset_Window;
    public static Module1_Preset_UI Instance()
    {
        if (!Module1_Preset_Window)
        {
            Module1_Preset_Window = FindObjectOfType(typeof(Module1_Preset_UI)) as Module1_Preset_UI;
            if (!Module1_Preset_Window)
            {
                UnityEngine.Debug.LogError("There needs to be one active script on a GameObject in your scene.");
            }
        }
        return Module1_Preset_Window;
    }


    /// <summary>
    /// Relies on My_Styles filled by OnEnable; while it is empty the style dropdown keeps its
    /// value.
    /// </summary>
    public void Setup_Content()
    {
        Ref_Current_Module_Preset = Module_Presets_UI.Instance().Ref_Current_Module_Preset;

        GDEModule_PresetsData Preset = new GDEModule_PresetsData(Ref_Current_Module_Preset);


        // Music
        Dropdown_Music.value = Preset.Background_Music;
        // A volume of 0 means off: the slider keeps its last value and only the toggle and block
        // show the state.
        if (Preset.Background_Music_Volume > 0)
        {
            Slider_Music_Volume.value = Preset.Background_Music_Volume;
        }

        Toggle_Musique.isOn = Preset.Background_Music_Volume != 0;
        Music_Bloc.SetActive(Preset.Background_Music_Volume != 0);
        // Noises and voice have their own on flags, unlike music, whose on state is a nonzero
        // volume.
        Toggle_Noises_Background.isOn = Preset.Background_Noises;



        if (Preset.Background_Noises_Volume > 0)
        {
            Slider_Noises_Background_Volume.value = Preset.Background_Noises_Volume;
        }
        Slider_Noises_Background_Volume.gameObject.SetActive(Preset.Background_Noises);




        

        Toggle_Voice_Background.isOn = Preset.Background_Voice;

        if (Preset.Background_Voice_Volume > 0)
        {
            Slider_Voice_Background_Volume.value = Preset.Background_Voice_Volume;
        }
        Slider_Voice_Background_Volume.gameObject.SetActive(Preset.Background_Voice);





        // Visual Configuration
        Background_Color_Picker.SetUp(Support.Instance().List2Color(Preset.UI_Bg_Color));

        // A field setter writes at once, so this stores 250 in the preset itself.
        Preset.Text_Size = 250;

        


        // Letters are joined with no separator: ["a", "b", "c"] shows as "abc".
        InputField_Module_List.text = "";
        foreach (string s in Preset.Module_List1)
        {
            InputField_Module_List.text += s;
        }

        // Module_bool1 makes Module1_Manager draw letters at random, so this toggle is on when
        // draws follow list order.
        Toggle_Letter_Sort.isOn = !Preset.Module_bool1;

        // The number is shown even when it is 0, with its block hidden.
        InputField_End_Points.text = Preset.End_Points.ToString();
        if (Preset.End_Points > 0)
        {
            Toggle_End_Points.isOn = true;
            GameObject_End_Points.SetActive(true);
        }
        else
        {
            Toggle_End_Points.isOn = false;
            GameObject_End_Points.SetActive(false);
        }

        // My_Preset_Time fills its own duration controls; only the toggle and block are set here.
        My_Preset_Time.Setup_Content();


        if (Preset.Max_Game_Duration > 0)
        {
            Toggle_Max_Game_Duration.isOn = true;
            GameObject_Max_Game_Duration.SetActive(true);
        }
        else
        {
            Toggle_Max_Game_Duration.isOn = false;
            GameObject_Max_Game_Duration.SetActive(false);
        }


        InputField_Max_Lifes.text = Preset.Max_Lifes.ToString();
        if (Preset.Max_Lifes > 0)
        {
            Toggle_Max_Lifes.isOn = true;
            GameObject_Max_Lifes.SetActive(true);
        }
        else
        {
            Toggle_Max_Lifes.isOn = false;
            GameObject_Max_Lifes.SetActive(false);
        }


        // If the preset's style is not among the active ones, the dropdown keeps its previous
        // value.
        for (int i = 0; i < My_Styles.Count; i++)
        {
            if (Preset.Ref_Style == My_Styles[i])
            {
                Dropdown_Styles.value = i;
            }
        }

        GDEStylesData Style = new GDEStylesData(Preset.Ref_Style);
        // The style is applied to the preview's own text each time, so its tags do not pile up.
        if (Texte_Preview == null) { Texte_Preview = Text_Preset_Preview.text; }
        Text_Preset_Preview.text = Texte_Preview;
        Styles_Manager.Apply_Style(Text_Preset_Preview, Style);

        Toggle_FacilORDYS_Colors.isOn = Preset.Module_bool3;
        // The toggle is the inverse of UI_Bg_Image, the flag Module1_Manager uses to drop the
        // background sprite.
        Toggle_Bg_Image.isOn = !Preset.UI_Bg_Image;

        // Module_bool4 turns on the faded next-letter preview during play.
        Toggle_Next_Letter.isOn = Preset.Module_bool4;
    }

    
    public void Parameters_Button_Click()
    {
        if (More_Parameters_Open)
        {
            Less_Parameters_Button_Click();
        }
        else
        {
            More_Parameters_Button_Click();
        }
    }
    public void More_Parameters_Button_Click()
    {
        More_Parameters_Open = true;
        More_Parameters_Button_Text.text = Localisation.txt["Bouton_Moins_de_param"];
        // Needs an Animator on this same object; the trigger names are used as they stand.
        GetComponent<Animator>().SetTrigger("2Small");
    }
    public void Less_Parameters_Button_Click()
    {
        More_Parameters_Open = false;
        More_Parameters_Button_Text.text = Localisation.txt["Bouton_Plus_de_param"];
        GetComponent<Animator>().SetTrigger("2Large");
    }

    /// <summary>
    /// StopAllCoroutines ends a test still running, so a second click restarts the sequence instead
    /// of overlapping it.
    /// </summary>
    public void Click_Button_Audio_test()
    {
        StopAllCoroutines();
        Game_Sounds.Instance().Setup(Ref_Current_Module_Preset);
        Game_Sounds.Instance().Setup_Sound_Volumes();
        Game_Sounds.Instance().Start_Sound();
        StartCoroutine(stop_test());
    }

    /// <summary>
    /// Speaks "a" to "f" one second apart when voice is on, waits two more seconds, then fades
    /// noise and music to silence over about one second and stops the sound.
    /// </summary>
    IEnumerator stop_test()
    {
        GDEModule_PresetsData My_Module = new GDEModule_PresetsData(Ref_Current_Module_Preset);

        //stop 1
        yield return new WaitForSeconds(1);
        if (My_Module.Background_Voice)
        {
            RT_Speaker_Script.Instance().Speak("a", true);
        }

        yield return new WaitForSeconds(1);
        if (My_Module.Background_Voice)
        {
            RT_Speaker_Script.Instance().Speak("b", true);
        }
        yield return new WaitForSeconds(1);
        if (My_Module.Background_Voice)
        {
            RT_Speaker_Script.Instance().Speak("c", true);
        }
        yield return new WaitForSeconds(1);
        if (My_Module.Background_Voice)
        {
            RT_Speaker_Script.Instance().Speak("d", true);
        }
        yield return new WaitForSeconds(1);
        if (My_Module.Background_Voice)
        {
            RT_Speaker_Script.Instance().Speak("e", true);
        }
        yield return new WaitForSeconds(1);
        if (My_Module.Background_Voice)
        {
            RT_Speaker_Script.Instance().Speak("f", true);
        }



        yield return new WaitForSeconds(2);


        float currentTime = 0;
        float start_Noises_Audio_Source = Game_Sounds.Instance().Noises_Audio_Source.volume;
        float start_Music_Audio_Source = Game_Sounds.Instance().Music_Audio_Source.volume;

        while (currentTime < 1)
        {
            currentTime += Time.deltaTime;
            // Lerp clamps its factor to 1, so the last step lands on 0; from 0.8, after 0.25 s the
            // volume is 0.6.
            Game_Sounds.Instance().Noises_Audio_Source.volume = Mathf.Lerp(start_Noises_Audio_Source, 0, currentTime);
            Game_Sounds.Instance().Music_Audio_Source.volume = Mathf.Lerp(start_Music_Audio_Source, 0, currentTime);
            yield return null;
        }

        Game_Sounds.Instance().Stop_Sound();
    }

}
