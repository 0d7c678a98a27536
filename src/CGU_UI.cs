/*
 * Shows the terms window until this terms version is accepted; acceptance is stored in PlayerPrefs
 * under a key built from the version, so a new version asks again.
 */
using UnityEngine;
using UnityEngine.UI;

public class CGU_UI : MonoBehaviour {

	public string CGU_version;
	public Text CGU_version_Text;
	public GameObject CGU_Window;

	// Use this for initialization
	void Start () {
		CGU_version_Text.text = "CGU v" + CGU_version;
		CGU_Window.SetActive(PlayerPrefs.GetString("CGU"+CGU_version) == "");
	}


	public void Click_Button_Accept(){
		PlayerPrefs.SetString("CGU"+CGU_version,"ok");
		CGU_Window.SetActive(false);
	}

	public void Click_Button_Cancel(){
	}
}
