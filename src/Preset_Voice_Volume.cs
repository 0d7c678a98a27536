/*
 * Slider handlers for a preset's voice volume. Preset_Change writes the slider value into
 * Background_Voice_Volume of the preset selected in Module_Presets_UI and redraws that panel.
 * Monitoring_Change reports paramID when the slider is released.
 */
using UnityEngine;
using UnityEngine.UI;
using GameDataEditor;

public class Preset_Voice_Volume : MonoBehaviour {

	public string paramID = "Volume Voix";
	
	public void Preset_Change() {
		
		if(Module_Presets_UI.Instance().Ref_Current_Module_Preset=="") return;
		GDEModule_PresetsData My_Preset = new GDEModule_PresetsData(Module_Presets_UI.Instance().Ref_Current_Module_Preset);
		
		// The cast truncates, so 7.8 becomes 7.
		My_Preset.Background_Voice_Volume = (int)GetComponent<Slider>().value;
		
		Module_Presets_UI.Instance().Setup_Content(0);
	}
	public void Monitoring_Change(){
		Debug.Log("Monitoring_Change Slider release");
		GDEModule_PresetsData My_Preset = new GDEModule_PresetsData(Module_Presets_UI.Instance().Ref_Current_Module_Preset);
		Monitoring.Instance().Action_Change_Parametre(My_Preset.Module, paramID);
	}
}
