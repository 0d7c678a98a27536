/*
 * Keeps at least one of three game-end conditions (lives, maximum duration and target score)
 * switched on for the current module preset. Each click handler checks all three toggles first. If
 * every one is off, it turns the clicked toggle back on, shows a message panel and saves nothing.
 * Otherwise it opens the preset by the key Module_Presets_UI holds. It then zeroes the matching
 * field when its toggle is off, or fills a default when the toggle is on but the field is stored
 * as zero. Finally it reports the parameter to Monitoring and asks Module_Presets_UI to rebuild
 * its content. Preset_Lifes, Preset_Points and Preset_Time also call At_Least_One_Message when a
 * typed value would leave all three at zero.
 */
using GameDataEditor;
using UnityEngine;
using UnityEngine.UI;

public class End_Game_Toggles : MonoBehaviour
{
    public Toggle Toggle_Max_Game_Duration;
    public Toggle Toggle_End_Points;
    public Toggle Toggle_Max_Lifes;
    public GameObject Panel_Message_Prefab;
    public Preset_Time My_Preset_Time;
    public GameObject GameObject_Max_Game_Duration;

    void Start()
    {
        
    }

    public void Click_Toggle_Max_Lifes()
    {
        // All three off means the clicked toggle was the last condition left on.
        if (!Toggle_Max_Lifes.isOn & !Toggle_Max_Game_Duration.isOn & !Toggle_End_Points.isOn)
        {
            Toggle_Max_Lifes.isOn = true;
            At_Least_One_Message(); 
            return;
        }

        GDEModule_PresetsData My_Preset = new GDEModule_PresetsData(Module_Presets_UI.Instance().Ref_Current_Module_Preset);

        if (!Toggle_Max_Lifes.isOn)
        {
            My_Preset.Max_Lifes = 0;
        }
        else
        {
            // Turning lives back on keeps a stored count, so 8 stays 8; only 0 becomes 15.
            if (My_Preset.Max_Lifes == 0)
            {
                My_Preset.Max_Lifes = 15;
            }
        }
        Monitoring.Instance().Action_Change_Parametre(My_Preset.Module, "Nbr de Vies");
        Module_Presets_UI.Instance().Setup_Content();
    }
    public void Click_Toggle_Max_Game_Duration()
    {
        if (!Toggle_Max_Lifes.isOn & !Toggle_Max_Game_Duration.isOn & !Toggle_End_Points.isOn)
        {
            Toggle_Max_Game_Duration.isOn = true;
            At_Least_One_Message();
            return;
        }

        GDEModule_PresetsData My_Preset = new GDEModule_PresetsData(Module_Presets_UI.Instance().Ref_Current_Module_Preset);
        if (!Toggle_Max_Game_Duration.isOn)
        {
            My_Preset.Max_Game_Duration = 0;
        }
        else
        {
            if (My_Preset.Max_Game_Duration == 0)
            {
                // The duration is in seconds, as Preset_Time computes it, so 180 shows there as 3
                // minutes and 0 seconds.
                My_Preset.Max_Game_Duration = 180;
            }
        }
        Monitoring.Instance().Action_Change_Parametre(My_Preset.Module, "Duree maximum");
        Module_Presets_UI.Instance().Setup_Content();
    }
    public void Click_Toggle_End_Points()
    {
        if (!Toggle_Max_Lifes.isOn & !Toggle_Max_Game_Duration.isOn & !Toggle_End_Points.isOn)
        {
            Toggle_End_Points.isOn = true;
            At_Least_One_Message();
            return;
        }

        GDEModule_PresetsData My_Preset = new GDEModule_PresetsData(Module_Presets_UI.Instance().Ref_Current_Module_Preset);
        if (!Toggle_End_Points.isOn)
        {
            My_Preset.End_Points = 0;
        }else
        {
            if (My_Preset.End_Points == 0)
            {
                My_Preset.End_Points = 10;
            }
        }
        Monitoring.Instance().Action_Change_Parametre(My_Preset.Module, "Score maximum");
        Module_Presets_UI.Instance().Setup_Content();
    }

    public void At_Least_One_Message()
    {

        GameObject To_add = Instantiate(Panel_Message_Prefab, transform.parent);
        TMPro.TMP_Text Message_Text = To_add.GetComponent<Panel_Message_UI>().Message_Text;
        Message_Text.text = "1 condition de fin partie minimum";
    }
}
