/*
 * Shows the start or pause menu and starts, pauses, stops or leaves the typing test run by
 * Evaluateur_Manager. Start_Menu picks its layout from Evaluateur_Manager.GameStarted: Continue
 * once a test has begun, Start otherwise. Start opens it when the scene loads, and
 * Evaluateur_Manager reopens it on Escape and after results.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TMPro;

public class Menu_Manager : MonoBehaviour
{
    public GameObject Panel;
    public GameObject Start_Button;
    public GameObject Continue_Button;
    public GameObject Quit_Button;
    public GameObject Title_Text;

    //=====singleton du script
    static Menu_Manager Menu_Manager_Window;


    void OnEnable()
    {
    }

    void OnDisable()
    {
    }

    //=====RECUPERATION SCRIPT PRINCIPAL
    public static Menu_Manager Instance()
    {
        // Caches the first instance found. If none exists, it logs an error and returns null.
        if (!Menu_Manager_Window)
        {
            Menu_Manager_Window = FindObjectOfType(typeof(Menu_Manager)) as Menu_Manager;
            if (!Menu_Manager_Window)
                Debug.LogError("There needs to be one active script on a GameObject in your scene.");
        }
        return Menu_Manager_Window;
    }

    //=====DEMARRAGE SCENE
    void Start()
    {
        // GameStarted is false at scene start, so the first-start layout with title and Start is
        // shown.
        Start_Menu();
    }

    public void Start_Menu()
    {
        Panel.SetActive(true);

        //on distingue le 1er demarrage
        if (Evaluateur_Manager.Instance().GameStarted == true)
        {
            Start_Button.SetActive(false);
            Continue_Button.SetActive(true);
            Title_Text.SetActive(false);
            Quit_Button.SetActive(true);
        }
        else
        {
            Start_Button.SetActive(true);
            Continue_Button.SetActive(false);
            Title_Text.SetActive(true);
            Quit_Button.SetActive(true);
        }
    }

    public void Click_Start_Button()
    {
        Panel.SetActive(false);
        Evaluateur_Manager.Instance().Start_Game();
    }
    public void Click_Stop_Button()
    {
        // Clearing both flags stops timing and makes Start_Menu show Start again.
        Evaluateur_Manager.Instance().GameOn = false;
        Evaluateur_Manager.Instance().GameStarted = false;
        Start_Menu();
    }
    public void Click_Continue_Button()
    {
        Panel.SetActive(false);
        // Only GameOn is set, because GameStarted stayed true during the pause. The timer resumes
        // from its paused value.
        Evaluateur_Manager.Instance().GameOn = true;
    }
    public void Click_Close_Button()
    {
        // Leaves the test by loading the "Main_Menu" scene.
        SceneManager.LoadScene("Main_Menu");
    }
}
