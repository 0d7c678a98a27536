/*
 * Copies the Slider value unrounded into the current preset's Speed, unlike the size and volume
 * sliders that truncate, then reports the change and refreshes.
 */
using GameDataEditor;
using UnityEngine;
using UnityEngine.UI;

public class Preset_Speed : MonoBehaviour
{
    public string paramID= "Speed";
    public void Preset_Change()
    {
        if (Module_Presets_UI.Instance().Ref_Current_Module_Preset == "") { return; }

        GDEModule_PresetsData My_Preset = new GDEModule_PresetsData(Module_Presets_UI.Instance().Ref_Current_Module_Preset);
        My_Preset.Speed = GetComponent<Slider>().value;

      

        Monitoring.Instance().Action_Change_Parametre(My_Preset.Module, paramID);
        Module_Presets_UI.Instance().Setup_Content();
    }
    
}
