/*
 * Holds a panel that is hidden when the scene starts and shown by Start_Setup, and Instance finds
 * and caches the scene's manager.
 */
using UnityEngine;

public class Module_3_Setup_Manager : MonoBehaviour
{
    public GameObject Panel;
    static Module_3_Setup_Manager Module_3_Setup_Window;

    public static Module_3_Setup_Manager Instance()
    {
        if (!Module_3_Setup_Window)
        {
            Module_3_Setup_Window = FindObjectOfType(typeof(Module_3_Setup_Manager)) as Module_3_Setup_Manager;
            if (!Module_3_Setup_Window)
                Debug.LogError("There needs to be one active script on a GameObject in your scene.");
        }

        return Module_3_Setup_Window;
    }
    void Start()
    {
        Panel.SetActive(false);
    }

    /// <summary>
    /// Only shows the panel; nothing in this class hides it again.
    /// </summary>
    public void Start_Setup()
    {
        Panel.SetActive(true);
    }


}
