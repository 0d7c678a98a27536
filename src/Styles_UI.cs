/*
 * Drives the style editor panel. Setup_Content saves the data, rebuilds a list containing one item
 * per active style, and selects a style one frame later. While the panel is enabled, Display_Style
 * is subscribed to Styles_List_Item_UI.Style_Selection_Event; it loads the chosen style into the
 * name field, font dropdown, color picker, case and emphasis toggles and the preview, and records
 * its key. The Style_* handlers on those controls read that key back through Instance() and call
 * Setup_Content again. The panel also creates, duplicates and deletes styles, keeps locked styles
 * read-only, and checks the password settings before opening.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using Ookii.Dialogs;
using TMPro;
using GameDataEditor;
using System.Linq;

public class Styles_UI : MonoBehaviour
{
	/// <summary>
	/// Key of the style shown in the editor. It is set only by Display_Style, and while it is empty
	/// the Style_* handlers return without writing anything.
	/// </summary>
	public string Ref_Current_Style;
    public GameObject Styles_Panel;
    public GameObject Style_List_Item;
    public Transform Styles_Container;
    public InputField InputField_Name;
    public Dropdown Dropdown_Font;
    public Toggle Toggle_Uppercase;
    public Toggle Toggle_Lowercase;
    public Toggle Toggle_Italic;
    public Toggle Toggle_Bold;
    public TextMeshProUGUI Text_Style_Preview;
    /// <summary>
    /// Holds the preview's text as it was before any style was applied, captured on the first
    /// Display_Style.
    /// </summary>
    string Texte_Preview;
    public Script_Standart_Color_Picker Font_Color_Picker;
    public GameObject Panel_Message_Prefab;

    void OnEnable()
    {
        // Subscribing only while enabled means a disabled or destroyed panel stops receiving
        // selections.
        Styles_List_Item_UI.Style_Selection_Event += Display_Style;
    }
    void OnDisable()
    {
        Styles_List_Item_UI.Style_Selection_Event -= Display_Style;
    }

    static Styles_UI Styles_Window;
    /// <summary>
    /// Caches the first Styles_UI found in the scene. If none is active it logs an error and
    /// returns null, and every caller that dereferences the result will then fail.
    /// </summary>
    public static Styles_UI Instance()
    {
        if (!Styles_Window) // if instance is null
        {
            Styles_Window = FindObjectOfType(typeof(Styles_UI)) as Styles_UI;
            if (!Styles_Window)
                Debug.LogError("There needs to be one active script on a GameObject in your scene.");
        }

        return Styles_Window;
    }

    void Start ()
    {
        // The panel stays hidden until Setup_Content opens it.
        Styles_Panel.SetActive(false);
    }

    /// <summary>
    /// An empty Ref_Style selects the record keyed "Default_Style", so that key must exist among
    /// the active styles for the panel to show anything.
    /// </summary>
    public void Setup_Content(string Ref_Style = "")
    {
        GDE_save_manager.Instance().Save(false);
        Styles_Panel.SetActive(true);

        foreach (Transform child in Styles_Container)
        {
            // Destroy takes effect only after the current frame's update, which is why selection
            // is delayed to the end of the frame; by then Select_Style finds only the new items.
            Destroy(child.gameObject);
        }

        List<GDEStylesData> My_Styles_List;
        My_Styles_List = GDEDataManager.GetAllItems<GDEStylesData>();
        foreach (GDEStylesData Iterate_Style in My_Styles_List)
        {
            // Inactive records are skipped, so a reset or unused style never appears in the list.
            if (Iterate_Style.Active)
            {
                GameObject Style_List_Item_GO = Instantiate(Style_List_Item, Styles_Container);
                Styles_List_Item_UI Style_List_Item_GO_UI = Style_List_Item_GO.GetComponent<Styles_List_Item_UI>();
                Style_List_Item_GO_UI.Setup_Content(Iterate_Style.Key);
            }
        }

        if (Ref_Style != "")
        {
            StartCoroutine(Select_Style_Refresh(Ref_Style));
        }
        else
        {
            StartCoroutine(Select_Style_Refresh("Default_Style"));
        }
    }

    IEnumerator Select_Style_Refresh(string Ref_Selected_Style)
    {
        yield return new WaitForEndOfFrame();

        Select_Style(Ref_Selected_Style);
    }

    /// <summary>
    /// Matches list items by style Key and calls Select on the first match. It returns that item,
    /// or null when no child carries a matching Styles_List_Item_UI.
    /// </summary>
    public Styles_List_Item_UI Select_Style(string Ref_Selected_Style)
    {
        // Select appropriate item in Style list
        foreach (Transform Style_List_Item_GO in Styles_Container)
        {
            Styles_List_Item_UI Style_List_Item = Style_List_Item_GO.GetComponent<Styles_List_Item_UI>();
            if (Style_List_Item && Style_List_Item.My_Style.Key == Ref_Selected_Style)
            {
                Style_List_Item.Select();
                return Style_List_Item;
            }
        }
        return null;
    }

    /// <summary>
    /// Every control is refreshed from the stored record, so the panel always shows saved values
    /// rather than earlier edits on screen.
    /// </summary>
    public void Display_Style(string Ref_Selected_Style)
    {
        Ref_Current_Style = Ref_Selected_Style;
        GDEStylesData Selected_Style = new GDEStylesData(Ref_Current_Style);
        
        InputField_Name.text = Selected_Style.Name;
        // The search starts at index 1, so the first dropdown option is never picked for a font;
        // it is shown, without writing it to the style, when no font matches (an empty one too).
        bool Police_Trouvee = false;
        for (int i = 1; i < Dropdown_Font.options.Count; i++)
        {
            if (Dropdown_Font.options[i].text == Selected_Style.Font)
            {
                Dropdown_Font.value = i;
                Police_Trouvee = true;
                break;
            }
        }
        if (!Police_Trouvee) { Dropdown_Font.SetValueWithoutNotify(0); }
        
        // The stored color is a four-string list; List2Color turns it back into a Color, and any
        // other length gives black.
        Font_Color_Picker.SetUp(Support.Instance().List2Color(Selected_Style.Color));
        
        Toggle_Uppercase.isOn = Selected_Style.Uppercase;
        Toggle_Lowercase.isOn = Selected_Style.Lowercase;
        Toggle_Italic.isOn = Selected_Style.Italic;
        Toggle_Bold.isOn = Selected_Style.Bold;

        // The style is applied to the preview's own text each time, so its tags do not pile up.
        if (Texte_Preview == null) { Texte_Preview = Text_Style_Preview.text; }
        Text_Style_Preview.text = Texte_Preview;
        Styles_Manager.Apply_Style(Text_Style_Preview, Selected_Style);

        // Gestion des styles verrouillés
        InputField_Name.interactable = !Selected_Style.Locked;
        Dropdown_Font.interactable = !Selected_Style.Locked;
        Toggle_Uppercase.interactable = !Selected_Style.Locked;
        Toggle_Lowercase.interactable = !Selected_Style.Locked;
        Toggle_Italic.interactable = !Selected_Style.Locked;
        Toggle_Bold.interactable = !Selected_Style.Locked;
        Font_Color_Picker.GetComponent<Button>().interactable = !Selected_Style.Locked;
    }

    /// <summary>
    /// Setup_Content already queues selection of New_Style_Key; the extra coroutine selects the
    /// same item again at the end of the frame.
    /// </summary>
    public void Click_Button_New_Style()
    {
        string New_Style_Key = Duplic_Style("Default_Style");
        Setup_Content(New_Style_Key);
        StartCoroutine(Select_Style_Refresh(New_Style_Key));
    }
    
    public void Click_Button_Duplicate_Style()
    {
        string New_Style_Key = Duplic_Style(Ref_Current_Style);
        Setup_Content(New_Style_Key);
        StartCoroutine(Select_Style_Refresh(New_Style_Key));
    }
    
    /// <summary>
    /// Copies the source record with ShallowClone. The copy is made active and unlocked, so
    /// duplicating a locked style such as the default gives an editable one, and it is renamed "New
    /// Style". The data is then saved and the copy's Key is returned for the caller to select.
    /// </summary>
    public string Duplic_Style(string Ref_From_Style)
    {
        GDEStylesData Style_To_Duplic = new GDEStylesData(Ref_From_Style);
        GDEStylesData New_Style = Style_To_Duplic.ShallowClone();
        New_Style.Active = true;
        New_Style.Locked = false;
        New_Style.Name = "New Style";

        GDE_save_manager.Instance().Save(false);
        return New_Style.Key;
    }

    /// <summary>
    /// A locked style gets an information dialog with a single button. Otherwise the user is asked
    /// to confirm, and only the first button runs Delete_Style.
    /// </summary>
    public void Click_Button_Delete_Style()
    {
        GDEStylesData Style_To_Deleted = new GDEStylesData(Ref_Current_Style);
        if (Style_To_Deleted.Locked)
        {
            Dialog_Box_Details DatasAlert;
            DatasAlert = new Dialog_Box_Details();
            DatasAlert.title = Localisation.txt["Dialog_Locked_Style_Title"];
            DatasAlert.question = Localisation.txt["Dialog_Locked_Style_Desc"];
            DatasAlert.button1Details = new EventButtonDetails();
            DatasAlert.button1Details.buttonTitle = "Ok";
            DatasAlert.button1Details.action = () =>
            {
                print("CancelQuit");
            };
            Dialog_Box_UI.Instance().NewChoice(DatasAlert);
        }
        else
        {
            Dialog_Box_Details DatasQuit;
            DatasQuit = new Dialog_Box_Details();
            DatasQuit.title = Localisation.txt["Dialog_Delete_Style_Title"];
            DatasQuit.question = Localisation.txt["Dialog_Delete_Style_Desc"];
            DatasQuit.button1Details = new EventButtonDetails();
            DatasQuit.button1Details.buttonTitle = "Oui";
            DatasQuit.button1Details.action = () =>
            {
                Delete_Style();
            };
            DatasQuit.button2Details = new EventButtonDetails();
            DatasQuit.button2Details.buttonTitle = "Non";
            DatasQuit.button2Details.action = () =>
            {
                print("CancelQuit");
            };
            Dialog_Box_UI.Instance().NewChoice(DatasQuit);
        }
    }

    void Delete_Style()
    {
        GDEStylesData Style_To_Deleted = new GDEStylesData(Ref_Current_Style);

        // Locked is checked again because this runs later, from the confirmation dialog.
        if (Style_To_Deleted.Locked)
        {
            return;
        }
        else
        {
            // After the reset the data is saved and the panel is rebuilt with no key, which
            // selects Default_Style. A message panel is then created beside this one.
            Style_To_Deleted.ResetAll();
            GDE_save_manager.Instance().Save(false);

            Setup_Content("");

            GameObject Info_Pannel_GO = Instantiate(Panel_Message_Prefab, transform.parent);
            Panel_Message_UI Info_Pannel = Info_Pannel_GO.GetComponent<Panel_Message_UI>();
            Info_Pannel.Message_Text.text = Localisation.txt["Dialog_Delete_Style_Confirm"];
        }
    }
    
    /// <summary>
    /// When both the password and the styles restriction are on, the password box is opened with
    /// the "styles" zone instead of the panel. Otherwise the panel opens at Default_Style.
    /// </summary>
    public void Styles_Authorization()
    {
        GDEPasswordData Password_Data = new GDEPasswordData("Password");
        if (Password_Data.MDP_Activated & Password_Data.Styles) // Mot de passe actif et restriction de la zone styles ?
        {
            MDP_Box_UI.Instance().New_MDP("styles");
        }
        else
        {
            Setup_Content();
        }
    }
}
