/*
 * Drives the modules menu for the active profile. Setup_Content reloads the profile, shows its
 * picture, coins and achievement badge, and asks for a school level when none is stored. It also
 * welcomes a newly active event once, applies event theming and refreshes every module button.
 * Instance() finds and caches the scene's one Modules_UI. My_Profil, set by Setup_Content, is
 * shared with the level window and Ajust_po, so Setup_Content must run first. Profile editing goes
 * through MDP_Box_UI when the password settings require it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using GameDataEditor;

public class Modules_UI : MonoBehaviour
{
	/// <summary>
	/// The module numbers, as Initialization.Active_Module and the presets' Module field hold them.
	/// </summary>
	public enum Module_Type
	{
		Lettres_Flash = 1,
		Mots_Flash = 2,
		/// <summary>
		/// Evaluation (3) gets special handling in the module buttons and is what the password
		/// box's "evaluation" key launches.
		/// </summary>
		Evaluation = 3,
		Pluie_de_Lettres = 4,
		Repetition_de_Mots = 5
	}

	public GameObject Modules_Panel;
	public Transform Modules_Container;
	public Text Text_Progression_auto;
	public Profil_List_Item_UI Profil_Image;
	private GDEProfilsData My_Profil;
	public Dropdown Level_Dropdown;
	/// <summary>
	/// Keys for School_Levels in dropdown order. Index 0 is blank, so the dropdown value equals the
	/// list index; for example, value 4 picks "School_Level_CM2".
	/// </summary>
	private List<string> Level_DropOptions = new List<string>()
	{
		"",
		"School_Level_CE1",
		"School_Level_CE2",
		"School_Level_CM1",
		"School_Level_CM2",
		"School_Level_6eme",
		"School_Level_5eme",
		"School_Level_4eme",
		"School_Level_3eme",
		"School_Level_Lycee",
		"School_Level_Superieur"
	};
	public GameObject Fenetre_niveau_scolaire;
	public Button Validation_Button;
	public GameObject Pastille_reussites;
	public Text Nbr_recompenses;
	public Text Nbr_PO;
	public GameObject Event_Tag;
	public Text Event_Tag_Text;
	public Image Event_Background_Image;
	public Image Event_Background_Color;
	public Color Default_Background_Color;
	public List<Modules_Available_Progress_Auto> boutons_modules = new List<Modules_Available_Progress_Auto>();
    #region Singleton
    void OnEnable()
   {
        
    }
	void OnDisable()
   {
        
    }
    private static Modules_UI Modules_Window;
    public static Modules_UI Instance()
    {
        if(!Modules_Window)
        {
            Modules_Window = FindObjectOfType (typeof (Modules_UI)) as Modules_UI;
            if (!Modules_Window)
                Debug.LogError ("There needs to be one active ModalPanel script on a GameObject in your scene.");
        }
            
        return Modules_Window;
    }
    #endregion

    // Use this for initialization
    void Start()
    {
		// The panel stays hidden until a profile is active.
		Modules_Panel.SetActive(false);
		if(Initialization.Active_Profil != "")
		{
			Setup_Content();
		}
	}
	
	public void Setup_Content()
	{
		Achievements_Manager.Instance().Check_Hebdos();
		My_Profil = new GDEProfilsData(Initialization.Active_Profil);
		Profil_Image.unclickable = true;
		Profil_Image.Setup_Content(My_Profil.Key);
		Text_Progression_auto.gameObject.SetActive(My_Profil.mode_automatique);
		Modules_Panel.SetActive(true);
		if(My_Profil.niveau_scolaire == "")
		{
			//Fenetre des niveaux
			Fenetre_niveau_scolaire.SetActive(true);
			// Clearing first keeps repeated calls from stacking duplicate options.
			Level_Dropdown.ClearOptions();
			foreach(string Niveau in Level_DropOptions)
			{
				if(Niveau != "")
				{
					Level_Dropdown.options.Add (new Dropdown.OptionData(){text = School_Levels.Instance().Get_School_Level(Niveau)});
				}else{
					Level_Dropdown.options.Add (new Dropdown.OptionData(){text = ""});
				}
			}
		}else{
			Fenetre_niveau_scolaire.SetActive(false);
			// The welcome dialog appears only when an event is active and differs from the
			// profile's last_event; for example, last_event "X" with event "X" active shows
			// nothing.
			if(Initialization.Active_Event != "" & My_Profil.last_event != Initialization.Active_Event)
			{
				GDEEventsData Event = new GDEEventsData(Initialization.Active_Event);
				Dialog_Box_Details Details = new Dialog_Box_Details{
				title = Localisation.txt[Event.Welcome_Title],
				question = Localisation.txt[Event.Welcome_Text],
				};
				Details.button1Details = new EventButtonDetails {
					buttonTitle = Localisation.txt["Bouton_Oui"],
					action = delegate {
						
					}
				};
				Dialog_Box_UI.Instance().NewChoice(Details);
			}
			// The event key is recorded and saved even when it is empty, so an event that becomes
			// active again after a period without one is welcomed again.
			My_Profil.last_event = Initialization.Active_Event;
			GDE_save_manager.Instance().Save(true);
		}
		// Buttons are refreshed after the profile is loaded, because each one reads the profile on
		// its own.
		foreach(Modules_Available_Progress_Auto bouton in boutons_modules)
		{
			bouton.Setup_Content();
		}
		
		int Succes_count = Achievements_Manager.Instance().Get_Done_Num();
		// With zero achievements done, the badge is hidden rather than showing 0.
		if(Succes_count == 0)
		{
			Pastille_reussites.SetActive(false);
		}else{
			Pastille_reussites.SetActive(true);
			Nbr_recompenses.text = Succes_count.ToString();
		}
		Nbr_PO.text = My_Profil.Money.ToString();
		// Event theming uses colours from the event record and the sprite
		// "Events/<event>_Background"; without an event, the default background colour is
		// restored.
		if(Initialization.Active_Event != "")
		{
			GDEEventsData Data = new GDEEventsData(Initialization.Active_Event);
			Debug.Log("Event actif : "+Initialization.Active_Event);
			Event_Tag.SetActive(true);
			Event_Background_Image.gameObject.SetActive(true);
			Event_Tag_Text.text = Localisation.txt[Data.Event_Name];
			Event_Tag.GetComponent<Image>().color = Support.Instance().List2Color(Data.Tag_Color);
			Event_Tag_Text.color = Support.Instance().List2Color(Data.Text_Color);
			Event_Background_Color.color = Support.Instance().List2Color(Data.Background_Color);
			Event_Background_Image.sprite = Resources.Load<Sprite>("Events/"+Initialization.Active_Event+"_Background");
		}else{
			Event_Tag.SetActive(false);
			Event_Background_Image.gameObject.SetActive(false);
			Event_Background_Color.color = Default_Background_Color;
		}
		Typing_Speed_UI.Instance().Setup();
	}
	
	public void Click_Edit_Button()
	{
		GDEProfilsData MonProfil = new GDEProfilsData(Initialization.Active_Profil);
		Initialization.Active_Profil = MonProfil.Key;
		Profil_Edition_UI.Instance().Setup_Edit_Content(MonProfil.Key);
	}
	
	public void Profil_Edit_Authorization()
	{
		GDEPasswordData Data = new GDEPasswordData("Password");
		// The prompt appears only when both flags are set. Its "profile_edition" key makes
		// MDP_Box_UI call Click_Edit_Button after a correct entry.
		if(Data.MDP_Activated && Data.Profile_Edition)
		{
			MDP_Box_UI.Instance().New_MDP("profile_edition",false);
		}else{
			Click_Edit_Button();
		}
	}
	
	public void Click_Stats_Button()
	{
		GDEProfilsData MonProfil = new GDEProfilsData(Initialization.Active_Profil);
		Initialization.Active_Profil = MonProfil.Key;
		Stats_UI.Instance().Setup_Content();
	}

	public void Select_Level_Event()
	{
		// Index 0 is the blank option, so validation stays disabled until a real level is chosen.
		Validation_Button.interactable = Level_Dropdown.value != 0;
	}

	public void Fermeture_Fenetre_Niveau_Scolaire()
	{
		// Relies on the options having been built from Level_DropOptions in the same order, and on
		// My_Profil having been set by Setup_Content.
		My_Profil.niveau_scolaire = Level_DropOptions[Level_Dropdown.value];
		GDE_save_manager.Instance().Save(false);
		Typing_Speed.New(0);
		// Setup_Content is run again now that a level is stored, so it takes the event branch and
		// saves.
		Instance().Setup_Content();
		Fenetre_niveau_scolaire.SetActive(false);
	}
	
	public void Ajust_po(int new_po)
	{
		My_Profil.Money = new_po;
		// Negative amounts are clamped; for example, -5 gives 0 coins.
		if(My_Profil.Money < 0)
		{
			My_Profil.Money = 0;
		}
		GDE_save_manager.Instance().Save(false);
		Nbr_PO.text = My_Profil.Money.ToString();
	}
}
