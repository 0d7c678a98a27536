/*
 * Sets the current preset's text style from a Dropdown, then reports the change and refreshes the
 * preset UI.
 */
using GameDataEditor;
using UnityEngine;
using UnityEngine.UI;

public class Preset_Style : MonoBehaviour
{
    public string paramID= "Style de texte";
    public void Preset_Change()
    {
        if (Module_Presets_UI.Instance().Ref_Current_Module_Preset == "") { return; }

        GDEModule_PresetsData My_Preset = new GDEModule_PresetsData(Module_Presets_UI.Instance().Ref_Current_Module_Preset);

        // The style is looked up by the visible label of the chosen option, so the labels decide
        // which style Styles_Manager returns; the preset keeps only its Key.
        GDEStylesData My_Style = Styles_Manager.Get_Style(GetComponent<Dropdown>().options[GetComponent<Dropdown>().value].text);
        My_Preset.Ref_Style = My_Style.Key;

        Monitoring.Instance().Action_Change_Parametre(My_Preset.Module, paramID);
        Debug.Log("My_Preset.Ref_Style " + My_Preset.Ref_Style);
        Module_Presets_UI.Instance().Setup_Content();
    }
    
}
