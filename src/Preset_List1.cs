/*
 * Turns the text of an InputField into the current preset's first module list, one entry per
 * character, then stores the list, reports the change and refreshes.
 */
using GameDataEditor;
using UnityEngine;
using UnityEngine.UI;

public class Preset_List1 : MonoBehaviour
{
    public string paramID= "List1";
    public void Preset_Change()
    {
        if (Module_Presets_UI.Instance().Ref_Current_Module_Preset == "") { return; }

        GDEModule_PresetsData My_Preset = new GDEModule_PresetsData(Module_Presets_UI.Instance().Ref_Current_Module_Preset);

        My_Preset.Module_List1.Clear();
        string content = GetComponent<InputField>().text;
        // Every character counts, spaces included, so "a b" gives "a", " " and "b"; empty text
        // stores an empty list.
        for (int i = 0; i < content.Length; i++)
        {
            char ch = content[i];
            My_Preset.Module_List1.Add(ch.ToString());
        }

        My_Preset.Set_Module_List1();
        

        Monitoring.Instance().Action_Change_Parametre(My_Preset.Module, paramID);
        Module_Presets_UI.Instance().Setup_Content();
    }
}
