using GameDataEditor;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public class Preset_LPM : MonoBehaviour
{
    public string paramID= "Lettres_par_minute";
    public void Preset_Change()
    {
        if (Module_Presets_UI.Instance().Ref_Current_Module_Preset == "") { return; }

        string Content= GetComponent<InputField>().text;
        Debug.Log("Avant " + Content);
        Content = Content.Replace(",", ".");
        Debug.Log("Après " + Content);

        GDEModule_PresetsData My_Preset = new GDEModule_PresetsData(Module_Presets_UI.Instance().Ref_Current_Module_Preset);
        // Stored in MPM after conversion. For example, 27 gives (27 + 3) / 6 = 5. Text that is not a
        // number changes nothing, and the refresh below shows the stored value again.
        float LPM;
        if (float.TryParse(Content, NumberStyles.Float, CultureInfo.InvariantCulture, out LPM)) { My_Preset.MPM = (LPM + 3) / 6; }
        

        Monitoring.Instance().Action_Change_Parametre(My_Preset.Module, paramID);
        Module_Presets_UI.Instance().Setup_Content();
    }
    
}
