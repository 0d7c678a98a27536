using UnityEngine;
using UnityEngine.UI;
using TMPro;
using GameDataEditor;

/// <summary>
/// Classe de gestion des éléments de la boutique
/// </summary>
public class Store_List_Item : MonoBehaviour
{
    #region variables

    /// <summary>
    /// Élément de la boutique affiché
    /// </summary>
    public GameDataEditor.GDEItemsData My_Item;

    /// <summary>
    /// Couleur du fond standard
    /// </summary>
    public Color Standart_color;
    /// <summary>
    /// Couleur du fond si le joueur ne peut pas acheter l'item (pas assez d'or)
    /// </summary>
    public Color Overpriced_color;
    /// <summary>
    /// Couleur du fond si le joueur possède déjà l'item
    /// </summary>
    public Color AlreadyBrought_color;
    /// <summary>
    /// Image de fond
    /// </summary>
    public Image Background_image;

    /// <summary>
    /// Image du portrait
    /// </summary>
    public Image Image_item;
    /// <summary>
    /// Texte avec le nom du portrait
    /// </summary>
    public TextMeshProUGUI Nom_item;
    /// <summary>
    /// Cadre "déjà acheté"
    /// </summary>
    public GameObject Checked;
    /// <summary>
    /// Cadre prix de l'item
    /// </summary>
    public GameObject Block_prix;
    /// <summary>
    /// Texte avec le prix de l'item
    /// </summary>
    public Text Prix_item;
    /// <summary>
    /// Affiche tag évènement
    /// </summary>
    public GameObject Event_Tag;
    /// <summary>
    /// Affiche le nom de l'event du portrait
    /// </summary>
    public Text Event_Tag_Text;
    /// <summary>
    /// 0 standart, 1 déjà acheté, -1 pas assez d'or
    /// </summary>
    public int Statut;

    /// <summary>
    /// Prefab de message d'alerte
    /// </summary>
    public GameObject Panel_Message_Prefab;
    #endregion

    #region Events

    /// <summary>
    /// À l'activation de l'objet 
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
    /// Fonction de setup, récupère dans GDE les données d'un item donné
    /// </summary>
    /// <param name="Ref_Item">Référence de l'item à récupérer</param>
    public void Setup_Content(string Ref_Item)
    {
        // Profile is read fresh on every setup so ownership and gold reflect the latest purchase.
        GDEProfilsData Current_Profil = new GDEProfilsData(Initialization.Active_Profil);

        My_Item = new GDEItemsData(Ref_Item);

        Nom_item.text = Localisation.txt[My_Item.Name];
        Prix_item.text = My_Item.Price.ToString();
        // Sprite path is "<Type>_Images/<Ref>" under Resources; a missing asset leaves the sprite
        // null.
        Image_item.sprite = Resources.Load<Sprite>(My_Item.Type + "_Images/" + My_Item.Ref);

        // An empty Event string means the item belongs to no event and shows no tag.
        Event_Tag.SetActive(My_Item.Event != "");
        if (My_Item.Event != "")
        {
            var EventRef = new GDEEventsData(My_Item.Event);
            Event_Tag_Text.text = Localisation.txt[EventRef.Event_Name];
            Event_Tag.GetComponent<Image>().color = Support.Instance().List2Color(EventRef.Tag_Color);
            Event_Tag_Text.color = Support.Instance().List2Color(EventRef.Text_Color);
        }

        // The Ref is looked up in all four owned lists regardless of item type, so a Ref must be
        // unique across categories.
        if (Current_Profil.portraits.IndexOf(My_Item.Ref) != -1 || Current_Profil.pets.IndexOf(My_Item.Ref) != -1 || 
            Current_Profil.cadres.IndexOf(My_Item.Ref) != -1 || Current_Profil.smileys.IndexOf(My_Item.Ref) != -1)
        {
            // Statut drives Clique_Achat: 1 owned, -1 too expensive, 0 can buy. Owned wins over
            // price.
            Statut = 1;
            Background_image.color = AlreadyBrought_color;
            Block_prix.SetActive(false);
            Checked.SetActive(true);
        }
        else if (My_Item.Price > Current_Profil.Money)
        {
            Statut = -1;
            Background_image.color = Overpriced_color;
            Block_prix.SetActive(true);
            Checked.SetActive(false);
        }
        else
        {
            Statut = 0;
            Background_image.color = Standart_color;
            Block_prix.SetActive(true);
            Checked.SetActive(false);
        }
    }
    #endregion
    #region UI_Event

    /// <summary>
    /// Fonction associée au bouton pour acheter un item
    /// </summary>
    public void Clique_Achat()
    {
        // Statut is set once at setup; it is refreshed only because Confirme_Achat rebuilds the
        // whole list.
        if (Statut == -1)
        {
            // Pas possible
            var TempPanel = Instantiate(Panel_Message_Prefab, transform.parent.parent).GetComponent<Panel_Message_UI>();
            TempPanel.Message_Text.text = Localisation.txt["Dialog_Store_Not_Enough_Gold"];
        }
        else if (Statut == 1)
        {
            // Déjà acheté
            var TempPanel = Instantiate(Panel_Message_Prefab, transform.parent.parent).GetComponent<Panel_Message_UI>();
            TempPanel.Message_Text.text = Localisation.txt["Dialog_Store_Already_Own"];
        }
        else if (Statut == 0)
        {
            //Init parameters
            Dialog_Box_Details Details = new Dialog_Box_Details
            {
                title = Localisation.txt["Dialog_Store_Purchase_Title"],
                question = Localisation.txt["Dialog_Store_Purchase_Desc"],
            };

            // Add details for buttons
            Details.button1Details = new EventButtonDetails
            {
                buttonTitle = Localisation.txt["Bouton_Oui"],
                action = () =>
                {
                    Confirme_Achat();
                }
            };

            Details.button2Details = new EventButtonDetails
            {
                buttonTitle = Localisation.txt["Bouton_Non"],
                action = () =>
                {
                    print("CancelQuit");
                }
            };

            // Create the quit dialog box
            Dialog_Box_UI.Instance().NewChoice(Details);
        }
    }

    /// <summary>
    /// Confirmation de l'achat d'un item par le joueur
    /// </summary>
    public void Confirme_Achat()
    {
        // Profile is reloaded here instead of using the one from setup, so the purchase applies to
        // current data.
        GDEProfilsData Current_Profil = new GDEProfilsData(Initialization.Active_Profil);
        // Types other than these four add nothing to the profile, yet gold is still deducted
        // below.
        if (My_Item.Type == "Profil")
        {
            Current_Profil.portraits.Add(My_Item.Ref);
            Current_Profil.Set_portraits();
        }
        else if (My_Item.Type == "Pet")
        {
            Current_Profil.pets.Add(My_Item.Ref);
            Current_Profil.Set_pets();
        }
        else if (My_Item.Type == "Frame")
        {
            Current_Profil.cadres.Add(My_Item.Ref);
            Current_Profil.Set_cadres();
        }
        else if (My_Item.Type == "Smiley")
        {
            Current_Profil.smileys.Add(My_Item.Ref);
            Current_Profil.Set_smileys();
        }

        var TempPanel = Instantiate(Panel_Message_Prefab, transform.parent.parent).GetComponent<Panel_Message_UI>();
        TempPanel.Message_Text.text = Localisation.txt["Dialog_Store_Confirmation"];

        // Gold is not rechecked here; the check relies on Statut computed at setup time.
        Current_Profil.Money -= My_Item.Price;
        // Save runs after both the item and the gold change so they are persisted together.
        GDE_save_manager.Instance().Save(false);

        // Monitoring action d'achat
        Monitoring.Instance().Action_Store_Transaction(My_Item.Price, My_Item.Name);

        // Refresh Display
        Store_UI.Instance().Setup_Content(My_Item.Type);
    }
    #endregion
}
