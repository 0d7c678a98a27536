/*
 * Edits the maximum game duration as separate minute and second fields over one stored number of
 * seconds. Setup_Content splits the stored value into the two fields. Preset_Change parses them
 * back and either saves the total or restores the fields, then reports and refreshes.
 */
using GameDataEditor;
using UnityEngine;
using UnityEngine.UI;

public class Preset_Time : MonoBehaviour
{
    public string paramID = "Duree partie";
    public InputField InputField_Duration_M;
    public InputField InputField_Duration_S;
    public void Setup_Content()
    {
        GDEModule_PresetsData My_Preset = new GDEModule_PresetsData(Module_Presets_UI.Instance().Ref_Current_Module_Preset);

        // For 185 seconds the fields show 3 and 5; any fraction of a second is dropped.
        InputField_Duration_M.text = ((int)(My_Preset.Max_Game_Duration / 60)).ToString();
        InputField_Duration_S.text = ((int)(My_Preset.Max_Game_Duration % 60)).ToString();
    }

    public void Preset_Change()
    {
        if (Module_Presets_UI.Instance().Ref_Current_Module_Preset == "") { return; }

        GDEModule_PresetsData My_Preset = new GDEModule_PresetsData(Module_Presets_UI.Instance().Ref_Current_Module_Preset);

        // Empty fields count as zero and show "0", so clearing both fields asks for a zero
        // duration.
        if(InputField_Duration_M.text == "") { InputField_Duration_M.text = "0"; }
        if (InputField_Duration_S.text == "") { InputField_Duration_S.text = "0"; }

        int Minutes, Secondes;
        // The single & runs both parses, so both out values are always assigned before the sum
        // below.
        bool Nombres = int.TryParse(InputField_Duration_M.text, out Minutes) & int.TryParse(InputField_Duration_S.text, out Secondes);
        // Seconds are not capped at 59, so 2 and 75 give 195.
        int Duree = Minutes * 60 + Secondes;

        // Text that is not a number is refused, and so is a zero duration while points and lives
        // are also zero. The fields are restored from the preset.
        if (!Nombres)
        {
            Setup_Content();
        }
        else if (Duree == 0 & My_Preset.End_Points == 0 & My_Preset.Max_Lifes == 0)
        {
            Setup_Content();
            transform.parent.GetComponent<End_Game_Toggles>().At_Least_One_Message();
        }
        else { My_Preset.Max_Game_Duration = Duree; }

 


        Monitoring.Instance().Action_Change_Parametre(My_Preset.Module, paramID);
        
        Module_Presets_UI.Instance().Setup_Content();
    }
}
