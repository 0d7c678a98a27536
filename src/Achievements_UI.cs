/*
 * Fills the achievements window with one row per active achievement. The window starts hidden;
 * Setup_Content shows it, empties the container and gives each new row the three profile entries
 * stored for its key.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using GameDataEditor;

public class Achievements_UI:MonoBehaviour
{
	public GameObject Reussite_Window;
	public Transform Reussites_Container;
	public GameObject Reussite_Prefab;

	private static Achievements_UI Reussites_Window;

	public static Achievements_UI Instance()
	{
		if (!Reussites_Window)
		{
			Reussites_Window = FindObjectOfType(typeof(Achievements_UI)) as Achievements_UI;
			if (!Reussites_Window)
				Debug.LogError ("There needs to be one active script on a GameObject in your scene.");
		}					
		return Reussites_Window;
	}

	void OnEnable() {
	}

	void OnDisable() {
	}
		
	/// <summary>
	/// Hidden at start, so the window appears only once Setup_Content is called.
	/// </summary>
	void Start () {
		Reussite_Window.SetActive (false);
	}


	public void Setup_Content(){
		Reussite_Window.SetActive (true);
		GDEProfilsData My_Profil = new GDEProfilsData(Initialization.Active_Profil);

		foreach (Transform child in Reussites_Container)
		{
			Destroy(child.gameObject);
		}

		List<GDEReussitesData> liste_des_Reussites = GDEDataManager.GetAllItems<GDEReussitesData>();
		for (int i = 0; i < liste_des_Reussites.Count; i++)
		{
			if (liste_des_Reussites[i].Active) //si active = true
			{
				GameObject listObj = Instantiate(Reussite_Prefab, Reussites_Container);
				Achievement_List_Item My_Item = listObj.GetComponent<Achievement_List_Item>();
				// The two entries after the key are the progression string and the reward flag, so
				// the list order decides what each row receives.
				int index_data = My_Profil.reussites.IndexOf(liste_des_Reussites[i].Key);
				My_Item.Setup_Content(My_Profil.reussites[index_data],My_Profil.reussites[index_data+1],My_Profil.reussites[index_data+2]);				
			}
		}
	}
}
