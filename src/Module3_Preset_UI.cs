/*
 * Fills the settings screen for a preset of the third module. OnEnable lists the active styles
 * into the dropdown and into a key list in the same order. Setup_Content reads the preset chosen
 * in Module_Presets_UI and sets the time settings, background colour, text size and style preview;
 * it also maps two preset flags to the cursor and coloured-words toggles. Setup_Content relies on
 * OnEnable having run, so that dropdown indices match My_Styles.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TMPro;
using GameDataEditor;

public class Module3_Preset_UI : MonoBehaviour
{
    public string Ref_Current_Module_Preset;

    // Page 1 mode 1 

    public Preset_Time My_Preset_Time;

    // Page arrière plan

    public Script_Standart_Color_Picker Background_Color_Picker;

    // Page modifier taille

    public Slider Slider_Size;

    public Dropdown Dropdown_Styles;
    public TextMeshProUGUI Text_Preset_Preview;
    string Texte_Preview;
    /// <summary>
    /// Style keys in dropdown order, so an option index is also an index into this list.
    /// </summary>
    public List<string> My_Styles = new List<string>();

    public Toggle Toggle_Cursor;
    public Toggle Toggle_Colored_Words;

    private void OnEnable()
    {
        List<GDEStylesData> My_All_Styles = GDEDataManager.GetAllItems<GDEStylesData> (); // Recupere toute la liste des styles.

        Dropdown_Styles.ClearOptions ();

        My_Styles.Clear ();

        for (int i = 0; i < My_All_Styles.Count; i++)
        {
            GDEStylesData My_Style_Data = My_All_Styles [i];

            // Inactive styles get neither an option nor a key, which keeps the two lists aligned.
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
    }

    private void OnDisable()
    {

    }

    /// <summary>
    /// Cached scene lookup, repeated once the cached object is gone; it logs an error and returns
    /// null when no instance exists.
    /// </summary>
    public static Module3_Preset_UI Instance()
    {
        if (!Module3_Preset_Window)
        {
            Module3_Preset_Window = FindObjectOfType(typeof(Module3_Preset_UI)) as Module3_Preset_UI;
            if (!Module3_Preset_Window)
            {
                Debug.LogError("There needs to be one active script on a GameObject in your scene.");
            }
        }

        return Module3_Preset_Window;
    }
    private static Module3_Preset_UI Module3_Preset_Window;

    public void Setup_Content()
    {
        Ref_Current_Module_Preset = Module_Presets_UI.Instance ().Ref_Current_Module_Preset;

        GDEModule_PresetsData My_Module = new GDEModule_PresetsData (Ref_Current_Module_Preset);

        My_Preset_Time.Setup_Content ();

        // Bg_Color

        Background_Color_Picker.SetUp (Support.Instance ().List2Color (My_Module.UI_Bg_Color));

        Slider_Size.value = (float) My_Module.Text_Size;

        // Style

        for (int i = 0; i < My_Styles.Count; i++)
        {
            // No match leaves the dropdown at its earlier value; with duplicate keys the last
            // match wins.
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



        // Module_bool2 maps to the coloured-words toggle and Module_bool3 to the cursor toggle.
        Toggle_Colored_Words.isOn = My_Module.Module_bool2;
        Toggle_Cursor.isOn = My_Module.Module_bool3;
    }
}
