/*
 * Edits the settings of one module-6 preset record, read through GDEModule_PresetsData with the
 * key in Ref_Current_Module_Preset. Setup_Content takes that key from Module_Presets_UI and copies
 * the record into toggles, sliders, input fields and the level selector.
 * Change_Param_100pc_Parametrable writes the click, speed and size toggles back into Module_List1.
 * Select_Niveau stores the chosen level in Module_int1 and rebuilds Module_List2, the list the
 * sprites read. Each method opens the record again by key instead of keeping one, so the key set
 * in Setup_Content links them all.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Module6_Preset_UI : MonoBehaviour
{
    /// <summary>
    /// Key of the preset record being edited. It stays empty until Setup_Content copies it from
    /// Module_Presets_UI, and every later read or write here uses it.
    /// </summary>
    public string Ref_Current_Module_Preset = "";

    public Toggle Toggle_Musique;
    public Dropdown Dropdown_Music;
    public Slider Slider_Music_Volume;
    public GameObject Music_Bloc;

    public Toggle Toggle_Noises_Background;
    public Slider Slider_Noises_Background_Volume;

    public Toggle Toggle_Max_Game_Duration;
    public GameObject GameObject_Max_Game_Duration;
    public Preset_Time My_Preset_Time;

    public Toggle Toggle_End_Points;
    public GameObject GameObject_End_Points;
    public InputField InputField_End_Points;

    public Toggle Toggle_Max_Lifes;
    public GameObject GameObject_Max_Lifes;
    public InputField InputField_Max_Lifes;

    public Transform NiveauP_selector;
    /// <summary>
    /// Indexed directly by the level number in Select_Niveau, so it needs an entry for every level
    /// that can be passed in (0 to 3 in the switch).
    /// </summary>
    public List<Transform> NiveauP = new List<Transform>();

    public Script_Standart_Color_Picker Background_Color_Picker;
    public Toggle Toggle_Bg_Image;

    public Text More_Parameters_Button_Text;
    public GameObject More_Parameters_Panel;
    /// <summary>
    /// Records which of the two animator triggers was fired last, so Parameters_Button_Click knows
    /// which way to switch.
    /// </summary>
    bool More_Parameters_Open;

    public Toggle Toggle_click_gauche;
    public Toggle Toggle_click_double;
    public Toggle Toggle_click_droit;

    public Toggle Toggle_vitesse_immobile;
    public Toggle Toggle_vitesse_lente;
    public Toggle Toggle_vitesse_normale;
    public Toggle Toggle_vitesse_rapide;

    public Toggle Toggle_taille_petite;
    public Toggle Toggle_taille_moyenne;
    public Toggle Toggle_taille_grande;

    public Toggle Toggle_asteroide;

    static Module6_Preset_UI Module6_Preset_Window;
    void OnEnable()
    {
        // Each time the window is enabled it returns to the reduced state: panel hidden, flag
        // cleared, label reset and the "2Large" trigger fired.
        More_Parameters_Panel.SetActive(false);
        Less_Parameters_Button_Click();
    }
    void OnDisable()
    {
    }
    /// <summary>
    /// Searches the scene once and caches the result in the static field; if no active instance
    /// exists it logs an error and returns null.
    /// </summary>
    public static Module6_Preset_UI Instance()
    {
        if (!Module6_Preset_Window)
        {
            Module6_Preset_Window = FindObjectOfType(typeof(Module6_Preset_UI)) as Module6_Preset_UI;
            if (!Module6_Preset_Window)
                Debug.LogError("There needs to be one active script on a GameObject in your scene.");
        }

        return Module6_Preset_Window;
    }

    public void Setup_Content()
    {
        Ref_Current_Module_Preset = Module_Presets_UI.Instance().Ref_Current_Module_Preset;
        GameDataEditor.GDEModule_PresetsData Presets = new GameDataEditor.GDEModule_PresetsData(Ref_Current_Module_Preset);

        Dropdown_Music.value = Presets.Background_Music;

        // Only a positive volume is pushed to the slider, so a stored 0 leaves the slider at its
        // previous value. The 0 instead turns the music toggle off and hides Music_Bloc.
        if (Presets.Background_Music_Volume > 0)
            Slider_Music_Volume.value = Presets.Background_Music_Volume;

        Toggle_Musique.isOn = Presets.Background_Music_Volume != 0;
        Music_Bloc.SetActive(Presets.Background_Music_Volume != 0);


        Toggle_Noises_Background.isOn = Presets.Background_Noises;

        // As with music, the slider keeps its last value when the stored volume is not positive;
        // the Background_Noises flag alone decides whether it is shown.
        if (Presets.Background_Noises_Volume > 0)
            Slider_Noises_Background_Volume.value = Presets.Background_Noises_Volume;
        Slider_Noises_Background_Volume.gameObject.SetActive(Presets.Background_Noises);

        Background_Color_Picker.SetUp(Support.Instance().List2Color(Presets.UI_Bg_Color));
        // The toggle is the inverse of the stored flag: UI_Bg_Image false shows the toggle on.
        Toggle_Bg_Image.isOn = !Presets.UI_Bg_Image;

        // The text always shows the stored number, but a value of 0 or less means no limit: for
        // End_Points 0 the field reads "0", the toggle is off and the block is hidden.
        InputField_End_Points.text = Presets.End_Points.ToString();
        Toggle_End_Points.isOn = Presets.End_Points > 0; 
        GameObject_End_Points.SetActive(Presets.End_Points > 0);

        // My_Preset_Time fills its own fields; only the toggle and block visibility here depend on
        // Max_Game_Duration.
        My_Preset_Time.Setup_Content();

        Toggle_Max_Game_Duration.isOn = Presets.Max_Game_Duration > 0;
        GameObject_Max_Game_Duration.SetActive(Presets.Max_Game_Duration > 0);

        InputField_Max_Lifes.text = Presets.Max_Lifes.ToString();
        Toggle_Max_Lifes.isOn = Presets.Max_Lifes > 0;
        GameObject_Max_Lifes.SetActive(Presets.Max_Lifes > 0);

        // Each toggle is on only if its exact string is in Module_List1. The strings must match
        // the ones Change_Param_100pc_Parametrable writes.
        Toggle_click_gauche.isOn = Presets.Module_List1.Contains("click_gauche");
        Toggle_click_double.isOn = Presets.Module_List1.Contains("click_double");
        Toggle_click_droit.isOn = Presets.Module_List1.Contains("click_droit");

        Toggle_vitesse_immobile.isOn = Presets.Module_List1.Contains("vitesse_immobile");
        Toggle_vitesse_lente.isOn = Presets.Module_List1.Contains("vitesse_lente");
        Toggle_vitesse_normale.isOn = Presets.Module_List1.Contains("vitesse_normale");
        Toggle_vitesse_rapide.isOn = Presets.Module_List1.Contains("vitesse_rapide");

        Toggle_taille_petite.isOn = Presets.Module_List1.Contains("taille_petite");
        Toggle_taille_moyenne.isOn = Presets.Module_List1.Contains("taille_moyenne");
        Toggle_taille_grande.isOn = Presets.Module_List1.Contains("taille_grande");

        Toggle_asteroide.isOn = Presets.Module_bool1;

        // This does more than show the level. Select_Niveau also writes Module_int1 and rebuilds
        // Module_List2, so opening the window derives Module_List2 again from the current
        // Module_List1.
        Select_Niveau(Presets.Module_int1);
    }

    /// <summary>
    /// Rebuilds Module_List1 from nothing, in a fixed click, speed, size order, so unchecked
    /// options are simply absent. Module_List2 is rebuilt only in Select_Niveau, so under level 0
    /// its copy stays as Module_List1 was at that call.
    /// </summary>
    public void Change_Param_100pc_Parametrable()
    {
        GameDataEditor.GDEModule_PresetsData Presets = new GameDataEditor.GDEModule_PresetsData(Ref_Current_Module_Preset);

        Presets.Module_List1.Clear();
        if (Toggle_click_gauche.isOn)
            Presets.Module_List1.Add("click_gauche");

        if (Toggle_click_double.isOn)
            Presets.Module_List1.Add("click_double");

        if (Toggle_click_droit.isOn)
            Presets.Module_List1.Add("click_droit");

        if (Toggle_vitesse_immobile.isOn)
            Presets.Module_List1.Add("vitesse_immobile");

        if (Toggle_vitesse_lente.isOn)
            Presets.Module_List1.Add("vitesse_lente");

        if (Toggle_vitesse_normale.isOn)
            Presets.Module_List1.Add("vitesse_normale");

        if (Toggle_vitesse_rapide.isOn)
            Presets.Module_List1.Add("vitesse_rapide");

        if (Toggle_taille_petite.isOn)
            Presets.Module_List1.Add("taille_petite");

        if (Toggle_taille_moyenne.isOn)
            Presets.Module_List1.Add("taille_moyenne");

        if (Toggle_taille_grande.isOn)
            Presets.Module_List1.Add("taille_grande");
        Presets.Set_Module_List1();
    }

    public void Select_Niveau(int niveau)
    {
        // Switching the chosen item off and on again makes Unity call OnDisable and then OnEnable
        // on its components.
        NiveauP[niveau].gameObject.SetActive(false);
        NiveauP[niveau].gameObject.SetActive(true);

        // The selector takes the item's anchors first and then its world position, so it sits
        // exactly over the chosen item.
        NiveauP_selector.GetComponent<RectTransform>().anchorMax = NiveauP[niveau].GetComponent<RectTransform>().anchorMax;
        NiveauP_selector.GetComponent<RectTransform>().anchorMin = NiveauP[niveau].GetComponent<RectTransform>().anchorMin;
        NiveauP_selector.position = NiveauP[niveau].position;

        GameDataEditor.GDEModule_PresetsData Presets = new GameDataEditor.GDEModule_PresetsData(Ref_Current_Module_Preset);

        Presets.Module_int1 = niveau;

        Presets.Module_List2.Clear();
        // Level 0 copies the user's own Module_List1, and levels 1 to 3 use fixed sets. For
        // example, level 2 gives click_double, vitesse_normale and taille_moyenne. Any other value
        // leaves the list empty, and the sprite then falls back to left click, speed 0.5 and large
        // size.
        switch (niveau)
        {
            case 0: 
                Presets.Module_List2.AddRange(Presets.Module_List1);
                break;
            case 1:
                Presets.Module_List2.Add("click_gauche");
                Presets.Module_List2.Add("vitesse_lente");
                Presets.Module_List2.Add("taille_grande");
                break;
            case 2:
                Presets.Module_List2.Add("click_double");
                Presets.Module_List2.Add("vitesse_normale");
                Presets.Module_List2.Add("taille_moyenne");
                break;
            case 3:
                Presets.Module_List2.Add("click_droit");
                Presets.Module_List2.Add("vitesse_rapide");
                Presets.Module_List2.Add("taille_petite");
                break;
        }
        Presets.Set_Module_List2();
    }
    public void Parameters_Button_Click()
    {
        if(More_Parameters_Open)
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
        // The label is looked up in Localisation.txt and names the opposite action to the state
        // just entered.
        More_Parameters_Button_Text.text = Localisation.txt["Bouton_Moins_de_param"];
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
        // Cancels the fade of an earlier test, so only one coroutine changes the volumes at a
        // time.
        StopAllCoroutines();

        // Loads the preset's sounds, applies its volumes and starts playback; the coroutine then
        // fades the sound out and stops it.
        Game_Sounds.Instance().Setup(Ref_Current_Module_Preset);
        Game_Sounds.Instance().Setup_Sound_Volumes();
        Game_Sounds.Instance().Start_Sound();
        StartCoroutine(stop_test());
    }

    IEnumerator stop_test()
    {
        GameDataEditor.GDEModule_PresetsData Presets = new GameDataEditor.GDEModule_PresetsData(Ref_Current_Module_Preset);

        float currentTime = 0;
        float start_Noises_Audio_Source = Game_Sounds.Instance().Noises_Audio_Source.volume;
        float start_Music_Audio_Source = Game_Sounds.Instance().Music_Audio_Source.volume;

        // The loop lasts 5 seconds, but Mathf.Lerp clamps its t to 1. Both volumes therefore reach
        // 0 after about one second: a start of 0.8 is 0.4 at 0.5 s and 0 from 1 s on. Stop_Sound
        // runs only after the full 5 seconds.
        while (currentTime < 5)
        {
            currentTime += Time.deltaTime;

            Game_Sounds.Instance().Noises_Audio_Source.volume = Mathf.Lerp(start_Noises_Audio_Source, 0, currentTime);
            Game_Sounds.Instance().Music_Audio_Source.volume = Mathf.Lerp(start_Music_Audio_Source, 0, currentTime);

            yield return null;
        }
        Game_Sounds.Instance().Stop_Sound();
    }
}
