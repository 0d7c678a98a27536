using GameDataEditor;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public class Preset_float1 : MonoBehaviour
{
    public string paramID= "float1";
    public void Preset_Change()
    {
        if (Module_Presets_UI.Instance().Ref_Current_Module_Preset == "") { return; }

        GDEModule_PresetsData My_Preset = new GDEModule_PresetsData(Module_Presets_UI.Instance().Ref_Current_Module_Preset);
        // Commas are turned into dots, so "2,5" and "2.5" both give 2.5 whatever the device's
        // language. Text that is not a number changes nothing.
        string Content = GetComponent<InputField>().text.Replace(",", ".");
        float Valeur;
        if (float.TryParse(Content, NumberStyles.Float, CultureInfo.InvariantCulture, out Valeur)) { My_Preset.Module_float1 = Valeur; }

        Monitoring.Instance().Action_Change_Parametre(My_Preset.Module, paramID);
        Module_Presets_UI.Instance().Setup_Content();
    }
}
