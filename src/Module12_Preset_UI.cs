using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Audio;
using GameDataEditor;
using Crosstales.FB;

/// <summary>
/// Shares one Module12_Preset_UI with other scripts: Instance() searches the scene on first use and
/// keeps the component in a static field.
/// </summary>
public class Module12_Preset_UI : MonoBehaviour
{


    private static Module12_Preset_UI Module12_Preset_Window;

    public static Module12_Preset_UI Instance()
    {
        if (!Module12_Preset_Window)
        {
            Module12_Preset_Window = FindObjectOfType(typeof(Module12_Preset_UI)) as Module12_Preset_UI;
            
            // Instance() returns null after this log, so callers should check it.
            if (!Module12_Preset_Window)
                Debug.LogError("There needs to be one active script on a GameObject in your scene.");
        }

        return Module12_Preset_Window;
    }

    public void Setup_Content()
    {


    }





}
