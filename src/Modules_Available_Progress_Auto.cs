/*
 * Sets one module button's state from the active profile; Modules_UI.Setup_Content calls
 * Setup_Content on each button. In manual mode the button is shown and made non-interactable, with
 * its padlock, when module_num is in the profile's blocked list. In automatic mode, parameter
 * buttons stay visible only for the Evaluation module. Play buttons there depend on whether
 * Support returns an automatic preset for the module.
 */
using UnityEngine;
using UnityEngine.UI;
using GameDataEditor;

public class Modules_Available_Progress_Auto : MonoBehaviour
{
	public int module_num;
	public bool param_button;
	public GameObject Image_Cadenas;
	public GameObject Image_Non_dispo;
	public GameObject Text_Module_bloque_Mode_Auto;
	public GameObject Text_Remaining_Time;
	public GameObject Text_Evaluation_Mode_Auto;
	
	public void Setup_Content()
	{
		Button MonBouton = GetComponent<Button>();
		if(Initialization.Active_Profil == "") return;
		GDEProfilsData Profil = new GDEProfilsData(Initialization.Active_Profil);
		// Overlays are reset only on play buttons, so these fields must be assigned on them;
		// parameter buttons never touch them.
		if(!param_button)
		{
			Image_Cadenas.SetActive(false);
			Image_Non_dispo.SetActive(false);
			Text_Module_bloque_Mode_Auto.SetActive(false);
			Text_Remaining_Time.SetActive(false);
			Text_Evaluation_Mode_Auto.SetActive(false);
		}
		if(!Profil.mode_automatique)
		{
			this.gameObject.SetActive(true);
			MonBouton.interactable = !Profil.blocage_modules.Contains(module_num);
			if(!param_button)
			{
				Image_Cadenas.SetActive(Profil.blocage_modules.Contains(module_num));
			}
		}else{
			if(param_button)
			{
				this.gameObject.SetActive(module_num == (int) Modules_UI.Module_Type.Evaluation);
			}else{
				if(Support.Instance().Get_Auto_Preset(module_num) == "")
				{
					MonBouton.interactable = false;
					Image_Non_dispo.SetActive(true);
					Text_Module_bloque_Mode_Auto.SetActive(true);
					// Evaluation stays clickable without a preset and shows its own text in place
					// of the unavailable overlay.
					if(module_num == (int) Modules_UI.Module_Type.Evaluation)
					{
						Text_Evaluation_Mode_Auto.SetActive(true);
						MonBouton.interactable = true;
						Image_Non_dispo.SetActive(false);
						Text_Module_bloque_Mode_Auto.SetActive(false);
					}
				}else{
					MonBouton.interactable = true;
					Image_Non_dispo.SetActive(false);
					Text_Module_bloque_Mode_Auto.SetActive(false);
					Text_Remaining_Time.SetActive(false);
				}
			}
		}
	}
}
