using GameDataEditor;
using UnityEngine;
using UnityEngine.UI;

public class Preset_Points : MonoBehaviour
{
    public string paramID= "Points";
    public void Preset_Change()
    {
        if (Module_Presets_UI.Instance().Ref_Current_Module_Preset == "") { return; }

        GDEModule_PresetsData My_Preset = new GDEModule_PresetsData(Module_Presets_UI.Instance().Ref_Current_Module_Preset);

        // If the typed points are not a number, or duration, the typed points and lives are all
        // zero, the field reverts to the stored score and nothing is saved.
        int Points;
        if (!int.TryParse(GetComponent<InputField>().text, out Points))
        {
            GetComponent<InputField>().text = My_Preset.End_Points.ToString();
        }
        else if (My_Preset.Max_Game_Duration == 0 & Points == 0 & My_Preset.Max_Lifes == 0)
        {
            GetComponent<InputField>().text = My_Preset.End_Points.ToString();
            transform.parent.GetComponent<End_Game_Toggles>().At_Least_One_Message();
        }
        else { My_Preset.End_Points = Points; }


        Monitoring.Instance().Action_Change_Parametre(My_Preset.Module, paramID);
        Module_Presets_UI.Instance().Setup_Content();
    }
    
}
