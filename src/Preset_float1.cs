using GameDataEditor;
using UnityEngine;
using UnityEngine.UI;

public class Preset_float1 : MonoBehaviour
{
    public string paramID= "float1";
    public void Preset_Change()
    {
        if (Module_Presets_UI.Instance().Ref_Current_Module_Preset == "") { return; }

        GDEModule_PresetsData My_Preset = new GDEModule_PresetsData(Module_Presets_UI.Instance().Ref_Current_Module_Preset);
        // Dots are turned into commas before parsing. Empty or non-numeric text makes float.Parse
        // throw.
        string Content = GetComponent<InputField>().text.Replace(".", ",");
        My_Preset.Module_float1 = float.Parse(Content);

        Monitoring.Instance().Action_Change_Parametre(My_Preset.Module, paramID);
        Module_Presets_UI.Instance().Setup_Content();
    }
}
