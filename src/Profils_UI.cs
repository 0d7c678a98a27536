/*
 * Builds the list of profiles, either active or archived, from the game data records, with one
 * list item per usable profile placed before a kept new-profile button. While listing, it deletes
 * profiles lacking a picture or name together with their module presets, and it upgrades profiles
 * saved under an older app version through Update_Profil. When no active profile is left, it
 * offers to restore a backup data file. The list is built at Start and again on the first data
 * initialisation event. Creating a profile passes through Profil_Creation_Authorization, which
 * either opens a password prompt or clones a template profile and fifteen default module presets,
 * then opens Profil_Edition_UI on the clone.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using GameDataEditor;
using System.IO;

public class Profils_UI : MonoBehaviour
{
    public Transform Profils_Container;
    public GameObject Profil_ListItem_Prefab, New_Profil_Button, Titre_profils_archives, Demo_Infos, Resto_Profils;
    public TextMeshProUGUI Console_text;

    private static Profils_UI Profils_Window;

    /// <summary>
    /// Listens for the data initialisation event only while enabled.
    /// </summary>
    void OnEnable()
    {
        Initialization.GDEinitEvent += OnGDEinit;
    }

    void OnDisable()
    {
        Initialization.GDEinitEvent -= OnGDEinit;
    }

    /// <summary>
    /// Cached lookup as in Profil_Edition_UI: found once with FindObjectOfType, and null with an
    /// error log when absent.
    /// </summary>
    public static Profils_UI Instance()
    {
        if (!Profils_Window)
        {
            Profils_Window = FindObjectOfType(typeof(Profils_UI)) as Profils_UI;
            if (!Profils_Window)
                Debug.LogError("There needs to be one active ModalPanel script on a GameObject in your scene.");
        }

        return Profils_Window;
    }

    void OnGDEinit()
    {
        // Initialization.Started is shared, so only the first initialisation event rebuilds the
        // list; later events return here.
        if (Initialization.Started)
            return;

        Initialization.Started = true;

        Setup_Content(false);
    }

    /// <summary>
    /// Start builds the active list regardless of that flag, so the list may be built twice.
    /// </summary>
    void Start()
    {
        Setup_Content(false);
    }

    /// <summary>
    /// With archived false, it lists active, non-archived profiles and shows the new-profile
    /// button; with true, it lists archived ones under their title.
    /// </summary>
    public void Setup_Content(bool archived = false)
    {
        // Console_text is reset at the start of each rebuild, and the steps below append to it
        // alongside the debug log.
        Console_text.text = "\n\n--> Setup_Content avec archived = " + archived;
        Debug.Log("--> Setup_Content avec archived = " + archived);

        New_Profil_Button.SetActive(!archived);
        Titre_profils_archives.SetActive(archived);

        Transform New_Profile_Button = null;
        // Clears the previous items but keeps the child named Button_Icon_New_Profile for reuse.
        foreach (Transform child in Profils_Container)
        {
            if (child.name != "Button_Icon_New_Profile")
                Destroy(child.gameObject);
            else
                New_Profile_Button = child;
        }

        int nombre_profils_actifs = 0;
        List<GDEProfilsData> dataItems = GDEDataManager.GetAllItems<GDEProfilsData>();
        // A profile is considered only if it is active and its Archived flag equals the requested
        // mode.
        foreach (var item in dataItems)
            if (item.Active && item.Archived == archived)
            {
                // A profile missing its picture or name is not shown. Its non-empty module
                // references are reset, then the profile itself, and data is saved once for each
                // such profile.
                if (item.Image == "" || item.Name == "")
                {
                    Console_text.text += "\n\n--> profil " + item.Key + " écarté";
                    Debug.Log("--> profil " + item.Key + " écarté");
                    Console_text.text += "\n----> Image " + item.Image;
                    Debug.Log("----> Image " + item.Image);
                    Console_text.text += "\n----> Name " + item.Name;
                    Debug.Log("----> Name " + item.Name);
                    if (item.Ref_Module1 != "")
                    {
                        GDEModule_PresetsData Module = new GDEModule_PresetsData(item.Ref_Module1);
                        Module.ResetAll();
                    }
                    if (item.Ref_Module2 != "")
                    {
                        GDEModule_PresetsData Module = new GDEModule_PresetsData(item.Ref_Module2);
                        Module.ResetAll();
                    }
                    if (item.Ref_Module3 != "")
                    {
                        GDEModule_PresetsData Module = new GDEModule_PresetsData(item.Ref_Module3);
                        Module.ResetAll();
                    }
                    if (item.Ref_Module4 != "")
                    {
                        GDEModule_PresetsData Module = new GDEModule_PresetsData(item.Ref_Module4);
                        Module.ResetAll();
                    }
                    if (item.Ref_Module5 != "")
                    {
                        GDEModule_PresetsData Module = new GDEModule_PresetsData(item.Ref_Module5);
                        Module.ResetAll();
                    }
                    if (item.Ref_Module6 != "")
                    {
                        GDEModule_PresetsData Module = new GDEModule_PresetsData(item.Ref_Module6);
                        Module.ResetAll();
                    }
                    if (item.Ref_Module7 != "")
                    {
                        GDEModule_PresetsData Module = new GDEModule_PresetsData(item.Ref_Module7);
                        Module.ResetAll();
                    }
                    if (item.Ref_Module8 != "")
                    {
                        GDEModule_PresetsData Module = new GDEModule_PresetsData(item.Ref_Module8);
                        Module.ResetAll();
                    }
                    if (item.Ref_Module9 != "")
                    {
                        GDEModule_PresetsData Module = new GDEModule_PresetsData(item.Ref_Module9);
                        Module.ResetAll();
                    }
                    if (item.Ref_Module10 != "")
                    {
                        GDEModule_PresetsData Module = new GDEModule_PresetsData(item.Ref_Module10);
                        Module.ResetAll();
                    }
                    if (item.Ref_Module11 != "")
                    {
                        GDEModule_PresetsData Module = new GDEModule_PresetsData(item.Ref_Module11);
                        Module.ResetAll();
                    }
                    if (item.Ref_Module12 != "")
                    {
                        GDEModule_PresetsData Module = new GDEModule_PresetsData(item.Ref_Module12);
                        Module.ResetAll();
                    }
                    if (item.Ref_Module13 != "")
                    {
                        GDEModule_PresetsData Module = new GDEModule_PresetsData(item.Ref_Module13);
                        Module.ResetAll();
                    }
                    if (item.Ref_Module14 != "")
                    {
                        GDEModule_PresetsData Module = new GDEModule_PresetsData(item.Ref_Module14);
                        Module.ResetAll();
                    }
                    if (item.Ref_Module15 != "")
                    {
                        GDEModule_PresetsData Module = new GDEModule_PresetsData(item.Ref_Module15);
                        Module.ResetAll();
                    }
                    // The profile is reset after its modules because their keys are read from it.
                    item.ResetAll();
                    GDE_save_manager.Instance().Save(false);
                }
                else
                {
                    // Counts only listed profiles; the running count goes to Create_Profil_Object,
                    // so the first shown item gets 1.
                    nombre_profils_actifs += 1;

                    // Versions compare part by part as numbers, so a profile saved in "1.9" is
                    // older than an app in "1.10".
                    if (New_Version_UI.Compare_Versions(item.Version, Application.version) < 0)
                    {
                        Console_text.text += "\n\n--> Conversion de profil : profil en v" + item.Version + " et app en v" + Application.version;
                        Debug.Log("--> Conversion de profil : profil en v" + item.Version + " et app en v" + Application.version);

                        // The list item is built from the key Update_Profil returns rather than
                        // from item.Key.
                        string Profil = Update_Profil.Instance().Action(item.Key);
                        Create_Profil_Object(Profil, nombre_profils_actifs);
                    }
                    else
                        Create_Profil_Object(item.Key, nombre_profils_actifs);
                }
            }

        // Moves the kept button behind the newly created items.
        New_Profile_Button.SetAsLastSibling();

        // The restore offer appears only in the active view when no usable profile is left, and
        // only if the backup file exists in persistentDataPath.
        if (nombre_profils_actifs == 0 & !archived)
        {
            string backup_path = Application.persistentDataPath + "/gde_mod_data_backup.bytes";
            if (File.Exists(backup_path))
            {
                Dialog_Box_Details newChoice = new Dialog_Box_Details();
                newChoice.title = Localisation.txt["Dialog_Restaure_Title"];
                newChoice.question = Localisation.txt["Dialog_Restaure_Desc"];
                newChoice.button1Details = new EventButtonDetails
                {
                    buttonTitle = Localisation.txt["Bouton_Oui"],
                    action = () =>
                    {
                        string data_path = Application.persistentDataPath + "/gde_mod_data.bytes";
                        // File.Copy without overwrite fails if the target exists, so the current
                        // data file is deleted first; File.Delete does not fail when the file is
                        // already absent. The application then quits.
                        File.Delete(data_path);
                        File.Copy(backup_path, data_path);
                        Application.Quit();
                    }
                };
                newChoice.button2Details = new EventButtonDetails
                {
                    buttonTitle = Localisation.txt["Bouton_Non"],
                    action = () => { print("CancelLoad"); }
                };
                Dialog_Box_UI.Instance().NewChoice(newChoice);
            }
        }
    }

    void Create_Profil_Object(string Ref_Profil, int Nbr)
    {
        GameObject Profil_Object = Instantiate(Profil_ListItem_Prefab, Profils_Container);
        Profil_Object.GetComponent<Profil_List_Item_UI>().Setup_Content(Ref_Profil);

        // In the famille and demo versions the new-profile button is hidden once the count reaches
        // 2, e.g. when the second listed profile is created.
        if ((Initialization.Version == "famille" || Initialization.Version == "demo") && Nbr >= 2)
            New_Profil_Button.SetActive(false);
    }

    /// <summary>
    /// Clones the Empty_Profil template into a new active record. Each of the fifteen
    /// Default_Module presets is cloned the same way, and the clone's key is stored in the matching
    /// Ref_Module field, giving the profile its own modules.
    /// </summary>
    public void Click_Button_Create_Profil()
    {
        Console_text.text += "\n\n--> Click_Button_Create_Profil()";
        Debug.Log("--> Click_Button_Create_Profil()");

        GDEProfilsData newdata = new GDEProfilsData("Empty_Profil");
        GDEProfilsData My_Profil_Clone = newdata.ShallowClone();
        My_Profil_Clone.Active = true;
        Console_text.text += "\n----> Clone Key : " + My_Profil_Clone.Key;
        Debug.Log("----> Clone Key : " + My_Profil_Clone.Key);

        GDEModule_PresetsData Module1 = new GDEModule_PresetsData("Default_Module1");
        GDEModule_PresetsData Module1_Clone = Module1.ShallowClone();
        My_Profil_Clone.Ref_Module1 = Module1_Clone.Key;
        GDEModule_PresetsData Module2 = new GDEModule_PresetsData("Default_Module2");
        GDEModule_PresetsData Module2_Clone = Module2.ShallowClone();
        My_Profil_Clone.Ref_Module2 = Module2_Clone.Key;
        GDEModule_PresetsData Module3 = new GDEModule_PresetsData("Default_Module3");
        GDEModule_PresetsData Module3_Clone = Module3.ShallowClone();
        My_Profil_Clone.Ref_Module3 = Module3_Clone.Key;
        GDEModule_PresetsData Module4 = new GDEModule_PresetsData("Default_Module4");
        GDEModule_PresetsData Module4_Clone = Module4.ShallowClone();
        My_Profil_Clone.Ref_Module4 = Module4_Clone.Key;
        GDEModule_PresetsData Module5 = new GDEModule_PresetsData("Default_Module5");
        GDEModule_PresetsData Module5_Clone = Module5.ShallowClone();
        My_Profil_Clone.Ref_Module5 = Module5_Clone.Key;
        GDEModule_PresetsData Module6 = new GDEModule_PresetsData("Default_Module6");
        GDEModule_PresetsData Module6_Clone = Module6.ShallowClone();
        My_Profil_Clone.Ref_Module6 = Module6_Clone.Key;
        GDEModule_PresetsData Module7 = new GDEModule_PresetsData("Default_Module7");
        GDEModule_PresetsData Module7_Clone = Module7.ShallowClone();
        My_Profil_Clone.Ref_Module7 = Module7_Clone.Key;
        GDEModule_PresetsData Module8 = new GDEModule_PresetsData("Default_Module8");
        GDEModule_PresetsData Module8_Clone = Module8.ShallowClone();
        My_Profil_Clone.Ref_Module8 = Module8_Clone.Key;
        GDEModule_PresetsData Module9 = new GDEModule_PresetsData("Default_Module9");
        GDEModule_PresetsData Module9_Clone = Module9.ShallowClone();
        My_Profil_Clone.Ref_Module9 = Module9_Clone.Key;
        GDEModule_PresetsData Module10 = new GDEModule_PresetsData("Default_Module10");
        GDEModule_PresetsData Module10_Clone = Module10.ShallowClone();
        My_Profil_Clone.Ref_Module10 = Module10_Clone.Key;
        GDEModule_PresetsData Module11 = new GDEModule_PresetsData("Default_Module11");
        GDEModule_PresetsData Module11_Clone = Module11.ShallowClone();
        My_Profil_Clone.Ref_Module11 = Module11_Clone.Key;
        GDEModule_PresetsData Module12 = new GDEModule_PresetsData("Default_Module12");
        GDEModule_PresetsData Module12_Clone = Module12.ShallowClone();
        My_Profil_Clone.Ref_Module12 = Module12_Clone.Key;
        GDEModule_PresetsData Module13 = new GDEModule_PresetsData("Default_Module13");
        GDEModule_PresetsData Module13_Clone = Module13.ShallowClone();
        My_Profil_Clone.Ref_Module13 = Module13_Clone.Key;
        GDEModule_PresetsData Module14 = new GDEModule_PresetsData("Default_Module14");
        GDEModule_PresetsData Module14_Clone = Module14.ShallowClone();
        My_Profil_Clone.Ref_Module14 = Module14_Clone.Key;
        GDEModule_PresetsData Module15 = new GDEModule_PresetsData("Default_Module15");
        GDEModule_PresetsData Module15_Clone = Module15.ShallowClone();
        My_Profil_Clone.Ref_Module15 = Module15_Clone.Key;

        // The clone is made active and opened in the editor, which fills in its name, picture and
        // level.
        Initialization.Active_Profil = My_Profil_Clone.Key;
        Profil_Edition_UI.Instance().Setup_Edit_Content(My_Profil_Clone.Key);
    }

    /// <summary>
    /// A password prompt is shown only when both MDP_Activated and Profile_Edition are set on the
    /// Password record; otherwise creation proceeds at once.
    /// </summary>
    public void Profil_Creation_Authorization()
    {
        Console_text.text = "\n\n--> Profil_Creation_Authorization()";
        Debug.Log("--> Profil_Creation_Authorization()");

        GDEPasswordData My_Password_Manager = new GDEPasswordData("Password");

        Console_text.text += "\n--> My_Password_Manager";
        Debug.Log("--> My_Password_Manager");

        if (My_Password_Manager.MDP_Activated & My_Password_Manager.Profile_Edition)
        {
            Console_text.text += "\n--> Demande de mot de passe activée";
            Debug.Log("--> Demande de mot de passe activée");
            Console_text.text += "\n----> My_Password_Manager.MDP_Activated : " + My_Password_Manager.MDP_Activated;
            Debug.Log("----> My_Password_Manager.MDP_Activated : " + My_Password_Manager.MDP_Activated);
            Console_text.text += "\n----> My_Password_Manager.Profile_Edition : " + My_Password_Manager.Profile_Edition;
            Debug.Log("----> My_Password_Manager.Profile_Edition : " + My_Password_Manager.Profile_Edition);
            // This branch creates no profile here; it only opens the prompt with the profiles
            // context.
            MDP_Box_UI.Instance().New_MDP("profiles", false);
        }
        else
        {
            Console_text.text += "\n--> Création de profil sans demande de mot de passe";
            Debug.Log("--> Création de profil sans demande de mot de passe");
            Console_text.text += "\n----> My_Password_Manager.MDP_Activated : " + My_Password_Manager.MDP_Activated;
            Debug.Log("----> My_Password_Manager.MDP_Activated : " + My_Password_Manager.MDP_Activated);
            Console_text.text += "\n----> My_Password_Manager.Profile_Edition : " + My_Password_Manager.Profile_Edition;
            Debug.Log("----> My_Password_Manager.Profile_Edition : " + My_Password_Manager.Profile_Edition);
            Click_Button_Create_Profil();
        }
    }
}
