/*
 * Saves the text of the InputField on this object to a text file, or loads a file into it, using
 * native file dialogs that open in the user's Documents folder. After a save, a message panel
 * prefab is spawned next to the field to confirm it.
 */
using UnityEngine;
using UnityEngine.UI;
using GameDataEditor;
using UnityEngine.SceneManagement;
using System.IO;
using SFB;
using TMPro;

public class Load_save_Inputfield : MonoBehaviour
{
	public GameObject Panel_Message_Prefab;
	public void Save_Inpufield()
	{
		GDEProfilsData Profil = new GDEProfilsData(Initialization.Active_Profil);
		InputField MonField = this.GetComponent<InputField>();
		string save = StandaloneFileBrowser.SaveFilePanel("Sauvegarde d'une liste de mots", System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments), "_Facilordys_"+Profil.Name, "txt");
		// An empty path means the dialog was cancelled, so nothing is written.
		if (string.IsNullOrEmpty(save))
            return;
		
		// CreateText replaces any existing file at that path.
		StreamWriter writer = File.CreateText(save);
		writer.WriteLine(MonField.text);
		writer.Close();
		GameObject Message = Instantiate(Panel_Message_Prefab,this.transform.parent);
		Message.GetComponent<Panel_Message_UI>().Message_Text.text = Localisation.txt["Dialog_Word_List_Save_Confirmation"];
	}
	
	public void Open_Words_List()
	{
		InputField MonField = this.GetComponent<InputField>();
		string[] paths = StandaloneFileBrowser.OpenFilePanel("Ouverture d'une liste de mots", System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments), "txt", false);
		// Multiselect is off, so a non-cancelled dialog yields exactly one path.
		if (paths.Length == 0)
			return;
		
		StreamReader reader = File.OpenText(paths[0]);
		MonField.text = reader.ReadToEnd();
		reader.Close();
	}
}
