/*
 * Runs one round of a typing race: the player types the expected text shown in a capsule, and each
 * answer either scores points and moves the race on or costs a life. Start loads the profile and
 * the module preset and sets up the meters. Start_Game resets the counters, and Start_Game_Event
 * switches the round on after a countdown. While GameOn and GameStarted are both true, Update
 * advances the timer, checks the end conditions, redraws the colored comparison through
 * Display_Word and submits the answer through Answer_Validation_Mode2. End_Game computes the
 * speed, shows the result screen and stores a speed record, and the buttons pause, resume, restart
 * or leave.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using GameDataEditor;
using UnityEngine.InputSystem;

public class Module5_Manager : MonoBehaviour
{
    public GameObject Setup_Window;

    public GDEProfilsData My_Profil;
    public GDEModule_PresetsData My_Module;

    /// <summary>
    /// GameStarted marks a round that is running and not yet ended; GameOn is also false while the
    /// in-game menu is open, so Update needs both flags to run.
    /// </summary>
    public bool GameOn = false;
    private bool GameStarted = false;
    public GameObject Panel;
    public GameObject Buttons_Panel;
    public GameObject Button_Continue;

    public Transform Sprite_Capsule_Container;
    public GameObject Mode2_Sprite_Capsule;

    public GameObject Error_Text;
    public GameObject Button_Start;

    public TMP_InputField InputField_Answer;
    public TextMeshProUGUI InputField_Text_Object;


    public GameObject Button_Menu;
    public TextMeshProUGUI Text_Rest;
    public TextMeshProUGUI Text_Taped;


    // Private var
    public List<string> Remaining_Words = new List<string>();
    /// <summary>
    /// Expected text for the current capsule; this class only reads it, comparing the typed input
    /// against it character by character and as a whole.
    /// </summary>
    public string Right_Answer = "";

    //variables pour le déroulement du mode
    public float MPM_Timer;
    /// <summary>
    /// Seconds of unpaused play since the round was switched on; it only grows while both flags are
    /// true, so time in the menu is left out, and it is the divisor of the speed formula.
    /// </summary>
    public float Timer;
    public int Points;
    public int Lifes;
    public Transform Middle_Feedback_Transform;
    public GameObject Start_Game_Feedback;
    public GameObject End_Game_Feedback;
    /// <summary>
    /// Characters submitted this round, wrong answers included; divided by six it gives the word
    /// count used for the speed.
    /// </summary>
    public int Letters_Count;
    private bool Word_Displayed = false;
    /// <summary>
    /// True while a capsule waits for its answer; validation clears it and Show_Word_Mode2 sets it
    /// again, so each capsule is answered once.
    /// </summary>
    public bool Focus_Answer;
    private Module5_Sprite_Capsule_Script Mode2_Current_Capsule;

    // Sounds
    public AudioClip Error_Sound;
    public AudioClip End_Sound;

    //---------
    //var racing
    public Transform The_Race;
    public GameObject Player_Vehicle_Prefab;
    public GameObject Opponent_Vehicle_Prefab;
    public GameObject Player_Vehicle;
    public GameObject Opponent_Vehicle;
    public Transform Player_Vehicle_Transform;
    public Transform Opponent_Vehicle_Transform;
    public Transform Opponent_Container;

    void OnEnable()
    {
    }

    void OnDisable()
    {
    }

    static Module5_Manager Module5_Window;

    /// <summary>
    /// Looks the manager up in the scene on the first call and caches it in the static field; later
    /// calls return the cached one, and when none exists an error is logged and null is returned.
    /// </summary>
    public static Module5_Manager Instance()
    {
        if (!Module5_Window)
        {
            Module5_Window = FindObjectOfType(typeof(Module5_Manager)) as Module5_Manager;
            if (!Module5_Window)
                Debug.LogError("There needs to be one active script on a GameObject in your scene.");
        }

        return Module5_Window;
    }


    // Start is called before the first frame update
    void Start()
    {
        //---------------------------
        My_Profil = new GDEProfilsData(Initialization.Active_Profil);

        // In automatic mode the preset comes from Support for module 5; otherwise the profile's
        // own module 5 preset key is used.
        if (My_Profil.mode_automatique)
        {
            My_Module = new GDEModule_PresetsData(Support.Instance().Get_Auto_Preset(5));
        }
        else
        {
            My_Module = new GDEModule_PresetsData(My_Profil.Ref_Module5);
        }
        //--------------TRACE--------------
        Debug.Log("Vitesse " + My_Profil.vitesse_de_frappe_modules.ToString() + ". Le preset de module actif est " + My_Module.Key);

        // Setup
        Game_Description_Script.Instance().Setup(My_Module.Key);

        // Each meter is set up only when its limit is above zero; a zero limit hides it and also
        // turns off the matching end condition in Update.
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

        Camera.main.backgroundColor = Support.Instance().List2Color(My_Module.UI_Bg_Color);
        // The race scene is shown only when the preset does not use a background image.
        The_Race.gameObject.SetActive(!My_Module.UI_Bg_Image);

        Game_Sounds.Instance().Setup(My_Module.Key);


        //---------------------------
    }

    /// <summary>
    /// Resets the round state and starts the countdown; the round itself begins only when
    /// Start_Game_Event sets GameOn and GameStarted about four seconds later, so Update stays idle
    /// until then.
    /// </summary>
    public void Start_Game()
    {
        Setup_Window.SetActive(false);
        Panel.SetActive(true);

        //Réinitialisation des variables de jeu
        Letters_Count = 0;
        Timer = 0;
        MPM_Timer = 0;
        Points = 0;
        Lifes = My_Module.Max_Lifes;

        Reset_Word_List();

        // On efface la capsule précédente vide
        foreach (Transform Child in Sprite_Capsule_Container)
        {
            Destroy(Child.gameObject);
        }

        Game_Sounds.Instance().Start_Sound();
        Cursor_Manager.Instance().is_active(false);

        // Coup d'envoi
        StartCoroutine(Start_Game_Event(3.5f));

        Text_Rest.text = "";
        Text_Taped.text = "";

        Button_Menu.SetActive(false);

        // focus on Input Field
        InputField_Answer.ActivateInputField();

    }

    /// <summary>
    /// Rebuilds the word pool: Module_List1 entries are added as words, while Module_List2 entries
    /// are keys of word lists whose words are added in the language stored in PlayerPrefs.
    /// </summary>
    public void Reset_Word_List()
    {
        Remaining_Words.Clear();
        Remaining_Words.AddRange(My_Module.Module_List1);

        foreach (string Word_List in My_Module.Module_List2)
        {
            string Word_List_2 = Word_List;
            Debug.Log("Word_List AVANT " + Word_List_2);
            Debug.Log("Word_List.EndsWith(\"_main\") " + Word_List.EndsWith("_main"));
            // A list key ending in "_main" is looked up without that suffix.
            if (Word_List.EndsWith("_main"))
            {
                // Removes the last five characters, so "lists_main" becomes "lists".
                Word_List_2 = Word_List.Substring(0, Word_List.Length - 5);
            }
            Debug.Log("Word_List APRES " + Word_List_2);
            GDEWordsData Profil_Words_Lists = new GDEWordsData(Word_List_2);
            if(PlayerPrefs.GetString("language") == "english")
            {
                Remaining_Words.AddRange(Profil_Words_Lists.Words_en);
            }
            else if(PlayerPrefs.GetString("language") == "french")
            {
                Remaining_Words.AddRange(Profil_Words_Lists.Words_fr);
            }
            else if(PlayerPrefs.GetString("language") == "german")
            {
                Remaining_Words.AddRange(Profil_Words_Lists.Words_de);
            }
            else
            {
                // Any other or missing language setting falls back to the French words.
                Remaining_Words.AddRange(Profil_Words_Lists.Words_fr);
            }
        }
    }


    /// <summary>
    /// With the 3.5 second delay used by Start_Game: start feedback at 0.5 s, vehicles spawned from
    /// 2.0 s, round switched on at 4.0 s.
    /// </summary>
    IEnumerator Start_Game_Event(float Delay = 0f)
    {

        yield return new WaitForSeconds(0.5f);

        Instantiate(Start_Game_Feedback, Middle_Feedback_Transform);

        yield return new WaitForSeconds(Delay - 2f);

        // Création du véhicule de départ
        StartCoroutine(Racing_Start());

        yield return new WaitForSeconds(2f);


        GameOn = true;
        GameStarted = true;

        // The flags are set before Pop_Capsule because Show_Word_Mode2 inside it returns early
        // unless GameOn is true.
        Pop_Capsule();


        Styles_Manager.Apply_Style(Text_Rest, new GDEStylesData(My_Module.Ref_Style));
        // Text_Size is a percentage: 100 keeps the styled size, and 150 makes the text 1.5 times
        // larger.
        Text_Rest.fontSize *= (My_Module.Text_Size / 100f);

        Styles_Manager.Apply_Style(Text_Taped, new GDEStylesData(My_Module.Ref_Style));
        Text_Taped.fontSize *= (My_Module.Text_Size / 100f);

        Button_Menu.SetActive(true);
    }

    // Update is called once per frame

    void Update()
    {

        // The countdown and the menu each leave at least one flag false, so neither advances the
        // timer nor reads keys.
        if (GameOn && GameStarted)
        {
            Update_UI_Meters();

            Timer += Time.deltaTime;
            MPM_Timer += Time.deltaTime;

            // Mise à jour du compte à rebours
            if (My_Module.Max_Game_Duration > 0)
            {
                Time_Meter_Script.Instance().Change(Timer);
            }

            // Arrêt auto en cas de Max_Time atteint
            if (Timer > My_Module.Max_Game_Duration && My_Module.Max_Game_Duration > 0)
            {
                End_Game();
            }

            // Si ESCAPE, ouvre le menu en jeu
            if (Keyboard.current.escapeKey.isPressed)
            {
                ActiveMenu();
            }

            // Si ENTER enregistre la réponse, dans le cas du mode 2 seulement
            else if (Keyboard.current.enterKey.isPressed && Focus_Answer)
            {
                Answer_Validation_Mode2();
            }

            // Mise à jour des barres de vie et de points
            Update_UI_Meters();


            // Arrêt auto en cas de Max_Lifes atteint
            if (Lifes <= 0 && My_Module.Max_Lifes > 0)
            {
                End_Game();
            }

            // Arrêt auto en cas de Max_Points atteint
            else if (Points >= My_Module.End_Points && My_Module.End_Points > 0)
            {
                End_Game();
            }

            //Affichage de la capsule
            Display_Word(); // Met à jour le mot du mode 2

            // Shows the untyped tail of the expected text, none once the input reaches its length
            // (several characters can arrive in one frame).
            Text_Rest.text = Right_Answer.Substring(Mathf.Min(InputField_Answer.text.Length, Right_Answer.Length));
            // A leading space is removed, so the comparison with Right_Answer starts at its first
            // character.
            if (InputField_Answer.text.StartsWith(" "))
            {
                InputField_Answer.text = InputField_Answer.text.Substring(1);
            }

            // A word is validated as soon as the typed length reaches or passes the expected length,
            // even with typos; mistakes are judged in Answer_Validation_Mode2, not by waiting for
            // Enter.
            if (Right_Answer.Length <= InputField_Answer.text.Length)
            {
                // With an empty Right_Answer this test holds every frame, but validation returns
                // at once while the input is empty.
                Answer_Validation_Mode2();
            }

            // Si TAB, ouvre ou ferme les barres de vie, points et compte à rebours (une fois par appui)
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
    }

    // Fonction pour ouvrir le menu en jeu
    public void ActiveMenu()
    {
        // Clearing GameOn pauses Update, so the timer stops; GameStarted is kept, which lets
        // Continue resume the round.
        GameOn = false;

        Button_Continue.SetActive(GameStarted);
        Buttons_Panel.SetActive(true);
    }

    /// <summary>
    /// Replaces the current capsule with a new one and clears the input. Destroy takes effect at
    /// the end of the frame, so removing children inside the loop does not disturb it.
    /// </summary>
    public void Pop_Capsule()
    {
        foreach (Transform Child in Sprite_Capsule_Container)
        {
            Destroy(Child.gameObject);
        }

        GameObject Mode2_New_Capsule = Instantiate(Mode2_Sprite_Capsule, Sprite_Capsule_Container);
        Mode2_Current_Capsule = Mode2_New_Capsule.GetComponent<Module5_Sprite_Capsule_Script>();
        Mode2_Current_Capsule.Setup(My_Module.Key);

        InputField_Answer.text = "";

        // Shows the word only while GameOn is true; before the round or in the menu the capsule
        // stays hidden until the countdown or Continue calls this again.
        Show_Word_Mode2();

        Styles_Manager.Apply_Style(InputField_Text_Object, new GDEStylesData(My_Module.Ref_Style));
    }


    /// <summary>
    /// Clears both vehicle slots, spawns the player's vehicle at once and the opponent one second
    /// later, before the round is switched on two seconds after this starts.
    /// </summary>
    IEnumerator Racing_Start()
    {
        //Destruction du vehicule actuel
        foreach (Transform Child in Player_Vehicle_Transform)
        {
            Destroy(Child.gameObject);
        }

        //Destruction du progo actuel
        foreach (Transform Child in Opponent_Vehicle_Transform)
        {
            Destroy(Child.gameObject);
        }

        //Creation du véhicule départ
        GameObject Player_Vehicle_Creation = Instantiate(Player_Vehicle_Prefab, Player_Vehicle_Transform);
        Player_Vehicle = Player_Vehicle_Creation;

        //Wait pour disproportion taille
        yield return new WaitForSeconds(1.0f);

        //Creation du progo vehicule
        GameObject Oppponent_Vehicle_Creation = Instantiate(Opponent_Vehicle_Prefab, Opponent_Vehicle_Transform);
        Opponent_Vehicle = Oppponent_Vehicle_Creation;
    }

    /// <summary>
    /// Plays the player's victory and the opponent's exit animations 0.25 s apart, then after one
    /// more second replaces the opponent with a new one; it needs both vehicles already spawned by
    /// Racing_Start.
    /// </summary>
    IEnumerator Racing_Victory()
    {

        //Animation vehicule joueur
        Player_Vehicle.GetComponent<Animator>().SetTrigger("Victory");

        //Retard anim Bip
        yield return new WaitForSeconds(0.25f);

        //Animation opponent
        Opponent_Vehicle.GetComponent<Animator>().SetTrigger("Exit");

        //Wait Anims
        yield return new WaitForSeconds(1.0f);

        //Destruction du progo actuel
        foreach (Transform Child in Opponent_Vehicle_Transform)
        {
            Destroy(Child.gameObject);
        }

        //Apparition d'un nouveau progo
        GameObject new_opponent = Instantiate(Opponent_Vehicle_Prefab, Opponent_Vehicle_Transform);
        Opponent_Vehicle = new_opponent;

    }


    /// <summary>
    /// Pushes lives and points to their meters, skipping any meter whose limit is zero.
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

    public void End_Game()
    {
        // A round ends once: a second end condition met in the same frame finds it over.
        if (!GameStarted)
        {
            return;
        }

        // The pending input is submitted while GameOn is still true, so the last answer is scored
        // before the flags are cleared.
        Answer_Validation_Mode2();
        InputField_Answer.DeactivateInputField();

        Game_Sounds.Instance().Stop_Sound();

        GameOn = false;
        GameStarted = false;

        Cursor_Manager.Instance().is_active(true);

        // On masque l'Input Field
        InputField_Answer.gameObject.SetActive(false);

        // On efface la capsule
        foreach (Transform Child in Sprite_Capsule_Container)
        {
            Destroy(Child.gameObject);
        }

        Debug.Log("FEEDBACK FIN MODULE");
        // On envoie à monitoring
        Monitoring.Instance().Action_End_Module(5);

        // Top_Speed is read before this round's speed is added below, so the end screen compares
        // against the previous best only.
        float Top_Speed = -1;
        if (My_Profil.Module5_Speed_Records.Count > 0)
        {
            // Top_Speed stays -1 when the profile has no record yet; this lets the end screen tell a
            // first run from a real best score.
            Top_Speed = Mathf.Max(My_Profil.Module5_Speed_Records.ToArray());
        }
        // Speed is characters per minute divided by six: 300 characters in 60 seconds give 60 / 60
        // * 50 = 50.
        StartCoroutine(End_Game_Event(60 / Timer * (Letters_Count / 6f), Top_Speed));

        Achievements_Manager.Instance().Add_Achievement("Reussite_01", 1);
        Achievements_Manager.Instance().Add_Achievement("Reussite_02", 1);
        Achievements_Manager.Instance().Add_Achievement("Reussite_03", 1);
        Achievements_Manager.Instance().Add_Achievement("Reussite_13", 1);
        Achievements_Manager.Instance().Add_Achievement("Reussite_14", 1);
        Achievements_Manager.Instance().Add_Achievement("Reussite_15", 1);
        Achievements_Manager.Instance().Add_Achievement("Reussite_18", 1, 1);
        Achievements_Manager.Instance().Add_Achievement("Reussite_19", 1, 3);

        // Si aucun caractère n'a était rentré
        Letters_Count += InputField_Answer.text.Length;
        // A round with no characters typed saves no record.
        if (Letters_Count == 0)
        {
            return;
        }

        Debug.Log("STATS FIN MODULE");
        // On sauvegarde les stats de ce mode du profil
        My_Profil.Module5_Speed_Records.Add(60 / Timer * (Letters_Count / 6f));
        My_Profil.Set_Module5_Speed_Records();
        My_Profil.Module5_Date_Records.Add(System.DateTime.Now.ToString("yyyy-MM-dd"));
        My_Profil.Set_Module5_Date_Records();
        GDE_save_manager.Instance().Save();

    }

    /// <summary>
    /// Waits half a second after the end sound, then fills the result screen; points and lives
    /// appear as "n sur max", or as empty text when that limit is zero, and a Top_Speed of -1 is
    /// passed on unchanged.
    /// </summary>
    IEnumerator End_Game_Event(float Speed, float Top_Speed)
    {
        // The end sound plays only when the profile's son_victoire flag is false.
        if (!My_Profil.son_victoire)
        {
            Camera.main.GetComponent<AudioSource>().PlayOneShot(End_Sound, 0.5f);
        }

        yield return new WaitForSeconds(0.5f);

        MPM_End_Game_Feedback Feedback = Instantiate(End_Game_Feedback, Middle_Feedback_Transform).GetComponent<MPM_End_Game_Feedback>();

        string Points_display = "";
        if (My_Module.End_Points > 0)
        {
            Points_display = Points.ToString() + " sur " + My_Module.End_Points.ToString();
        }

        string Lifes_display = "";
        if (My_Module.Max_Lifes > 0)
        {
            Lifes_display = Lifes.ToString() + " sur " + My_Module.Max_Lifes.ToString();
        }

        Feedback.Setup_Content(My_Profil.Key, Top_Speed, Speed, Timer, Points_display, Lifes_display);

    }

    /// <summary>
    /// Logs the round on the profile, newest entry first, saves, then restarts.
    /// </summary>
    public void Click_Button_Retry()
    {
        // GameStarted is false and Timer above zero only after End_Game, so the words-per-minute
        // entry is logged only for a finished round, and "not finished" otherwise.
        if (!GameStarted && Timer > 0)
        {
            // Example: 600 characters in 120 seconds give 60 / 120 * 100 = 50, logged as "50.0".
            My_Profil.logs.Insert(0, (System.DateTime.Now).ToString(Localisation.txt["Logs_Profil_Format_Date"]) + "\t\t" + Localisation.txt["Module_RepetitiondeMots_Titre_LABEL"] + "\t\t" + (60 / Timer * (Letters_Count / 6f)).ToString("0.0") + " " + Localisation.txt["Logs_Profil_MPM"]);
        }
        else
        {
            My_Profil.logs.Insert(0, (System.DateTime.Now).ToString(Localisation.txt["Logs_Profil_Format_Date"]) + "\t\t" + Localisation.txt["Module_RepetitiondeMots_Titre_LABEL"] + "\t\t" + Localisation.txt["Logs_Profil_Non_Termine"]);
        }
        My_Profil.Set_logs();
        GDE_save_manager.Instance().Save();

        // Both flags are cleared before Start_Game so Update stays idle through the new countdown.
        GameOn = false;
        GameStarted = false;

        Buttons_Panel.SetActive(false);
        Start_Game();
    }

    /// <summary>
    /// Resumes only a started round; Show_Word_Mode2 then shows the word and refocuses the input,
    /// and does nothing if the round had not started.
    /// </summary>
    public void Click_Button_Continue()
    {

        Buttons_Panel.SetActive(false);
        if (GameStarted)
        {
            GameOn = true;
        }


        Show_Word_Mode2();

    }

    /// <summary>
    /// Logs the round in the same way as Click_Button_Retry, including the not finished case,
    /// saves, and then loads the main menu scene.
    /// </summary>
    public void Click_Button_Close()
    {
        if (!GameStarted && Timer > 0)
        {
            My_Profil.logs.Insert(0, (System.DateTime.Now).ToString(Localisation.txt["Logs_Profil_Format_Date"]) + "\t\t" + Localisation.txt["Module_RepetitiondeMots_Titre_LABEL"] + "\t\t" + (60 / Timer * (Letters_Count / 6f)).ToString("0.0") + " " + Localisation.txt["Logs_Profil_MPM"]);
        }
        else
        {
            My_Profil.logs.Insert(0, (System.DateTime.Now).ToString(Localisation.txt["Logs_Profil_Format_Date"]) + "\t\t" + Localisation.txt["Module_RepetitiondeMots_Titre_LABEL"] + "\t\t" + Localisation.txt["Logs_Profil_Non_Termine"]);
        }
        My_Profil.Set_logs();
        GDE_save_manager.Instance().Save();

        // On passe les paramètres à File Setup passe par Main menu
        SceneManager.LoadScene("Main_Menu");
    }

    /// <summary>
    /// Redraws the capsule text and the typed line for the current input. Each typed character that
    /// matches is drawn in the match color; each one that differs is drawn in red, and the untyped
    /// tail of the expected text is appended plainly.
    /// </summary>
    public void Display_Word()
    {
        string Display = "";
        string TapedText = InputField_Answer.text;
        string Special_Display = "";
        string Base_Display;

        Text_Taped.text = "";
        Base_Display = Right_Answer;
        string color = "";
        for (int i = 0; i < InputField_Answer.text.Length; i++)
        {
            // Typed characters past the expected length are skipped.
            if (Base_Display.Length >= (i + 1))
            {
                if (TapedText[i] == Base_Display[i])
                {
                    color = "<color=#009D55>";
                    color += Base_Display[i].ToString();
                    color += "</color>";
                    Special_Display += Base_Display[i].ToString();
                    Display += color;


                    // In the typed line a space is drawn as an underscore so it stays visible.
                    if (TapedText.Substring(i, 1) == " ")
                    {
                        Text_Taped.text += "<color=#CCCCCC>_</color>";
                    }
                    else
                    {
                        Text_Taped.text += color;
                    }

                }
                else
                {
                    color = "<color=red>";
                    color += Base_Display[i].ToString();
                    color += "</color>";

                    Special_Display += Base_Display[i].ToString();
                    Display += color;


                    if (TapedText.Substring(i, 1) == " ")
                    {
                        Text_Taped.text += "<color=red>_</color>";
                    }
                    else
                    {
                        // The typed line shows the character actually typed in red, while the
                        // capsule shows the expected character in red.
                        Text_Taped.text += "<color=red>" + TapedText[i].ToString() + "</color>";
                    }
                }

            }
        }
        // Example: with the expected text "chat" and the input "cx", the difference is 2, so "at"
        // is appended untouched after a colored "c" and a red "h". A longer input gives a negative
        // difference and nothing is appended.
        int Length_Difference = Base_Display.Length - TapedText.Length;
        if (Length_Difference > 0)
        {
            Display += Base_Display.Substring(Base_Display.Length - Length_Difference);
            Special_Display += Base_Display.Substring(Base_Display.Length - Length_Difference);
        }

        // When both the expected text and the input are empty, the capsule keeps its previous
        // text.
        if (Display != "")
        {
            Mode2_Current_Capsule.Text_Word.text = Display;
        }

        // Focus sur Text Field pour pouvoir taper sans cliquer
        InputField_Answer.Select();

        // The caret is kept at the end so new characters are always appended.
        InputField_Answer.caretPosition = InputField_Answer.text.Length;

    }

    /// <summary>
    /// Shows the capsule's word and reopens the input; the Focus_Answer set here is what lets Enter
    /// or a full-length input submit the answer.
    /// </summary>
    public void Show_Word_Mode2()
    {
        if (!GameOn)
        {
            return;
        }

        Mode2_Current_Capsule.Show_Word();

        Focus_Answer = true;
        InputField_Answer.gameObject.SetActive(true);
        InputField_Answer.interactable = true;
        InputField_Answer.Select();
        InputField_Answer.ActivateInputField();
        InputField_Answer.MoveTextEnd(true);
    }

    /// <summary>
    /// Submits the typed text once per capsule: the input is cleared first, the answer is scored,
    /// and a new capsule replaces the old one in every branch.
    /// </summary>
    public void Answer_Validation_Mode2()
    {
        if (!GameOn || !Focus_Answer || InputField_Answer.text == "")
        {
            return;
        }

        Debug.Log("REPONSE VALIDEE");
        string Test_Word = InputField_Answer.text;
        InputField_Answer.text = "";


        // Points equal the space-separated pieces of the capsule text, so "le chat noir" gives 3.
        // The color tags added by Display_Word contain no spaces, so they do not change the count.
        int numWords = Mode2_Current_Capsule.Text_Word.text.Split(new char[] { ' ' }).Length;


        // With Module_bool4 any text is accepted and scored as right.
        if (My_Module.Module_bool4)   // Mode auto sans gestion d'erreur
        {
            Focus_Answer = false;
            Points += numWords; //1 point par mot
            Letters_Count += Test_Word.Length;
            Debug.Log("Letters_Count " + Letters_Count);
            Pop_Capsule();
            StartCoroutine(Racing_Victory());
        }
        else if (Right_Answer == Test_Word)
        {
            Focus_Answer = false;
            Points += numWords; //1 point par mot
            Letters_Count += Test_Word.Length;
            Debug.Log("Letters_Count " + Letters_Count);
            Pop_Capsule();
            StartCoroutine(Racing_Victory());
        }
        else
        {
            // A wrong answer costs one life and still counts its characters toward the speed, but
            // the race does not move on.
            Camera.main.GetComponent<AudioSource>().PlayOneShot(Error_Sound);

            Lifes -= 1;
            Instantiate(Error_Text, transform);

            Focus_Answer = false;
            Letters_Count += Test_Word.Length;
            Pop_Capsule();
        }
    }
}
