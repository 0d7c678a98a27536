/*
 * Provides a cached lookup for module 7's preset window. Instance finds the first
 * Module7_Preset_UI in the scene and stores it statically, logging an error when none is active.
 * Setup_Content is its public setup entry point.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

using GameDataEditor;
using TMPro;


public class Module7_Preset_UI : MonoBehaviour
{
    static Module7_Preset_UI Module7_Preset_Window;
    public static Module7_Preset_UI Instance()
    {
        if (!Module7_Preset_Window)
        {
            Module7_Preset_Window = FindObjectOfType(typeof(Module7_Preset_UI)) as Module7_Preset_UI;
            if (!Module7_Preset_Window)
                Debug.LogError("There needs to be one active script on a GameObject in your scene.");
        }

        return Module7_Preset_Window;
    }

    public void Setup_Content()
    {

    }
}
