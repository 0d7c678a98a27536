using GameDataEditor;
using UnityEngine;
using UnityEngine.UI;

public class Preset_Lifes : MonoBehaviour
{
    public string paramID= "Lifes";
    public void Preset_Change()
    {
        if (Module_Presets_UI.Instance().Ref_Current_Module_Preset == "") { return; }

        GDEModule_PresetsData My_Preset = new GDEModule_PresetsData(Module_Presets_UI.Instance().Ref_Current_Module_Preset);

        // The typed value is checked against the stored duration and points. If it is not a number,
        // or all three are zero, the field reverts to the stored lives and nothing is saved.
        int Lifes;
        if (!int.TryParse(GetComponent<InputField>().text, out Lifes))
        {
            GetComponent<InputField>().text = My_Preset.Max_Lifes.ToString();
        }
        else if (My_Preset.Max_Game_Duration == 0 & My_Preset.End_Points == 0 & Lifes == 0)
        {
            GetComponent<InputField>().text = My_Preset.Max_Lifes.ToString();
            transform.parent.GetComponent<End_Game_Toggles>().At_Least_One_Message();
        }
        else { My_Preset.Max_Lifes = Lifes; }

        Monitoring.Instance().Action_Change_Parametre(My_Preset.Module, paramID);
        Module_Presets_UI.Instance().Setup_Content();
    }
}
