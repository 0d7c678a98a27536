/*
 * Drives the access settings panel: it shows the stored password and access toggles, the keyboard
 * layout and school system preferences, and the backup, export and import of the data file. The
 * panel is hidden in Start and shown by Setup_Content, which loads the "Password" record into the
 * controls and then calls the keyboard and school-system setups. Every file action works on the
 * file named gde_mod_data with the bytes extension under Application.persistentDataPath, and its
 * copy named gde_mod_data_backup. Restoring the backup, or confirming after an import, quits the
 * application.
 */
using UnityEngine;
using UnityEngine.UI;
using GameDataEditor;
using UnityEngine.SceneManagement;
using TMPro;
using System;
using System.IO;

public class Acces_Manager_UI : MonoBehaviour
{
    public GameObject Panel;
    bool Visible_MDP;
    //MDP definition
    public InputField MDP;
    public Toggle Acces_Restreint;
    public Toggle Edition_Profiles;
    public Toggle Edition_Modules;
    public Toggle Edition_Styles;
    public Image Keyboard_Image;
    public Sprite AZERTY_Sprite;
    public Sprite QWERTY_Sprite;
    public Sprite QWERTZ_Sprite;
    public TextMeshProUGUI School_System_Label;
    public GameObject Panel_Message_Prefab;
    static Acces_Manager_UI Acces_Manager_Panel;
    public TextMeshProUGUI Auto_Save_Date;
    /// <summary>
    /// Finds the component lazily and caches it in the static field. If no active instance exists,
    /// it logs an error and returns null, so callers must have one in the scene.
    /// </summary>
    public static Acces_Manager_UI Instance()
    {
        if (!Acces_Manager_Panel)
        {
            Acces_Manager_Panel = FindObjectOfType(typeof(Acces_Manager_UI)) as Acces_Manager_UI;
            if (!Acces_Manager_Panel)
                Debug.LogError("There needs to be one active ModalPanel script on a GameObject in your scene.");
        }

        return Acces_Manager_Panel;
    }
    void Start()
    {
        Panel.SetActive(false);
    }
    //Setup du menu
    public void Setup_Content()
    {
        Panel.SetActive(true);
        //Requette sur la prédéfinition des paramètres d'accès au MDP
        GDEPasswordData Default_Test = new GDEPasswordData("Password");
        Visible_MDP = false;
        MDP.contentType = InputField.ContentType.Password;
        MDP.text = "";
        // The field is emptied first, then given the stored password.
        MDP.text = Default_Test.MDP;
        Acces_Restreint.isOn = Default_Test.MDP_Activated;
        Edition_Profiles.isOn = Default_Test.Profile_Edition;
        Edition_Modules.isOn = Default_Test.Module_Parameters;
        Edition_Styles.isOn = Default_Test.Styles;
        // The three edit toggles can only be changed while restricted access is on; Preset_Access
        // applies the same rule when the main toggle changes.
        Edition_Profiles.interactable = Default_Test.MDP_Activated;
        Edition_Modules.interactable = Default_Test.MDP_Activated;
        Edition_Styles.interactable = Default_Test.MDP_Activated;
        Setup_Keyboard();
        Setup_School_System();
    }
    public void Setup_Keyboard()
    {
        // A missing preference reads as an empty string and is treated as AZERTY. A value other
        // than the three known layouts leaves the current sprite as it is.
        if (PlayerPrefs.GetString("KEYBOARD") == "AZERTY" || PlayerPrefs.GetString("KEYBOARD") == "")
        {
            Keyboard_Image.sprite = AZERTY_Sprite;
        }
        else if (PlayerPrefs.GetString("KEYBOARD") == "QWERTY")
        {
            Keyboard_Image.sprite = QWERTY_Sprite;
        }
        else if (PlayerPrefs.GetString("KEYBOARD") == "QWERTZ")
        {
            Keyboard_Image.sprite = QWERTZ_Sprite;
        }
    }
    public void Setup_School_System()
    {
        // Writes the default "FR" the first time, so the key built below always has a suffix, e.g.
        // "School_System_FR".
        if (PlayerPrefs.GetString("School_System") == "")
        {
            PlayerPrefs.SetString("School_System", "FR");
        }
        // The label is refreshed only while the panel is shown; otherwise only the default is
        // stored.
        if (Panel.activeInHierarchy)
        {
            School_System_Label.text = Localisation.txt["School_System_" + PlayerPrefs.GetString("School_System")];
        }
    }
    public void Click_Close_Button()
    {
        Panel.SetActive(false);
    }
    public void Click_Open_Button()
    {
        MDP_Box_UI.Instance().New_MDP("access_manager", false);
    }
    public void Switch_MDP_Visibility()
    {
        // The text is saved because the field is emptied after the content type changes and then
        // given the same value back.
        string Value = MDP.text;
        Visible_MDP = !Visible_MDP;
        if (Visible_MDP)
        {
            MDP.contentType = InputField.ContentType.Standard;
        }
        else
        {
            MDP.contentType = InputField.ContentType.Password;
        }
        MDP.text = "";
        MDP.text = Value;
    }
    public void Open_Save_Management_Window()
    {
        // Shows the backup's last write time in local time, as day-month-year and then 24-hour
        // time; with no backup it shows the localised no-save message instead.
        if (File.Exists(Application.persistentDataPath + "/" + "gde_mod_data_backup" + ".bytes"))
        {
            DateTime lastUpdateTime = DateTime.Today;
            lastUpdateTime = File.GetLastWriteTime(Application.persistentDataPath + "/" + "gde_mod_data_backup" + ".bytes");
            Auto_Save_Date.text = "le " + lastUpdateTime.ToString("dd-MM-yyyy") + " à " + lastUpdateTime.ToString("HH:mm:ss");
        }
        else
        {
            Auto_Save_Date.text = Localisation.txt["Save_System_noSaveData"];
        }
    }
    public void Click_Auto_Save_Loading_Button() {
        string backup_data = "";
        string current_data = "";
        backup_data = Application.persistentDataPath + "/" + "gde_mod_data_backup" + ".bytes";
        // With no backup file the button does nothing and no dialog opens.
        if (!File.Exists(backup_data)) {
            return;
        }
        Dialog_Box_Details Details = new Dialog_Box_Details
        {
            title = Localisation.txt["Save_System_Auto_Button"],
            question = Localisation.txt["Save_System_Dialog_Desc"],
        };
        Details.button1Details = new EventButtonDetails
        {
            buttonTitle = Localisation.txt["Bouton_Oui"],
            action = (() =>
            {
                // On confirmation the current data file is deleted, replaced by a copy of the
                // backup, and the application quits.
                current_data = Application.persistentDataPath + "/" + "gde_mod_data" + ".bytes";
                File.Delete(current_data);
                File.Copy(backup_data, current_data);
                Application.Quit();
            })
        };
        Details.button2Details = new EventButtonDetails
        {
            buttonTitle = Localisation.txt["Bouton_Non"],
            action = (() =>
            {
                print("CancelLoad");
            })
        };
        Dialog_Box_UI.Instance().NewChoice(Details);
    }
    public void Click_Save_Button() {
        string current_data = "";
        current_data = Application.persistentDataPath + "/" + "gde_mod_data" + ".bytes";
        //On ouvre une Window explorer pour que l'utilisateur puisse sélectionner son fichier
        string path = SFB.StandaloneFileBrowser.SaveFilePanel(Localisation.txt["Save_System_Save_Button"], "", "profils", "bytes");
        // An empty path means the save dialog was cancelled, so nothing is written.
        if (String.IsNullOrEmpty(path))
        {
            return;
        }
        //On récupère les données dans un tableau d'octées
        var bytes = File.ReadAllBytes(current_data);
        //On écrit à l'emplacement indiqué le fichier
        File.WriteAllBytes(path, bytes);
        //Message de réussite du chargement
        Panel_Message_UI panel_Simple_Box = Instantiate(Panel_Message_Prefab, transform.parent).GetComponent<Panel_Message_UI>();
        panel_Simple_Box.Message_Text.text = Localisation.txt["Save_System_Save_Message"];
    }
    public void Click_Load_Button() {
        string current_data = "";
        current_data = Application.persistentDataPath + "/" + "gde_mod_data" + ".bytes";
        //On ouvre une Window explorer pour que l'utilisateur puisse sélectionner son fichier
        var paths = SFB.StandaloneFileBrowser.OpenFilePanel(Localisation.txt["Save_System_Load_Button"], "", "bytes", false);
        // Cancelling the open dialog returns null, no paths or an empty first path; each case
        // stops here.
        if (paths == null || paths.Length == 0 || String.IsNullOrEmpty(paths[0]))
        {
            return;
        }
        //On récupère les données dans un tableau d'octées
        var bytes = File.ReadAllBytes(paths[0]);
        //On écrit à l'emplacement indiqué le fichier
        File.WriteAllBytes(current_data, bytes);
        Dialog_Box_Details Details = new Dialog_Box_Details
        {
            title = Localisation.txt["Save_System_Load_Button"],
            question = Localisation.txt["Save_System_Load_Dialog"],
        };
        // Only a yes button is set; it quits the application.
        Details.button1Details = new EventButtonDetails
        {
            buttonTitle = Localisation.txt["Bouton_Oui"],
            action = (() =>
            {
                Application.Quit();
            })
        };
        Dialog_Box_UI.Instance().NewChoice(Details);
    }
}
