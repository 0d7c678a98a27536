/*
 * Saves the selected Dropdown index as the current preset's Background_Music, so the option order
 * decides the stored number, then reports the change and refreshes the preset UI.
 */
using GameDataEditor;
using UnityEngine;
using UnityEngine.UI;

public class Preset_Music : MonoBehaviour
{
    public string paramID = "Music";
    public void Preset_Change()
    {
        if (Module_Presets_UI.Instance().Ref_Current_Module_Preset == "") { return; }

        GDEModule_PresetsData My_Preset = new GDEModule_PresetsData(Module_Presets_UI.Instance().Ref_Current_Module_Preset);
        My_Preset.Background_Music = GetComponent<Dropdown>().value;



        Monitoring.Instance().Action_Change_Parametre(My_Preset.Module, paramID);
        Module_Presets_UI.Instance().Setup_Content();
    }
}
