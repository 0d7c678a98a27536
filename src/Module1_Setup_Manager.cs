/*
 * Shows the module's setup panel on request: the panel is hidden when the scene starts and
 * Start_Setup opens it, while Instance looks the manager up in the scene.
 */
using GameDataEditor;
using UnityEngine;

public class Module1_Setup_Manager : MonoBehaviour
{

    public GameObject Panel;

    private static Module1_Setup_Manager Module1_Setup_Window;
    /// <summary>
    /// Cached after the first lookup; logs an error and returns null when none is active.
    /// </summary>
    public static Module1_Setup_Manager Instance()
    {

        if (!Module1_Setup_Window)
        {

            Module1_Setup_Window = FindObjectOfType(typeof(Module1_Setup_Manager)) as Module1_Setup_Manager;

            if (!Module1_Setup_Window)
            {
                Debug.LogError("There needs to be one active script on a GameObject in your scene.");
            }
        }
        return Module1_Setup_Window;
    }
    void Start()
    {

        Panel.SetActive(false);


    }

    public void Start_Setup()
    {
        Panel.SetActive(true);
    }
}
