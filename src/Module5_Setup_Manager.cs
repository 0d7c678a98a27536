/*
 * Holds a singleton that hides a setup panel at scene start and shows it again when Start_Setup is
 * called.
 */
using UnityEngine;
 
public class Module5_Setup_Manager : MonoBehaviour 
{
    public GameObject Panel;


    //-Initialisation Singleton
    private static Module5_Setup_Manager Module5_Setup_Window;
    /// <summary>
    /// Finds the instance lazily on first call and caches it. An error is logged if none is active.
    /// </summary>
    public static Module5_Setup_Manager Instance()
    {
        if (!Module5_Setup_Window)
        {
            Module5_Setup_Window = FindObjectOfType(typeof(Module5_Setup_Manager)) as Module5_Setup_Manager;
            if (!Module5_Setup_Window)
            { Debug.LogError("There needs to be one active script on a GameObject in your scene."); }
        }

        return Module5_Setup_Window;
    }
    // ---- 
    void Start()
    {
        Panel.SetActive(false);
    }

    public void Start_Setup()
    {
        Panel.SetActive(true);
    }

}
