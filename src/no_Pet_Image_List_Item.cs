/*
 * Drives the "no pet" card placed after the pet cards. It highlights itself when the active
 * profile has no pet. It subscribes to both pet-selection events, so choosing a real pet hides its
 * highlight. On Select it clears the profile's pet, refreshes the profile and module panels and
 * broadcasts an empty name.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using GameDataEditor;

public class no_Pet_Image_List_Item : MonoBehaviour
{
    public delegate void Pet_Image_Selection_Handler(string Image_Name);
    public static event Pet_Image_Selection_Handler Pet_Image_Selection_Event;
    public GameObject Selector;

    void OnEnable() {
        Pet_Image_List_Item_UI.Pet_Image_Selection_Event += Select_Event;
        Pet_Image_Selection_Event += Select_Event;
        if (Initialization.Active_Profil == "") {     
            Debug.Log("no_Pet_Image_List_Item.OnEnable --> Pas de profil actif");
            return;
        }
        GDEProfilsData My_Profils = new GDEProfilsData(Initialization.Active_Profil);
        // The initial highlight is set on enable, because Portrait_UI instantiates this card
        // without calling a setup method.
        Selector.SetActive(My_Profils.pet == "");
    }

    void OnDisable() {
        Pet_Image_List_Item_UI.Pet_Image_Selection_Event -= Select_Event;
        Pet_Image_Selection_Event -= Select_Event;
    }

    public void Select_Event(string Image_Name){
        // A real pet name turns this highlight off. Only the empty name turns it on.
        Selector.SetActive(Image_Name == "");
    }

    public void Select(){
        if (Initialization.Active_Profil == "") {     
            Debug.Log("no_Pet_Image_List_Item.Select --> Pas de profil actif");
            return;
        }
        GDEProfilsData My_Profils = new GDEProfilsData(Initialization.Active_Profil);
        My_Profils.pet = "";
        Profils_UI.Instance().Setup_Content(false);
        Modules_UI.Instance().Setup_Content();
        Pet_Image_Selection_Event("");
    }
}
