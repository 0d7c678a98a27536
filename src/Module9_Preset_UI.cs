/*
 * Provides a cached lookup for module 9's preset window. Instance finds the first
 * Module9_Preset_UI in the scene and stores it statically, logging an error when none is active.
 * Setup_Content is its public setup entry point.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

using GameDataEditor;
using TMPro;

public class Module9_Preset_UI : MonoBehaviour
{
    static Module9_Preset_UI Module9_Preset_Window;
    public static Module9_Preset_UI Instance()
    {
        if (!Module9_Preset_Window)
        {
            Module9_Preset_Window = FindObjectOfType(typeof(Module9_Preset_UI)) as Module9_Preset_UI;
            if (!Module9_Preset_Window)
                Debug.LogError("There needs to be one active script on a GameObject in your scene.");
        }

        return Module9_Preset_Window;
    }
    public void Setup_Content()
    {

    }
}
