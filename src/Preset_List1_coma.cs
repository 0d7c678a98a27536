/*
 * Turns comma-separated text into the current preset's first module list after tidying the field.
 * It then stores the list and refreshes the preset UI without a Monitoring report.
 */
using GameDataEditor;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Preset_List1_coma : MonoBehaviour
{
    public string paramID = "List1_coma";
    public void Preset_Change()
    {
        if (Module_Presets_UI.Instance().Ref_Current_Module_Preset == "") { return; }

        GDEModule_PresetsData My_Preset = new GDEModule_PresetsData(Module_Presets_UI.Instance().Ref_Current_Module_Preset);
        My_Preset.Module_List1.Clear();
        string content = GetComponent<InputField>().text;

        while (true)
        {
            Debug.Log("content " + content);

            // Trailing spaces and commas are stripped one at a time, so "a, b, ," becomes "a, b",
            // which is also written back to the field.
            if (!(content.Length > 0 & (content.EndsWith(" ") || content.EndsWith(",")))) { break; }

            content = content.Substring(0, content.Length - 1);
        }

        GetComponent<InputField>().text = content;

        while(content.IndexOf(" ") != -1) { content = content.Remove(content.IndexOf(" "),1); }

        // After all spaces are removed, "a,b" splits into "a" and "b"; empty text still yields one
        // empty entry.
        string[] ValsSring = content.Split(',');
        foreach(string ValString in ValsSring)
        {
            My_Preset.Module_List1.Add(ValString);
        }

        My_Preset.Set_Module_List1();
      
        

        
        Module_Presets_UI.Instance().Setup_Content();
        
    }
}
