/*
 * Drives a modal file browser for one folder under the user's Documents directory. It shows an
 * open or save panel and fills a list with one File_List_Item_Script entry per file, then finishes
 * the action once a target path has been chosen. Target_Path is the shared state: OpenFile and
 * SaveFile clear it before showing a panel, and Set_Target_Path fills it from the name field and
 * enables the save button. The Conclusion methods act only when Target_Path is non-empty and then
 * hide the panels through Close. Deletion takes two steps: Prepare_Delete_File records a path and
 * a panel mode, and Delete_File removes the file and rebuilds that panel.
 */
using UnityEngine;
using System.IO;
using UnityEngine.UI;

using TMPro;
using System;

public class File_manager : MonoBehaviour
{
    public GameObject Panel;
    public GameObject Panel_Message_Prefab;
    public GameObject Panel_Ouverture;
    public GameObject Panel_Sauvegarde;
    public GameObject Panel_Remplacement;
    public GameObject Panel_Suppression;
    public Transform open_file_container;
    public Transform save_file_container;
    public TMP_InputField File_Name_Field;
    public GameObject file_list_item;

    [HideInInspector] public string Target_Path = "";
    /// <summary>
    /// Delete_path and Delete_mode are set by Prepare_Delete_File. Delete_mode true means the
    /// request came from the open panel, so Delete_File rebuilds that list rather than the save
    /// list.
    /// </summary>
    public string Delete_path = "";
    public bool Delete_mode = false;

    public Button Open_Button;
    public Button Save_Button;

    //File Manager
    private static File_manager File_manager_Window;

    /// <summary>
    /// Lazy singleton lookup: the first call searches the scene and caches the result. If no active
    /// instance exists it logs an error and returns null, so callers need one active instance in
    /// the scene.
    /// </summary>
    public static File_manager Instance()
    {
        if (!File_manager_Window)
        {
            File_manager_Window = FindObjectOfType(typeof(File_manager)) as File_manager;
            if (!File_manager_Window)
            {
                Debug.LogError("There needs to be one active script on a GameObject in your scene.");
            }
        }

        return File_manager_Window;
    }


    void Start()
    {
        // Every panel starts hidden. The working folder is created if it is absent, because
        // DirectoryInfo.GetFiles in the open list would throw on a missing directory.
        Panel.SetActive(false);
        Panel_Ouverture.SetActive(false);
        Panel_Sauvegarde.SetActive(false);
        Panel_Remplacement.SetActive(false);
        Panel_Suppression.SetActive(false);

        Check_Folder(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + "/YourFolderName");
    }


    public void OpenFile()
    {
        Target_Path = "";

        OpenFileUISetUp();
    }

    public void OpenFileUIConclusion()
    {
        Open_Button.interactable = false;
        // With nothing chosen, this returns with the button disabled and the panel left open.
        if (Target_Path.Length == 0)
            return;

        StreamReader file = File.OpenText(Target_Path);
        string content = file.ReadToEnd();
        file.Close();
        Close();
    }

    public void SaveFile(string Source_Path, string File_Name, string File_Type)
    {
        Target_Path = "";
        // The save panel lists the files already present in Source_Path.
        SaveFileUISetUp(Source_Path);
    }

    public void SaveFileUIConclusion()
    {
        Save_Button.interactable = false;
        if (Target_Path.Length == 0)
            return;
        // CreateText creates the file, or truncates an existing file to zero length, before it is
        // closed.
        StreamWriter file = File.CreateText(Target_Path);
        file.Close();
        Close();
    }








    public void OpenFileUISetUp()
    {
        Panel.SetActive(true);
        Panel_Ouverture.SetActive(true);

        // Old entries are destroyed first so that reopening the panel does not stack duplicates.
        foreach (Transform child in open_file_container)
        {
            Destroy(child.gameObject);
        }
        DirectoryInfo d = new DirectoryInfo(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + "/YourFolderName");

        foreach (System.IO.FileInfo fi in d.GetFiles())
        {

            GameObject new_item = Instantiate(file_list_item, open_file_container);
            File_List_Item_Script LSIS = new_item.GetComponent<File_List_Item_Script>();
            LSIS.path = fi.FullName;
            LSIS.file_name.text = fi.Name;
            // Size is shown in units of 1000 bytes with two decimals, e.g. 2560 bytes gives 2.56
            // Ko. The decimal separator follows the current culture.
            LSIS.file_size.text = (fi.Length / 1000.0f).ToString("F2") + " Ko";
            // open_mode true marks entries of the open panel, while the save list sets it to
            // false.
            LSIS.open_mode = true;
        }
    }

    public void SaveFileUISetUp(string Source_Path)
    {
        Panel.SetActive(true);
        Panel_Sauvegarde.SetActive(true);

        foreach (Transform child in save_file_container)
        {
            Destroy(child.gameObject);
        }
        DirectoryInfo d = new DirectoryInfo(Source_Path);

        foreach (System.IO.FileInfo fi in d.GetFiles())
        {

            GameObject new_item = Instantiate(file_list_item, save_file_container);
            File_List_Item_Script LSIS = new_item.GetComponent<File_List_Item_Script>();
            LSIS.path = fi.FullName;
            LSIS.file_name.text = fi.Name;
            LSIS.file_size.text = (fi.Length / 1000.0f).ToString("F2") + " Ko";
            LSIS.open_mode = false;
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
        // The path is the fixed folder plus the raw field text, with no extension added, e.g.
        // field text notes.txt gives Documents/YourFolderName/notes.txt.
        Target_Path = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + "/YourFolderName/" + File_Name_Field.text;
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
        // Reopening the panel the request came from clears Target_Path and rebuilds the list, so
        // the deleted file no longer appears.
        File.Delete(Delete_path);

        if (Delete_mode == true)
        {
            OpenFile();
        }
        else
        {
            SaveFile(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + "/YourFolderName", "", "");
        }
    }
}
