/*
 * Drives the profile editing window. Setup_Edit_Content loads one profile record by key, fills the
 * name field, rebuilds the grid of pictures and the school level dropdown, then recolours three
 * arrow images. Those arrow colours act as the form state: yellow marks a filled field, and
 * Is_Validation_Possible enables the save button only when the name, picture and level arrows are
 * all yellow. Picture clicks arrive through the static selection event of
 * Profil_Image_List_Item_UI while this component is enabled. Saving writes the picture and name
 * into the record and persists the data; deleting resets the profile and its module presets.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using GameDataEditor;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class Profil_Edition_UI : MonoBehaviour
{
    /// <summary>
    /// Record being edited, set only by Setup_Edit_Content, so the event handlers and buttons below
    /// rely on that call having run first.
    /// </summary>
    GDEProfilsData My_Profil;

    public InputField Name_InputField;
    public Image Name_Arrow_Image, Icons_Arrow_Image;
    public GameObject Edit_Window, Profil_Image_Prefab, Panel_Message_Prefab;
    public Transform Profil_Images_Container;

    string Last_Selected_Image;

    /// <summary>
    /// Dropdown option i shows the translation of entry i, and Select_Level_Event stores entry i
    /// back into the profile, so this order is the dropdown order. Slot 0 is empty and stands for
    /// no level chosen, which keeps the level arrow white.
    /// </summary>
    List<string> Level_DropOptions = new List<string>()
    {
        ""
        ,
        "School_Level_CE1"
        ,
        "School_Level_CE2"
        ,
        "School_Level_CM1"
        ,
        "School_Level_CM2"
        ,
        "School_Level_6eme"
        ,
        "School_Level_5eme"
        ,
        "School_Level_4eme"
        ,
        "School_Level_3eme"
        ,
        "School_Level_Lycee"
        ,
        "School_Level_Superieur"
    };

    public Image Niveau_Arrow_Image;
    public Dropdown Level_Dropdown;

    public Image Validation_Arrow_Image;
    public Button Validation_Button;

    private static Profil_Edition_UI Profil_Edition_Window;

    /// <summary>
    /// Listens to picture clicks only while enabled; OnDisable removes the same handler.
    /// </summary>
    void OnEnable()
    {
        Profil_Image_List_Item_UI.Profil_Image_Selection_Event += Select_Image_Event;
    }

    void OnDisable()
    {
        Profil_Image_List_Item_UI.Profil_Image_Selection_Event -= Select_Image_Event;
    }

    /// <summary>
    /// Returns the cached window, found once with FindObjectOfType, which only finds active
    /// objects; when none is found it logs an error and returns null.
    /// </summary>
    public static Profil_Edition_UI Instance()
    {
        if (!Profil_Edition_Window)
        {
            Profil_Edition_Window = FindObjectOfType(typeof(Profil_Edition_UI)) as Profil_Edition_UI;
            if (!Profil_Edition_Window)
                Debug.LogError("There needs to be one active script on a GameObject in your scene.");
        }

        return Profil_Edition_Window;
    }

    void Start()
    {
        // The window stays hidden until Setup_Edit_Content shows it.
        Edit_Window.SetActive(false);
    }

    public void Setup_Edit_Content(string Ref_Profil)
    {
        Debug.Log("Setup_Edit_Content");
        Edit_Window.SetActive(true);
        My_Profil = new GDEProfilsData(Ref_Profil);
        // Saving without clicking a picture therefore keeps the stored one.
        Last_Selected_Image = My_Profil.Image;
        Name_InputField.text = My_Profil.Name;

        // Removes the picture items from a previous opening; Destroy takes effect at the end of
        // the frame, so old and new items share the container until then.
        foreach (Transform child in Profil_Images_Container)
        {
            Destroy(child.gameObject);
        }
        
        // Offers only items that are active, flagged Start_Image and typed Profil, each becoming a
        // picture button.
        List<GDEItemsData> dataItems = GDEDataManager.GetAllItems<GDEItemsData>();
        foreach (var item in dataItems)
            if (item.Active)
                if (item.Start_Image)
                    if (item.Type == "Profil")
                    {
                        GameObject Image_Item = Instantiate(Profil_Image_Prefab, Profil_Images_Container);
                        // Passing true hides the item's selector instead of matching it against
                        // the active profile.
                        Image_Item.GetComponent<Profil_Image_List_Item_UI>().Setup_Content(item.Ref, true);
                    }

        // Options are rebuilt on every opening; non-empty keys are translated through
        // School_Levels and the empty slot stays blank.
        Level_Dropdown.ClearOptions();
        
        foreach (var item in Level_DropOptions)
        {
            if (item != "")
                Level_Dropdown.options.Add(new Dropdown.OptionData() { text = School_Levels.Instance().Get_School_Level(item) });
            else
                Level_Dropdown.options.Add(new Dropdown.OptionData() { text = "" });
        }
        
        // Maps the stored level back to its slot, e.g. School_Level_CM1 gives 3 and an empty level
        // gives 0.
        int level = Level_DropOptions.IndexOf(My_Profil.niveau_scolaire);
        Level_Dropdown.value = level;

        // These refresh steps recolour each arrow from the loaded data, so the save button matches
        // the form as soon as it opens.
        Name_Input_Event();

        // An empty stored picture leaves the picture arrow white until a picture is clicked.
        if (My_Profil.Image == "")
            Icons_Arrow_Image.color = Color.white;
        else
            Icons_Arrow_Image.color = Color.yellow;

        Select_Level_Event();

        Is_Validation_Possible();
    }

    public void Name_Input_Event()
    {
        if (Name_InputField.text != "")
            Name_Arrow_Image.color = Color.yellow;
        else
            Name_Arrow_Image.color = Color.white;

        Is_Validation_Possible();
    }

    /// <summary>
    /// Last_Selected_Image starts from the profile's own picture in Setup_Edit_Content; this event
    /// replaces it with the picture clicked.
    /// </summary>
    public void Select_Image_Event(string Image_Name)
    {
        Last_Selected_Image = Image_Name;
        Icons_Arrow_Image.color = Color.yellow;

        Is_Validation_Possible();
    }

    public void Select_Level_Event()
    {
        // Writes the chosen level straight into My_Profil on every change, not only on save; value
        // 0 is the empty slot and whitens the arrow.
        My_Profil.niveau_scolaire = Level_DropOptions[Level_Dropdown.value];
        if (Level_Dropdown.value == 0)
            Niveau_Arrow_Image.color = Color.white;
        else
            Niveau_Arrow_Image.color = Color.yellow;

        Is_Validation_Possible();
    }

    public void Is_Validation_Possible()
    {
        // Arrow colours are the only record of which fields are filled: the button becomes usable
        // only when all three are yellow and turns off as soon as one goes white.
        if (Name_Arrow_Image.color == Color.yellow & Icons_Arrow_Image.color == Color.yellow & Niveau_Arrow_Image.color == Color.yellow)
        {
            Validation_Arrow_Image.color = Color.yellow;
            Validation_Button.interactable = true;
        }
        else
        {
            Validation_Arrow_Image.color = Color.white;
            Validation_Button.interactable = false;
        }
    }

    public void Click_Button_Save()
    {
        // Marks this profile active before saving; the level was already stored by
        // Select_Level_Event, while the picture and name are copied in here.
        Initialization.Active_Profil = My_Profil.Key;
        My_Profil.Image = Last_Selected_Image;
        My_Profil.Name = Name_InputField.text;
        My_Profil.Version = Application.version;

        Typing_Speed.New(0f);

        GDE_save_manager.Instance().Save(false);

        Monitoring.Instance().Action_Create_Profile(My_Profil.niveau_scolaire);

        GDESchool_LevelsData Niveau_Scolaire_Actif = new GDESchool_LevelsData(My_Profil.niveau_scolaire);

        Dialog_Box_Details newChoice = new Dialog_Box_Details();
        newChoice.title = Localisation.txt["Dialog_Evaluation_Title"];
        // The target speed of the chosen level record is divided by 6 and shown with one decimal,
        // e.g. 27 becomes 4.5.
        newChoice.question = Localisation.txt["Dialog_Evaluation_Desc1"] + (Niveau_Scolaire_Actif.vitesse_cible / 6f).ToString("0.0") + Localisation.txt["Dialog_Evaluation_Desc2"];
        // Yes loads the Evaluateur scene; No hides the window and refreshes both lists through
        // Close_Profil_Window.
        newChoice.button1Details = new EventButtonDetails
        {
            buttonTitle = Localisation.txt["Bouton_Oui"],
            action = () =>
            {
                Debug.Log("Click_Button_Save() ");
                SceneManager.LoadScene("Evaluateur");
            }
        };
        newChoice.button2Details = new EventButtonDetails
        {
            buttonTitle = Localisation.txt["Bouton_Non"],
            action = () => { Edit_Window.SetActive(false); Close_Profil_Window(); }
        };
        Dialog_Box_UI.Instance().NewChoice(newChoice);
    }

    /// <summary>
    /// Asks for confirmation first; only Yes reaches Delete_Profil, while No just logs.
    /// </summary>
    public void Click_Button_Delete_Profil()
    {
        Dialog_Box_Details newChoice = new Dialog_Box_Details();
        newChoice.title = Localisation.txt["Dialog_Delete_Profile_Title"];
        newChoice.question = Localisation.txt["Dialog_Delete_Profile_Desc"];
        newChoice.button1Details = new EventButtonDetails
        {
            buttonTitle = Localisation.txt["Bouton_Oui"],
            action = () => { Delete_Profil(); }
        };
        newChoice.button2Details = new EventButtonDetails
        {
            buttonTitle = Localisation.txt["Bouton_Non"],
            action = () => { print("CancelQuit"); }
        };
        Dialog_Box_UI.Instance().NewChoice(newChoice);
    }


    /// <summary>
    /// Resets each of the fifteen module presets the profile points to, skipping empty references,
    /// then resets the profile itself and persists everything in one save.
    /// </summary>
    void Delete_Profil()
    {
        Debug.Log("Delete_Profil() ");

        if (My_Profil.Ref_Module1 != "")
        {
            GDEModule_PresetsData Module = new GDEModule_PresetsData(My_Profil.Ref_Module1);
            Module.ResetAll();
        }
        if (My_Profil.Ref_Module2 != "")
        {
            GDEModule_PresetsData Module = new GDEModule_PresetsData(My_Profil.Ref_Module2);
            Module.ResetAll();
        }
        if (My_Profil.Ref_Module3 != "")
        {
            GDEModule_PresetsData Module = new GDEModule_PresetsData(My_Profil.Ref_Module3);
            Module.ResetAll();
        }
        if (My_Profil.Ref_Module4 != "")
        {
            GDEModule_PresetsData Module = new GDEModule_PresetsData(My_Profil.Ref_Module4);
            Module.ResetAll();
        }
        if (My_Profil.Ref_Module5 != "")
        {
            GDEModule_PresetsData Module = new GDEModule_PresetsData(My_Profil.Ref_Module5);
            Module.ResetAll();
        }
        if (My_Profil.Ref_Module6 != "")
        {
            GDEModule_PresetsData Module = new GDEModule_PresetsData(My_Profil.Ref_Module6);
            Module.ResetAll();
        }
        if (My_Profil.Ref_Module7 != "")
        {
            GDEModule_PresetsData Module = new GDEModule_PresetsData(My_Profil.Ref_Module7);
            Module.ResetAll();
        }
        if (My_Profil.Ref_Module8 != "")
        {
            GDEModule_PresetsData Module = new GDEModule_PresetsData(My_Profil.Ref_Module8);
            Module.ResetAll();
        }
        if (My_Profil.Ref_Module9 != "")
        {
            GDEModule_PresetsData Module = new GDEModule_PresetsData(My_Profil.Ref_Module9);
            Module.ResetAll();
        }
        if (My_Profil.Ref_Module10 != "")
        {
            GDEModule_PresetsData Module = new GDEModule_PresetsData(My_Profil.Ref_Module10);
            Module.ResetAll();
        }
        if (My_Profil.Ref_Module11 != "")
        {
            GDEModule_PresetsData Module = new GDEModule_PresetsData(My_Profil.Ref_Module11);
            Module.ResetAll();
        }
        if (My_Profil.Ref_Module12 != "")
        {
            GDEModule_PresetsData Module = new GDEModule_PresetsData(My_Profil.Ref_Module12);
            Module.ResetAll();
        }
        if (My_Profil.Ref_Module13 != "")
        {
            GDEModule_PresetsData Module = new GDEModule_PresetsData(My_Profil.Ref_Module13);
            Module.ResetAll();
        }
        if (My_Profil.Ref_Module14 != "")
        {
            GDEModule_PresetsData Module = new GDEModule_PresetsData(My_Profil.Ref_Module14);
            Module.ResetAll();
        }
        if (My_Profil.Ref_Module15 != "")
        {
            GDEModule_PresetsData Module = new GDEModule_PresetsData(My_Profil.Ref_Module15);
            Module.ResetAll();
        }
        My_Profil.ResetAll();
        GDE_save_manager.Instance().Save(false);
        
        // Rebuilds the profile list without the deleted record and hides the modules panel before
        // the editor closes.
        Profils_UI.Instance().Setup_Content();
        Modules_UI.Instance().Modules_Panel.SetActive(false);
        Profils_UI.Instance().Setup_Content();
        Edit_Window.SetActive(false);
        // The confirmation panel is created beside this window, under the same parent.
        GameObject Panel_Message = Instantiate(Panel_Message_Prefab, transform.parent);
        Panel_Message.GetComponent<Panel_Message_UI>().Message_Text.text = Localisation.txt["Dialog_Delete_Profile_Confirm"];
    }

    /// <summary>
    /// Re-marks the edited profile as active and rebuilds the profile and module lists so they show
    /// the saved changes.
    /// </summary>
    public void Close_Profil_Window()
    {
        Initialization.Active_Profil = My_Profil.Key;
        Profils_UI.Instance().Setup_Content();
        Modules_UI.Instance().Setup_Content();
    }
}
