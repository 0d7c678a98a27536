/*
 * Runs the portrait customization window for the active profile, with four categories: Profil,
 * Pet, Frame and Smiley. Setup_Content rebuilds the card grid for one category from the GDE item
 * list. It shows only active items the profile owns or that are start images, and it appends a
 * "none" card when the profile owns at least one item of that kind. Cards raise static selection
 * events. The Select_*_Event handlers, subscribed while this component is enabled, write the
 * chosen name into the profile and call Save(false). Closing the window refreshes the profile and
 * module panels before hiding it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using GameDataEditor;

public class Portrait_UI : MonoBehaviour
{
    public GameObject My_Window;
    public Transform Profil_Images_Container;
    public GameObject Profil_Image_Prefab;
    public GameObject Pet_Image_Prefab;
    public GameObject Frame_Image_Prefab;
    public GameObject Smiley_Image_Prefab;
    public GameObject no_Frame_Prefab;
    public GameObject no_Smiley_Prefab;
    public GameObject no_Pet_Prefab;
    public GameObject Profil_Text_Desc;
    public GameObject Pet_Text_Desc;
    public GameObject Frame_Text_Desc;
    public GameObject Smiley_Text_Desc;
    public Transform Selector;
    public Transform portrait_category_transform;
    public Transform pet_category_transform;
    public Transform frame_category_transform;
    public Transform smiley_category_transform;
    /// <summary>
    /// Cached by Instance(). It is static so other scripts can reach the window without holding a
    /// reference.
    /// </summary>
    static Portrait_UI Portrait_Window;

    void OnEnable() {
        Profil_Image_List_Item_UI.Profil_Image_Selection_Event += Select_Image_Event;
        Pet_Image_List_Item_UI.Pet_Image_Selection_Event += Select_Pet_Event;
        Frame_Image_List_Item_UI.Frame_Image_Selection_Event += Select_Frame_Event;
        no_Pet_Image_List_Item.Pet_Image_Selection_Event += Select_Pet_Event;
        no_Frame_Image_List_Item.Frame_Image_Selection_Event += Select_Frame_Event;
        no_Smiley_Image_List_Item.Smiley_Image_Selection_Event += Select_Smiley_Event;
        Smiley_Image_List_Item_UI.Smiley_Image_Selection_Event += Select_Smiley_Event;
    }

    void OnDisable() {
        Profil_Image_List_Item_UI.Profil_Image_Selection_Event -= Select_Image_Event;
        Pet_Image_List_Item_UI.Pet_Image_Selection_Event -= Select_Pet_Event;
        Frame_Image_List_Item_UI.Frame_Image_Selection_Event -= Select_Frame_Event;
        no_Pet_Image_List_Item.Pet_Image_Selection_Event -= Select_Pet_Event;
        no_Frame_Image_List_Item.Frame_Image_Selection_Event -= Select_Frame_Event;
        no_Smiley_Image_List_Item.Smiley_Image_Selection_Event -= Select_Smiley_Event;
        Smiley_Image_List_Item_UI.Smiley_Image_Selection_Event -= Select_Smiley_Event;
    }

    /// <summary>
    /// Finds the component on first use and caches it. If there is none, it logs an error and
    /// returns null.
    /// </summary>
    public static Portrait_UI Instance()
    {
        if (!Portrait_Window)
        {
            Portrait_Window = FindObjectOfType(typeof(Portrait_UI)) as Portrait_UI;
            if (!Portrait_Window)
                Debug.LogError("There needs to be one active script on a GameObject in your scene.");
        }

        return Portrait_Window;
    }

    void Start()
    {
        // Hides the window at startup. Only Setup_Content shows it.
        My_Window.SetActive(false);
    }

    /// <summary>
    /// An unknown category string leaves the selector where it was and hides every description. It
    /// also builds an empty grid, because the card-creating branches match only the four known
    /// names.
    /// </summary>
    public void Setup_Content(string Categorie = "Profil")
    {
        if (Initialization.Active_Profil == "") {     
            Debug.Log("Portrait_UI.Setup_Content --> Pas de profil actif");
            return;
        }
        GDEProfilsData My_Profils = new GDEProfilsData(Initialization.Active_Profil);
        // Genere les smileys par defaut
        if (Categorie == "Smiley" && My_Profils.smileys.Count == 0)
        {
            // When the profile has no smileys, six defaults are seeded and Set_smileys() is called
            // once after all the adds. From then on the list is never empty here, so the Smiley
            // "none" card is always appended below.
            My_Profils.smileys.Add("Smiley_001");
            My_Profils.smileys.Add("Smiley_002");
            My_Profils.smileys.Add("Smiley_003");
            My_Profils.smileys.Add("Smiley_004");
            My_Profils.smileys.Add("Smiley_005");
            My_Profils.smileys.Add("Smiley_006");
            My_Profils.Set_smileys();
        }
        My_Window.SetActive(true);
        if (Categorie == "Profil")
        {
            Selector.position = portrait_category_transform.position;
        }
        else if (Categorie == "Pet")
        {
            Selector.position = pet_category_transform.position;
        }
        else if (Categorie == "Frame")
        {
            Selector.position = frame_category_transform.position;
        }
        else if (Categorie == "Smiley")
        {
            Selector.position = smiley_category_transform.position;
        }
        // All four descriptions are hidden first, so only the current category's description stays
        // visible after switching.
        Profil_Text_Desc.SetActive(false);
        Pet_Text_Desc.SetActive(false);
        Frame_Text_Desc.SetActive(false);
        Smiley_Text_Desc.SetActive(false);
        if (Categorie == "Profil")
        {
            Profil_Text_Desc.SetActive(true);
        }
        else if (Categorie == "Pet")
        {
            Pet_Text_Desc.SetActive(true);
        }
        else if (Categorie == "Frame")
        {
            Frame_Text_Desc.SetActive(true);
        }
        else if (Categorie == "Smiley")
        {
            Smiley_Text_Desc.SetActive(true);
        }
        // retire les images precedentes
        foreach (Transform card in Profil_Images_Container)
        {
            // Destroy is deferred to the end of the frame, so destroying children while iterating
            // the container does not skip any.
            Destroy(card.gameObject);
        }
        GDEItemsData My_Element;
        List<GDEItemsData> My_List = GDEDataManager.GetAllItems<GDEItemsData>();
        foreach (GDEItemsData Item in My_List)
        {
            My_Element = Item;
            // A card is shown when the item is active, belongs to the category, and either its Ref
            // is in the profile's owned list for its type (portraits, pets, cadres or smileys) or
            // it is a start image. For example, a Pet item with Ref "Pet_03" that is not in pets
            // and has Start_Image false fails the Pet clause and is skipped.
            if (My_Element.Active &&
            Categorie == My_Element.Type &&
            !(My_Element.Type == "Profil" &&
            !My_Profils.portraits.Contains(My_Element.Ref) &&
            !My_Element.Start_Image) &&
            !(My_Element.Type == "Pet" &&
            !My_Profils.pets.Contains(My_Element.Ref) &&
            !My_Element.Start_Image) &&
            !(My_Element.Type == "Frame" &&
            !My_Profils.cadres.Contains(My_Element.Ref) &&
            !My_Element.Start_Image) &&
            !(My_Element.Type == "Smiley" &&
            !My_Profils.smileys.Contains(My_Element.Ref) &&
            !My_Element.Start_Image))
            {
                if (Categorie == "Profil")
                {
                    GameObject Card_Object = Instantiate(Profil_Image_Prefab, Profil_Images_Container);
                    Profil_Image_List_Item_UI Card = Card_Object.GetComponent<Profil_Image_List_Item_UI>();
                    // Profil cards take an extra false argument that the other card types do not
                    // take.
                    Card.Setup_Content(My_Element.Ref, false);
                }
                else if (Categorie == "Pet")
                {
                    GameObject Card_Object = Instantiate(Pet_Image_Prefab, Profil_Images_Container);
                    Pet_Image_List_Item_UI Card = Card_Object.GetComponent<Pet_Image_List_Item_UI>();
                    Card.Setup_Content(My_Element.Ref);
                }
                else if (Categorie == "Frame")
                {
                    GameObject Card_Object = Instantiate(Frame_Image_Prefab, Profil_Images_Container);
                    Frame_Image_List_Item_UI Card = Card_Object.GetComponent<Frame_Image_List_Item_UI>();
                    Card.Setup_Content(My_Element.Ref);
                }
                else if (Categorie == "Smiley")
                {
                    GameObject Card_Object = Instantiate(Smiley_Image_Prefab, Profil_Images_Container);
                    Smiley_Image_List_Item_UI Card = Card_Object.GetComponent<Smiley_Image_List_Item_UI>();
                    Card.Setup_Content(My_Element.Ref);
                }
            }
        }
        // The "none" card is appended after all image cards, and only when the profile owns at
        // least one item of that kind. The Profil category gets no such card.
        if (Categorie == "Pet" && My_Profils.pets.Count > 0)
        {
            Instantiate(no_Pet_Prefab, Profil_Images_Container);
        }
        else if (Categorie == "Frame" && My_Profils.cadres.Count > 0)
        {
            Instantiate(no_Frame_Prefab, Profil_Images_Container);
        }
        else if (Categorie == "Smiley" && My_Profils.smileys.Count > 0)
        {
            Instantiate(no_Smiley_Prefab, Profil_Images_Container);
        }
    }

    /// <summary>
    /// Each handler writes the chosen name into the matching profile field and then calls
    /// Save(false). An empty name from a "none" card clears that field.
    /// </summary>
    public void Select_Image_Event(string Image_Name){
        if (Initialization.Active_Profil == "") {     
            Debug.Log("Portrait_UI.Select_Image_Event --> Pas de profil actif");
            return;
        }
        GDEProfilsData My_Profils = new GDEProfilsData(Initialization.Active_Profil);
        My_Profils.Image = Image_Name;
        GDE_save_manager.Instance().Save(false);
    }

    public void Select_Pet_Event(string Pet_Name){
        if (Initialization.Active_Profil == "") {     
            Debug.Log("Portrait_UI.Select_Pet_Event --> Pas de profil actif");
            return;
        }
        GDEProfilsData My_Profils = new GDEProfilsData(Initialization.Active_Profil);
        My_Profils.pet = Pet_Name;
        GDE_save_manager.Instance().Save(false);
    }

    public void Select_Frame_Event(string Cadre_Name){
        if (Initialization.Active_Profil == "") {     
            Debug.Log("Portrait_UI.Select_Frame_Event --> Pas de profil actif");
            return;
        }
        GDEProfilsData My_Profils = new GDEProfilsData(Initialization.Active_Profil);
        My_Profils.cadre = Cadre_Name;
        GDE_save_manager.Instance().Save(false);
    }
    /// <summary>
    /// The chosen name goes into smiley, not into the owned smileys list.
    /// </summary>
    public void Select_Smiley_Event(string Smiley_Name){
        if (Initialization.Active_Profil == "") {     
            Debug.Log("Portrait_UI.Select_Frame_Event --> Pas de profil actif");
            return;
        }
        GDEProfilsData My_Profils = new GDEProfilsData(Initialization.Active_Profil);
        My_Profils.smiley = Smiley_Name;
        GDE_save_manager.Instance().Save(false);
    }
    /// <summary>
    /// Refreshes the profile and module panels first, then hides the window.
    /// </summary>
    public void Close_Portrait_Window() {
        Profils_UI.Instance().Setup_Content(false);
        Modules_UI.Instance().Setup_Content();
        My_Window.SetActive(false);
    }
}
