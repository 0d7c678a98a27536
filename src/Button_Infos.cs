using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class Button_Infos : MonoBehaviour {

	public UnityEngine.UI.Text Info_Text;
	public GameObject Infos;
	public string Info="Button";
	public float Delay=0.5f;
	bool Pointer_In;
	public bool DB_Button;
	
	// Use this for initialization
	void Start () {
		Infos.SetActive(false);
	}

	/// <summary>
	/// Shows the tooltip only if the pointer is still over the button after Delay seconds.
	/// </summary>
	IEnumerator Display_Infos()
	{
		yield return new WaitForSeconds(Delay);
		if (Pointer_In)
		{
			Infos.SetActive(true);
			if(!DB_Button & Info!="")
			{
				Info_Text.text=Localisation.txt[Info];
			}
			Canvas.ForceUpdateCanvases();
			// Toggling the layout group forces it to recompute the tooltip size with the new text.
			Infos.GetComponent<VerticalLayoutGroup>().enabled=false;
			Infos.GetComponent<VerticalLayoutGroup>().enabled=true;
		}
	}

	public void Pointer_Enter()
	{
		Pointer_In=true;
		// A wait left from an earlier hover is dropped, so the delay counts from this one.
		StopAllCoroutines();
		StartCoroutine(Display_Infos());
	}

	public void Pointer_Exit()
	{
		Pointer_In=false;
		Infos.SetActive(false);
	}
}
