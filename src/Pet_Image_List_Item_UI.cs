/*
 * Drives one pet card in the portrait window. Setup_Content loads the sprite from Resources under
 * Pet_Images and highlights the card when it equals the profile's pet. Select writes the pet to
 * the profile, refreshes the profile and module panels, then raises a static event. Every enabled
 * pet card and the "no pet" card listen to that event, so a single choice moves the highlight.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using GameDataEditor;

public class Pet_Image_List_Item_UI : MonoBehaviour
{
    public delegate void Pet_Image_Selection_Handler(string Image_Name);
    /// <summary>
    /// Static, so one call reaches every enabled card and Portrait_UI, which saves the choice.
    /// </summary>
    public static event Pet_Image_Selection_Handler Pet_Image_Selection_Event;
    public string My_Sprite_Name;
    public Image My_Image;
    public GameObject Selector;
    public GameObject Cadenas;
    public GameObject New;

    void OnEnable() {
        Pet_Image_Selection_Event += Select_Event;
        no_Pet_Image_List_Item.Pet_Image_Selection_Event += Select_Event;
    }

    void OnDisable() {
        Pet_Image_Selection_Event -= Select_Event;
        no_Pet_Image_List_Item.Pet_Image_Selection_Event -= Select_Event;
    }
    public void Setup_Content(string Image_Name){
        My_Sprite_Name = Image_Name;
        My_Image.sprite = Resources.Load<Sprite>("Pet_Images/" + My_Sprite_Name);
        gameObject.SetActive(true);
        GetComponent<Button>().interactable = true; //Met le bouton actif 
        if (Initialization.Active_Profil == "") {     
            Debug.Log("Pet_Image_List_Item_UI.Setup_Content --> Pas de profil actif");
            return;
        }
        GDEProfilsData My_Profils = new GDEProfilsData(Initialization.Active_Profil);
        // Compares against the loaded sprite's name, not My_Sprite_Name.
        Selector.SetActive(My_Profils.pet == My_Image.sprite.name);
    }

    public void Select_Event(string Image_Name){
        // An empty name from the "no pet" card turns off every card's highlight.
        Selector.SetActive(My_Sprite_Name == Image_Name && My_Sprite_Name != "");
    }

    public void Select(){
        // This item subscribed itself in OnEnable, so this guard only stops the call when nothing
        // listens.
        if (Pet_Image_Selection_Event == null)
            return;
        if (Initialization.Active_Profil == "") {     
            Debug.Log("Pet_Image_List_Item_UI.Select --> Pas de profil actif");
            return;
        }
        GDEProfilsData My_Profils = new GDEProfilsData(Initialization.Active_Profil);
        My_Profils.pet = My_Sprite_Name;
        Profils_UI.Instance().Setup_Content(false);
        Modules_UI.Instance().Setup_Content();
        Pet_Image_Selection_Event(My_Sprite_Name);
    }
}
