/*
 * Draws one row of the achievements list from an entry of the active profile and lets the player
 * collect its coin reward. Setup_Content reads the achievement's definition, builds one progress
 * bar per objective and picks one of three looks from the stored reward flag and
 * Achievements_Manager.Objectives_Done. Clique_Recompense adds the coins to the profile, opens the
 * shared reward window, sets the flag to "false", saves, and redraws the row through
 * Setup_Content.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using GameDataEditor;


public class Achievement_List_Item:MonoBehaviour
{
	public GDEReussitesData My_Reussite;
	public bool Reussite_recompense;

	public Image Background_image;
	public TextMeshProUGUI Titre_reussite;
	public TextMeshProUGUI Desc_reussite;
	public GameObject Image_Journaliere;
	public Image Icone_reussite;

	public Transform Progress_bar_container;
	public GameObject Progress_bar;

	public GameObject Barres_Progression;
	public Color Recompense_a_recuperer_color;
	public GameObject Recompense_a_recuperer;
	public Color Recompense_deja_recuperee_color;
	public GameObject Recompense_deja_recuperee;

	public Color Recompense_color;
	public Color RecompenseHebdo_color;
	public Color Icone_color;

	public GameObject Recompense_a_prendre;
	public Text Nbr_Pieces_Recompenses;

	void OnEnable() {
	}

	void OnDisable() {
	}

	/// <summary>
	/// Ref_Achievement is the achievement key, Progression its stored ';'-separated counts and
	/// Recompense its reward flag as text; the definition is loaded through the key found in the
	/// active profile's list.
	/// </summary>
	public void Setup_Content(string Ref_Achievement, string Progression, string Recompense){
		GDEProfilsData My_Profil = new GDEProfilsData(Initialization.Active_Profil);
		int index_data = My_Profil.reussites.IndexOf(Ref_Achievement);
		My_Reussite = new GDEReussitesData(My_Profil.reussites[index_data]);

		string[] Progression_Array=Progression.Split(";"[0]);
		// The rebuilt string is only written to the log.
		string Progression_String="";
		foreach(string Progression_Part in Progression_Array)
		{
			Progression_String=Progression_String+Progression_Part+";";
		}
		Debug.Log("Ref_Achievement : "+Progression_String);

		Reussite_recompense=(Recompense=="true");//à modif dans le profil //false ie que la recompense a deja été récupérée
		Titre_reussite.text=Localisation.txt[My_Reussite.Name];
		Desc_reussite.text=Localisation.txt[My_Reussite.Desc];
		Nbr_Pieces_Recompenses.text=My_Reussite.Recompense_PO.ToString();
		Image_Journaliere.SetActive(false);
		Icone_reussite.sprite=Resources.Load<Sprite>("Achievements_Icons/"+My_Reussite.Image);

		// Bars from an earlier call are removed first, so redrawing the same row does not stack a
		// second set.
		foreach (Transform child in Progress_bar_container)
		{
			Destroy(child.gameObject);
		}
		// Entry i of the progression goes with objective i and target i of the definition; for
		// "3;10" against targets 5 and 10, the first bar reads 3/5 and the second 10/10.
		for(int i=0;i<Progression_Array.Length;i++)
		{
			GameObject listObj = Instantiate(Progress_bar, Progress_bar_container);
			Progress_bar My_Item = listObj.GetComponent<Progress_bar>();
			My_Item.Setup_Content(My_Reussite.Objectifs[i],int.Parse(Progression_Array[i]),My_Reussite.Count[i]);
		}
			

		// One of three looks is chosen: objectives unfinished with no reward waiting, a reward
		// waiting to be collected, or objectives finished with the reward already taken.
		if(!Reussite_recompense&(!(Achievements_Manager.Instance().Objectives_Done(Ref_Achievement))))//acheivement pas encore réussi
		{
			if(!My_Reussite.Hebdomadaire)
			{
				Background_image.color=Recompense_color;
			}
			else
			{
				Background_image.color=RecompenseHebdo_color;
			}
			Barres_Progression.SetActive(true);//je dois faire mes objectifs pour avoir la recompense

			Recompense_a_prendre.SetActive(true);//je ne peux pas récupérer

			Recompense_a_recuperer.SetActive(false);
			Recompense_deja_recuperee.SetActive(false);
		}
		else if(Reussite_recompense)//objectifs réussis, j'ai plus qu'a aller récupérer la récompense
		{
			Background_image.color=Recompense_a_recuperer_color;//je peux récupérer ma récompense

			Recompense_a_recuperer.SetActive(true);//je peux récupérer
			Barres_Progression.SetActive(true);//j'ai bien fini tout les objectifs

			Recompense_a_prendre.SetActive(false);
			Recompense_deja_recuperee.SetActive(false);
		}
		else if(!Reussite_recompense&(Achievements_Manager.Instance().Objectives_Done(Ref_Achievement))) //j'ai déjà reçu ma récompense
		{
			Background_image.color=Recompense_deja_recuperee_color;

			Recompense_deja_recuperee.SetActive(true);//j'ai déjà récupérer
			Barres_Progression.SetActive(false);//je n'a pas besoin de voir les objectifs

			Recompense_a_prendre.SetActive(false);
			Recompense_a_recuperer.SetActive(false);
			Icone_reussite.color=Icone_color;
		}
	}

	/// <summary>
	/// Credits the achievement's coins to the active profile and shows them in the reward window,
	/// replaying the chest particles from an empty state.
	/// </summary>
	public void Clique_Recompense()
	{
		GDEProfilsData My_Profil = new GDEProfilsData(Initialization.Active_Profil);
		My_Profil.Money=My_Profil.Money+My_Reussite.Recompense_PO;
		Achievements_Reward_UI.Instance().Nbr_Pieces.text=My_Reussite.Recompense_PO.ToString();
		Achievements_Reward_UI.Instance().Recompense_Window.SetActive(true);
		Achievements_Reward_UI.Instance().Chest_Particles.Clear();
		Achievements_Reward_UI.Instance().Chest_Particles.Play();


		// The flag sits two entries after the key in the profile's list, right after the
		// progression string.
		int index_data=My_Profil.reussites.IndexOf(My_Reussite.Key);
		My_Profil.reussites[index_data+2]="false";//recompense récupérée
		My_Profil.Set_reussites();
		GDE_save_manager.Instance().Save(false);
		// Each pass redraws the row with the flag "false", so it takes the collected look whenever
		// the stored objectives are complete.
		foreach (int i in My_Reussite.Count)
		{
			Setup_Content(My_Reussite.Key,Support.Instance().Get_String_Objectives(My_Reussite.Count),"false");
		}
	}
}
