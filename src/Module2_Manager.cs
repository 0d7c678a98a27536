/*
 * Runs one round of a typing race: Start reads the active profile and module preset, then shows or
 * hides the life, point and time meters and sets the visuals. Start_Game resets the counters and
 * word list and starts a countdown coroutine, which spawns the race vehicles, sets GameOn and
 * GameStarted and pops the first word capsule. Each frame, Update advances the timers, checks the
 * end conditions, handles Escape, Space and Tab, colours the typed letters and validates as soon
 * as the typed text equals the word. Each word cycles from shown to hidden and then typed, with
 * Focus_Answer marking the typing phase. GameOn acts as the pause flag and GameStarted as the
 * round-in-progress flag, and End_Game computes the speed, stores it and shows the result panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;
using GameDataEditor;

public class Module2_Manager : MonoBehaviour
{
    public GameObject Setup_Window;
    public GDEProfilsData My_Profil;
    public GDEModule_PresetsData My_Module;
    public List<string> Remaining_Words = new List<string>();
    public bool GameOn = false;
    private bool GameStarted = false;
    public string Right_Answer = "";
    public GameObject Panel;
    public GameObject Buttons_Panel;
    public GameObject Button_Continue;
    public Transform Sprite_Capsule_Container;
    public GameObject Mode1_Sprite_Capsule;
    public GameObject Error_Text;
    public UnityEngine.UI.Image Background_Color;
    public GameObject Button_Start;
    public TMP_InputField InputField_Answer;
    public TextMeshProUGUI InputField_Text_Object;
    public GameObject Button_Menu;
    public float MPM_Timer;
    public float Timer;
    public int Points;
    public int Lifes;
    public Transform Middle_Feedback_Transform;
    public GameObject Start_Game_Feedback;
    public GameObject End_Game_Feedback;
    public int Letters_Count;
    public GameObject Click_To_Start_Panel;
    public TextMeshPro Click_To_Start_Text;
    private Module2_Sprite_Capsule_Script Mode1_Current_Capsule;
    private bool Word_Displayed = false;
    public bool Focus_Answer = false;
    public AudioClip Error_Sound;
    public AudioClip End_Sound;
    public Transform The_Race;
    public GameObject Player_Vehicle_Prefab;
    public GameObject Opponent_Vehicle_Prefab;
    public GameObject Player_Vehicle;
    public GameObject Opponent_Vehicle;
    public Transform Player_Vehicle_Transform;
    public Transform Opponent_Vehicle_Transform;
    public Transform Opponent_Container;
    static Module2_Manager Module2_Window;

    void OnEnable()
    {

    }

    void OnDisable()
    {

    }

    /// <summary>
    /// Finds the instance once and caches it in the static field; if no active instance exists, it
    /// logs an error and returns null.
    /// </summary>
    public static Module2_Manager Instance()
    {
        if (!Module2_Window)
        {
            Module2_Window = FindObjectOfType(typeof(Module2_Manager)) as Module2_Manager;
            if (!Module2_Window)
                Debug.LogError("There needs to be one active script on a GameObject in your scene.");
        }

        return Module2_Window;
    }

    void Start()
    {
        // In automatic mode the profile's own module preset is ignored and the automatic preset
        // for module 2 is used instead.
        My_Profil = new GDEProfilsData(Initialization.Active_Profil);

        if (My_Profil.mode_automatique)
        {
            My_Module = new GDEModule_PresetsData(Support.Instance().Get_Auto_Preset(2));
        }
        else
        {
            My_Module = new GDEModule_PresetsData(My_Profil.Ref_Module2);
        }

        Debug.Log("Vitesse " + My_Profil.vitesse_de_frappe_modules.ToString() + ". Le preset de module actif est " + My_Module.Key);

        // The description shows the preset played, the automatic one in automatic mode.
        Game_Description_Script.Instance().Setup(My_Module.Key);

        //Gestion des jauges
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

        //Parametres graphiques
        Camera.main.backgroundColor = Support.Instance().List2Color(My_Module.UI_Bg_Color);
        // The race scenery is shown only when the preset asks for no background image.
        The_Race.gameObject.SetActive(!My_Module.UI_Bg_Image);

        Game_Sounds.Instance().Setup(My_Module.Key);
    }

    public void Start_Game() {

        Setup_Window.SetActive(false);
        Panel.SetActive(true);
        Letters_Count = 0;
        Timer = 0f;
        MPM_Timer = 0f;
        Points = 0;
        // Lives start full each round, so a retry does not carry over losses.
        Lifes = My_Module.Max_Lifes;

        Reset_Word_List();

        //On supprime le mot éventuel présent
        foreach (Transform item in Sprite_Capsule_Container)
        {
            Destroy(item.gameObject);
        }

        Game_Sounds.Instance().Start_Sound();

        Cursor_Manager.Instance().is_active(false);

        // With a 3.5 s delay the countdown waits 0.5 s, shows the start feedback, waits 1.5 s,
        // starts the race and waits 2 s, so play begins 4 s after this call.
        StartCoroutine(Start_Game_Event(3.5f));

        // The menu button stays hidden during the countdown and reappears when Start_Game_Event
        // sets GameOn.
        Button_Menu.SetActive(false);

        InputField_Answer.ActivateInputField();
        // The scale is set, not multiplied, so a retry does not compound it.
        InputField_Answer.transform.localScale = Vector3.one * (My_Module.Text_Size / 100f);
    }

    /// <summary>
    /// Rebuilds Remaining_Words from scratch: the words of Module_List1 are taken as they are, and
    /// each entry of Module_List2 is the key of a word list whose words are added in the chosen
    /// language.
    /// </summary>
    public void Reset_Word_List() {
        Remaining_Words.Clear();
        Remaining_Words.AddRange(My_Module.Module_List1);

        Debug.Log("My_Module.Module_List2 " + My_Module.Module_List2);

        //Ajouter les mots depuis les listes supplémentaires

        foreach (string item in My_Module.Module_List2)
        {
            string Word_List = item;
            Debug.Log("Word_List AVANT " + Word_List);
            Debug.Log("Word_List.EndsWith(\"_main\") " + item.EndsWith("_main"));

            // A list key ending in "_main" is looked up without that suffix.
            if (item.EndsWith("_main"))
            {
                // For example, "colors_main" loses its last five characters and becomes "colors".
                Word_List = item.Substring(0, item.Length - 5);
            }

            Debug.Log("Word_List APRES " + Word_List);

            GDEWordsData My_List = new GDEWordsData(Word_List);

            if (PlayerPrefs.GetString("language") == "english")
            {
                Remaining_Words.AddRange(My_List.Words_en);
            }
            else if (PlayerPrefs.GetString("language") == "french")
            {
                Remaining_Words.AddRange(My_List.Words_fr);
            }
            else if (PlayerPrefs.GetString("language") == "german")
            {
                Remaining_Words.AddRange(My_List.Words_de);
            }
            else {
                Remaining_Words.AddRange(My_List.Words_fr);
            }
        }
    }

    /// <summary>
    /// Removes the vehicles of any earlier round before the countdown, so a retry never leaves two
    /// sets on the track.
    /// </summary>
    IEnumerator Start_Game_Event(float Delay = 0f)
    {

        if (Player_Vehicle)
        {
            Destroy(Player_Vehicle);
        }
        if (Opponent_Vehicle)
        {
            Destroy(Opponent_Vehicle);
        }

        Click_To_Start_Panel.SetActive(false);
        InputField_Answer.gameObject.SetActive(false);
        yield return new WaitForSeconds(0.5f);
        Instantiate(Start_Game_Feedback, Middle_Feedback_Transform);
        yield return new WaitForSeconds(Delay - 2f);

        //Lancer la course
        StartCoroutine(Racing_Start());

        yield return new WaitForSeconds(2f);
        // GameOn is set before Pop_Capsule because Show_Word_Mode1 shows the first word only while
        // GameOn is true.
        GameOn = true;
        GameStarted = true;
        Pop_Capsule();
        Button_Menu.SetActive(true);


    }


    void Update()
    {
        if (GameOn && GameStarted) {
            Update_UI_Meters();

            //On augmente le compteur
            Timer += Time.deltaTime;
            MPM_Timer += Time.deltaTime;

            if (My_Module.Max_Game_Duration > 0) {
                Time_Meter_Script.Instance().Change(Timer);
            }

            //On teste la condition de victoire en temps
            if (Timer > My_Module.Max_Game_Duration && My_Module.Max_Game_Duration > 0)
            {
                End_Game();
            }

            //Gérer la Pause
            if (UnityEngine.InputSystem.Keyboard.current.escapeKey.isPressed)
            {
                ActiveMenu();
            }
            else if (UnityEngine.InputSystem.Keyboard.current.spaceKey.wasPressedThisFrame)
            {
                // Space has two roles: it submits the answer while the input field has focus, and
                // otherwise toggles between showing and hiding the word.
                if(Focus_Answer)
                    Answer_Validation_Mode1();
                else
                    Click_To_Start_Button();
            }

            //On teste la condition de défaite ou de victoire en points
            if (Lifes <= 0 && My_Module.Max_Lifes > 0)
            {
                End_Game();
            }
            else if (Points >= My_Module.End_Points && My_Module.End_Points > 0)
            {
                Point_Meter_Script.Instance().Change(My_Module.End_Points);
                End_Game();
            }

            Display_Word();

            //Si le champ de texte commence par un espace on l'efface

            if (InputField_Answer.text.StartsWith(" "))
            {
                // Only one leading space is removed per frame, so the typed text can still match
                // the word exactly.
                InputField_Answer.text = InputField_Answer.text.Substring(1);
            }

            //Si la solution est la bonne, on valide
            if (Mode1_Current_Capsule.Word == InputField_Answer.text)
            {
                Answer_Validation_Mode1();
            }

            // Tab toggles once per press the meters whose limit is set; hidden meters were hidden
            // in Start and stay so.
            if (UnityEngine.InputSystem.Keyboard.current.tabKey.wasPressedThisFrame) {

                //On gère l'affichage des jauges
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

    /// <summary>
    /// Pauses play and opens the menu; Continue is offered only when a round is in progress, so
    /// before the start or after the end only the other buttons are shown.
    /// </summary>
    public void ActiveMenu() {
        GameOn = false;

        Button_Continue.SetActive(GameStarted);
        Buttons_Panel.SetActive(true);
    }

    /// <summary>
    /// Replaces the current capsule with a new one, clears the typed text and, while GameOn is
    /// true, shows its word at once through Show_Word_Mode1.
    /// </summary>
    public void Pop_Capsule() {

        //On supprime le mot éventuel présent
        foreach (Transform item in Sprite_Capsule_Container)
        {
            Destroy(item.gameObject);
        }

        GameObject My_Capsule = Instantiate(Mode1_Sprite_Capsule, Sprite_Capsule_Container);
        Mode1_Current_Capsule = My_Capsule.GetComponent<Module2_Sprite_Capsule_Script>();
        Mode1_Current_Capsule.Setup(My_Module.Key);

        //On nettoie le champ de texte
        InputField_Answer.text = "";
        Show_Word_Mode1();

        //On applique le Style
        Styles_Manager.Apply_Style(InputField_Text_Object, new GDEStylesData(My_Module.Ref_Style));
    }

    /// <summary>
    /// Clears both track slots and spawns the player's vehicle; the opponent follows one second
    /// later. Racing_Victory later relies on the two fields set here.
    /// </summary>
    IEnumerator Racing_Start() {
        //On nettoie le transform au cas où
        foreach (Transform item in Player_Vehicle_Transform)
        {
            Destroy(item.gameObject);
        }
        foreach (Transform item in Opponent_Vehicle_Transform)
        {
            Destroy(item.gameObject);
        }

        //On instancie le véhicule
        GameObject My_Vehicle = Instantiate(Player_Vehicle_Prefab, Player_Vehicle_Transform);
        Player_Vehicle = My_Vehicle;

        yield return new WaitForSeconds(1f);

        //On instancie l'adversaire
        GameObject My_Opponent = Instantiate(Opponent_Vehicle_Prefab, Opponent_Vehicle_Transform);
        Opponent_Vehicle = My_Opponent;

    }

    /// <summary>
    /// Plays after each point: the player's vehicle gets its "Victory" trigger, the opponent gets
    /// "Exit" 0.25 s later, and after one more second the opponent is replaced by a new one.
    /// </summary>
    IEnumerator Racing_Victory()
    {
        //Animation : le véhicule prend de la vitesse
        Player_Vehicle.GetComponent<Animator>().SetTrigger("Victory");

        //On fait partir l'adversaire
        yield return new WaitForSeconds(0.25f);
        Opponent_Vehicle.GetComponent<Animator>().SetTrigger("Exit");

        yield return new WaitForSeconds(1f);

        foreach (Transform item in Opponent_Vehicle_Transform)
        {
            Destroy(item.gameObject);
        }

        //On instancie l'adversaire

        GameObject My_Opponent = Instantiate(Opponent_Vehicle_Prefab, Opponent_Vehicle_Transform);
        Opponent_Vehicle = My_Opponent;

    }

    /// <summary>
    /// Updates only the meters whose limit is set; the time meter is updated separately in Update.
    /// </summary>
    public void Update_UI_Meters(){

        if (My_Module.Max_Lifes > 0) {
            Life_Meter_Script.Instance().Change(Lifes);
        }
        if (My_Module.End_Points > 0) {
            Point_Meter_Script.Instance().Change(Points);
        }

    }

    public void End_Game() {

        // A round ends once: a second end condition met in the same frame finds it over.
        if (!GameStarted) {
            return;
        }

        //On impose la validation
        InputField_Answer.DeactivateInputField(false);
        // Validation runs before GameOn is cleared because Answer_Validation_Mode1 does nothing
        // once GameOn is false; a typed right answer at the buzzer still scores, a wrong one costs
        // a life. An end on lives has already judged the answer that cost the last one.
        if (Lifes > 0 || My_Module.Max_Lifes <= 0)
        {
            Answer_Validation_Mode1();
        }

        //On stoppe les sons
        Game_Sounds.Instance().Stop_Sound();

        GameOn = false;
        GameStarted = false;
        Cursor_Manager.Instance().is_active(true);
        Click_To_Start_Panel.SetActive(false);
        InputField_Answer.gameObject.SetActive(false);

        //On supprime le mot éventuel présent
        foreach (Transform item in Sprite_Capsule_Container)
        {
            Destroy(item.gameObject);
        }

        Debug.Log("FEEDBACK FIN MODULE");

        Monitoring.Instance().Action_End_Module(2);

        //Calcul de la vitesse max du profil
        float Top_Speed = -1;
        if (My_Profil.Module2_Speed_Records.Count > 0) {
            Top_Speed = Mathf.Max(My_Profil.Module2_Speed_Records.ToArray());
        }
        // Speed counts six typed characters as one word per minute: for example, 300 letters in
        // 120 s gives 60/120 × 50 = 25.
        StartCoroutine(End_Game_Event(60f / Timer * ((float)Letters_Count / 6), Top_Speed));


        // These achievement calls run before the zero-speed check below, so they count even when
        // no record is saved.
        Achievements_Manager.Instance().Add_Achievement("Reussite_01", 1, 0);
        Achievements_Manager.Instance().Add_Achievement("Reussite_02", 1, 0);
        Achievements_Manager.Instance().Add_Achievement("Reussite_03", 1, 0);

        Achievements_Manager.Instance().Add_Achievement("Reussite_10", 1, 0);
        Achievements_Manager.Instance().Add_Achievement("Reussite_11", 1, 0);
        Achievements_Manager.Instance().Add_Achievement("Reussite_12", 1, 0);
        Achievements_Manager.Instance().Add_Achievement("Reussite_18", 1, 0);
        Achievements_Manager.Instance().Add_Achievement("Reussite_19", 1, 2);

        // A speed that rounds to 0 returns here, so nothing is added to the records and nothing is
        // saved.
        if (Mathf.RoundToInt(60f / Timer * ((float)Letters_Count / 6)) == 0) {
            return;
        }
        My_Profil.Module2_Speed_Records.Add(60f / Timer * ((float)Letters_Count / 6));
        My_Profil.Set_Module2_Speed_Records();

        // Speeds and dates are appended together, so the entries at the same index in the two
        // lists describe the same run.
        My_Profil.Module2_Date_Records.Add(System.DateTime.Now.ToString("yyyy-MM-dd"));
        My_Profil.Set_Module2_Date_Records();


        GDE_save_manager.Instance().Save(false);


    }


    IEnumerator End_Game_Event(float Speed, float Top_Speed)
    {
        // The end sound plays only when the profile's son_victoire flag is false.
        if (!My_Profil.son_victoire)
        {
            Camera.main.GetComponent<AudioSource>().PlayOneShot(End_Sound, 1f);
        }


        yield return new WaitForSeconds(0.5f);

        //On fait apparaitre le panel de Feedback
        MPM_End_Game_Feedback My_Feedback = Instantiate(End_Game_Feedback, Middle_Feedback_Transform).GetComponent<MPM_End_Game_Feedback>();

        string My_Points = "";
        // When the preset sets no point or life limit, the matching string stays empty; otherwise
        // it reads like "7 sur 10".
        if (My_Module.End_Points > 0) {
            My_Points = Points.ToString() + " sur " + My_Module.End_Points.ToString();
        }
        string My_Lifes = "";
        if (My_Module.Max_Lifes > 0) {
            My_Lifes = Lifes.ToString() + " sur " + My_Module.Max_Lifes.ToString();
        }

        My_Feedback.Setup_Content(My_Profil.Key, Top_Speed, Speed, Timer, My_Points, My_Lifes);


    }


    public void Click_Button_Retry() {

        if (!GameStarted && Timer > 0)
        {
            // Not started with time played means a finished game; the speed line is written with
            // its Timer and Letters_Count.
            My_Profil.logs.Insert(0, System.DateTime.Now.ToString(Localisation.txt["Logs_Profil_Format_Date"]) + "\t\t" + Localisation.txt["Module_MotsFlash_Titre_LABEL"] + "\t\t\t" + (60f / Timer * ((float)Letters_Count / 6)).ToString("0.0") + " " + Localisation.txt["Logs_Profil_MPM"]);
        }
        else {
            // Any other state, such as a paused round or a retry during the countdown, is logged
            // as not finished. Insert(0) keeps the newest entry first in the log.
            My_Profil.logs.Insert(0, System.DateTime.Now.ToString(Localisation.txt["Logs_Profil_Format_Date"]) + "\t\t" + Localisation.txt["Module_MotsFlash_Titre_LABEL"] + "\t\t\t" + Localisation.txt["Logs_Profil_Non_Termine"]);
        }

        My_Profil.Set_logs();
        GDE_save_manager.Instance().Save(false);

        // Both flags are cleared before Start_Game, so the old round does not keep running during
        // the new countdown.
        GameOn = false;
        GameStarted = false;
        Buttons_Panel.SetActive(false);
        Start_Game();
    }

    /// <summary>
    /// Closes the menu; play resumes only if a round was in progress, because GameOn stays false
    /// otherwise.
    /// </summary>
    public void Click_Button_Continue() {
        Buttons_Panel.SetActive(false);
        if (GameStarted)
        {
            GameOn = true;
        }
    }

    public void Click_Button_Close()
    {

        // This follows the same logging rule as Click_Button_Retry, then the profile is saved
        // before the main menu scene loads.
        if (!GameStarted && Timer > 0)
        {
            My_Profil.logs.Insert(0, System.DateTime.Now.ToString(Localisation.txt["Logs_Profil_Format_Date"]) + "\t\t" + Localisation.txt["Module_MotsFlash_Titre_LABEL"] + "\t\t\t" + (60f / Timer * ((float)Letters_Count / 6)).ToString("0.0") + " " + Localisation.txt["Logs_Profil_MPM"]);
        }
        else
        {
            My_Profil.logs.Insert(0, System.DateTime.Now.ToString(Localisation.txt["Logs_Profil_Format_Date"]) + "\t\t" + Localisation.txt["Module_MotsFlash_Titre_LABEL"] + "\t\t\t" + Localisation.txt["Logs_Profil_Non_Termine"]);
        }

        My_Profil.Set_logs();
        GDE_save_manager.Instance().Save(false);

        SceneManager.LoadScene("Main_Menu");
    }

    /// <summary>
    /// When Module_bool1 is true, the word is left uncoloured. Otherwise each typed position is
    /// compared with the word and the word's own letter is shown green or red, followed by the
    /// untyped rest in plain text.
    /// </summary>
    public void Display_Word() {
        if (My_Module.Module_bool1) {
            return;
        }

        string Reponse_A_Saisir;
        string Reponse_Saisie = InputField_Answer.text;
        string Colored_Text = "";

        Reponse_A_Saisir = Mode1_Current_Capsule.Word;

        // Example: for the word "chat" and the typed text "cx", "c" is green, "h" is red and "at"
        // is added plain. Extra typed characters beyond the word's length are ignored.
        for(int i = 0; i < InputField_Answer.text.Length && i < Reponse_A_Saisir.Length; i++){
            if (Reponse_Saisie[i] == Reponse_A_Saisir[i])
            {
                Colored_Text += "<color=green>";
                Colored_Text += Reponse_A_Saisir[i].ToString();
                Colored_Text += "</color>";
            }
            else
            {
                Colored_Text += "<color=red>";
                Colored_Text += Reponse_A_Saisir[i].ToString();
                Colored_Text += "</color>";
            }
        }

        int Suite_A_Mettre = Reponse_A_Saisir.Length - Reponse_Saisie.Length;
        if (Suite_A_Mettre > 0) {
            Colored_Text += Reponse_A_Saisir.Substring(Reponse_A_Saisir.Length - Suite_A_Mettre);
        }

        // An empty result leaves the capsule text as it was.
        if (Colored_Text != "") {
            Mode1_Current_Capsule.Text_Word.text = Colored_Text;
        }
    }

    /// <summary>
    /// Enters the viewing phase: the word is shown, the input field is hidden, and Focus_Answer is
    /// cleared so Space toggles instead of submitting.
    /// </summary>
    public void Show_Word_Mode1() {
        if (GameOn)
        {

            // When Module_bool2 is true, a prompt panel with the first message is shown while the
            // word is visible.
            if (My_Module.Module_bool2)
            {
                Click_To_Start_Panel.SetActive(true);
                Click_To_Start_Text.text = Localisation.txt["Module_MotsFlash_message1"];
            }
            else
            {
                Click_To_Start_Panel.SetActive(false);
            }

            Mode1_Current_Capsule.Show_Word();
            Word_Displayed = true;
            InputField_Answer.gameObject.SetActive(false);

            Focus_Answer = false;

        }
    }

    /// <summary>
    /// Enters the typing phase: the word is hidden, and the input field is shown, focused, and has
    /// its caret moved to the end so Space and auto-validation act on the answer.
    /// </summary>
    public void Hide_Word_Mode1() {
        if (GameOn)
        {
            Click_To_Start_Panel.SetActive(true);
            Click_To_Start_Text.text = Localisation.txt["Module_MotsFlash_message2"];
            InputField_Answer.gameObject.SetActive(true);

            Mode1_Current_Capsule.Hide_Word();
            Word_Displayed = false;

            InputField_Answer.gameObject.SetActive(true);
            InputField_Answer.interactable = true;
            InputField_Answer.Select();
            InputField_Answer.ActivateInputField();
            InputField_Answer.MoveTextEnd(true);

            Focus_Answer = true;
        }
    }

    /// <summary>
    /// Hides the prompt and the field at once, then switches phase after 0.15 s. Invoke calls the
    /// methods by name, so renaming Show_Word_Mode1 or Hide_Word_Mode1 breaks this.
    /// </summary>
    public void Click_To_Start_Button() {

        Click_To_Start_Panel.SetActive(false);
        InputField_Answer.gameObject.SetActive(false);

        if (Word_Displayed == false)
        {
            Invoke("Show_Word_Mode1", 0.15f);
        }
        else {
            Invoke("Hide_Word_Mode1", 0.15f);
        }
    }

    public void Answer_Validation_Mode1()
    {
        // Does nothing while paused, after the end, or while the word is being viewed.
        if (GameOn && Focus_Answer)
        {

            // When Module_bool4 is true, any submitted text scores a point, right or wrong, and
            // its length counts toward the speed.
            if (My_Module.Module_bool4)
            {
                Focus_Answer = false;
                Points++;
                Letters_Count += InputField_Answer.text.Length;
                // Hide_Word_Mode1 sets Focus_Answer and shows the field, but Pop_Capsule right
                // after shows the new word, which hides the field again and clears Focus_Answer.
                Hide_Word_Mode1();
                Pop_Capsule();

                StartCoroutine(Racing_Victory());

            }
            else {

                //Si c'est la bonne réponse, on passe tout de suite au mot suivant
                if (Mode1_Current_Capsule.Word == InputField_Answer.text)
                {
                    Focus_Answer = false;
                    Points++;
                    Letters_Count += InputField_Answer.text.Length;
                    Debug.Log("Letters_Count " + Letters_Count);
                    Hide_Word_Mode1();
                    Pop_Capsule();
                    
                    StartCoroutine(Racing_Victory());
                }
                else
                {
                    //Sinon on joue le son d'erreur
                    Camera.main.GetComponent<AudioSource>().PlayOneShot(Error_Sound, 1f);

                    //On enlève une vie
                    Lifes -= 1;

                    //On ajoute un petit message d'erreur
                    Instantiate(Error_Text, transform);

                    // On a wrong answer the typed text is kept and the field is refocused, so the
                    // player can correct it.
                    InputField_Answer.ActivateInputField();
                }
            }
        }
    }
}
