/*
 * Drives the "no frame" card placed after the frame cards. It highlights itself when the active
 * profile's frame is empty. It listens to both frame-selection events, so choosing any real frame
 * hides its highlight. On Select it clears the profile's frame, refreshes the profile and module
 * panels and broadcasts an empty name.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using GameDataEditor;

public class no_Frame_Image_List_Item : MonoBehaviour
{
    public delegate void Frame_Image_Selection_Handler(string Image_Name);
    public static event Frame_Image_Selection_Handler Frame_Image_Selection_Event;
    public GameObject Selector;

    void OnEnable() {
        Frame_Image_List_Item_UI.Frame_Image_Selection_Event += Select_Event;
        Frame_Image_Selection_Event += Select_Event;
        if (Initialization.Active_Profil == "") {     
            Debug.Log("no_Frame_Image_List_Item.OnEnable --> Pas de profil actif");
            return;
        }
        GDEProfilsData My_Profils = new GDEProfilsData(Initialization.Active_Profil);
        // The initial highlight is set on enable, because Portrait_UI instantiates this card
        // without calling a setup method.
        Selector.SetActive(My_Profils.cadre == "");
    }

    void OnDisable() {
        Frame_Image_List_Item_UI.Frame_Image_Selection_Event -= Select_Event;
        Frame_Image_Selection_Event -= Select_Event;
    }

    public void Select_Event(string Image_Name){
        // A real frame name turns this highlight off. Only the empty name turns it on.
        Selector.SetActive(Image_Name == "");
    }

    public void Select(){
        if (Initialization.Active_Profil == "") {     
            Debug.Log("no_Frame_Image_List_Item.Select --> Pas de profil actif");
            return;
        }
        GDEProfilsData My_Profils = new GDEProfilsData(Initialization.Active_Profil);
        My_Profils.cadre = "";
        Profils_UI.Instance().Setup_Content(false);
        Modules_UI.Instance().Setup_Content();
        Frame_Image_Selection_Event("");
    }
}
