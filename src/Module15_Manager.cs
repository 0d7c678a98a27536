using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Audio;
using TMPro;
using GameDataEditor;

/// <summary>
/// Shares one Module15_Manager with other scripts through Instance(), which searches the scene once
/// and caches the result, and exposes public Retry, Continue and Close handlers for the Endgame
/// Panel buttons.
/// </summary>
public class Module15_Manager : MonoBehaviour
{
    static Module15_Manager Module15_Manager_Window;

    public static Module15_Manager Instance()
    {
        if (!Module15_Manager_Window)
        {
            Module15_Manager_Window = FindObjectOfType(typeof(Module15_Manager)) as Module15_Manager;
            
            // FindObjectOfType ignores inactive objects, so a disabled manager also ends here,
            // with null returned.
            if (!Module15_Manager_Window)
                Debug.LogError("There needs to be one active script on a GameObject in your scene.");
        }

        return Module15_Manager_Window;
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
