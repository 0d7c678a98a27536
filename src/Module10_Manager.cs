/*
 * Shares one Module10_Manager with other scripts by finding it in the scene on the first
 * Instance() call and caching it, and exposes public Retry, Continue and Close handlers for the
 * Endgame Panel buttons.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Audio;
using TMPro;
using GameDataEditor;

public class Module10_Manager : MonoBehaviour
{
    static Module10_Manager Module10_Manager_Window;

    public static Module10_Manager Instance()
    {
        if (!Module10_Manager_Window)
        {
            Module10_Manager_Window = FindObjectOfType(typeof(Module10_Manager)) as Module10_Manager;
            
            // Instance() still returns null after this log, so callers must check its result
            // before use.
            if (!Module10_Manager_Window)
                Debug.LogError("There needs to be one active script on a GameObject in your scene.");
        }

        return Module10_Manager_Window;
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
