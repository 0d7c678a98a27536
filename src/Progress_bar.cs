/*
 * Shows one objective's progress as a label such as "name 3/5" and a bar whose right anchor is the
 * fraction done, 0.6 for 3 of 5; the float casts keep the division from rounding down to 0.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using GameDataEditor;


public class Progress_bar:MonoBehaviour
{
	public TextMeshProUGUI Chiffres_Progression_Reussite;
	public GameObject Barre;

	void OnEnable() {
	}

	void OnDisable() {
	}

	public void Setup_Content(string Objectif, int Progression, int Max){
		Chiffres_Progression_Reussite.text=Localisation.txt[Objectif]+" "+Progression+"/"+Max;
		RectTransform My_Rect=Barre.GetComponent<RectTransform>();
		My_Rect.anchorMax=new Vector2((float)Progression/(float)Max,1f);
		Barre.GetComponent<RectTransform>().anchorMax=My_Rect.anchorMax;
	}
}
