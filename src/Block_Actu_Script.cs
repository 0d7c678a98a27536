/*
 * Makes a news block clickable: a click reports pub_name to Monitoring and opens url, while Last
 * moves the block to the first sibling position.
 */
using UnityEngine;

public class Block_Actu_Script : MonoBehaviour {
		
	public string url = "http://updates.example/app/app_version.txt";
	public string pub_name = "no_name";
	void OnEnable() {
	}
	
	void OnDisable() {
	}

	public void Last() {
		transform.SetAsFirstSibling ();
	}

	public void click() {
		Monitoring.Instance().Action_Click_Pub(pub_name);
		Application.OpenURL(url);
	}
}
