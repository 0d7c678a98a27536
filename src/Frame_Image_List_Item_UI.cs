/*
 * Drives one frame card in the portrait window. Setup_Content loads the card's sprite from
 * Resources and highlights it if it matches the active profile's frame. Select writes the frame to
 * the profile, refreshes the profile and module panels, then raises a static event. Every enabled
 * frame card listens to that event and to the no-frame card's event, so one choice updates all
 * highlights.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using GameDataEditor;

public class Frame_Image_List_Item_UI : MonoBehaviour
{
    public delegate void Frame_Image_Selection_Handler(string Image_Name);
    /// <summary>
    /// Static, so one call reaches every enabled card and Portrait_UI, which stores the name again
    /// and saves.
    /// </summary>
    public static event Frame_Image_Selection_Handler Frame_Image_Selection_Event;
    public string My_Sprite_Name;
    public Image My_Image;
    public GameObject Selector;
    public GameObject Cadenas;
    public GameObject New;

    void OnEnable() {
        Frame_Image_Selection_Event += Select_Event;
        no_Frame_Image_List_Item.Frame_Image_Selection_Event += Select_Event;
    }

    void OnDisable() {
        Frame_Image_Selection_Event -= Select_Event;
        no_Frame_Image_List_Item.Frame_Image_Selection_Event -= Select_Event;
    }
    public void Setup_Content(string Image_Name){
        My_Sprite_Name = Image_Name;
        My_Image.sprite = Resources.Load<Sprite>("Frame_Images/" + My_Sprite_Name);
        gameObject.SetActive(true);
        GetComponent<Button>().interactable = true; //Met le bouton actif 
        if (Initialization.Active_Profil == "") {     
            Debug.Log("Frame_Image_List_Item_UI.Setup_Content --> Pas de profil actif");
            return;
        }
        GDEProfilsData My_Profils = new GDEProfilsData(Initialization.Active_Profil);
        // Compares against the loaded sprite's name, not My_Sprite_Name.
        Selector.SetActive(My_Profils.cadre == My_Image.sprite.name);
    }

    public void Select_Event(string Image_Name){
        // The "no frame" card sends an empty name, which clears the highlight on every card.
        Selector.SetActive(My_Sprite_Name == Image_Name && My_Sprite_Name != "");
    }

    public void Select(){
        // Each enabled card subscribes itself in OnEnable, so this only stops when nothing
        // listens.
        if (Frame_Image_Selection_Event == null)
            return;
        if (Initialization.Active_Profil == "") {     
            Debug.Log("Frame_Image_List_Item_UI.Select --> Pas de profil actif");
            return;
        }
        GDEProfilsData My_Profils = new GDEProfilsData(Initialization.Active_Profil);
        My_Profils.cadre = My_Sprite_Name;
        Profils_UI.Instance().Setup_Content(false);
        Modules_UI.Instance().Setup_Content();
        Frame_Image_Selection_Event(My_Sprite_Name);
    }
}
