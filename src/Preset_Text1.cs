/*
 * Copies the InputField text unchanged into the current preset's Module_Text1, an empty field
 * included, then reports the change and refreshes the preset UI.
 */
using GameDataEditor;
using UnityEngine;
using UnityEngine.UI;

public class Preset_Text1 : MonoBehaviour
{
    public string paramID= "Text1";
    public void Preset_Change()
    {
        if (Module_Presets_UI.Instance().Ref_Current_Module_Preset == "") { return; }

        GDEModule_PresetsData My_Preset = new GDEModule_PresetsData(Module_Presets_UI.Instance().Ref_Current_Module_Preset);
        My_Preset.Module_Text1 = GetComponent<InputField>().text;

        

        Monitoring.Instance().Action_Change_Parametre(My_Preset.Module, paramID);
        Module_Presets_UI.Instance().Setup_Content();
    }
    
}
