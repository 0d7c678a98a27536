/*
 * Shows a setup panel on request: the panel is hidden when the scene starts and shown again by
 * Start_Setup. Instance lets other scripts reach the scene's copy.
 */
using UnityEngine;
using GameDataEditor;

public class Module4_Setup_Manager : MonoBehaviour
{
    public GameObject Panel;

    // ****************************************************************
    // Can't use singleton thanks to DontDestroyOnLoad
    private static Module4_Setup_Manager Module4_Setup_Window;

    /// <summary>
    /// Caches the first active instance that FindObjectOfType finds; if there is none it logs an
    /// error and returns null.
    /// </summary>
    public static Module4_Setup_Manager Instance()
    {
        if (!Module4_Setup_Window)
        {
            Module4_Setup_Window = FindObjectOfType(typeof(Module4_Setup_Manager)) as Module4_Setup_Manager;
            if (!Module4_Setup_Window)
                Debug.LogError("There needs to be one active script on a GameObject in your scene.");
        }
        return Module4_Setup_Window;
    }
    // ****************************************************************

    // Start is called before the first frame update
    void Start()
    {
        Panel.SetActive(false);
    }

    public void Start_Setup()
    {
        Panel.SetActive(true);
    }
}
