using GameDataEditor;
using UnityEngine;
using UnityEngine.UI;

public class Preset_Duration : MonoBehaviour
{
    public string paramID= "Duration";
    public void Preset_Change()
    {
        if (Module_Presets_UI.Instance().Ref_Current_Module_Preset == "") { return; }

        GDEModule_PresetsData My_Preset = new GDEModule_PresetsData(Module_Presets_UI.Instance().Ref_Current_Module_Preset);
        // Dots are turned into commas before parsing. float.Parse throws on empty or non-numeric
        // text.
        string content = GetComponent<InputField>().text.Replace(".", ",");
        My_Preset.Max_Game_Duration = float.Parse(content);

        

        Monitoring.Instance().Action_Change_Parametre(My_Preset.Module, paramID);
        Module_Presets_UI.Instance().Setup_Content();
    }
}
