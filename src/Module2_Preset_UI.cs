/*
 * Fills a settings screen for one preset of the second game module and plays a short audio preview
 * of it. OnEnable lists the active styles into the dropdown and into a key list in the same order,
 * then closes the extra-parameters panel. Setup_Content then reads the preset named by
 * Module_Presets_UI and sets the controls from it, choosing the dropdown entry by matching the
 * preset's style key against that list. The audio test has Game_Sounds start the preset's sounds,
 * and a coroutine speaks four sample words when the voice is on, fades music and noises out and
 * stops them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TMPro;
using GameDataEditor;

public class Module2_Preset_UI : MonoBehaviour
{
    /// <summary>
    /// Key of the preset being shown, copied from Module_Presets_UI in Setup_Content and used again
    /// by the audio test to load the same preset.
    /// </summary>
    public string Ref_Current_Module_Preset;

    // Page 1 mode 1 

    public Toggle Toggle_Musique;
    public Dropdown Dropdown_Music;
    public Slider Slider_Music_Volume;
    public GameObject Music_Bloc;

    // Page 1 mode 2

    public Toggle Toggle_Noises_Background;
    public Slider Slider_Noises_Background_Volume;

    public Toggle Toggle_Voice_Background;
    public Slider Slider_Voice_Background_Volume;

    public Dropdown Dropdown_Styles;
    public TextMeshProUGUI Text_Preset_Preview;
    /// <summary>
    /// Stays null until the first Setup_Content call captures the preview's starting text.
    /// </summary>
    string Texte_Preview;
    public InputField InputField_Module_List;

    // Page plus de paramètres

    public Toggle Toggle_Max_Game_Duration;
    public GameObject GameObject_Max_Game_Duration;
    public Preset_Time My_Preset_Time;

    public Toggle Toggle_End_Points;
    public GameObject GameObject_End_Points;
    public InputField InputField_End_Points;

    public Toggle Toggle_Max_Lifes;
    public GameObject GameObject_Max_Lifes;
    public InputField InputField_Max_Lifes;

    // Page arrière plan

    public Script_Standart_Color_Picker Background_Color_Picker;

    public Toggle Toggle_Bg_Image;

    // Page modifier taille

    public Slider Slider_Size;

    /// <summary>
    /// Style keys in the same order as the dropdown options, so an option index is also an index
    /// into this list.
    /// </summary>
    public List<string> My_Styles = new List<string>();

    // Mode plus de parametres

    public Text More_Parameters_Button_Text;
    public GameObject More_Parameters_Panel;
    /// <summary>
    /// True while the extra-parameters layout is open; Parameters_Button_Click reads it to choose
    /// which of the two handlers to run.
    /// </summary>
    private bool More_Parameters_Open;

    private void OnEnable()
    {
        List<GDEStylesData> My_All_Styles = GDEDataManager.GetAllItems<GDEStylesData> (); // Recupere toute la liste des styles.

        Dropdown_Styles.ClearOptions ();

        My_Styles.Clear ();

        for (int i = 0; i < My_All_Styles.Count; i++)
        {
            GDEStylesData My_Style_Data = My_All_Styles [i];

            // Inactive styles get neither an option nor a key, which keeps the two lists the same
            // length and order.
            if (My_Style_Data.Active)
            {
                // Ajout a la liste.

                Dropdown.OptionData My_Option = new Dropdown.OptionData (My_Style_Data.Name);

                Dropdown_Styles.options.Add (My_Option);

                My_Styles.Add (My_Style_Data.Key);
            }
        }
        // Options added to the list do not show by themselves: the caption shows the chosen one.
        Dropdown_Styles.RefreshShownValue ();


        // Mode plus de parametres
        More_Parameters_Panel.SetActive (false);
        // Each time the screen is enabled it starts in the smaller-parameters state, with that
        // label and the 2Large animator trigger.
        Less_Parameters_Button_Click ();
    }

    private void OnDisable()
    {

    }

    /// <summary>
    /// Returns the cached instance and searches the scene on first use or once the cached object is
    /// destroyed, since Unity's null test treats a destroyed object as false. If none is found it
    /// logs an error and returns null.
    /// </summary>
    public static Module2_Preset_UI Instance()
    {
        if (!Module2_Preset_Window)
        {
            Module2_Preset_Window = FindObjectOfType(typeof(Module2_Preset_UI)) as Module2_Preset_UI;
            if (!Module2_Preset_Window)
            {
                Debug.LogError("There needs to be one active script on a GameObject in your scene.");
            }
        }

        return Module2_Preset_Window;
    }

    private static Module2_Preset_UI Module2_Preset_Window;

    public Toggle Toggle_All;
    public Toggle Toggle_2_letters;
    public Toggle Toggle_3_letters;
    public Toggle Toggle_4_letters;
    public Toggle Toggle_5_letters;
    public Toggle Toggle_6_letters;
    public Toggle Toggle_7_letters;
    public Toggle Toggle_Special_words;

    public Toggle Toggle_Param_mode1_Time_Group;
    public Toggle Toggle_Param_mode1_Click_Group;
    public Toggle Toggle_Allowed_Errors;

    public InputField InputField_Display_Duration;

    public Toggle Toggle_Dictation;
    public GameObject Cache_Mode1;

    /// <summary>
    /// Needs OnEnable to have filled My_Styles first, because the style index is looked up in that
    /// list.
    /// </summary>
    public void Setup_Content()
    {
        Ref_Current_Module_Preset = Module_Presets_UI.Instance ().Ref_Current_Module_Preset;

        GDEModule_PresetsData My_Module = new GDEModule_PresetsData (Ref_Current_Module_Preset);

        // Bg_Color

        Background_Color_Picker.SetUp (Support.Instance ().List2Color (My_Module.UI_Bg_Color));

        // The toggle shows the opposite of UI_Bg_Image, so a preset with the image on gives an
        // unchecked toggle.
        Toggle_Bg_Image.isOn = ! My_Module.UI_Bg_Image;

        Slider_Size.value = (float) My_Module.Text_Size;

        // Style

        for (int i = 0; i < My_Styles.Count; i++)
        {
            // If the preset's style is not among the active styles, the dropdown keeps its earlier
            // value; with duplicate keys, the last match wins.
            if (My_Module.Ref_Style == My_Styles [i])
            {
                Dropdown_Styles.value = i;
            }
        }

        GDEStylesData currentStyle = new GDEStylesData (My_Module.Ref_Style);

        // The style is applied to the preview's own text each time, so its tags do not pile up.
        if (Texte_Preview == null) { Texte_Preview = Text_Preset_Preview.text; }
        Text_Preset_Preview.text = Texte_Preview;
        Styles_Manager.Apply_Style (Text_Preset_Preview, currentStyle);

        // Pf de params

        InputField_End_Points.text = My_Module.End_Points.ToString();

        // Zero or below counts as off: the toggle is unchecked and the block hidden, while the
        // field above still holds the number.
        Toggle_End_Points.isOn = My_Module.End_Points > 0;
        GameObject_End_Points.SetActive (My_Module.End_Points > 0);

        My_Preset_Time.Setup_Content ();

        Toggle_Max_Game_Duration.isOn = My_Module.Max_Game_Duration > 0f;
        GameObject_Max_Game_Duration.SetActive (My_Module.Max_Game_Duration > 0f);

        InputField_Max_Lifes.text = My_Module.Max_Lifes.ToString();

        Toggle_Max_Lifes.isOn = My_Module.Max_Lifes > 0;
        GameObject_Max_Lifes.SetActive (My_Module.Max_Lifes > 0);

        // A size counts as chosen when either its words list or its dictation list is in
        // Module_List2.
        Toggle_2_letters.isOn = My_Module.Module_List2.Contains ("List_2_Letters_words") || My_Module.Module_List2.Contains ("List_2_Letters_dictation");
        Toggle_3_letters.isOn = My_Module.Module_List2.Contains ("List_3_Letters_words") || My_Module.Module_List2.Contains ("List_3_Letters_dictation");
        Toggle_4_letters.isOn = My_Module.Module_List2.Contains ("List_4_Letters_words") || My_Module.Module_List2.Contains ("List_4_Letters_dictation");
        Toggle_5_letters.isOn = My_Module.Module_List2.Contains ("List_5_Letters_words") || My_Module.Module_List2.Contains ("List_5_Letters_dictation");
        Toggle_6_letters.isOn = My_Module.Module_List2.Contains ("List_6_Letters_words") || My_Module.Module_List2.Contains ("List_6_Letters_dictation");
        Toggle_7_letters.isOn = My_Module.Module_List2.Contains ("List_7_Letters_words") || My_Module.Module_List2.Contains ("List_7_Letters_dictation");
        Toggle_Special_words.isOn = My_Module.Module_List2.Contains ("List_Special_words") || My_Module.Module_List2.Contains ("List_Special_dictation");
        // Checked only when each of the seven toggles is on, and this includes the special-words
        // toggle, because hiding it below leaves its value as set.
        Toggle_All.isOn = Toggle_2_letters.isOn
        & Toggle_3_letters.isOn
        & Toggle_4_letters.isOn
        & Toggle_5_letters.isOn
        & Toggle_6_letters.isOn
        & Toggle_7_letters.isOn
        & Toggle_Special_words.isOn;

        // exception mode 1 2
        Toggle_Special_words.gameObject.SetActive(PlayerPrefs.GetString ("language") != "english");

        Cache_Mode1.SetActive (false);

        // Both toggles come from Module_bool2, so exactly one is on: false selects the timed group
        // and true the click group.
        Toggle_Param_mode1_Time_Group.isOn = ! My_Module.Module_bool2;
        Toggle_Param_mode1_Click_Group.isOn = My_Module.Module_bool2;

        // An empty display duration falls back to "2", which is also written into the preset.
        if (My_Module.Module_Text1 == "")
        {
            InputField_Display_Duration.text = "2";

            My_Module.Module_Text1 = "2";
        }
        else
        {
            InputField_Display_Duration.text = My_Module.Module_Text1;
        }

        Toggle_Allowed_Errors.isOn = My_Module.Module_bool4;

        // Dictation mode needs the voice, so the voice is turned on in the preset as well.
        if (My_Module.Module_bool1 && ! My_Module.Background_Voice)
        {
            My_Module.Background_Voice = true;
        }

        // This is read after the voice is forced on above, so whenever dictation is on, the voice
        // toggle further down is on too.
        Toggle_Dictation.isOn = My_Module.Module_bool1;

        // BGM

        Dropdown_Music.value = My_Module.Background_Music;

        // A stored volume of zero or below leaves the slider at its current value instead of
        // moving it to zero.
        if (My_Module.Background_Music_Volume > 0)
        {
            Slider_Music_Volume.value = (float) My_Module.Background_Music_Volume;
        }

        // Music counts as on for any non-zero volume, so both the toggle and the music block
        // follow the volume and not a separate flag.
        Toggle_Musique.isOn = My_Module.Background_Music_Volume != 0;
        Music_Bloc.SetActive (My_Module.Background_Music_Volume != 0);

        // Unlike music, noises and voice have their own on flag, and each flag also shows or hides
        // its slider.
        Toggle_Noises_Background.isOn = My_Module.Background_Noises;

        if (My_Module.Background_Noises_Volume > 0)
        {
            Slider_Noises_Background_Volume.value = (float) My_Module.Background_Noises_Volume;
        }

        Slider_Noises_Background_Volume.gameObject.SetActive (My_Module.Background_Noises);

        Toggle_Voice_Background.isOn = My_Module.Background_Voice;

        if (My_Module.Background_Voice_Volume > 0)
        {
            Slider_Voice_Background_Volume.value = (float) My_Module.Background_Voice_Volume;
        }

        Slider_Voice_Background_Volume.gameObject.SetActive (My_Module.Background_Voice);

        // Builds a comma-separated list from Module_List1: for example ["cat","dog"] gives
        // "cat,dog,", and the trailing comma is cut below to leave "cat,dog".
        InputField_Module_List.text = "";

        foreach (string Element in My_Module.Module_List1)
        {
            InputField_Module_List.text += Element + ",";
        }

        // An empty list leaves the field empty and ends here, before Substring is called with
        // length -1, which would throw.
        if (InputField_Module_List.text.Length == 0)
        {
            return;
        }

        InputField_Module_List.text = InputField_Module_List.text.Substring (0, InputField_Module_List.text.Length - 1);

        // A list holding a single empty string gives ",", which is empty after the cut, so the
        // method stops there.
        if (InputField_Module_List.text.Length == 0)
        {
            return;
        }

        // Line breaks inside entries are removed so the field shows a single line.
        InputField_Module_List.text = InputField_Module_List.text.Replace ("\n", "").Replace ("\r", "");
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

        More_Parameters_Button_Text.text = Localisation.txt ["Bouton_Moins_de_param"];
        // Needs an Animator on this same GameObject; the 2Small and 2Large triggers drive the
        // layout change.
        GetComponent<Animator>().SetTrigger("2Small");
    }

    public void Less_Parameters_Button_Click()
    {
        More_Parameters_Open = false;

        More_Parameters_Button_Text.text = Localisation.txt ["Bouton_Plus_de_param"];
        GetComponent<Animator>().SetTrigger("2Large");
    }

    /// <summary>
    /// Stopping all coroutines first cancels a test still running from an earlier click, so two
    /// fades never act on the volumes at once.
    /// </summary>
    public void Click_Button_Audio_test()
    {
        StopAllCoroutines ();

        // Arrete musque de test.
        Game_Sounds.Instance ().Setup (Ref_Current_Module_Preset);

        Game_Sounds.Instance ().Setup_Sound_Volumes ();

        Game_Sounds.Instance ().Start_Sound ();

        StartCoroutine (stop_test ());
    }

    /// <summary>
    /// Timeline from the click: words at 1 s, 3 s, 5 s and 7 s when the preset's voice is on, then
    /// at 8 s a one-second fade and the stop, about 9 s in all.
    /// </summary>
    IEnumerator stop_test()
    {

        // The preset is loaded again here instead of being shared with Setup_Content, so the voice
        // check uses the stored preset values.
        GDEModule_PresetsData My_Module = new GDEModule_PresetsData(Ref_Current_Module_Preset);

        // Avant tout on parle

        yield return new WaitForSeconds (1f);

        if (My_Module.Background_Voice == true)
        {
            RT_Speaker_Script.Instance ().Speak (Localisation.txt ["Texte_Parle_mot1"], true);
        }

        yield return new WaitForSeconds (2f);

        if (My_Module.Background_Voice == true)
        {
            RT_Speaker_Script.Instance ().Speak (Localisation.txt ["Texte_Parle_mot2"], true);
        }

        yield return new WaitForSeconds (2f);

        if (My_Module.Background_Voice == true)
        {
            RT_Speaker_Script.Instance ().Speak (Localisation.txt ["Texte_Parle_mot3"], true);
        }

        yield return new WaitForSeconds (2f);

        if (My_Module.Background_Voice == true)
        {
            RT_Speaker_Script.Instance ().Speak (Localisation.txt ["Texte_Parle_mot4"], true);
        }

        yield return new WaitForSeconds (1f);

        // The fade starts from each source's volume at this moment. Mathf.Lerp clamps its t to 1,
        // so a long last frame still ends at zero; for example, a start of 0.8 with 0.25 s elapsed
        // gives 0.6.
        float currentTime = 0.0f;
        float start_Noises_Audio_Source = Game_Sounds.Instance ().Noises_Audio_Source.volume;
        float start_Music_Audio_Source = Game_Sounds.Instance ().Music_Audio_Source.volume;

        while (currentTime < 1.0f)
        {
            currentTime += Time.deltaTime;

            Game_Sounds.Instance ().Noises_Audio_Source.volume = Mathf.Lerp (start_Noises_Audio_Source, 0, currentTime);
            Game_Sounds.Instance ().Music_Audio_Source.volume = Mathf.Lerp (start_Music_Audio_Source, 0, currentTime);

            yield return null;
        }

        Game_Sounds.Instance ().Stop_Sound ();
    }
}
