/*
 * Runs a falling-letters typing round. Start loads the active profile and picks a module preset,
 * and Start_Game resets the counters and meters. A coroutine then ends a four-second countdown by
 * setting GameOn and GameStarted. While both flags are set, Update spawns capsules at a rate taken
 * from the preset and checks the lives, points and time limits, and Game_InputField_Change judges
 * each typed character against Active_Letters. End_Game clears the round, shows the result and
 * stores a speed record in the profile, and the menu buttons log the round and either restart it
 * or leave for the main menu.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;

public class Module4_Manager : MonoBehaviour
{

    [Header("INTERNE")]
    public GameDataEditor.GDEProfilsData My_Profil;
    public GameDataEditor.GDEModule_PresetsData My_Module;
    /// <summary>
    /// Update and Game_InputField_Change act only while GameOn and GameStarted are both set. GameOn
    /// alone drops when the pause menu opens. GameStarted is set when the countdown ends and
    /// cleared by End_Game or a retry, so it tells a paused round apart from a finished one.
    /// </summary>
    public bool GameOn = false;
    bool GameStarted = false;
    public delegate void Caractere_Handler(string Caractere);
    /// <summary>
    /// Raised with each correctly typed character. Because the event is static, listeners subscribe
    /// on the type, and it is null when nobody has subscribed.
    /// </summary>
    public static event Caractere_Handler Caractere_Event;


    [Header("QUESTION")]
    public GameObject Panel;
    public GameObject Presentation_Panel;
	public GameObject Buttons_Panel;
    public GameObject Button_Continue;

    [Header("INPUT")]
    public InputField Game_InputField;

    [Header("GAME")]
    public SpriteRenderer Sprite_Background_Color;
    public Transform Sprite_Capsule_Container;
    public GameObject Sprite_Capsule;
    public GameObject Button_Start;
    public GameObject Button_Menu;

    [Space(10)]
    public float MPM_Timer = 0f;
    /// <summary>
    /// Seconds of play in the current round, used by the time limit and by the speed in End_Game
    /// and the log buttons.
    /// </summary>
    public float Timer = 0f;

    [Space(10)]
    public int Points = 0;
    /// <summary>
    /// Starts at the preset's Max_Lifes and drops by one per wrong key, but it only ends the round
    /// when Max_Lifes is above zero.
    /// </summary>
    public int Lifes = 0;

    [Space(10)]
    public Transform Middle_Feedback_Transform;
    public GameObject Start_Game_Feedback;
    public GameObject End_Game_Feedback;
    public AudioClip Error_Sound;
    public AudioClip End_Sound;


    /// <summary>
    /// X position of the previous capsule; the large start value keeps the first capsule clear of
    /// the spacing rule in Pop_Capsule.
    /// </summary>
    float Last_Xpos = 999999f;

    static Module4_Manager Module4_Window;
    private void OnEnable()
    {
   
    }

    private void OnDisable()
    {
    }

    /// <summary>
    /// Finds the manager in the scene on first use and caches it in the static field; if none is
    /// active it logs an error and returns null.
    /// </summary>
    public static Module4_Manager Instance()
    {
        if (!Module4_Window)
        {
            Module4_Window = FindObjectOfType(typeof(Module4_Manager)) as Module4_Manager;
            if (!Module4_Window)
                Debug.LogError("There needs to be one active script on a GameObject in your scene.");
        }

        return Module4_Window;
    }

    void Start()
    {
        Presentation_Panel.SetActive(true);

        My_Profil = new GameDataEditor.GDEProfilsData(Initialization.Active_Profil);
        // In automatic mode the preset comes from Support for module 4 rather than from the one
        // stored on the profile.
        if (My_Profil.mode_automatique)
        {
            My_Module = new GameDataEditor.GDEModule_PresetsData(Support.Instance().Get_Auto_Preset(4));
        }
        else My_Module = new GameDataEditor.GDEModule_PresetsData(My_Profil.Ref_Module4);

        Debug.Log("Vitesse " + My_Profil.vitesse_de_frappe_modules + ". Le preset de module actif est " + My_Module.Key);

        Game_Description_Script.Instance().Setup(My_Module.Key);

        Sprite_Background_Color.color = Support.Instance().List2Color(My_Module.UI_Bg_Color);

        // With a background image, the sprite is cleared and the preset colour goes to the camera
        // background instead.
        if (My_Module.UI_Bg_Image)
        {
            Sprite_Background_Color.sprite = null;
            Camera.main.backgroundColor = Support.Instance().List2Color(My_Module.UI_Bg_Color);
        }

        Game_Sounds.Instance().Setup(My_Module.Key);

        Reset_Letter_List();
    }

    public void Start_Game()
    {
        Panel.SetActive(true);
        Presentation_Panel.SetActive(false);

        // Each meter is shown only when its limit is above zero; a zero limit means the round has
        // no such rule.
        if (My_Module.Max_Lifes > 0) Life_Meter_Script.Instance().Init(My_Module.Max_Lifes, true);
        else Life_Meter_Script.Instance().Hide();

        if (My_Module.End_Points > 0) Point_Meter_Script.Instance().Init(My_Module.End_Points);
        else Point_Meter_Script.Instance().Hide();

        if (My_Module.Max_Game_Duration > 0) Time_Meter_Script.Instance().Init(My_Module.Max_Game_Duration);
        else Time_Meter_Script.Instance().Hide();

        Timer = 0;
        MPM_Timer = 0;
        Points = 0;
        Lifes = My_Module.Max_Lifes;
        // Letters and capsules left from a previous round are dropped so the new round starts
        // empty.
        Active_Letters.Clear();

        foreach (Transform Child in Sprite_Capsule_Container) Destroy(Child.gameObject);

        Game_Sounds.Instance().Start_Sound();
        Cursor_Manager.Instance().is_active(false);

        // The 0.5 s before the start feedback plus the 3.5 s passed here give a four-second
        // countdown, during which Update does nothing and the menu button stays hidden.
        StartCoroutine(Start_Game_Event(3.5f));

        Button_Menu.SetActive(false);

        Game_InputField.ActivateInputField();
	}

    IEnumerator Start_Game_Event(float Delay = 0)
    {
        yield return new WaitForSeconds(0.5f);
        Instantiate(Start_Game_Feedback, Middle_Feedback_Transform);

        yield return new WaitForSeconds(Delay);

        GameOn = true;
        GameStarted = true;
        Focus_Game_InputField();
        // The first capsule appears at once, and later ones wait for the MPM timer in Update.
        Pop_Capsule();
        Button_Menu.SetActive(true);

    }



	

	void Update()
	{
        if (!GameOn || !GameStarted) return;

        Update_UI_Meters();

        if (Lifes <= 0 & My_Module.Max_Lifes > 0)
        {
            End_Game();
        }
        else if (Points >= My_Module.End_Points & My_Module.End_Points > 0)
        {
            End_Game();
        }

        Update_UI_Meters();

        // The spawn interval is 60 / (MPM × 6) seconds, so with MPM at 30 a capsule appears every
        // 60 / 180 ≈ 0.33 s. When Module_bool2 is set, no timed spawns happen here.
        if (MPM_Timer > (60f / (My_Module.MPM * 6))  & !My_Module.Module_bool2)
        {
            Pop_Capsule();
            MPM_Timer = 0;

        }
       

        // The timers advance after the spawn check, so MPM_Timer counts from zero again on the
        // frame after a spawn.
        Timer += Time.deltaTime;
        MPM_Timer += Time.deltaTime;

        if (My_Module.Max_Game_Duration > 0) Time_Meter_Script.Instance().Change(Timer);

        if (Timer > My_Module.Max_Game_Duration & My_Module.Max_Game_Duration > 0)
        {
            End_Game();
        }

        // isPressed holds on every frame the key is down, but ActiveMenu clears GameOn, so from
        // the next frame Update stops at its first check.
        if (Keyboard.current.escapeKey.isPressed)
        {
            ActiveMenu();
        }

        // Tab toggles the meters once per press, however long it is held.
        if (Keyboard.current.tabKey.wasPressedThisFrame)
        {
            if (My_Module.Max_Lifes > 0) Life_Meter_Script.Instance().gameObject.SetActive(!Life_Meter_Script.Instance().gameObject.activeSelf);
            if (My_Module.End_Points > 0) Point_Meter_Script.Instance().gameObject.SetActive(!Point_Meter_Script.Instance().gameObject.activeSelf);
            if (My_Module.Max_Game_Duration > 0) Time_Meter_Script.Instance().gameObject.SetActive(!Time_Meter_Script.Instance().gameObject.activeSelf);
        }

    }

    /// <summary>
    /// Pauses the round. Continue is offered only for a round past its countdown, since resuming
    /// needs GameStarted.
    /// </summary>
    public void ActiveMenu()
    {
        GameOn = false;
        Button_Continue.SetActive(GameStarted);
        Buttons_Panel.SetActive(true);
  
    }

    /// <summary>
    /// The end conditions are checked before spawning, so a call from the countdown or a timed
    /// spawn can end the round instead.
    /// </summary>
    public void Pop_Capsule()
    {
        if (Lifes <= 0 & My_Module.Max_Lifes > 0)
        {
            End_Game();
            return;
        }

        if (Points >= My_Module.End_Points & My_Module.End_Points > 0)
        {
            End_Game();
            return;
        }

        if (!My_Module.Module_bool2)
        {
            

            GameObject NEW_Capsule = Instantiate(Sprite_Capsule, Sprite_Capsule_Container);
            // The viewport's bottom-left and bottom-right corners are mapped to world space and
            // scaled by Module_int1 percent and by 0.7, and only x is used. With edges at -8 and 8
            // and Module_int1 at 100, the range is -5.6 to 5.6.
            Vector3 Left = Camera.main.ViewportToWorldPoint(new Vector3(0, 0, 0)) * ((float)My_Module.Module_int1 / 100) * 0.7f;
            Vector3 Right = Camera.main.ViewportToWorldPoint(new Vector3(1, 0, 0)) * ((float)My_Module.Module_int1 / 100) * 0.7f;

            float Xpos = UnityEngine.Random.Range(Left.x, Right.x);
            // A position within 2 units of the last one is pushed 2 units further away from it.
            // With the last capsule at 1, a new position of 1.5 becomes 3.5 and 0.5 becomes -1.5.
            if (Xpos - Last_Xpos > -2f & Xpos - Last_Xpos < 2f) 
            {
                if(Last_Xpos-Xpos < 0) Xpos += 2f;
                else Xpos -= 2f;
            }

            NEW_Capsule.GetComponent<Module4_Sprite_Capsule_Script>().Setup(My_Module.Key, Xpos);

            Last_Xpos = Xpos;

        }
        else if (My_Module.Module_bool2)
        {
            // With Module_bool2 set, capsules are centred at x 0.
            GameObject NEW_Capsule = Instantiate(Sprite_Capsule, Sprite_Capsule_Container);
            NEW_Capsule.GetComponent<Module4_Sprite_Capsule_Script>().Setup(My_Module.Key, 0);
        }

    }

    /// <summary>
    /// Pushes lives and points to their meters, but only for the meters in use.
    /// </summary>
    public void Update_UI_Meters()
    {
        if (My_Module.Max_Lifes > 0) Life_Meter_Script.Instance().Change(Lifes);

        if (My_Module.End_Points > 0) Point_Meter_Script.Instance().Change(Points);
    }

    /// <summary>
    /// Stops input, sound and the round, then shows the result and stores the speed.
    /// </summary>
    public void End_Game()
    {
        // A round ends once: a second end condition met in the same frame finds it over.
        if (!GameStarted) return;

        Game_InputField.DeactivateInputField();
        Game_Sounds.Instance().Stop_Sound();

        GameOn = false;
        GameStarted = false;

        Cursor_Manager.Instance().is_active(true);

        foreach (Transform Child in Sprite_Capsule_Container) Destroy(Child.gameObject);


        Debug.Log("FEEDBACK FIN MODULE");


        Monitoring.Instance().Action_End_Module(4);


        // The best earlier speed, or -1 when no record exists. It is read before this round's
        // speed is added, so the feedback compares against previous rounds only.
        float Top_Speed = -1f;
        if (My_Profil.Module4_Speed_Records.Count > 0) Top_Speed = Mathf.Max(My_Profil.Module4_Speed_Records.ToArray());

        // Speed is 10 / Timer × Points, so 30 points in 60 s gives 5.
        StartCoroutine(End_Game_Event(10f / Timer * Points, Top_Speed));




        // ACHIEVEMENTS
        Achievements_Manager.Instance().Add_Achievement("Reussite_01", 1);
        Achievements_Manager.Instance().Add_Achievement("Reussite_02", 1);
        Achievements_Manager.Instance().Add_Achievement("Reussite_03", 1);
        Achievements_Manager.Instance().Add_Achievement("Reussite_07", 1);
        Achievements_Manager.Instance().Add_Achievement("Reussite_08", 1);
        Achievements_Manager.Instance().Add_Achievement("Reussite_09", 1);
        Achievements_Manager.Instance().Add_Achievement("Reussite_17", 1, 1);
        Achievements_Manager.Instance().Add_Achievement("Reussite_19", 1, 1);














        // A speed that rounds to 0, such as 2 points in 60 s (about 0.33), is shown but not
        // stored.
        if (Mathf.RoundToInt(10f / Timer * Points) == 0) return;

        // The speed and date lists grow together, one entry each per stored round.
        My_Profil.Module4_Speed_Records.Add(10f / Timer * Points);
        My_Profil.Set_Module4_Speed_Records();

        My_Profil.Module4_Date_Records.Add(DateTime.Now.ToString("yyyy-MM-dd"));
        My_Profil.Set_Module4_Date_Records();

        GDE_save_manager.Instance().Save(false);




    }

    /// <summary>
    /// The end sound plays only when son_victoire is false. After half a second the result panel
    /// gets the speed, best speed, time, and score and life texts, with each text left empty when
    /// its limit is zero.
    /// </summary>
    IEnumerator End_Game_Event(float Speed, float Top_Speed)
    {
        if (!My_Profil.son_victoire) Camera.main.GetComponent<AudioSource>().PlayOneShot(End_Sound, 1f);

        yield return new WaitForSeconds(0.5f);

        MPM_End_Game_Feedback Feedback = Instantiate(End_Game_Feedback, Middle_Feedback_Transform).GetComponent<MPM_End_Game_Feedback>();
        string Score_Text = "";
        if(My_Module.End_Points>0) Score_Text = Points.ToString() + " / " + My_Module.End_Points.ToString();


        string Life_Text = "";
        if (My_Module.Max_Lifes > 0) Life_Text = Lifes.ToString() + " / " + My_Module.Max_Lifes.ToString();

        Feedback.Setup_Content(My_Profil.Key, Top_Speed, Speed, Timer, Score_Text, Life_Text);
    }

    /// <summary>
    /// A round that has ended (GameStarted false, Timer above zero) is logged with its speed, and a
    /// paused or unplayed round is logged as not finished. The entry goes to the front of the log,
    /// which is saved before the round restarts.
    /// </summary>
    public void Click_Button_Retry()
    {
        if (!GameStarted & Timer > 0)
        {
			My_Profil.logs.Insert(0, DateTime.Now.ToString(Localisation.txt["Logs_Profil_Format_Date"]) + "\t\t"
			+ Localisation.txt["Module_PluiedeLettres_Titre_LABEL"] + "\t\t"
			+ ((10f / Timer) * (Points)).ToString("0.0") + " " + Localisation.txt["Logs_Profil_MPM"]);
        }
        else
        {
			My_Profil.logs.Insert(0, DateTime.Now.ToString(Localisation.txt["Logs_Profil_Format_Date"]) + "\t\t"
			+ Localisation.txt["Module_PluiedeLettres_Titre_LABEL"] + "\t\t"
			+ Localisation.txt["Logs_Profil_Non_Termine"]);
		}


        My_Profil.Set_logs();
        GDE_save_manager.Instance().Save(false);

        GameOn = false;
        GameStarted = false;
        Buttons_Panel.SetActive(false);

        Start_Game();
    }

    /// <summary>
    /// Resumes only a round past its countdown; otherwise it just hides the menu.
    /// </summary>
    public void Click_Button_Continue()
    {
        Buttons_Panel.SetActive(false);
        if (GameStarted) GameOn = true;

        Focus_Game_InputField();
    }

    /// <summary>
    /// Logs the round the same way as Click_Button_Retry, saves, then loads the main menu scene.
    /// </summary>
    public void Click_Button_Close()
    {
        if (!GameStarted & Timer > 0)
        {
			My_Profil.logs.Insert(0, DateTime.Now.ToString(Localisation.txt["Logs_Profil_Format_Date"]) + "\t\t"
			+ Localisation.txt["Module_PluiedeLettres_Titre_LABEL"] + "\t\t"
			+ ((10f / Timer) * (Points)).ToString("0.0") + " " + Localisation.txt["Logs_Profil_MPM"]);
		}
		else
        {
			My_Profil.logs.Insert(0, DateTime.Now.ToString(Localisation.txt["Logs_Profil_Format_Date"]) + "\t\t"
			+ Localisation.txt["Module_PluiedeLettres_Titre_LABEL"] + "\t\t"
			+ Localisation.txt["Logs_Profil_Non_Termine"]);
		}

        My_Profil.Set_logs();
        GDE_save_manager.Instance().Save(false);

        SceneManager.LoadScene("Main_Menu");
    }

    /// <summary>
    /// Re-enables and focuses the field so that keystrokes keep reaching Game_InputField_Change.
    /// </summary>
    public void Focus_Game_InputField ()
    {
        Game_InputField.gameObject.SetActive(true);
        Game_InputField.interactable = true;
        Game_InputField.Select();
        Game_InputField.ActivateInputField();
    }

    /// <summary>
    /// Setting the text to empty at the end raises this again, and that call returns at the
    /// empty-text check.
    /// </summary>
    public void Game_InputField_Change()
	{
        if (!GameOn || !GameStarted || Game_InputField.text == "") return;


        // If several characters arrived at once, only the last one is judged: setting the text
        // raises this change again, which judges the kept character.
        if (Game_InputField.text.Length > 1) { Game_InputField.text = Game_InputField.text[Game_InputField.text.Length - 1].ToString(); return; }

        string Tapped_Caractere = Game_InputField.text;

        // A character not in Active_Letters costs a life and plays the error sound. A match raises
        // Caractere_Event and removes one occurrence from the list, so a duplicate entry stays
        // until another key press.
        if (!Active_Letters.Contains(Tapped_Caractere))
        {
            Lifes -= 1;
            Camera.main.GetComponent<AudioSource>().PlayOneShot(Error_Sound, 1f);
        }
        else
        {
            if (Caractere_Event != null)
            {
                Caractere_Event(Tapped_Caractere);
            }

            Active_Letters.Remove(Tapped_Caractere);
        }

        Game_InputField.text = "";

    }

    /// <summary>
    /// Refills Letter_List from the preset's Module_List1, dropping any earlier contents.
    /// </summary>
    public void Reset_Letter_List ()
    {
        Letter_List.Clear();
        Letter_List.AddRange(My_Module.Module_List1);
    }

    /// <summary>
    /// Characters that currently count as correct. This class only clears the list at round start
    /// and removes matched entries.
    /// </summary>
    public List<string> Active_Letters = new List<string>();
    public List<string> Letter_List = new List<string>();

}
