/*
 * Runs one timed round: it loads the player's preset, sets up the meters, spawns capsules at
 * randomly chosen "deploy" slots under a container, and tracks points, lives, elapsed time and
 * letters typed. A round starts about four seconds after Start_Game, when the intro coroutine sets
 * GameOn and GameStarted. Capsules report back through Reussite and Echec. Update ends the round
 * on time, lives or points, and End_Game computes a typing speed, stores it in the profile and
 * shows the result screen. GameOn alone is cleared for the pause menu, while GameStarted marks a
 * round in progress.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine.SceneManagement;
using TMPro;
using GameDataEditor;

public class Module6_Manager : MonoBehaviour
{
    public GameObject Setup_Window;

    public GDEProfilsData My_Profil;
    public GDEModule_PresetsData My_Module;

    public bool GameOn = false;
    public bool GameStarted = false;
    public GameObject Panel;
    public GameObject Buttons_Panel;
    public GameObject Button_Continue;

    public Transform Sprite_Capsule_Container;
    public GameObject Module6_Sprite_Capsule;

    public GameObject Button_Start;
    public GameObject Button_Menu;


    /// <summary>
    /// Counts seconds played while the round runs, in step with Timer.
    /// </summary>
    public float MPM_Timer = 0f;
    public float Timer;
    public int Points;
    public int Lifes;
    public Transform Middle_Feedback_Transform;
    public GameObject Start_Game_Feedback;
    public GameObject End_Game_Feedback;
    
    /// <summary>
    /// Letters typed this round. It feeds the speed computed at the end.
    /// </summary>
    public int Letters_Count;
    public AudioClip Error_Sound;
    public AudioClip End_Sound;

    /// <summary>
    /// Pool of words for drawing, shared with other scripts.
    /// </summary>
    public List<string> Remaining_Words = new List<string>();

    #region Singleton
    private static Module6_Manager Module6_Manager_Window;
    public static Module6_Manager Instance()
    {
        if (!Module6_Manager_Window)
        {
            Module6_Manager_Window = FindObjectOfType(typeof(Module6_Manager)) as Module6_Manager;
            if (!Module6_Manager_Window)
            { Debug.LogError("There needs to be one active script on a GameObject in your scene."); }
        }

        return Module6_Manager_Window;
    }
    #endregion Singleton
    
    void Start()
    {
        My_Profil = new GDEProfilsData(Initialization.Active_Profil);
        // In automatic mode the preset comes from Support for game 6; otherwise it comes from the
        // profile's chosen preset.
        if (My_Profil.mode_automatique) { My_Module = new GDEModule_PresetsData(Support.Instance().Get_Auto_Preset(6)); }
        else { My_Module = new GDEModule_PresetsData(My_Profil.Ref_Module6); }

        Game_Description_Script.Instance().Setup(My_Module.Key);

        // A limit of 0 disables that rule, so its meter is hidden. Time, points and lives all
        // follow this rule.
        if (My_Module.Max_Lifes > 0) { Life_Meter_Script.Instance().Init(My_Module.Max_Lifes, true); }
        else { Life_Meter_Script.Instance().Hide(); }

        if (My_Module.End_Points > 0) { Point_Meter_Script.Instance().Init(My_Module.End_Points); }
        else { Point_Meter_Script.Instance().Hide(); }

        if (My_Module.Max_Game_Duration > 0) { Time_Meter_Script.Instance().Init(My_Module.Max_Game_Duration); }
        else { Time_Meter_Script.Instance().Hide(); }

        Camera.main.backgroundColor = Support.Instance().List2Color(My_Module.UI_Bg_Color);
        Game_Sounds.Instance().Setup(My_Module.Key);
    }
        
    public void Start_Game()
    {
        Setup_Window.SetActive(false);
        Panel.SetActive(true);

        Letters_Count = 0;
        Timer = 0f;
        MPM_Timer = 0f;
        Points = 0;
        Lifes = My_Module.Max_Lifes;

        foreach (Transform child in Sprite_Capsule_Container)
        {
            // Children named "deploy" are spawn slots and are kept. Everything else under the
            // container is a capsule from an earlier round and is destroyed.
            if (!child.name.Contains("deploy")) { Destroy(child.gameObject); }
        }
        
        Game_Sounds.Instance().Start_Sound();

        StartCoroutine(Start_Game_Event(3.5f));

        Button_Menu.SetActive(false);
    }

    private IEnumerator Start_Game_Event(float Delay = 0f)
    {
        yield return new WaitForSeconds(0.5f);

        Instantiate(Start_Game_Feedback, Middle_Feedback_Transform);
        // With Delay = 3.5: 0.5 s, then the start feedback, then 1.5 s and 2 s, so play begins 4 s
        // after Start_Game.
        yield return new WaitForSeconds(Delay - 2f);

        yield return new WaitForSeconds(2f);
        GameOn = true;
        GameStarted = true;

        int number = 0;
        // Speed keys map to capsule counts: immobile 6, slow 8, normal 10, fast 12. A later match
        // overrides an earlier one, and no match gives 0 capsules.
        if (My_Module.Module_List2.Contains("vitesse_immobile")) { number = 6; }
        if (My_Module.Module_List2.Contains("vitesse_lente")) { number = 8; }
        if (My_Module.Module_List2.Contains("vitesse_normale")) { number = 10; }
        if (My_Module.Module_List2.Contains("vitesse_rapide")) { number = 12; }

        Pop_Capsules(number);

        Button_Menu.SetActive(true);
    }

    void Update ()
    {
        if (GameOn && GameStarted)
        {
            Update_UI_Meters();

            Timer += Time.deltaTime;
            MPM_Timer += Time.deltaTime;

            if (My_Module.Max_Game_Duration > 0) { Time_Meter_Script.Instance().Change(Timer); }
            // The round ends once Timer passes the duration limit, but only when a limit is set.
            if (Timer > My_Module.Max_Game_Duration && My_Module.Max_Game_Duration > 0) { End_Game(); }

            Update_UI_Meters();
            if (Lifes <= 0 && My_Module.Max_Lifes > 0) { End_Game(); }
            else if (Points >= My_Module.End_Points && My_Module.End_Points > 0) { End_Game(); }

            // The meters flip once per press of Tab, however long it is held.
            if (UnityEngine.InputSystem.Keyboard.current.tabKey.wasPressedThisFrame)
            {
                if (My_Module.Max_Lifes > 0) { Life_Meter_Script.Instance().gameObject.SetActive(!Life_Meter_Script.Instance().gameObject.activeSelf); }
                if (My_Module.End_Points > 0) { Point_Meter_Script.Instance().gameObject.SetActive(!Point_Meter_Script.Instance().gameObject.activeSelf); }
                if (My_Module.Max_Game_Duration > 0) { Time_Meter_Script.Instance().gameObject.SetActive(!Time_Meter_Script.Instance().gameObject.activeSelf); }
            }
        }
    }

    /// <summary>
    /// Pauses without ending the round. GameStarted stays set, so Continue is offered only when a
    /// round is in progress.
    /// </summary>
    public void ActiveMenu()
    {
        GameOn = false;
        Button_Continue.SetActive(GameStarted);
        Buttons_Panel.SetActive(true);
    }
    
    public void Pop_Capsules(int nbr)
    {
        // Non-"deploy" children are cleared, and the slots are gathered into a list.
        List<Transform> Deploy_Container = new List<Transform>();
        foreach (Transform child in Sprite_Capsule_Container)
        {
            if (!child.name.Contains("deploy")) { Destroy(child.gameObject); }
            else { Deploy_Container.Add(child); }
        }

        // Each slot is removed after it is picked, so the nbr capsules land on distinct slots.
        for(int i1 = 1; i1 < nbr + 1; i1++)
        {
            int rand = UnityEngine.Random.Range(0, Deploy_Container.Count);
            Transform New_Transform = Deploy_Container[rand];
            Deploy_Container.Remove(New_Transform);

            Pop_Capsule("", New_Transform);
        }
    }

    public void Pop_Capsule(string size, Transform my_transform = null)
    {
        // Without a given slot, any "deploy" slot is chosen at random, even one that already holds
        // a capsule.
        if (my_transform == null)
        {
            List<Transform> Deploy_Container = new List<Transform>();
            foreach (Transform child in Sprite_Capsule_Container)
            {
                if (child.name.Contains("deploy")) { Deploy_Container.Add(child); }
            }

            int rand = UnityEngine.Random.Range(0, Deploy_Container.Count);
            my_transform = Deploy_Container[rand];
        }

        GameObject New_Capsule = Instantiate(Module6_Sprite_Capsule, Sprite_Capsule_Container);
        New_Capsule.transform.position = my_transform.position;

        Module6_Sprite_Capsule_Script New_Capsule_Script = New_Capsule.GetComponent<Module6_Sprite_Capsule_Script>();
        // The capsule gets this manager and is configured with the current preset and size.
        New_Capsule_Script.My_Manager = this;
        New_Capsule_Script.Setup(My_Module.Key, size);
    }

    public void Update_UI_Meters()
    {
        if (My_Module.Max_Lifes > 0) { Life_Meter_Script.Instance().Change(Lifes); }
        if (My_Module.End_Points > 0) { Point_Meter_Script.Instance().Change(Points); }
        
    }

    public void End_Game()
    {
        // A round ends once: a second end condition met in the same frame finds it over.
        if (!GameStarted) { return; }

        Game_Sounds.Instance().Stop_Sound();

        GameOn = false;
        GameStarted = false;
        
        foreach (Transform child in Sprite_Capsule_Container)
        {
            if (!child.name.Contains("deploy")) { Destroy(child.gameObject); }
        }

        Debug.Log("FEEDBACK FIN MODULE");
        // Top_Speed is the best earlier record, or -1 when there is none. It is taken before this
        // round's speed is added.
        float Top_Speed = -1f;
        if(My_Profil.Module6_Speed_Records.Count > 0)
        {
            Top_Speed = Mathf.Max(My_Profil.Module6_Speed_Records.ToArray());
        }
        // Speed is words per minute, counting six letters as one word. For example, 300 letters in
        // 120 s gives (60/120) × (300/6) = 25.
        StartCoroutine(End_Game_Event((60f / Timer) * (Letters_Count / 6f), Top_Speed));
        
        // The result screen always appears, but a round with no letters typed is not recorded or
        // saved.
        if (Letters_Count == 0) { return; }

        Debug.Log("STATS FIN MODULE");
        My_Profil.Module6_Speed_Records.Add((60f / Timer) * (Letters_Count / 6f));
        My_Profil.Set_Module6_Speed_Records();

        // The date is stored beside the speed, as year-month-day, in the profile's parallel record
        // lists.
        My_Profil.Module6_Date_Records.Add(System.DateTime.Now.ToString("yyyy-MM-dd"));
        My_Profil.Set_Module6_Date_Records();

        GDE_save_manager.Instance().Save(false);
    }

    private IEnumerator End_Game_Event(float Speed, float Top_Speed)
    {
        // The end sound plays only when the profile's son_victoire flag is false.
        if (!My_Profil.son_victoire)
            Camera.main.GetComponent<AudioSource>().PlayOneShot(End_Sound, 0.5f);

        yield return new WaitForSeconds(0.5f);

        MPM_End_Game_Feedback My_Feedback = Instantiate(End_Game_Feedback, Middle_Feedback_Transform).GetComponent<MPM_End_Game_Feedback>();
        string Points_String = "";
        // Limits are shown as "value sur limit", such as "7 sur 10". They are left empty when that
        // limit is off.
        if(My_Module.End_Points > 0) {  Points_String = Points.ToString() + " sur " + My_Module.End_Points.ToString(); }

        string Lifes_String = "";
        if(My_Module.Max_Lifes > 0) {  Lifes_String = Lifes.ToString() + " sur " + My_Module.Max_Lifes.ToString(); }
        My_Feedback.Setup_Content(My_Profil.Key, Top_Speed, Speed, Timer, Points_String, Lifes_String);
    }

    public void Reussite(int pts, string size = "")
    {
        // With Module_bool1, a hit capsule splits: large gives two medium, medium gives two small,
        // and small gives none. Without it, each hit spawns one replacement capsule.
        if (My_Module.Module_bool1)
        {
            if (size == "taille_grande")
            {
                Pop_Capsule("taille_moyenne");
                Pop_Capsule("taille_moyenne");
            }
            else if (size == "taille_moyenne")
            {
                Pop_Capsule("taille_petite");
                Pop_Capsule("taille_petite");
            }
        }
        else
        {
            Pop_Capsule("");
        }

        Points += pts;
    }

    public void Echec()
    {
        Lifes--;
    }

    /// <summary>
    /// Flags are cleared before Start_Game, so Update stops until the intro coroutine starts the
    /// new round.
    /// </summary>
    public void Click_Button_Retry()
    {
        GameOn = false;
        GameStarted = false;
        Buttons_Panel.SetActive(false);
        Start_Game();
    }

    public void Click_Button_Continue()
    {
        Buttons_Panel.SetActive(false);
        // Play resumes only if a round is in progress. After a round has ended, the menu is simply
        // closed.
        if (GameStarted) { GameOn = true; }
    }
    
    public void Click_Button_Close()
    {
        SceneManager.LoadScene("Main_Menu");
    }
}
