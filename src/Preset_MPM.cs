using GameDataEditor;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public class Preset_MPM : MonoBehaviour
{
    public string paramID= "Mots par minute";
    public void Preset_Change()
    {
        if (Module_Presets_UI.Instance().Ref_Current_Module_Preset == "") { return; }
        string Content = GetComponent<InputField>().text;
        Debug.Log("Avant " + Content);
        Content = Content.Replace(",", ".");
        Debug.Log("Après " + Content);

        GDEModule_PresetsData My_Preset = new GDEModule_PresetsData(Module_Presets_UI.Instance().Ref_Current_Module_Preset);
        // The typed value is stored unchanged in the same MPM field that Preset_LPM writes after
        // conversion. Text that is not a number changes nothing, and the refresh below shows the
        // stored value again.
        float MPM;
        if (float.TryParse(Content, NumberStyles.Float, CultureInfo.InvariantCulture, out MPM)) { My_Preset.MPM = MPM; }


        Monitoring.Instance().Action_Change_Parametre(My_Preset.Module, paramID);
        Module_Presets_UI.Instance().Setup_Content();
    }
    
}
