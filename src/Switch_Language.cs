/*
 * Stores the chosen language in PlayerPrefs, reruns Localisation.Setup, then shows a confirmation
 * message read from the texts after that reload.
 */
using UnityEngine;
using UnityEngine.UI;
using GameDataEditor;
using UnityEngine.SceneManagement;
using TMPro;

public class Switch_Language : MonoBehaviour
{
	public GameObject Panel_Message_Prefab;
	public Transform Message_Parent;
	public void Switch(string language)
	{
		PlayerPrefs.SetString("language",language);
		PlayerPrefs.Save();
		Localisation.Setup();
		GameObject Message = Instantiate(Panel_Message_Prefab,Message_Parent);
		Message.GetComponent<Panel_Message_UI>().Message_Text.text = Localisation.txt["Dialog_Language_Switch"];
	}
}
