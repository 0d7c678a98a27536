/*
 * Saves the Slider value as the current preset's Module_int2, truncated by the cast so 7.5 becomes
 * 7, then reports the change and refreshes the preset UI.
 */
using GameDataEditor;
using UnityEngine;
using UnityEngine.UI;

public class Preset_int2 : MonoBehaviour
{
    public string paramID= "int2";
    public void Preset_Change()
    {
        if (Module_Presets_UI.Instance().Ref_Current_Module_Preset == "") { return; }

        GDEModule_PresetsData My_Preset = new GDEModule_PresetsData(Module_Presets_UI.Instance().Ref_Current_Module_Preset);
        My_Preset.Module_int2 = (int)GetComponent<Slider>().value;

        Monitoring.Instance().Action_Change_Parametre(My_Preset.Module, paramID);
        Module_Presets_UI.Instance().Setup_Content();
    }
    
}
