/*
 * Turns the background voice on or off in the current preset and shows or hides the linked volume
 * slider to match, then reports and refreshes.
 */
using GameDataEditor;
using UnityEngine;
using UnityEngine.UI;

public class Preset_Voice : MonoBehaviour
{
    public string paramID= "Voix";
    public GameObject Volume_Slider;
    public void Preset_Change()
    {
        if (Module_Presets_UI.Instance().Ref_Current_Module_Preset == "") { return; }

        GDEModule_PresetsData My_Preset = new GDEModule_PresetsData(Module_Presets_UI.Instance().Ref_Current_Module_Preset);
        My_Preset.Background_Voice = GetComponent<Toggle>().isOn;

        // A voice volume of 0 goes with voice off. Switching on restores 5 only if the volume was
        // 0; switching off sets it to 0.
        if (My_Preset.Background_Voice)
        {
            Volume_Slider.gameObject.SetActive(true);
            if (My_Preset.Background_Voice_Volume == 0){ My_Preset.Background_Voice_Volume = 5; }
        }
        else
        {
            Volume_Slider.gameObject.SetActive(false);
            My_Preset.Background_Voice_Volume = 0;
        }

        Monitoring.Instance().Action_Change_Parametre(My_Preset.Module, paramID);
        Module_Presets_UI.Instance().Setup_Content();
    }
}
