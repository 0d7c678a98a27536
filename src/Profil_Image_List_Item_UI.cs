/*
 * Runs one profile picture button. Setup_Content loads its sprite from Resources under
 * Profil_Images and sets its selector, and Select raises a static event carrying the sprite name.
 * Every enabled item listens to that event, so a click lights the selector on the matching item
 * and clears it on the others; Profil_Edition_UI listens too.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using GameDataEditor;

public class Profil_Image_List_Item_UI : MonoBehaviour
{
    public string My_Sprite_Name;
    public Image My_Image;
    public GameObject Selector, Cadenas, New;
    public bool Portrait_screen;

    public delegate void Profil_Image_Selection_Handler(string Image_Name);
    public static event Profil_Image_Selection_Handler Profil_Image_Selection_Event;

    void OnEnable()
    {
        Profil_Image_Selection_Event += Select_Event;
    }

    void OnDisable()
    {
        Profil_Image_Selection_Event -= Select_Event;
    }

    public void Setup_Content(string Image_Name, bool New_Profil = false)
    {
        My_Sprite_Name = Image_Name;
        My_Image.sprite = Resources.Load<Sprite>("Profil_Images/" + My_Sprite_Name); ;

        gameObject.SetActive(true);
        GetComponent<Button>().interactable = true;

        if (New_Profil)
        {
            Selector.SetActive(false);
        }
        else
        {
            if (Initialization.Active_Profil == "")
            {
                Debug.Log("Profil_Image_List_Item_UI.Setup_Content --> Pas de profil actif");
                return;
            }
            GDEProfilsData My_Profil = new GDEProfilsData(Initialization.Active_Profil);
            // Compares the active profile's picture with the loaded sprite's asset name, so both
            // strings must match exactly.
            Selector.SetActive(My_Profil.Image == My_Image.sprite.name);
        }
    }

    public void Select_Event(string Image_Name)
    {
        // An empty name never lights a selector.
        Selector.SetActive(My_Sprite_Name == Image_Name & My_Sprite_Name != "");
    }

    public void Select()
    {
        if (Profil_Image_Selection_Event != null)
        {
            // On the portrait screen, the click is written straight into the active profile and
            // both lists are rebuilt before the event fires. Nothing happens when no handler is
            // subscribed.
            if (Portrait_screen)
            {
                if (Initialization.Active_Profil == "")
                {
                    Debug.Log("Profil_Image_List_Item_UI.Select --> Pas de profil actif");
                    return;
                }
                GDEProfilsData My_Profil = new GDEProfilsData(Initialization.Active_Profil);
                
                My_Profil.Image = My_Sprite_Name;

                Profils_UI.Instance().Setup_Content();
                Modules_UI.Instance().Setup_Content();
            }
            Profil_Image_Selection_Event(My_Sprite_Name);
        }
    }
}
