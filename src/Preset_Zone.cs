/*
 * Slider handlers for a preset's Module_int1 value. Preset_Change writes the slider value there
 * for the preset selected in Module_Presets_UI and redraws the panel. Monitoring_Change reports
 * paramID when the slider is released.
 */
using UnityEngine;
using UnityEngine.UI;
using GameDataEditor;

public class Preset_Zone : MonoBehaviour {

	public string paramID = "Zone de jeu";
	
	public void Preset_Change() {
		
		// Nothing is written while no preset is selected.
		if(Module_Presets_UI.Instance().Ref_Current_Module_Preset=="") return;
		GDEModule_PresetsData My_Preset = new GDEModule_PresetsData(Module_Presets_UI.Instance().Ref_Current_Module_Preset);
		
		My_Preset.Module_int1 = (int)GetComponent<Slider>().value;
		
		Module_Presets_UI.Instance().Setup_Content(0);
	}
	public void Monitoring_Change(){
		Debug.Log("Monitoring_Change Slider release");
		GDEModule_PresetsData My_Preset = new GDEModule_PresetsData(Module_Presets_UI.Instance().Ref_Current_Module_Preset);
		Monitoring.Instance().Action_Change_Parametre(My_Preset.Module, paramID);
	}
}
