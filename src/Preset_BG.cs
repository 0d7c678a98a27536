/*
 * Saves the inverse of the Toggle as the current preset's UI_Bg_Image, so a checked toggle stores
 * false, then reports the change and refreshes. Without a current preset key nothing happens.
 */
using GameDataEditor;
using UnityEngine;
using UnityEngine.UI;

public class Preset_BG : MonoBehaviour
{
    public string paramID = "Background";
    public void Preset_Change()
    {
        if (Module_Presets_UI.Instance().Ref_Current_Module_Preset == "") { return; }

        GDEModule_PresetsData My_Preset = new GDEModule_PresetsData(Module_Presets_UI.Instance().Ref_Current_Module_Preset);
        My_Preset.UI_Bg_Image = !GetComponent<Toggle>().isOn;

        

        Monitoring.Instance().Action_Change_Parametre(My_Preset.Module, paramID);
        Module_Presets_UI.Instance().Setup_Content();
    }
}
