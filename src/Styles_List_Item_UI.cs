using UnityEngine;
using GameDataEditor;
using TMPro;
using UnityEngine.UI;

/// <summary>
/// List entry for one text style; a shared static event keeps only one entry showing its selector.
/// </summary>
public class Styles_List_Item_UI : MonoBehaviour {

    //Données du style affiché
    public GDEStylesData My_Style;
    public TextMeshProUGUI My_Name_Text;
    public GameObject Locked_Image;
    public GameObject Selector;

    /// Event pour éviter d'avoir plusieurs éléments avec la selection active
    public delegate void Style_Selection_Handler(string Image_Name);
    /// <summary>
    /// Static, so every enabled item of this type receives each selection.
    /// </summary>
    public static event Style_Selection_Handler Style_Selection_Event;

    #region Events
    void OnEnable()
    {
        // Only enabled items are subscribed, so disabled ones miss selections and keep their old
        // selector state until the next event.
        Style_Selection_Event += Select_Event;
    }

    void OnDisable()
    {
        Style_Selection_Event -= Select_Event;
    }
    #endregion

    #region Functions
    /// <summary>
    /// Fonction pour setup l'élément de la liste
    /// </summary>
    /// <param name="Ref_Style"></param>
    public void Setup_Content(string Ref_Style)
    {
        My_Style = new GDEStylesData(Ref_Style);
        //Affichage des données
        Locked_Image.SetActive(My_Style.Locked);
        // Every new entry starts unselected; the highlight appears only after a selection event.
        Selector.SetActive(false);

        My_Name_Text.text = My_Style.Name;

        // The name is drawn in its own style as a preview.
        Styles_Manager.Apply_Style(My_Name_Text, My_Style);
    }

    /// <summary>
    /// Fonction event, active la sélection suite à la sélection d'un style
    /// </summary>
    /// <param name="Ref_Style">Style courant sélectionné</param>
    public void Select_Event(string Ref_Style)
    {
        // Items compare by Key, so exactly the entry whose key matches shows the selector and all
        // others hide it.
        Selector.SetActive(My_Style.Key == Ref_Style);
    }
    #endregion

    #region UI_Event
    /// <summary>
    /// Fonction UI_Event déclenché lors d'une séléction d'un style 
    /// </summary>
    public void Select()
    {
        // The null check avoids calling an event that has no subscribers.
        if (Style_Selection_Event != null)
            Style_Selection_Event(My_Style.Key);
    }
    #endregion
}
