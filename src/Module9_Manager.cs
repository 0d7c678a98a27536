/*
 * Module 9's scene manager lookup: Instance caches the first Module9_Manager found in the scene,
 * logging an error and returning null when none is active, and Retry, Continue and Close are
 * public button entry points.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

using GameDataEditor;
using UnityEngine.UI;
using UnityEngine.InputSystem;

public class Module9_Manager : MonoBehaviour
{
    /// <summary>
    /// A destroyed cached object tests false, so Instance searches the scene again after a reload.
    /// </summary>
    static Module9_Manager Module9_Manager_Window;
    public static Module9_Manager Instance()
    {
        if (!Module9_Manager_Window)
        {
            Module9_Manager_Window = FindObjectOfType(typeof(Module9_Manager)) as Module9_Manager;
            if (!Module9_Manager_Window)
                Debug.LogError("There needs to be one active script on a GameObject in your scene.");
        }

        return Module9_Manager_Window;
    }
    // Start is called before the first frame update
    void Start()
    {
    }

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
