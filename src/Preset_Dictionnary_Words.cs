/*
 * Rebuilds the current preset's second module list from a row of word-length toggles.
 * Preset_Change clears Module_List2. For each checked toggle it then adds one list name through a
 * helper, in the order 2 to 7 letters and then special words. It stores the list with
 * Set_Module_List2, reports the parameter and refreshes the preset UI. Each helper uses the same
 * test to pick between a words list and a dictation list.
 */
using GameDataEditor;
using UnityEngine;
using UnityEngine.UI;

public class Preset_Dictionnary_Words : MonoBehaviour
{
    public string paramID= "Dictionnary_Words";
    public Toggle Toggle_Dictation;
    public Toggle Toggle_2_words;
    public Toggle Toggle_3_words;
    public Toggle Toggle_4_words;
    public Toggle Toggle_5_words;
    public Toggle Toggle_6_words;
    public Toggle Toggle_7_words;
    public Toggle Toggle_Special_words;

    public void Preset_Change(int Letter_Num = 0)
    {
        if (Module_Presets_UI.Instance().Ref_Current_Module_Preset == "") { return; }

        GDEModule_PresetsData My_Preset = new GDEModule_PresetsData(Module_Presets_UI.Instance().Ref_Current_Module_Preset);

        // Clearing first makes the list mirror the toggles exactly; with no toggle checked the
        // list is stored empty.
        My_Preset.Module_List2.Clear();


        if (Toggle_2_words.isOn)
        {
             Add_2_Letters_Words(My_Preset);
        }
        if (Toggle_3_words.isOn)
        {
             Add_3_Letters_Words(My_Preset);
        }
        if (Toggle_4_words.isOn)
        {
             Add_4_Letters_Words(My_Preset);
        }
        if (Toggle_5_words.isOn)
        {
             Add_5_Letters_Words(My_Preset);
        }
        if (Toggle_6_words.isOn)
        {
             Add_6_Letters_Words(My_Preset);
        }
        if (Toggle_7_words.isOn)
        {
            Add_7_Letters_Words(My_Preset);
        }
        if (Toggle_Special_words.isOn)
        {
            Add_Special_words(My_Preset);
        }

        // This runs once, after all the in-place additions, so the whole rebuilt list is set on
        // the preset in one step.
        My_Preset.Set_Module_List2();

        

        Monitoring.Instance().Action_Change_Parametre(My_Preset.Module, paramID);
        Module_Presets_UI.Instance().Setup_Content();
    }

    void Add_2_Letters_Words(GDEModule_PresetsData My_Preset)
    {
        // Words lists are used when Module_bool1 is off, or for the Repetition_de_Mots and
        // Mots_Flash modules whatever Module_bool1 says. Dictation lists are used only when
        // Module_bool1 is on in any other module. For example, with Module_bool1 on in another
        // module and the 3 and 5 letter toggles checked, the list becomes List_3_Letters_dictation
        // then List_5_Letters_dictation.
        if(!My_Preset.Module_bool1 || My_Preset.Module == (int) Modules_UI.Module_Type.Repetition_de_Mots || My_Preset.Module == (int) Modules_UI.Module_Type.Mots_Flash)
        {
            My_Preset.Module_List2.Add("List_2_Letters_words");
        }
        else
        {
            My_Preset.Module_List2.Add("List_2_Letters_dictation");
        }
    }

    void Add_3_Letters_Words(GDEModule_PresetsData My_Preset)
    {
        // Same test as the 2-letter helper; only the list names differ.
        if (!My_Preset.Module_bool1 || My_Preset.Module == (int) Modules_UI.Module_Type.Repetition_de_Mots || My_Preset.Module == (int) Modules_UI.Module_Type.Mots_Flash)
        {
            My_Preset.Module_List2.Add("List_3_Letters_words");
        }
        else
        {
            My_Preset.Module_List2.Add("List_3_Letters_dictation");
        }
    }

    void Add_4_Letters_Words(GDEModule_PresetsData My_Preset)
    {
        if (!My_Preset.Module_bool1 || My_Preset.Module == (int) Modules_UI.Module_Type.Repetition_de_Mots || My_Preset.Module == (int) Modules_UI.Module_Type.Mots_Flash)
        {
            My_Preset.Module_List2.Add("List_4_Letters_words");
        }
        else
        {
            My_Preset.Module_List2.Add("List_4_Letters_dictation");
        }
    }

    void Add_5_Letters_Words(GDEModule_PresetsData My_Preset)
    {
        if (!My_Preset.Module_bool1 || My_Preset.Module == (int) Modules_UI.Module_Type.Repetition_de_Mots || My_Preset.Module == (int) Modules_UI.Module_Type.Mots_Flash)
        {
            My_Preset.Module_List2.Add("List_5_Letters_words");
        }
        else
        {
            My_Preset.Module_List2.Add("List_5_Letters_dictation");
        }
    }

    void Add_6_Letters_Words(GDEModule_PresetsData My_Preset)
    {
        if (!My_Preset.Module_bool1 || My_Preset.Module == (int) Modules_UI.Module_Type.Repetition_de_Mots || My_Preset.Module == (int) Modules_UI.Module_Type.Mots_Flash)
        {
            My_Preset.Module_List2.Add("List_6_Letters_words");
        }
        else
        {
            My_Preset.Module_List2.Add("List_6_Letters_dictation");
        }
    }

    void Add_7_Letters_Words(GDEModule_PresetsData My_Preset)
    {
        if (!My_Preset.Module_bool1 || My_Preset.Module == (int) Modules_UI.Module_Type.Repetition_de_Mots || My_Preset.Module == (int) Modules_UI.Module_Type.Mots_Flash)
        {
            My_Preset.Module_List2.Add("List_7_Letters_words");
        }
        else
        {
            My_Preset.Module_List2.Add("List_7_Letters_dictation");
        }
    }

    void Add_Special_words(GDEModule_PresetsData My_Preset)
    {
        // Special words follow the same rule, giving List_Special_words or List_Special_dictation.
        if (!My_Preset.Module_bool1 || My_Preset.Module == (int) Modules_UI.Module_Type.Repetition_de_Mots || My_Preset.Module == (int) Modules_UI.Module_Type.Mots_Flash)
        {
            My_Preset.Module_List2.Add("List_Special_words");
        }
        else
        {
            My_Preset.Module_List2.Add("List_Special_dictation");
        }
    }


}
