/*
 * Holds the setup panel of the second module as a scene singleton: it is hidden when the scene
 * starts and shown when Start_Setup is called.
 */
using UnityEngine;
using SimpleJSON;

public class Module2_Setup_Manager : MonoBehaviour
{
    public GameObject Panel;

    private static Module2_Setup_Manager Module2_Setup_Window;

    /// <summary>
    /// Cached scene lookup that logs an error and returns null when no instance exists.
    /// </summary>
    public static Module2_Setup_Manager Instance()
    {
        if (!Module2_Setup_Window)
        {
            Module2_Setup_Window = FindObjectOfType(typeof(Module2_Setup_Manager)) as Module2_Setup_Manager;
            if (!Module2_Setup_Window)
            {
                Debug.LogError("There needs to be one active script on a GameObject in your scene.");
            }
        }

        return Module2_Setup_Window;
    }

    void Start ()
    {
        Panel.SetActive(false);
    }

    public void Start_Setup()
    {
        Panel.SetActive(true);
    }
}
