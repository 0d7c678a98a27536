using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using TMPro;

public class DefaultScript : MonoBehaviour
{
    //==========energistrer dans la ram le script actif qui servira de singleton
    static DefaultScript DefaultScript_Window;

    //==========S'abonner à l'event
    private void OnEnable()
    {
        // Paired with the removal in OnDisable so that a disabled or destroyed instance is never
        // called by the static event.
        Initialization.GDEinitEvent += OnGDEinit;
    }

    //==========Se désabonner de l'event
    private void OnDisable()
    {
        Initialization.GDEinitEvent -= OnGDEinit;
    }

    //==========Singleton du script
    public static DefaultScript Instance()
    {
        if (!DefaultScript_Window)
        {
            // The scene is searched only while the cache is empty. FindObjectOfType skips inactive
            // objects, so null is returned after the error log.
            DefaultScript_Window = FindObjectOfType(typeof(DefaultScript)) as DefaultScript;
            if (!DefaultScript_Window)
                Debug.LogError("There needs to be one active script on a GameObject in your scene.");
        }
        return DefaultScript_Window;
    }

    //==========Event à l'initialisation de GDE
    void OnGDEinit()
    {
    }

    //=====creation de l'event
    public delegate void DefaultHandler();
    public static event DefaultHandler DefaultEvent;

    //=====methode de l'event
    public static void DefaultMethode()
    {
        // Raising an event that has no subscribers would throw, hence the null check.
        if (DefaultEvent != null)
            DefaultEvent();
    }

    
}
