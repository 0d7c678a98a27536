/*
 * Gives the module-7 scene a lookup to its manager. Instance searches the scene once for a
 * Module7_Manager, caches it statically, and logs an error and returns null if none is active.
 * Retry, Continue and Close are public button entry points.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

using GameDataEditor;
using UnityEngine.UI;
using UnityEngine.InputSystem;

public class Module7_Manager : MonoBehaviour
{
    /// <summary>
    /// The static cache outlives a scene load, but a destroyed object compares as false in Unity's
    /// bool check, so Instance searches again after a reload.
    /// </summary>
    static Module7_Manager Module7_Manager_Window;
    public static Module7_Manager Instance()
    {
        if (!Module7_Manager_Window)
        {
            Module7_Manager_Window = FindObjectOfType(typeof(Module7_Manager)) as Module7_Manager;
            if (!Module7_Manager_Window)
                Debug.LogError("There needs to be one active script on a GameObject in your scene.");
        }

        return Module7_Manager_Window;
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
