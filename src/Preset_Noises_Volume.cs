/*
 * Splits slider handling in two. Preset_Change saves the slider value as Background_Noises_Volume
 * and refreshes without reporting. Monitoring_Change only reports the parameter to Monitoring, and
 * its log names it the slider-release step.
 */
using GameDataEditor;
using UnityEngine;
using UnityEngine.UI;

public class Preset_Noises_Volume : MonoBehaviour
{
    public string paramID= "Volume Bruit";
    public void Preset_Change()
    {
        if (Module_Presets_UI.Instance().Ref_Current_Module_Preset == "") { return; }

        GDEModule_PresetsData My_Preset = new GDEModule_PresetsData(Module_Presets_UI.Instance().Ref_Current_Module_Preset);
        // The cast truncates, so 6.9 is saved as 6.
        My_Preset.Background_Noises_Volume = (int) GetComponent<Slider>().value;

        Module_Presets_UI.Instance().Setup_Content();
    }

    public void Monitoring_Change()
    {
        Debug.Log("Monitoring_Change Slider release");
        GDEModule_PresetsData My_Preset = new GDEModule_PresetsData(Module_Presets_UI.Instance().Ref_Current_Module_Preset);

        

        Monitoring.Instance().Action_Change_Parametre(My_Preset.Module, paramID);
    }
}
