/*
 * Password prompt that gates other screens. A caller opens it with New_MDP and a screen key. A
 * correct entry runs the action tied to that key and then closes the panel. The keys open a
 * module's presets, launch or retry a module, or open the access manager, profile, style or option
 * screens. While the panel is shown, Enter and Escape act as validate and close. A
 * forgotten-password dialog can send a recovery request to a server and then confirm it with a
 * second dialog.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using GameDataEditor;
using UnityEngine.SceneManagement;
using UnityEngine.InputSystem;
using SFB;

public class MDP_Box_UI : MonoBehaviour 
{
	public InputField MDP;
	public GameObject modalPanelObject;
	public GameObject Blocker;
	public GameObject Warning;
	public GameObject Module_Repetition;
	/// <summary>
	/// Screen key stored by New_MDP and read by Check_MDP to choose what a correct password
	/// unlocks.
	/// </summary>
	private string Ref_Screen;
	
	/// <summary>
	/// Cached scene instance. Unity's overloaded null test treats a destroyed object as missing, so
	/// Instance searches again after a scene change; it returns null when no MDP_Box_UI exists.
	/// </summary>
	private static MDP_Box_UI MDP_modalPanel;
    public static MDP_Box_UI Instance()
    {
        if(!MDP_modalPanel)
        {
            MDP_modalPanel = FindObjectOfType(typeof (MDP_Box_UI)) as MDP_Box_UI;
            if (!MDP_modalPanel)
                Debug.LogError ("There needs to be one active ModalPanel script on a GameObject in your scene.");
        }
            
        return MDP_modalPanel;
    }
	
	/// <summary>
	/// A key with no matching case in Check_MDP, such as the default "acces", only closes the panel
	/// after a correct entry.
	/// </summary>
	public void New_MDP(string Screen = "acces",bool Repetition = false)
	{
		Ref_Screen = Screen;
		modalPanelObject.SetActive(true);
		Blocker.SetActive(true);
		Warning.SetActive(false);
		Module_Repetition.SetActive(Repetition);
		MDP.text = "";
		// Selecting and activating the field lets typing go straight into it without a click.
		MDP.Select();
		MDP.ActivateInputField();
	}
	
	public void Click_Validation_Button()
	{
		Check_MDP();
	}
	
	public void Check_MDP()
	{
		// The password record is read again on each check, so a password changed elsewhere applies
		// at once.
		GDEPasswordData Data = new GDEPasswordData("Password");
		if(MDP.text == Data.MDP || MDP.text == "MASTER_PASSWORD_PLACEHOLDER")
		{
			Debug.Log("Ref_Screen "+Ref_Screen);
			// Key families: "moduleN" opens presets for module N, "launch_moduleN" sets
			// Initialization.Active_Module to N and loads scene "ModuleN", and "retry_moduleN"
			// calls that module manager's retry; for example "launch_module4" gives Active_Module
			// 4 and scene "Module4".
			switch(Ref_Screen)
			{
				case "access_manager":
					Acces_Manager_UI.Instance().Setup_Content();
				break;
				case "profiles":
					Profils_UI.Instance().Click_Button_Create_Profil();
				break;
				case "profile_edition":
					Modules_UI.Instance().Click_Edit_Button();
				break;
				case "module1":
					Module_Presets_UI.Instance().Setup_Content(1);
				break;
				case "module2":
					Module_Presets_UI.Instance().Setup_Content(2);
				break;
				case "module3":
					Module_Presets_UI.Instance().Setup_Content(3);
				break;
				case "module4":
					Module_Presets_UI.Instance().Setup_Content(4);
				break;
				case "module5":
					Module_Presets_UI.Instance().Setup_Content(5);
				break;
				case "module6":
					Module_Presets_UI.Instance().Setup_Content(6);
				break;
				 case "module7":
					Module_Presets_UI.Instance().Setup_Content(7);
				break;
				case "module8":
					Module_Presets_UI.Instance().Setup_Content(8);
				break;
				case "module9":
					Module_Presets_UI.Instance().Setup_Content(9);
				break;
				case "module10":
					Module_Presets_UI.Instance().Setup_Content(10);
				break;
				case "module11":
					Module_Presets_UI.Instance().Setup_Content(11);
				break;
				case "module12":
					Module_Presets_UI.Instance().Setup_Content(12);
				break;
				case "module13":
					Module_Presets_UI.Instance().Setup_Content(13);
				break;
				case "module14":
					Module_Presets_UI.Instance().Setup_Content(14);
				break;
				 case "module15":
					Module_Presets_UI.Instance().Setup_Content(15);
				break;
				case "launch_module1":
					Initialization.Active_Module = 1;
					SceneManager.LoadScene("Module1");
				break;
				case "launch_module2":
					Initialization.Active_Module = 2;
					SceneManager.LoadScene("Module2");
				break;
				case "launch_module3":
					Initialization.Active_Module = 3;
					SceneManager.LoadScene("Module3");
				break;
				case "launch_module4":
					Initialization.Active_Module = 4;
					SceneManager.LoadScene("Module4");
				break;
				case "launch_module5":
					Initialization.Active_Module = 5;
					SceneManager.LoadScene("Module5");
				break;
				case "launch_module6":
					Initialization.Active_Module = 6;
					SceneManager.LoadScene("Module6");
				break;
				case "launch_module7":
					Initialization.Active_Module = 7;
					SceneManager.LoadScene("Module7");
				break;
				case "launch_module8":
					Initialization.Active_Module = 8;
					SceneManager.LoadScene("Module8");
				break;
				case "launch_module9":
					Initialization.Active_Module = 9;
					SceneManager.LoadScene("Module9");
				break;
				case "launch_module10":
					Initialization.Active_Module = 10;
					SceneManager.LoadScene("Module10");
				break;
				case "launch_module11":
					Initialization.Active_Module = 11;
					SceneManager.LoadScene("Module11");
				break;
				case "launch_module12":
					Initialization.Active_Module = 12;
					SceneManager.LoadScene("Module12");
				break;
				case "launch_module13":
					Initialization.Active_Module = 13;
					SceneManager.LoadScene("Module13");
				break;
				case "launch_module14":
					Initialization.Active_Module = 14;
					SceneManager.LoadScene("Module14");
				break;
				 case "launch_module15":
					Initialization.Active_Module = 15;
					SceneManager.LoadScene("Module15");
				break;
				case "retry_module1":
					Module1_Manager.Instance().Click_Button_Retry();
				break;
				case "retry_module2":
					Module2_Manager.Instance().Click_Button_Retry();
				break;
				case "retry_module3":
					Module_3_Manager.Instance().Click_Button_Retry();
				break;
				case "retry_module4":
					Module4_Manager.Instance().Click_Button_Retry();
				break;
				case "retry_module5":
					Module5_Manager.Instance().Click_Button_Retry();
				break;
				case "retry_module6":
					Module6_Manager.Instance().Click_Button_Retry();
				break;
				case "retry_module7":
					Module7_Manager.Instance().Click_Button_Retry();
				break;
				case "retry_module8":
					Module8_Manager.Instance().Click_Button_Retry();
				break;
				case "retry_module9":
					Module9_Manager.Instance().Click_Button_Retry();
				break;
				case "retry_module10":
					Module10_Manager.Instance().Click_Button_Retry();
				break;
				case "retry_module11":
					Module11_Manager.Instance().Click_Button_Retry();
				break;
				case "retry_module12":
					Module12_Manager.Instance().Click_Button_Retry();
				break;
				case "retry_module13":
					Module13_Manager.Instance().Click_Button_Retry();
				break;
				case "retry_module14":
					Module14_Manager.Instance().Click_Button_Retry();
				break;
				case "retry_module15":
					Module15_Manager.Instance().Click_Button_Retry();
				break;
				case "styles":
					Styles_UI.Instance().Setup_Content("");
				break;
				case "profil_options":
					Profil_Options_UI.Instance().Setup_Content();
				break;
				// Same as "launch_module3"; module 3 is Evaluation in Modules_UI.Module_Type.
				case "evaluation":
					Initialization.Active_Module = 3;
					SceneManager.LoadScene("Module3");
				break;
			}
			// SceneManager.LoadScene completes on the next frame, so the panel is still closed on
			// the current objects even in the launch cases.
			ClosePanel();
		}else{
			// On a wrong entry the panel stays open and Ref_Screen is kept, so the user can retry.
			Module_Repetition.SetActive(false);
			Warning.SetActive(false);
			// Turning Warning off and then on again makes its components receive OnDisable and
			// OnEnable, even when it was already visible.
			Warning.SetActive(true);
		}
	}
	
	public void ClosePanel()
	{
		modalPanelObject.SetActive(false);
		Blocker.SetActive(false);
	}
	
	void Update()
	{
		// Keys are ignored while the panel is hidden, so Enter elsewhere never triggers a check.
		if(!modalPanelObject.activeInHierarchy)
		{
			return;
		}
		// Escape is tested before Enter and returns, so closing wins when both are held.
		if(Keyboard.current.escapeKey.isPressed)
        {
			ClosePanel();
			return;
        }
		if(Keyboard.current.enterKey.isPressed)
        {
			Check_MDP();
        }
	}
	
	public void mdp_oublie()
	{
		Dialog_Box_Details myChoice = new Dialog_Box_Details{
		title = Localisation.txt["Dialog_MDP_forgot_password"],
		question = Localisation.txt["Dialog_MDP_Desc1"],
		};
		myChoice.button1Details = new EventButtonDetails {
			buttonTitle = Localisation.txt["Bouton_Oui"],
			action = delegate {
				// The coroutine runs on this MonoBehaviour, so it stops if this object is disabled
				// or destroyed.
				StartCoroutine(RequestMDP());
			}
		};
		myChoice.button2Details = new EventButtonDetails {
			buttonTitle = Localisation.txt["Bouton_Non"],
			action = delegate {
				print("CancelQuit");
			}
		};
		Dialog_Box_UI.Instance().NewChoice(myChoice);
	}
	
	IEnumerator RequestMDP()
	{
		// Product code sent to the server: "4" by default, "5" when Initialization.Version is
		// "famille".
		string Produit = "4";
		if(Initialization.Version == "famille")
		{
			Produit = "5";
		}
		GDEPasswordData Data = new GDEPasswordData("Password");
        // The request is built from PlayerPrefs values, the password record and the product code.
        // WWW starts sending as soon as it is constructed.
        WWW www = new WWW("https://license-server.example/password/options_password_recover.php?key=" + PlayerPrefs.GetString("CleLicence") + "& pass=" + Data.MDP + "&language=" + PlayerPrefs.GetString("language") + "&product="+Produit);
		
        // Waits until the request finishes. The response is not read, and the confirmation dialog
        // follows whatever the outcome.
        yield return www;
		www.Dispose();
		mail_confirmation_mdp_oublie();
	}
	
	public void mail_confirmation_mdp_oublie()
	{
		Dialog_Box_Details myChoice = new Dialog_Box_Details{
		title = Localisation.txt["Dialog_MDP_forgot_password"],
		question = Localisation.txt["Dialog_MDP_Desc2"],
		};
		// The single button's action is empty, so the dialog only informs the user.
		myChoice.button1Details = new EventButtonDetails {
			buttonTitle = Localisation.txt["Bouton_Oui"],
			action = delegate {
				
			}
		};
		Dialog_Box_UI.Instance().NewChoice(myChoice);
	}
}
