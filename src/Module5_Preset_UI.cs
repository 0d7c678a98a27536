/*
 * Drives the window for editing one game preset: it fills the style dropdown, loads the stored
 * preset values into the controls, and plays an audio test of that preset. OnEnable builds
 * My_Styles as a key list parallel to the dropdown options, and Setup_Content then relies on that
 * order to select the preset's style. Setup_Content takes the preset key from Module_Presets_UI,
 * so that window must have chosen a preset first. The audio test hands the same key to Game_Sounds
 * and runs a timed coroutine that speaks sample phrases and fades the sound out.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using TMPro;
using GameDataEditor;

public class Module5_Preset_UI : MonoBehaviour
{
    /// <summary>
    /// Key of the preset being edited. Setup_Content sets it, and the audio test reads it.
    /// </summary>
    public string Ref_Current_Module_Preset;

    public Slider Slider_Size;

    public Toggle Toggle_Musique;
    public Dropdown Dropdown_Music;
    public Slider Slider_Music_Volume;
    public GameObject Music_Bloc;

    public Toggle Toggle_Noises_Background;
    public Slider Slider_Noises_Background_Volume;

    public Toggle Toggle_Voice_Background;
    public Slider Slider_Voice_Background_Volume;

    public Dropdown Dropdown_Styles;
    /// <summary>
    /// Style keys kept in the same order as the dropdown options, so dropdown index s stands for
    /// My_Styles[s].
    /// </summary>
    public List<string> My_Styles = new List<string>();
    public TextMeshProUGUI Text_Preset_Preview;
    /// <summary>
    /// The preview's unstyled text, captured the first time Setup_Content runs.
    /// </summary>
    string Texte_Preview;

    public InputField InputField_Module_List;
    public Toggle Toggle_Max_Game_Duration;
    public GameObject GameObject_Max_Game_Duration;
    public Preset_Time My_Preset_Time;

    public Toggle Toggle_End_Points;
    public GameObject GameObject_End_Points;
    public InputField InputField_End_Points;

    public Toggle Toggle_Max_Lifes;
    public GameObject GameObject_Max_Lifes;
    public InputField InputField_Max_Lifes;

    public Script_Standart_Color_Picker Background_Color_Picker;
    public Toggle Toggle_Bg_Image;

    public Text More_Parameters_Button_Text;
    public GameObject More_Parameters_Panel;
    /// <summary>
    /// Tracks which size the parameters panel was last animated to. Parameters_Button_Click flips
    /// it.
    /// </summary>
    private bool More_Parameters_Open = false;
    
    public Toggle Toggle_All;
    public Toggle Toggle_2_letters;
    public Toggle Toggle_3_letters;
    public Toggle Toggle_4_letters;
    public Toggle Toggle_5_letters;
    public Toggle Toggle_6_letters;
    public Toggle Toggle_7_letters;
    public Toggle Toggle_Special_words;

    public Toggle Toggle_Param_mode2_Group;
    public Toggle Toggle_Param_mode2_One_Word;
    public Toggle Toggle_Allowed_Errors;
    public GameObject Cache_Mode2;

    void OnEnable()
    {
        List<GDEStylesData> All_Styles = GDEDataManager.GetAllItems<GDEStylesData>();
        Dropdown_Styles.ClearOptions();
        My_Styles.Clear();

        // Inactive styles are skipped in both lists, so indices still line up: if style B of A, B,
        // C is inactive, A is option 0 and C is option 1 in both.
        for(int i = 0; i < All_Styles.Count; i++)
        {
            GDEStylesData Data = All_Styles[i];
            if (!Data.Active) { continue; }

            Dropdown.OptionData My_Option = new Dropdown.OptionData(Data.Name);
            Dropdown_Styles.options.Add(My_Option);
            My_Styles.Add(Data.Key);
        }
        // Options added to the list do not show by themselves: the caption shows the chosen one.
        Dropdown_Styles.RefreshShownValue();

        More_Parameters_Panel.SetActive(false);
        // Each time the window opens, it resets to the reduced parameters view and its matching
        // button label.
        Less_Parameters_Button_Click();
    }
    void OnDisable()
    {
    }
    //-Initialisation Singleton
    private static Module5_Preset_UI Module5_Preset_Window;
    /// <summary>
    /// Finds the instance lazily on first call and caches it. An error is logged when no active one
    /// exists, and null is returned.
    /// </summary>
    public static Module5_Preset_UI Instance()
    {
        if (!Module5_Preset_Window)
        {
            Module5_Preset_Window = FindObjectOfType(typeof(Module5_Preset_UI)) as Module5_Preset_UI;
            if (!Module5_Preset_Window)
            { Debug.LogError("There needs to be one active script on a GameObject in your scene."); }
        }

        return Module5_Preset_Window;
    }
    // ----

    public void Setup_Content()
    {
        // Reads the stored preset under the key currently selected in Module_Presets_UI.
        Ref_Current_Module_Preset = Module_Presets_UI.Instance().Ref_Current_Module_Preset;
        GDEModule_PresetsData My_Module = new GDEModule_PresetsData(Ref_Current_Module_Preset);

        Dropdown_Music.value = My_Module.Background_Music;

        // A zero volume leaves the slider where it was, so switching music back on shows the
        // previous level. The toggle and the music block are on only for a nonzero volume.
        if(My_Module.Background_Music_Volume > 0)
        {
            Slider_Music_Volume.value = (float)My_Module.Background_Music_Volume;
        }
        Toggle_Musique.isOn = My_Module.Background_Music_Volume != 0;
        Music_Bloc.SetActive(My_Module.Background_Music_Volume != 0);

        Toggle_Noises_Background.isOn = My_Module.Background_Noises;
        if (My_Module.Background_Noises_Volume > 0)
        {
            Slider_Noises_Background_Volume.value = (float)My_Module.Background_Noises_Volume;
        }
        Slider_Noises_Background_Volume.gameObject.SetActive(My_Module.Background_Noises);

        Toggle_Voice_Background.isOn = My_Module.Background_Voice;
        if (My_Module.Background_Voice_Volume > 0)
        {
            Slider_Voice_Background_Volume.value = (float)My_Module.Background_Voice_Volume;
        }
        Slider_Voice_Background_Volume.gameObject.SetActive(My_Module.Background_Voice);

        Background_Color_Picker.SetUp(Support.Instance().List2Color(My_Module.UI_Bg_Color));
        // The toggle shows the inverse of the stored UI_Bg_Image flag.
        Toggle_Bg_Image.isOn = !My_Module.UI_Bg_Image;

        Slider_Size.value = My_Module.Text_Size;

        // Selects the dropdown entry whose key matches the preset's style. If no active style
        // matches, the dropdown keeps its previous value.
        for (int s = 0; s < My_Styles.Count; s++)
        {
            if (My_Module.Ref_Style == My_Styles[s])
            {
                Dropdown_Styles.value = s;
            }
        }

        GDEStylesData Current_Style_Data = new GDEStylesData(My_Module.Ref_Style);
        // The style is applied to the preview's own text each time, so its tags do not pile up.
        if (Texte_Preview == null) { Texte_Preview = Text_Preset_Preview.text; }
        Text_Preset_Preview.text = Texte_Preview;
        Styles_Manager.Apply_Style(Text_Preset_Preview, Current_Style_Data);

        // A limit of 0 means none: the toggle is off and its input block is hidden, while the
        // field still shows "0". Points, duration and lives all follow this rule.
        InputField_End_Points.text = My_Module.End_Points.ToString();
        Toggle_End_Points.isOn = My_Module.End_Points > 0;
        GameObject_End_Points.SetActive(My_Module.End_Points > 0);

        My_Preset_Time.Setup_Content();
        Toggle_Max_Game_Duration.isOn = My_Module.Max_Game_Duration > 0;
        GameObject_Max_Game_Duration.SetActive(My_Module.Max_Game_Duration > 0);

        InputField_Max_Lifes.text = My_Module.Max_Lifes.ToString();
        Toggle_Max_Lifes.isOn = My_Module.Max_Lifes > 0;
        GameObject_Max_Lifes.SetActive(My_Module.Max_Lifes > 0);
        
        Toggle_2_letters.isOn = My_Module.Module_List2.Contains("List_2_Letters_words");
        Toggle_3_letters.isOn = My_Module.Module_List2.Contains("List_3_Letters_words");
        Toggle_4_letters.isOn = My_Module.Module_List2.Contains("List_4_Letters_words");
        Toggle_5_letters.isOn = My_Module.Module_List2.Contains("List_5_Letters_words");
        Toggle_6_letters.isOn = My_Module.Module_List2.Contains("List_6_Letters_words");
        Toggle_7_letters.isOn = My_Module.Module_List2.Contains("List_7_Letters_words");
        Toggle_Special_words.isOn = My_Module.Module_List2.Contains("List_Special_words");
        // Toggle_All is on only when all seven word-list toggles are on.
        Toggle_All.isOn = Toggle_2_letters.isOn && Toggle_3_letters.isOn && Toggle_4_letters.isOn && Toggle_5_letters.isOn && Toggle_6_letters.isOn && Toggle_7_letters.isOn && Toggle_Special_words.isOn;
        // The special-words list is offered only when the stored language preference is not
        // "english".
        Toggle_Special_words.gameObject.SetActive(! (PlayerPrefs.GetString("language") == "english"));

        Cache_Mode2.SetActive(false);
        // Module_bool3 picks between the two mode-2 options, so exactly one of these two toggles
        // is on.
        Toggle_Param_mode2_Group.isOn = !My_Module.Module_bool3;
        Toggle_Param_mode2_One_Word.isOn = My_Module.Module_bool3;
        Toggle_Allowed_Errors.isOn = My_Module.Module_bool4;

        InputField_Module_List.text = "";
        // Joins the list with commas and then trims the trailing one. For example, ["a","b"]
        // becomes "a,b," and then "a,b". An empty list leaves the field empty and returns early.
        foreach (string Item in My_Module.Module_List1)
        {
            InputField_Module_List.text += Item + ",";
        }
        if (InputField_Module_List.text.Length == 0) { return; }
        InputField_Module_List.text = InputField_Module_List.text.Substring(0, InputField_Module_List.text.Length - 1);
        if (InputField_Module_List.text.Length == 0) { return; }
        // Line breaks inside the items are stripped so that the field shows a single line.
        InputField_Module_List.text = InputField_Module_List.text.Replace("\n", "").Replace("\r", "");
    }

    /// <summary>
    /// Opens or closes the extra parameters, depending on the last state set.
    /// </summary>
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
        // The Animator triggers resize the window. The button label is set to the localized text
        // for the opposite action.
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
        // Cancels any test still running, so the fades and speech from an earlier click do not
        // overlap this one.
        StopAllCoroutines();
        // Loads the sound settings stored for this preset, which may differ from values changed on
        // screen but not yet saved.
        Game_Sounds.Instance().Setup(Ref_Current_Module_Preset);
        Game_Sounds.Instance().Setup_Sound_Volumes();
        Game_Sounds.Instance().Start_Sound();

        StartCoroutine(stop_test());
    }

    private IEnumerator stop_test()
    {
        // The preset is read once here, so the voice setting is the one stored for this preset
        // when the test starts.
        GDEModule_PresetsData My_Module = new GDEModule_PresetsData(Ref_Current_Module_Preset);

        // Timeline: about 1 s, phrase 1, then 2 s gaps to phrases 2, 3 and 4, then 1 s and a 1 s
        // fade, for about 9 s in total.
        yield return new WaitForSeconds(1f);

        if (My_Module.Background_Voice)
        {
            RT_Speaker_Script.Instance().Speak(Localisation.txt["Texte_Parle_mot1"], true);
        }
        yield return new WaitForSeconds(2f);
        if (My_Module.Background_Voice)
        {
            RT_Speaker_Script.Instance().Speak(Localisation.txt["Texte_Parle_mot2"], true);
        }
        yield return new WaitForSeconds(2f);
        if (My_Module.Background_Voice)
        {
            RT_Speaker_Script.Instance().Speak(Localisation.txt["Texte_Parle_mot3"], true);
        }
        yield return new WaitForSeconds(2f);
        if (My_Module.Background_Voice)
        {
            RT_Speaker_Script.Instance().Speak(Localisation.txt["Texte_Parle_mot4"], true);
        }

        yield return new WaitForSeconds(1f);

        // The Lerp factor is the seconds elapsed, so both volumes fall linearly from their start
        // values to 0 over about one second. The loop may end slightly past 1, and Lerp clamps
        // that.
        float currentTime = 0;
        float start_Noises_Audio_Source = Game_Sounds.Instance().Noises_Audio_Source.volume;
        float start_Music_Audio_Source = Game_Sounds.Instance().Music_Audio_Source.volume;
        while (currentTime < 1)
        {
            currentTime += Time.deltaTime;
            Game_Sounds.Instance().Noises_Audio_Source.volume = Mathf.Lerp(start_Noises_Audio_Source, 0, currentTime);
            Game_Sounds.Instance().Music_Audio_Source.volume = Mathf.Lerp(start_Music_Audio_Source, 0, currentTime);
            yield return null;
        }

        // After the fade, the sound is stopped entirely.
        Game_Sounds.Instance().Stop_Sound();
    }
}
