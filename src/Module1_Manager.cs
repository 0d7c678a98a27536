/*
 * Runs one round of a letter-typing game. Start loads the active profile and the module preset it
 * uses, and Start_Game resets meters, counters, the letter pool and spawned capsules before a
 * coroutine opens play about four seconds later. While play runs, Update checks the life, point
 * and duration limits, pops letter capsules on a per-minute timer and handles Escape and Tab,
 * while Game_InputField_Change judges each typed character against current_letter and raises
 * Caractere_Event on a hit. End_Game stops the round once, shows the result and stores a speed
 * record; the menu buttons log the round, then restart it or leave the scene.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using GameDataEditor;
using TMPro;
using UnityEngine.UI;
using UnityEngine.InputSystem;


public class Module1_Manager : MonoBehaviour
{
    [Header("My own data")]
    public GDEProfilsData My_Profil;
    public GDEModule_PresetsData My_Module;

    /// <summary>
    /// current_letter is the letter the player must type now; next_letter is drawn one step ahead
    /// so it can be shown before it becomes current.
    /// </summary>
    [Header("Game Data")]
    public string current_letter;
    public string next_letter;

    [Header("About Next Letter")]
    public GameObject Module1_Next_Letter_Capsule;

    /// <summary>
    /// GameOn is cleared while the menu is open and at the end; GameStarted is true only from the
    /// end of the start delay until End_Game or a retry, so Continue can resume only a round still
    /// running. Update and typing need both.
    /// </summary>
    [Header("general")]
    public bool GameOn;
    private bool GameStarted;
    public GameObject Panel;
    public GameObject Buttons_Panel;
    public GameObject Button_Continue;
    /// <summary>
    /// Holds every drawn letter not yet typed correctly: Pick_Up_Letter adds each draw, a hit
    /// removes one copy, Start_Game clears it.
    /// </summary>
    public List<string> Active_Letters = new List<string>();


    [Header("Actions")]
    public InputField Game_InputField;
    public Image Background_Color;
    public Transform Sprite_Capsule_Container;
    public GameObject Sprite_Capsule;
    public GameObject Button_Start;
    public GameObject Button_Menu;

    /// <summary>
    /// MPM_Timer counts seconds since the last timed capsule and is zeroed on each pop; Timer
    /// counts the whole round and feeds the duration limit and the speed.
    /// </summary>
    [Header("timer stuffs")]
    public float MPM_Timer;
    public float Timer;

    /// <summary>
    /// Letter_List is the pool still to draw from; Pick_Up_Letter refills it from the preset's
    /// Module_List1 when it runs empty.
    /// </summary>
    [Header("Content creation")]
    public List<string> Letter_List = new List<string>();


    [Header("Points stuffs")]
    public int Points;
    /// <summary>
    /// Starts at Max_Lifes and drops only on a wrong character; with Max_Lifes at 0 it goes
    /// negative without ending the round.
    /// </summary>
    public int Lifes;

    [Header("Feedbacks")]
    public Transform Middle_Feedback_Transform;
    public GameObject Start_Game_Feedback;
    public GameObject End_Game_Feedback;

    [Header("Bips")]
    public AudioClip Error_Sound;
    public AudioClip End_Sound;

    // Events
    public delegate void Caractere_Handler(string Caractere);
    /// <summary>
    /// Static, so listeners subscribe without a reference to the manager; it is raised only for a
    /// correct character, with that character.
    /// </summary>
    public static event Module1_Manager.Caractere_Handler Caractere_Event;

    void OnEnable()
    {

    }
    void OnDisable()
    {

    }

    private static Module1_Manager Module1_Window;
    /// <summary>
    /// Caches the scene copy; Unity's overloaded ! also treats a destroyed object as missing, so a
    /// stale cache is looked up again. Logs an error and returns null when no active
    /// Module1_Manager exists.
    /// </summary>
    public static Module1_Manager Instance()
    {

        if (!Module1_Window)
        {

            Module1_Window = FindObjectOfType(typeof(Module1_Manager)) as Module1_Manager;

            if (!Module1_Window)
            {
                Debug.LogError("There needs to be one active script on a GameObject in your scene.");
            }
        }
        return Module1_Window;
    }

    void Start()
    {
        // The preset chosen below gives My_Module.Key, which later setup calls for description,
        // sounds and capsules all receive.
        My_Profil = new GDEProfilsData(Initialization.Active_Profil);


        // Module si en mode automatique
        if (My_Profil.mode_automatique)
        {
            // Automatic mode takes auto preset 1 from Support; otherwise the profile's own Module1
            // preset key is used.
            My_Module = new GDEModule_PresetsData(Support.Instance().Get_Auto_Preset(1));
        }
        else
        {
            My_Module = new GDEModule_PresetsData(My_Profil.Ref_Module1);
        }

        Debug.Log("Parametrage chargé = " + My_Module.Key);

        Game_Description_Script.Instance().Setup(My_Module.Key);
    }
    public void Start_Game()
    {
        Panel.SetActive(true);


        // A limit of 0 turns its meter off: it is hidden here, and Update, Update_UI_Meters and
        // the Tab toggle also skip it.
        if (My_Module.Max_Lifes > 0)
        {
            Life_Meter_Script.Instance().Init(My_Module.Max_Lifes, true);
        }
        else
        {
            Life_Meter_Script.Instance().Hide();
        }

        if (My_Module.End_Points > 0)
        {
            Point_Meter_Script.Instance().Init(My_Module.End_Points);
        }
        else
        {
            Point_Meter_Script.Instance().Hide();
        }


        if (My_Module.Max_Game_Duration > 0)
        {
            Time_Meter_Script.Instance().Init(My_Module.Max_Game_Duration);
        }
        else
        {
            Time_Meter_Script.Instance().Hide();
        }

        Background_Color.color = Support.Instance().List2Color(My_Module.UI_Bg_Color);
        // When UI_Bg_Image is set the sprite is dropped, leaving only the plain color from
        // UI_Bg_Color.
        if (My_Module.UI_Bg_Image)
        {
            Background_Color.sprite = null;
        }

        Game_Sounds.Instance().Setup(My_Module.Key);

        // Refilling before the Pick_Up_Letter call below means a retry draws from the full list
        // again, not from what the last round left.
        Reset_Letter_List();

        Timer = 0;
        MPM_Timer = 0;
        Points = 0;
        Lifes = My_Module.Max_Lifes;



        Active_Letters.Clear();

        // Destroy  trash
        foreach (Transform t in Sprite_Capsule_Container)
        {
            // Capsules left from a previous round are removed so a retry starts with an empty
            // container.
            Destroy(t.gameObject);
        }

        Game_Sounds.Instance().Start_Sound();
        Button_Menu.SetActive(false);
        Game_InputField.ActivateInputField();// en cas de manipulation de action input field alors hop
        // Only next_letter is drawn here; current_letter is set when the first capsule pops at the
        // end of the start delay.
        next_letter = Pick_Up_Letter();
        Cursor_Manager.Instance().is_active(false);//cache le curseur




        // Play opens after 0.5 + 3.5 = 4 seconds; until then GameOn is false, so Update and typing
        // do nothing.
        StartCoroutine(Start_Game_Event(3.5f));


    }
    /// <summary>
    /// Waits half a second, shows the start feedback, waits Delay more, then opens play and spawns
    /// the first capsule; the menu button comes back only once play is open.
    /// </summary>
    IEnumerator Start_Game_Event(float Delay = 0)
    {
        yield return new WaitForSeconds(0.5f);
        // feedback depart
        Instantiate(Start_Game_Feedback, Middle_Feedback_Transform);


        // Drop down wait delay
        yield return new WaitForSeconds(Delay);

        GameOn = true;
        GameStarted = true;


        Focus_Game_InputField();
        Pop_Capsule();

        Button_Menu.SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {

        if (!GameOn || !GameStarted)
        {
            return;
        }
        // Meters are refreshed before the limit checks, so the last change shows when the round
        // ends.
        Update_UI_Meters();

        // Si il n' y a plus de vie
        if (Lifes <= 0 & My_Module.Max_Lifes > 0)
        {
            End_Game();
        }
        // Si on a atteint le score
        else if (Points >= My_Module.End_Points & My_Module.End_Points > 0)
        {
            // Sets the meter to the exact target even when Points overshot it.
            Point_Meter_Script.Instance().Change(My_Module.End_Points);
            End_Game();
        }

        // Si le timer 
        if (MPM_Timer > 60 / My_Module.MPM & !My_Module.Module_bool2)
        {
            // Capsules are spaced 60 / MPM seconds apart, so with MPM at 30 one pops once
            // MPM_Timer passes 2 seconds. In continuous mode (Module_bool2) this timer never pops.
            Pop_Capsule();
            MPM_Timer = 0;
        }

        // Both timers grow after the pop check, so it sees the total up to last frame, while the
        // duration check below already includes this frame.
        Timer += Time.deltaTime;
        MPM_Timer += Time.deltaTime;


        if (My_Module.Max_Game_Duration > 0)
        {
            Time_Meter_Script.Instance().Change(Timer);
        }


        if (Timer > My_Module.Max_Game_Duration & My_Module.Max_Game_Duration > 0)
        {
            End_Game();
        }


        // isPressed stays true while the key is held, but ActiveMenu clears GameOn, so the early
        // return stops it repeating on later frames.
        if (Keyboard.current.escapeKey.isPressed)
        {
            ActiveMenu();
        }



        // Tab toggles the meters once per press, however long it is held. Only meters whose
        // limit is on are toggled.
        if (Keyboard.current.tabKey.wasPressedThisFrame)
        {

            if (My_Module.Max_Lifes > 0)
            {
                Life_Meter_Script.Instance().gameObject.SetActive(!Life_Meter_Script.Instance().gameObject.activeSelf);
            }

            if (My_Module.End_Points > 0)
            {
                Point_Meter_Script.Instance().gameObject.SetActive(!Point_Meter_Script.Instance().gameObject.activeSelf);
            }

            if (My_Module.Max_Game_Duration > 0)
            {
                Time_Meter_Script.Instance().gameObject.SetActive(!Time_Meter_Script.Instance().gameObject.activeSelf);
            }
        }

    }


    /// <summary>
    /// Pauses the round and opens the button panel; Continue is hidden once the round has ended.
    /// </summary>
    public void ActiveMenu()
    {
        GameOn = false;

        Button_Continue.SetActive(GameStarted);

        Buttons_Panel.SetActive(true);
    }
    /// <summary>
    /// The limits are checked again here, so no capsule is spawned once a limit is reached.
    /// </summary>
    public void Pop_Capsule()
    {

        // Si il n' y a plus de vie
        if (Lifes <= 0 & My_Module.Max_Lifes > 0)
        {
            End_Game();
            return;
        }
        // Si on a atteint le score
        else if (Points >= My_Module.End_Points & My_Module.End_Points > 0)
        {
            End_Game();
            return;
        }

        // A capsule is spawned in both modes: on each hit in continuous mode (Module_bool2), on the
        // MPM timer otherwise. current_letter moves to the letter just shown and a new one is drawn
        // ahead.
        Instantiate(Sprite_Capsule, Sprite_Capsule_Container).GetComponent<Module1_Sprite_Capsule_Script>().Setup(My_Module.Key, next_letter);

        current_letter = next_letter;
        next_letter = Pick_Up_Letter();

        // With Module_bool4 a faded preview of next_letter is added; it removes itself when
        // current_letter is typed correctly.
        if (My_Module.Module_bool4)
        {
            Instantiate(Module1_Next_Letter_Capsule, Sprite_Capsule_Container).GetComponent<Module1_Next_Letter_Script>().Setup(My_Module.Key, current_letter, next_letter);
        }

    }

    /// <summary>
    /// Draws one letter from the pool and records it in Active_Letters. Without Module_bool1 index
    /// 0 is always taken, so letters come in list order: with Module_List1 = [a, b, c] the draws
    /// are a, b, c, then the pool refills and a comes again. With it, Random.Range(0, Count) picks
    /// any index, the upper bound excluded.
    /// </summary>
    private string Pick_Up_Letter()
    {
        // L'arbre ce vide
        if (Letter_List.Count == 0)
        {
            Reset_Letter_List();
        }

        int r = 0;
        if (My_Module.Module_bool1)
        {
            r = UnityEngine.Random.Range(0, Letter_List.Count);
        }

        string Letter = Letter_List[r];

        Active_Letters.Add(Letter_List[r]);
        Letter_List.RemoveAt(r);

        return Letter;
    }

    /// <summary>
    /// Only meters whose limit is on are updated; the time meter is pushed from Update itself.
    /// </summary>
    public void Update_UI_Meters()
    {
        if (My_Module.Max_Lifes > 0)
        {
            Life_Meter_Script.Instance().Change(Lifes);
        }

        if (My_Module.End_Points > 0)
        {
            Point_Meter_Script.Instance().Change(Points);
        }
    }
    /// <summary>
    /// Stops play, sound and typing, clears capsules, shows the cursor and reports the end, then
    /// shows the result and stores this round's speed.
    /// </summary>
    public void End_Game()
    {
        // A round ends once: a second end condition met in the same frame finds it over.
        if (!GameStarted)
        {
            return;
        }

        Game_Sounds.Instance().Stop_Sound();
        Game_InputField.DeactivateInputField();
        GameOn = false;
        GameStarted = false;

        //Nettoyage 
        foreach (Transform t in Sprite_Capsule_Container)
        {
            Destroy(t.gameObject);
        }

        Cursor_Manager.Instance().is_active(true);

        //log
        Monitoring.Instance().Action_End_Module(1);

        // recupere le record
        float Top_Speed = -1;
        // Top_Speed is read before this round's speed is added, so the feedback compares against
        // earlier rounds only; -1 stays when no record exists.
        if (My_Profil.Module1_Speed_Records.Count > 0)
        {
            Top_Speed = Mathf.Max(My_Profil.Module1_Speed_Records.ToArray());
        }

        // Speed is 10 / Timer * Points: 30 points over 60 seconds gives 10 / 60 * 30 = 5.
        StartCoroutine(End_Game_Event(10f / Timer * Points, Top_Speed));




        // achiev
        Achievements_Manager.Instance().Add_Achievement("Reussite_01", 1, 0);
        Achievements_Manager.Instance().Add_Achievement("Reussite_02", 1, 0);
        Achievements_Manager.Instance().Add_Achievement("Reussite_03", 1, 0);
        Achievements_Manager.Instance().Add_Achievement("Reussite_04", 1, 0);
        Achievements_Manager.Instance().Add_Achievement("Reussite_05", 1, 0);
        Achievements_Manager.Instance().Add_Achievement("Reussite_06", 1, 0);
        Achievements_Manager.Instance().Add_Achievement("Reussite_17", 1, 0);
        Achievements_Manager.Instance().Add_Achievement("Reussite_19", 1, 0);


        // ajoute la donnée
        if (Mathf.RoundToInt(10f / Timer * Points) == 0)
        {
            // A speed that rounds to 0, such as 2 points over 60 seconds (0.33), is neither stored
            // nor saved; the achievements above still count.
            return;
        }

        // Speed and date lists grow together, one entry each, so the same index pairs a speed with
        // its day.
        My_Profil.Module1_Speed_Records.Add(10f / Timer * Points);
        My_Profil.Set_Module1_Speed_Records();

        My_Profil.Module1_Date_Records.Add(DateTime.Now.ToString("yyyy-MM-dd"));
        My_Profil.Set_Module1_Date_Records();

        //////////////////
        GDE_save_manager.Instance().Save();

    }
    /// <summary>
    /// Plays End_Sound only when son_victoire is false, then half a second later fills the result
    /// panel; point and life texts read like "18 sur 20" and stay empty for limits that are off.
    /// </summary>
    IEnumerator End_Game_Event(float Speed, float Top_Speed)
    {


        if (!My_Profil.son_victoire)
        {
            Camera.main.GetComponent<AudioSource>().PlayOneShot(End_Sound, 1);
        }

        yield return new WaitForSeconds(0.5f);

        //feedback
        MPM_End_Game_Feedback Feedback = Instantiate(End_Game_Feedback, Middle_Feedback_Transform).GetComponent<MPM_End_Game_Feedback>();

        string Point = "";
        if (My_Module.End_Points > 0)
        {
            Point = Points.ToString() + " sur " + My_Module.End_Points.ToString();
        }

        string Vie = "";
        if (My_Module.Max_Lifes > 0)
        {
            Vie = Lifes.ToString() + " sur " + My_Module.Max_Lifes.ToString();
        }

        Feedback.Setup_Content(My_Profil.Key, Top_Speed, Speed, Timer, Point, Vie);
    }


    /// <summary>
    /// Logs an ended round with its speed to one decimal (5 shows as "5.0"), any other state as
    /// unfinished, saves, then restarts. Inserting at 0 keeps the newest entry first.
    /// </summary>
    public void Click_Button_Retry()
    {
        // Ajoute des logs
        if (!GameStarted & Timer > 0)
        {
            My_Profil.logs.Insert(0, DateTime.Now.ToString(Localisation.txt["Logs_Profil_Format_Date"]) + "\t\t" + Localisation.txt["Module_LettresFlash_Titre_LABEL"] + "\t\t\t" + (10f / Timer * Points).ToString("0.0") + " " + Localisation.txt["Logs_Profil_MPM"]);
        }
        else
        {
            My_Profil.logs.Insert(0, DateTime.Now.ToString(Localisation.txt["Logs_Profil_Format_Date"]) + "\t\t" + Localisation.txt["Module_LettresFlash_Titre_LABEL"] + "\t\t\t" + Localisation.txt["Logs_Profil_Non_Termine"]);
        }
        My_Profil.Set_logs();
        GDE_save_manager.Instance().Save();
        //////////

         GameOn = false;
        // Both flags are cleared so Update and typing stay idle until the new start delay ends.
        GameStarted = false;

        //cache les menus
        Buttons_Panel.SetActive(false);

        Start_Game();

    }

    /// <summary>
    /// Resumes only a round still running; after End_Game it just closes the panel and refocuses
    /// the field.
    /// </summary>
    public void Click_Button_Continue()
    {
        Buttons_Panel.SetActive(false);

        if (GameStarted)
        {
            GameOn = true;
        }

        Focus_Game_InputField(); 
    }

    /// <summary>
    /// Writes the same log entry as Click_Button_Retry, so a round still in progress is logged as
    /// unfinished, then loads the Main_Menu scene.
    /// </summary>
    public void Click_Button_Close()
    {

        // Ajoute des logs
        if (!GameStarted & Timer > 0)
        {
            My_Profil.logs.Insert(0, DateTime.Now.ToString(Localisation.txt["Logs_Profil_Format_Date"]) + "\t\t" + Localisation.txt["Module_LettresFlash_Titre_LABEL"] + "\t\t\t" + (10f / Timer * Points).ToString("0.0") + " " + Localisation.txt["Logs_Profil_MPM"]);
        }
        else
        {
            My_Profil.logs.Insert(0, DateTime.Now.ToString(Localisation.txt["Logs_Profil_Format_Date"]) + "\t\t" + Localisation.txt["Module_LettresFlash_Titre_LABEL"] + "\t\t\t" + Localisation.txt["Logs_Profil_Non_Termine"]);
        }
        My_Profil.Set_logs();
        GDE_save_manager.Instance().Save();
        //////////

        
        SceneManager.LoadScene("Main_Menu");
    }


    /// <summary>
    /// Selecting and activating the field gives it keyboard focus, so keys land in it without a
    /// click; the caret goes after any text.
    /// </summary>
    public void Focus_Game_InputField()
    {
        Game_InputField.gameObject.SetActive(true);
        Game_InputField.interactable = true;
        Game_InputField.Select();
        Game_InputField.ActivateInputField();
        Game_InputField.MoveTextEnd(false);
    }

    /// <summary>
    /// Judges one typed character. Empty text returns at once, which also stops the change raised
    /// when the field is cleared below. A wrong character costs one life and plays Error_Sound even
    /// when lives are off; a right one raises Caractere_Event and drops one copy from
    /// Active_Letters. Points are not changed here.
    /// </summary>
    public void Game_InputField_Change()
    {
        if (!GameOn || !GameStarted || Game_InputField.text == "")
        {
            return;
        }

        if (Game_InputField.text.Length > 1)
        {
            // Keeps only the last typed character: "ab" becomes "b".
            Game_InputField.text = Game_InputField.text[Game_InputField.text.Length - 1].ToString();
            return; // setting text raises this change again, which judges the kept character
        }


        string Tapped_Caractere = Game_InputField.text;


        if (Tapped_Caractere != current_letter)
        {
            Lifes--;
            Camera.main.GetComponent<AudioSource>().PlayOneShot(Error_Sound, 1);
        }
        else
        {
            // maintenant on valide
            if (Module1_Manager.Caractere_Event != null)
            {
                Module1_Manager.Caractere_Event(Tapped_Caractere);
            }

            Active_Letters.Remove(Tapped_Caractere);
        }

        // Clearing readies the field for the next key; the change this raises ends at the
        // empty-text check.
        Game_InputField.text = "";
    }

    /////////////
    /// Scripts
    /////////////

    public void Reset_Letter_List()
    {
        // Copies the preset's entries into the pool, so removing drawn letters never alters the
        // preset list.
        Letter_List.Clear();
        Letter_List.AddRange(My_Module.Module_List1);
    }
}
