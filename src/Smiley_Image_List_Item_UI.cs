/*
 * One entry in the smiley picker. All entries share the static Smiley_Image_Selection_Event.
 * Select stores the entry's name as the active profile's smiley, refreshes the profile list and
 * modules view, then raises the event. Every enabled entry's Select_Event then lights its Selector
 * only if the name is its own.
 */
using UnityEngine;
using UnityEngine.UI;

public class Smiley_Image_List_Item_UI : MonoBehaviour {
  public string My_Sprite_Name;
  public Image My_Image;
  public GameObject Selector;
  public GameObject Cadenas;
  public GameObject New;

    public delegate void Smiley_Image_Selection_Handler(string Image_Name);
    public static event Smiley_Image_Selection_Handler Smiley_Image_Selection_Event;

    void OnEnable() {
        Smiley_Image_Selection_Event += new Smiley_Image_Selection_Handler (Select_Event);
        // Entries also react to the no-smiley item's event with the same name check.
        no_Smiley_Image_List_Item.Smiley_Image_Selection_Event += new no_Smiley_Image_List_Item.Smiley_Image_Selection_Handler(Select_Event);
    }
    
    void OnDisable() {
        Smiley_Image_Selection_Event -= new Smiley_Image_Selection_Handler (Select_Event);
        no_Smiley_Image_List_Item.Smiley_Image_Selection_Event -= new no_Smiley_Image_List_Item.Smiley_Image_Selection_Handler(Select_Event);
    }
  
  public void Setup_Content (string Image_Name) {
    My_Sprite_Name = Image_Name;
    My_Image.sprite = Resources.Load<Sprite> ("Smiley_Images/" + My_Sprite_Name);

    // If the object was inactive, activating it here runs OnEnable and subscribes the entry.
    gameObject.SetActive (true);
    GetComponent<Button>().interactable = true;

    if (Initialization.Active_Profil == "") {
      Debug.Log ("Smiley_Image_List_Item_UI.Setup_Content --> Pas de profil actif");
      return;
    } else {
      GameDataEditor.GDEProfilsData My_Profil = new GameDataEditor.GDEProfilsData(Initialization.Active_Profil);
      Selector.SetActive (My_Profil.smiley == My_Image.sprite.name);
    }
  }
  
  public void Select_Event (string Image_Name) {
    // An entry with an empty name never lights; an entry named happy lights only when happy is
    // sent.
    Selector.SetActive (My_Sprite_Name == Image_Name & My_Sprite_Name != "");
  }
  
  public void Select () {
      // The null check means nothing is saved when no entry is subscribed, but an enabled entry
      // subscribes itself, so a click on it passes the check.
      if(Smiley_Image_Selection_Event != null) {
            if (Initialization.Active_Profil == "") {
                Debug.Log ("Smiley_Image_List_Item_UI.Select --> Pas de profil actif");
                return;
            } else {
                GameDataEditor.GDEProfilsData My_Profil = new GameDataEditor.GDEProfilsData(Initialization.Active_Profil);
                My_Profil.smiley = My_Sprite_Name;
                
                Profils_UI.Instance().Setup_Content(false);
                Modules_UI.Instance().Setup_Content();
                
                Smiley_Image_Selection_Event(My_Sprite_Name);
            }
      }
  }
}
