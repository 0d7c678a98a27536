using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Audio;
using GameDataEditor;
using Crosstales.FB;

/// <summary>
/// Shares one Module15_Preset_UI with other scripts: Instance() looks the component up in the scene
/// on first use and reuses the static reference afterwards.
/// </summary>
public class Module15_Preset_UI : MonoBehaviour
{


    private static Module15_Preset_UI Module15_Preset_Window;

    public static Module15_Preset_UI Instance()
    {
        // Unity treats a destroyed component as false, so the search runs again after a scene
        // reload.
        if (!Module15_Preset_Window)
        {
            Module15_Preset_Window = FindObjectOfType(typeof(Module15_Preset_UI)) as Module15_Preset_UI;
            
            if (!Module15_Preset_Window)
                Debug.LogError("There needs to be one active script on a GameObject in your scene.");
        }

        return Module15_Preset_Window;
    }

    public void Setup_Content()
    {


    }





}
