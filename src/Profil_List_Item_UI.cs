/*
 * Fills one profile entry from stored profile data and, when clicked, makes that profile active
 * and opens the modules view. Setup_Content must run with a non-empty key before
 * Click_Start_Button, because the click reads the key of the profile loaded there.
 */
using UnityEngine;
using UnityEngine.UI;

public class Profil_List_Item_UI : MonoBehaviour {
  private GameDataEditor.GDEProfilsData My_Profil;
  
  public Image Profil_Image;
  public Image Pet_Image;
  public Image Frame_Image;
  public Image Smiley_Image;
  public Text Profil_Name;

	public bool unclickable = false;
  
  public void Setup_Content (string Ref_Profil) {
    if (Ref_Profil == "") {
      Debug.Log ("Profil_List_Item_UI.Setup_Content --> Pas de profil actif");
      return;
    } else {
      My_Profil = new GameDataEditor.GDEProfilsData(Ref_Profil);
      Profil_Name.text = My_Profil.Name;
      // A profile whose image is Admin_Image keeps the sprite the Image already shows; any other
      // value loads Profil_Images/ plus that name.
      if(My_Profil.Image != "Admin_Image") {
        Profil_Image.sprite = Resources.Load<Sprite> ("Profil_Images/" + My_Profil.Image);
      }

      if(My_Profil.cadre == "") {
        Frame_Image.gameObject.SetActive (false);
      } else {
        Frame_Image.gameObject.SetActive (true);
        Frame_Image.sprite = Resources.Load<Sprite>("Frame_Images/" + My_Profil.cadre);
      }

      if(My_Profil.pet == "") {
        Pet_Image.gameObject.SetActive (false);
      } else {
        Pet_Image.gameObject.SetActive (true);
        Pet_Image.sprite = Resources.Load<Sprite>("Pet_Images/" + My_Profil.pet);
      }

      // The smiley is hidden when none is chosen, and also when the profile's smileys list is
      // empty, even if a name is stored.
      if(My_Profil.smiley == "" || My_Profil.smileys.Count == 0) {
        Smiley_Image.gameObject.SetActive (false);
      } else {
        Smiley_Image.gameObject.SetActive (true);
        Smiley_Image.sprite = Resources.Load<Sprite>("Smiley_Images/" + My_Profil.smiley);
      }
    }
  }
  
  public void Click_Start_Button () {
		if(!unclickable) {
			Initialization.Active_Profil = My_Profil.Key;
    	Modules_UI.Instance ().Setup_Content ();
		}
  }
}
