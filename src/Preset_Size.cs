/*
 * Splits slider handling in two. Preset_Change saves the slider value as Text_Size and refreshes
 * without reporting. Monitoring_Change only reports the parameter to Monitoring, and its log names
 * it the slider-release step.
 */
using GameDataEditor;
using UnityEngine;
using UnityEngine.UI;

public class Preset_Size : MonoBehaviour
{
    public string paramID= "Text Size";
    public void Preset_Change()
    {
        if (Module_Presets_UI.Instance().Ref_Current_Module_Preset == "") { return; }

        GDEModule_PresetsData My_Preset = new GDEModule_PresetsData(Module_Presets_UI.Instance().Ref_Current_Module_Preset);
        // The cast truncates, so 24.6 is saved as 24.
        My_Preset.Text_Size = (int)GetComponent<Slider>().value;

        Module_Presets_UI.Instance().Setup_Content();
    }

    public void Monitoring_Change()
    {
        Debug.Log("Monitoring_Change Slider release");
        GDEModule_PresetsData My_Preset = new GDEModule_PresetsData(Module_Presets_UI.Instance().Ref_Current_Module_Preset);

        

        Monitoring.Instance().Action_Change_Parametre(My_Preset.Module, paramID);
    }
}
