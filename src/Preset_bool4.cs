/*
 * Copies the Toggle state into the current preset's Module_bool4, then reports the parameter to
 * Monitoring and refreshes the preset UI. Nothing happens without a current preset key.
 */
using GameDataEditor;
using UnityEngine;
using UnityEngine.UI;

public class Preset_bool4 : MonoBehaviour
{
    public string paramID= "bool4";
    public void Preset_Change()
    {
        if (Module_Presets_UI.Instance().Ref_Current_Module_Preset == "") { return; }

        GDEModule_PresetsData My_Preset = new GDEModule_PresetsData(Module_Presets_UI.Instance().Ref_Current_Module_Preset);
        My_Preset.Module_bool4 = GetComponent<Toggle>().isOn;

        

        Monitoring.Instance().Action_Change_Parametre(My_Preset.Module, paramID);
        Module_Presets_UI.Instance().Setup_Content();
    }
}
