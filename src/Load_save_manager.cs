/*
 * Loads and saves word lists as files in a fixed word-list folder under Documents. The open and
 * save panels list that folder's files, and Set_Target_Path builds Target_Path from the name
 * field. The Conclusion methods read or write the list input field of the current preset UI,
 * either Mots_Flash or Repetition_de_Mots. Saving goes through Save_File_Word_List_try, which
 * shows the replace panel when the chosen path matches a listed file. Deletion records a path and
 * a panel mode, then deletes the file and rebuilds that panel.
 */
using UnityEngine;
using System.IO;
using UnityEngine.UI;

using TMPro;
using System;

public class Load_save_manager : MonoBehaviour
{
    public GameObject Panel;
    public GameObject Panel_Message_Prefab;
    public GameObject Panel_Ouverture;
    public GameObject Panel_Sauvegarde;
    public GameObject Panel_Remplacement;
    public GameObject Panel_Suppression;
    public Transform open_file_container;
    public Button Open_Button;
    public Transform save_file_container;
    public Button Save_Button;
    public TMP_InputField File_Name_Field;
    public GameObject file_list_item;

    /// <summary>
    /// Empty until Set_Target_Path runs; both Conclusion methods do nothing while it is empty.
    /// </summary>
    [HideInInspector] public string Target_Path = "";
    public string Delete_path = "";
    public bool Delete_mode = false;

    //File Manager
    private static Load_save_manager Load_save_manager_Window;

    public static Load_save_manager Instance()
    {
        if (!Load_save_manager_Window)
        {
            Load_save_manager_Window = FindObjectOfType(typeof(Load_save_manager)) as Load_save_manager;
            if (!Load_save_manager_Window)
            {
                Debug.LogError("There needs to be one active script on a GameObject in your scene.");
            }
        }

        return Load_save_manager_Window;
    }


    void Start()
    {
        Panel.SetActive(false);
        Panel_Ouverture.SetActive(false);
        Panel_Sauvegarde.SetActive(false);
        Panel_Remplacement.SetActive(false);
        Panel_Suppression.SetActive(false);

        // The folder is created on start so that the later GetFiles calls on it find it.
        Check_Folder(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + "/FacilOrdys_Word_Lists");
    }










    public void Open_File_Word_List()
    {
        Target_Path = "";
        Open_File_UI_Set_Up(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + "/FacilOrdys_Word_Lists");
    }

    public void Open_File_Word_List_Conclusion()
    {
        Open_Button.interactable = false;
        // Returns with the button disabled and the panel open when nothing has been chosen.
        if (Target_Path.Length == 0)
            return;


        StreamReader file = File.OpenText(Target_Path);
        string content = file.ReadToEnd();
        // All line breaks are removed, so text spread over several lines becomes one line, e.g.
        // chat, followed by chien on the next line gives chat,chien.
        content = content.Replace("\n", "").Replace("\r", "");

        // Only the two word-list module types receive the text. For any other current module, the
        // file is read and closed with no further effect.
        if (Module_Presets_UI.Instance().Current_Module == (int) Modules_UI.Module_Type.Mots_Flash)
        {
            Module2_Preset_UI.Instance().InputField_Module_List.text = content;
            // After the text is set, the Preset_List1_coma component on the field is told to take
            // up the new list.
            Module2_Preset_UI.Instance().InputField_Module_List.GetComponent<Preset_List1_coma>().Preset_Change();
        }
        else if (Module_Presets_UI.Instance().Current_Module == (int) Modules_UI.Module_Type.Repetition_de_Mots)
        {
            Module5_Preset_UI.Instance().InputField_Module_List.text = content;
            Module5_Preset_UI.Instance().InputField_Module_List.GetComponent<Preset_List1_coma>().Preset_Change();
        }

        file.Close();

        Close();
    }

    public void Save_File_Word_List()
    {
        Target_Path = "";
        Save_File_UI_Set_Up(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + "/FacilOrdys_Word_Lists");
    }

    public void Save_File_Word_List_try()
    {
        foreach (Transform child in save_file_container)
        {
            File_List_Item_Script SELIS = child.GetComponent<File_List_Item_Script>();
            // Target_Path is compared as an exact string with each listed entry's full path. A
            // match opens the replace panel instead of writing the file.
            if (Target_Path == SELIS.path)
            {
                Panel_Remplacement.SetActive(true);
                return;
            }
        }
        // When no match is found, the file is treated as new and written directly.
        Save_File_Word_List_Conclusion();
    }

    public void Save_File_Word_List_Conclusion()
    {
        Save_Button.interactable = false;
        // Hides the replace panel, which Save_File_Word_List_try may have shown.
        Panel_Remplacement.SetActive(false);
        if (Target_Path.Length == 0)
            return;
        Debug.Log("target " + Target_Path);

        // CreateText overwrites an existing file. WriteLine adds a line break, which the open path
        // strips again.
        StreamWriter file = File.CreateText(Target_Path);
        if (Module_Presets_UI.Instance().Current_Module == (int) Modules_UI.Module_Type.Mots_Flash)
        {
            file.WriteLine(Module2_Preset_UI.Instance().InputField_Module_List.text);
        }
        else if (Module_Presets_UI.Instance().Current_Module == (int) Modules_UI.Module_Type.Repetition_de_Mots)
        {
            file.WriteLine(Module5_Preset_UI.Instance().InputField_Module_List.text);
        }
        file.Close();

        //Apparition d'un panel de validation
        GameObject Create_Message = Instantiate(Panel_Message_Prefab, transform.parent);
        Panel_Message_UI PMU = Create_Message.GetComponent<Panel_Message_UI>();
        // The confirmation message is created under the same parent as this panel, and its text is
        // taken from Localisation.
        PMU.Message_Text.text = Localisation.txt["Dialog_Save_Confirmation"];
        Close();
    }








    public void Open_File_UI_Set_Up(string path)
    {
        Panel.SetActive(true);
        Panel_Ouverture.SetActive(true);

        foreach (Transform child in open_file_container)
        {
            Destroy(child.gameObject);
        }
        DirectoryInfo d = new DirectoryInfo(path);

        foreach (System.IO.FileInfo fi in d.GetFiles())
        {

            GameObject new_item = Instantiate(file_list_item, open_file_container);
            File_List_Item_Script LSIS = new_item.GetComponent<File_List_Item_Script>();
            LSIS.path = fi.FullName; 
            LSIS.file_name.text = fi.Name;
            // Size is shown in units of 1000 bytes without fixed decimals, e.g. 1500 bytes shows
            // 1.5 Ko.
            LSIS.file_size.text = (fi.Length / 1000.0f).ToString() + " Ko";
            LSIS.open_mode = true;
        }
    }

    public void Save_File_UI_Set_Up(string path)
    {
        Panel.SetActive(true);
        Panel_Sauvegarde.SetActive(true);

        foreach (Transform child in save_file_container)
        {
            Destroy(child.gameObject);
        }
        DirectoryInfo d = new DirectoryInfo(path);

        foreach (System.IO.FileInfo fi in d.GetFiles())
        {

            GameObject new_item = Instantiate(file_list_item, save_file_container);
            File_List_Item_Script Fli = new_item.GetComponent<File_List_Item_Script>();
            Fli.path = fi.FullName;
            Fli.file_name.text = fi.Name;
            Fli.file_size.text = (fi.Length / 1000.0f).ToString() + " Ko";
            Fli.open_mode = false;
        }
    }

    public void Check_Folder(string directoryPath)
    {
        if (!Directory.Exists(directoryPath))
        {
            Directory.CreateDirectory(directoryPath);
        }
    }




    public void Close()
    {
        Panel.SetActive(false);
        Panel_Ouverture.SetActive(false);
        Panel_Sauvegarde.SetActive(false);
    }

    public void Set_Target_Path()
    {
        Save_Button.interactable = true;
        // For example, field text list1 gives the path of list1 in the word-list folder; no
        // extension is added.
        Target_Path = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + "/FacilOrdys_Word_Lists/" + File_Name_Field.text;
    }

    public void Prepare_Delete_File(string path, bool open)
    {
        Panel_Suppression.SetActive(true);
        Delete_path = path;
        Delete_mode = open;
    }

    public void Delete_File()
    {
        Panel_Suppression.SetActive(false);
        File.Delete(Delete_path);

        // Delete_mode true reopens the open panel, otherwise the save panel. Each rebuilds its
        // list without the deleted file and clears Target_Path.
        if (Delete_mode == true)
        {
            Open_File_Word_List();
        }
        else
        {
            Save_File_Word_List();
        }
    }
}
