/*
 * Shows the module-6 setup panel on request: Start hides it and Start_Setup shows it. Instance
 * finds the first such manager in the scene, caches it statically and logs an error when none is
 * active.
 */
using UnityEngine;

using GameDataEditor;
using UnityEngine.SceneManagement;

public class Module6_Setup_Manager : MonoBehaviour
{
    public GameObject Panel;

    static Module6_Setup_Manager Module6_Setup_Window;
    public static Module6_Setup_Manager Instance()
    {
        if (!Module6_Setup_Window)
        {
            Module6_Setup_Window = FindObjectOfType(typeof(Module6_Setup_Manager)) as Module6_Setup_Manager;
            if (!Module6_Setup_Window)
                Debug.LogError("There needs to be one active script on a GameObject in your scene.");
        }

        return Module6_Setup_Window;
    }

    // Start is called before the first frame update
    void Start()
    {
        Panel.SetActive(false);
    }

    public void Start_Setup()
    {
        // Start_Setup has to come after Start, or Start hides the panel again.
        Panel.SetActive(true);
    }
}
