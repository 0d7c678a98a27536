using UnityEngine;
using TMPro;
using UnityEngine.UI;
using GameDataEditor;

/// <summary>
/// Classe de gestion du Shop du jeu
/// </summary>
public class Store_UI : MonoBehaviour
{
    #region variables
    /// <summary>
    /// Fenêtre d'affichage du shop
    /// </summary>
    public GameObject Store_Window;
    /// <summary>
    /// Conteneur des items de la boutique
    /// </summary>
    public Transform Store_Container;
    /// <summary>
    /// Prefab des éléments de la boutique
    /// </summary>
    public GameObject Store_Item_Prefab;
    /// <summary>
    /// Catégorie de la section affichée
    /// </summary>
    private string My_Category = "";
    /// <summary>
    /// Affichage de l'argent du joueur
    /// </summary>
    public Text Text_PO;
    /// <summary>
    /// Selection de la catégorie
    /// </summary>
    public Transform Selector;
    /// <summary>
    /// Catégorie des Portraits
    /// </summary>
    public Transform portrait_category_transform;
    /// <summary>
    /// Catégorie des Pets
    /// </summary>
    public Transform pet_category_transform;
    /// <summary>
    /// Catégorie des Frames
    /// </summary>
    public Transform frame_category_transform;
    /// <summary>
    /// Catégorie des Smileys
    /// </summary>
    public Transform smiley_category_transform;
#endregion
#region Singleton
    /// <summary>
    /// Cached instance, found lazily by Instance(); null if no active Store_UI exists.
    /// </summary>
    private static Store_UI Store_Window_UI;

    /// <summary>
    /// Accès à l'instance de la Classe (Singleton)
    /// </summary>
    /// <returns>Objet Store trouvé dans la scène</returns>
    public static Store_UI Instance()
    {
        if (!Store_Window_UI)
        {
            Store_Window_UI = FindObjectOfType(typeof (Store_UI)) as Store_UI;
            if (!Store_Window_UI)
            {
                Debug.LogError("There needs to be one active script on a GameObject in your scene.");
            }
        }

        return Store_Window_UI;
    }

    #region Event functions

    /// <summary>
    /// A chaque activation de l'objet 
    /// </summary>
    void OnEnable()
    {
    }

    /// <summary>
    /// A chaque désactivation de l'objet 
    /// </summary>
    void OnDisable()
    {
    }

    /// <summary>
    /// Fonction d'initialisation au lancement du module
    /// </summary>
    void Start()
    {
        Store_Window.SetActive(false);
    }
    #endregion
    #endregion
    #region UI_Event functions
    /// <summary>
    /// Fonction de setup, génère la liste des items disponibles dans le magasin
    /// </summary>
    /// <param name="Categorie">Catégorie des items à afficher</param>
    public void Setup_Content(string Categorie = "")
    {
        // The window is activated before the list is rebuilt, so this also serves to open the
        // store.
        Store_Window.SetActive(true);
        GDEProfilsData Current_Profil = new GDEProfilsData(Initialization.Active_Profil);
        My_Category = Categorie;
        if (My_Category == "")
        {
            // An empty category defaults to portraits, so the My_Category == "" branch in the
            // filter below is never taken.
            My_Category = "Profil";
        }
        if (My_Category == "Profil")
        {
            Selector.position = portrait_category_transform.position;
        }
        else if (My_Category == "Pet")
        {
            Selector.position = pet_category_transform.position;
        }
        else if (My_Category == "Frame")
        {
            Selector.position = frame_category_transform.position;
        }
        else if (My_Category == "Smiley")
        {
            Selector.position = smiley_category_transform.position;
        }

        foreach (Transform child in Store_Container)
        {
            // Destroy is deferred to the end of the frame, so old items still exist while the new
            // ones are added.
            Destroy(child.gameObject);
        }

        foreach (var Item in GDEDataManager.GetAllItems<GDEItemsData>())
        {
            // Lists only active items that are not starting images, of the chosen type, and either
            // event-free or tied to the current event.
            if (Item.Active && !Item.Start_Image && (My_Category == Item.Type || My_Category == "") && (Item.Event == "" || Item.Event == Initialization.Active_Event))
            {
                GameObject _Instance = Instantiate(Store_Item_Prefab, Store_Container);
                Store_List_Item _ItemInstance = _Instance.GetComponent<Store_List_Item>();
                _ItemInstance.Setup_Content(Item.Key);
            }
        }

        // Gold display is refreshed on every rebuild, including after a purchase.
        Text_PO.text = Current_Profil.Money.ToString();
    }

    /// <summary>
    /// Fonction de clôture du module, ferme la fenêtre du module et réaffiche la page des modules
    /// </summary>
    public void Close_Store_Window()
    {
        // The modules page is rebuilt before the store is hidden.
        Modules_UI.Instance().Setup_Content();
        Store_Window.SetActive(false);
    }

    #endregion
}
