/*
 * Manages the fifteen per-module settings panels and tracks which preset record they edit.
 * Module_Preset_Authorization is the entry point: it either opens a password box or calls
 * Setup_Content. Setup_Content shows the panel of Current_Module, copies that module's preset
 * reference from the active profile into Ref_Current_Module_Preset and lets the panel fill itself.
 * The preset controls read that reference when their values change, then call Setup_Content(0) to
 * redraw the same panel. Close saves and hides every panel.
 */
using UnityEngine;
using GameDataEditor;
using static GDE_load_manager;

public class Module_Presets_UI : MonoBehaviour {
	
	/// <summary>
	/// An empty value means no preset is selected, and the slider scripts then ignore changes. It
	/// is reset to empty on each Setup_Content and stays empty when Current_Module is outside 1 to
	/// 15.
	/// </summary>
	public string Ref_Current_Module_Preset;
	
	public GameObject Module1_Preset_Panel;
	public GameObject Module2_Preset_Panel;
	public GameObject Module3_Preset_Panel;
	public GameObject Module4_Preset_Panel;
	public GameObject Module5_Preset_Panel;
	public GameObject Module6_Preset_Panel;
	public GameObject Module7_Preset_Panel;
	public GameObject Module8_Preset_Panel;
	public GameObject Module9_Preset_Panel;
	public GameObject Module10_Preset_Panel;
	public GameObject Module11_Preset_Panel;
	public GameObject Module12_Preset_Panel;
	public GameObject Module13_Preset_Panel;
	public GameObject Module14_Preset_Panel;
	public GameObject Module15_Preset_Panel;
	
	/// <summary>
	/// Kept between calls so that Setup_Content(0) redraws the module last shown.
	/// </summary>
	public int Current_Module = 1;

	/// <summary>
	/// Cached by Instance. A destroyed object compares as false, so the search runs again after
	/// one.
	/// </summary>
	private static Module_Presets_UI Module_Presets_Window;

	void OnEnable () {
   }

   void OnDisable () {
   }

	public static Module_Presets_UI Instance()
	{
		// If no active Module_Presets_UI is found, an error is logged and null is returned.
		if (!Module_Presets_Window)
		{
			Module_Presets_Window = FindObjectOfType(typeof (Module_Presets_UI)) as Module_Presets_UI;
			if (!Module_Presets_Window)
			{
				Debug.LogError ("There needs to be one active script on a GameObject in your scene.");
			}
		}
		
		return Module_Presets_Window;
	}
	
	void Start () {
		
		// All panels start hidden until Setup_Content shows one.
		Module1_Preset_Panel.SetActive(false);
		Module2_Preset_Panel.SetActive(false);
		Module3_Preset_Panel.SetActive(false);
		Module4_Preset_Panel.SetActive(false);
		Module5_Preset_Panel.SetActive(false);
		Module6_Preset_Panel.SetActive(false);
		Module7_Preset_Panel.SetActive(false);
		Module8_Preset_Panel.SetActive(false);
		Module9_Preset_Panel.SetActive(false);
		Module10_Preset_Panel.SetActive(false);
		Module11_Preset_Panel.SetActive(false);
		Module12_Preset_Panel.SetActive(false);
		Module13_Preset_Panel.SetActive(false);
		Module14_Preset_Panel.SetActive(false);
		Module15_Preset_Panel.SetActive(false);
  	}
	
	public void Close(){
		
		// Saves before hiding so that edits made through the panels are written.
		GDE_save_manager.Instance().Save();
		
		Module1_Preset_Panel.SetActive(false);
		Module2_Preset_Panel.SetActive(false);
		Module3_Preset_Panel.SetActive(false);
		Module4_Preset_Panel.SetActive(false);
		Module5_Preset_Panel.SetActive(false);
		Module6_Preset_Panel.SetActive(false);
		Module7_Preset_Panel.SetActive(false);
		Module8_Preset_Panel.SetActive(false);
		Module9_Preset_Panel.SetActive(false);
		Module10_Preset_Panel.SetActive(false);
		Module11_Preset_Panel.SetActive(false);
		Module12_Preset_Panel.SetActive(false);
		Module13_Preset_Panel.SetActive(false);
		Module14_Preset_Panel.SetActive(false);
		Module15_Preset_Panel.SetActive(false);
	}

	public void Setup_Content(int Module = 0){
		
		// For example, Setup_Content(7) sets Current_Module to 7, and Setup_Content() reuses it.
		if(Module!=0) Current_Module = Module;
		
		Ref_Current_Module_Preset = "";
		GDEProfilsData prfldt = new GDEProfilsData(Initialization.Active_Profil);

		// Only the chosen panel is activated. Panels shown earlier are left as they are, and Close
		// is the call that hides them.
		if(Current_Module==1){
			Module1_Preset_Panel.SetActive(true);
			Ref_Current_Module_Preset = prfldt.Ref_Module1;
			Module1_Preset_UI.Instance().Setup_Content();
		}else
		if(Current_Module==2){
			Module2_Preset_Panel.SetActive(true);
			Ref_Current_Module_Preset = prfldt.Ref_Module2;
			Module2_Preset_UI.Instance().Setup_Content();
		}else
		if(Current_Module==3){
			Module3_Preset_Panel.SetActive(true);
			Ref_Current_Module_Preset = prfldt.Ref_Module3;
			Module3_Preset_UI.Instance().Setup_Content();
		}else
		if(Current_Module==4){
			Module4_Preset_Panel.SetActive(true);
			Ref_Current_Module_Preset = prfldt.Ref_Module4;
			Module4_Preset_UI.Instance().Setup_Content();
		}else
		if(Current_Module==5){
			Module5_Preset_Panel.SetActive(true);
			Ref_Current_Module_Preset = prfldt.Ref_Module5;
			Module5_Preset_UI.Instance().Setup_Content();
		}else
		if(Current_Module==6){
			Module6_Preset_Panel.SetActive(true);
			Ref_Current_Module_Preset = prfldt.Ref_Module6;
			Module6_Preset_UI.Instance().Setup_Content();
		}else
		if(Current_Module==7){
			Module7_Preset_Panel.SetActive(true);
			Ref_Current_Module_Preset = prfldt.Ref_Module7;
			Module7_Preset_UI.Instance().Setup_Content();
		}else
		if(Current_Module==8){
			Module8_Preset_Panel.SetActive(true);
			Ref_Current_Module_Preset = prfldt.Ref_Module8;
			Module8_Preset_UI.Instance().Setup_Content();
		}else
		if(Current_Module==9){
			Module9_Preset_Panel.SetActive(true);
			Ref_Current_Module_Preset = prfldt.Ref_Module9;
			Module9_Preset_UI.Instance().Setup_Content();
		}else
		if(Current_Module==10){
			Module10_Preset_Panel.SetActive(true);
			Ref_Current_Module_Preset = prfldt.Ref_Module10;
			Module10_Preset_UI.Instance().Setup_Content();
		}else
		if(Current_Module==11){
			Module11_Preset_Panel.SetActive(true);
			Ref_Current_Module_Preset = prfldt.Ref_Module11;
			Module11_Preset_UI.Instance().Setup_Content();
		}else
		if(Current_Module==12){
			Module12_Preset_Panel.SetActive(true);
			Ref_Current_Module_Preset = prfldt.Ref_Module12;
			Module12_Preset_UI.Instance().Setup_Content();
		}else
		if(Current_Module==13){
			Module13_Preset_Panel.SetActive(true);
			Ref_Current_Module_Preset = prfldt.Ref_Module13;
			Module13_Preset_UI.Instance().Setup_Content();
		}else
		if(Current_Module==14){
			Module14_Preset_Panel.SetActive(true);
			Ref_Current_Module_Preset = prfldt.Ref_Module14;
			Module14_Preset_UI.Instance().Setup_Content();
		}else
		if(Current_Module==15){
			Module15_Preset_Panel.SetActive(true);
			Ref_Current_Module_Preset = prfldt.Ref_Module15;
			Module15_Preset_UI.Instance().Setup_Content();
		}
	}
	
	/// <summary>
	/// Module 0 is passed on to Setup_Content, which then keeps Current_Module.
	/// </summary>
	public void Module_Preset_Authorization(int Module = 0){
		GDEProfilsData prfldt = new GDEProfilsData(Initialization.Active_Profil);
		// Password settings are read from the single record keyed "Password".
		GDEPasswordData pswdt = new GDEPasswordData("Password");
		// && binds tighter than ||. A password is asked if settings protection is on, or for
		// the evaluation module in automatic mode even when no password is enabled.
		if(pswdt.MDP_Activated && pswdt.Module_Parameters || Module==(int) Modules_UI.Module_Type.Evaluation && prfldt.mode_automatique){
			// The box key is "module" plus the number, for example "module4". Returning here means
			// this call does not show the panel.
			MDP_Box_UI.Instance().New_MDP("module"+Module.ToString(),false);
			return;
		}
		Setup_Content(Module);
	}
}
