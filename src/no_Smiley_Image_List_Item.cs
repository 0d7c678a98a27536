/*
 * Drives the "no smiley" card. It highlights itself when the active profile's selected smiley is
 * empty. It listens to both smiley-selection events, so choosing a real smiley hides its
 * highlight. On Select it clears the selected smiley, refreshes the profile and module panels and
 * broadcasts an empty name.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using GameDataEditor;

public class no_Smiley_Image_List_Item : MonoBehaviour
{
    public delegate void Smiley_Image_Selection_Handler(string Image_Name);
    public static event Smiley_Image_Selection_Handler Smiley_Image_Selection_Event;
    public GameObject Selector;

    void OnEnable() {
        Smiley_Image_List_Item_UI.Smiley_Image_Selection_Event += Select_Event;
        Smiley_Image_Selection_Event += Select_Event;
        if (Initialization.Active_Profil == "") {     
            Debug.Log("no_Smiley_Image_List_Item.OnEnable --> Pas de profil actif");
            return;
        }
        GDEProfilsData My_Profils = new GDEProfilsData(Initialization.Active_Profil);
        // The initial highlight is set on enable, because Portrait_UI instantiates this card
        // without calling a setup method.
        Selector.SetActive(My_Profils.smiley == "");
    }

    void OnDisable() {
        Smiley_Image_List_Item_UI.Smiley_Image_Selection_Event -= Select_Event;
        Smiley_Image_Selection_Event -= Select_Event;
    }

    public void Select_Event(string Image_Name){
        Selector.SetActive(Image_Name == "");
    }

    public void Select(){
        if (Initialization.Active_Profil == "") {     
            Debug.Log("no_Smiley_Image_List_Item.Select --> Pas de profil actif");
            return;
        }
        GDEProfilsData My_Profils = new GDEProfilsData(Initialization.Active_Profil);
        // Clears only the selected smiley. The owned smileys list is left untouched.
        My_Profils.smiley = "";
        Profils_UI.Instance().Setup_Content(false);
        Modules_UI.Instance().Setup_Content();
        Smiley_Image_Selection_Event("");
    }
}
