using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Audio;
using TMPro;
using GameDataEditor;

/// <summary>
/// Shares one Module14_Manager with other scripts by finding it in the scene on the first
/// Instance() call and caching it, and exposes public Retry, Continue and Close handlers for the
/// Endgame Panel buttons.
/// </summary>
public class Module14_Manager : MonoBehaviour
{
    static Module14_Manager Module14_Manager_Window;

    public static Module14_Manager Instance()
    {
        // Also false for a destroyed component, so a cache left from an unloaded scene triggers a
        // new search.
        if (!Module14_Manager_Window)
        {
            Module14_Manager_Window = FindObjectOfType(typeof(Module14_Manager)) as Module14_Manager;
            
            if (!Module14_Manager_Window)
                Debug.LogError("There needs to be one active script on a GameObject in your scene.");
        }

        return Module14_Manager_Window;
    }



    // Start is called before the first frame update
    void Start()
    {
        
    }



    // Buttons actions from the Endgame Panel

    public void Click_Button_Retry()
    {
        
    }

    public void Click_Button_Continue()
    {
        
    }


    public void Click_Button_Close()
    {
        
    }
}
