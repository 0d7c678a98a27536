/*
 * Drives one row of a file list. Selecting a row first raises a shared static event that turns
 * every enabled row back to unselected, and then highlights this row. It then records its path in
 * Load_save_manager and enables either the Open button or the Save button with the file name.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using GameDataEditor;

public class File_List_Item_Script : MonoBehaviour
{
    public bool open_mode;
    public string path;
    public Image background;
    public Color select_color;
    public Color unselect_color;
    public TextMeshProUGUI file_name;
    public TextMeshProUGUI file_size;
    public GameObject Delete_button;

    //Event : signature entre le délégué (=modèle de comportement de l'event) et la méthode (=nos actions)
    public delegate void Reset_Color_Handler();
    /// <summary>
    /// Static, so one event is shared by every row. Each row subscribes while enabled.
    /// </summary>
    public static event Reset_Color_Handler Reset_Color_Event;

    private void OnEnable()
    {
        Reset_Color_Event += Unselect_File;
    }
    private void OnDisable()
    {
        Reset_Color_Event -= Unselect_File;
    }

    public void Select_File()
    {
        //on annule les autres selection
        if (Reset_Color_Event != null)
            Reset_Color_Event();

        Delete_button.SetActive(true);
        background.color = select_color;

        Load_save_manager.Instance().Target_Path = path;

        // Open mode only enables Open. Save mode also copies this row's name into the name field.
        if (open_mode)
        {
            Load_save_manager.Instance().Open_Button.interactable = true;
        }
        else
        {
            Load_save_manager.Instance().Save_Button.interactable = true;
            Load_save_manager.Instance().File_Name_Field.text = file_name.text;
        }
    }

    public void Unselect_File()
    {
        Delete_button.SetActive(false);
        background.color = unselect_color;
    }

    public void Delete_File()
    {
        // Passes the path and mode to the manager, which prepares the deletion.
        Load_save_manager.Instance().Prepare_Delete_File(path, open_mode);
    }


}
