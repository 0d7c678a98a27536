/*
 * Runs a single timed typing test. The menu calls Start_Game, which picks a phrase from the active
 * profile's school level and shows a start message, then sets GameOn and GameStarted after 3.5 s.
 * While both flags are true, Update advances the timer, fills the progress bar and redraws typed
 * and remaining text through Display_Text. When the typed length reaches the phrase length,
 * Answer_Validation and End_Game turn time and length into words per minute and pass it, with the
 * fault count, to Results_Manager. Escape clears only GameOn, which pauses the test until the
 * menu's Continue sets it again.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TMPro;
using System;
using UnityEngine.InputSystem;

public class Evaluateur_Manager : MonoBehaviour
{
    //est ce que le jeu a commencé
    public bool GameOn = false;
    /// <summary>
    /// Stays true through a pause. Menu_Manager reads it to offer Continue instead of Start, and
    /// only End_Game and the menu's Stop clear it.
    /// </summary>
    public bool GameStarted = false;
    /// <summary>
    /// The phrase to type. Its length decides when the test ends and scales the progress bar.
    /// </summary>
    public string Right_Answer = "";
    public TMP_InputField InputField_Answer;
    public TextMeshProUGUI Text_Rest;
    public TextMeshProUGUI Text_Taped;
    public TextMeshProUGUI Fautes_Text;
    public Image Carac_Num_Bar_Image;
    public GameObject Start_Message;
    public GameObject Caret;
    /// <summary>
    /// Seconds summed only while both flags are true, so the intro and any pause are not counted.
    /// </summary>
    public float Timer;
    public int Letters_Count;
    /// <summary>
    /// Rebuilt from zero by Display_Text on every frame, so a character that is corrected stops
    /// counting as a fault.
    /// </summary>
    public int Fautes_Count;
    /// <summary>
    /// When true, Text_Taped shows correct characters in green and wrong ones in red. When false,
    /// both keep the default color.
    /// </summary>
    public bool Colored_Faults;

    //=====singleton du script
    static Evaluateur_Manager Evaluateur_Manager_Window;


    void OnEnable()
    {
    }

    void OnDisable()
    {
    }

    //=====RECUPERATION SCRIPT PRINCIPAL
    public static Evaluateur_Manager Instance()
    {
        // Caches the first instance found. If none is active, it logs an error and returns null.
        if (!Evaluateur_Manager_Window)
        {
            Evaluateur_Manager_Window = FindObjectOfType(typeof(Evaluateur_Manager)) as Evaluateur_Manager;
            if (!Evaluateur_Manager_Window)
                Debug.LogError("There needs to be one active script on a GameObject in your scene.");
        }
        return Evaluateur_Manager_Window;
    }

    void Start()
    {
    }

    //=====DEMARRAGE JEU
    public void Start_Game()
    {
        //INIT
        Timer = 0f;
        // Fault count is not reset here, because Display_Text recomputes it from the input on the
        // first running frame.
        Letters_Count = 0;

        //récupération de l'exercice
        Pick_Up_Text();

        //colorie la barre
        Carac_Num_Bar_Image.GetComponent<RectTransform>().anchorMax = new Vector2((float)(0), 1);

        //on lance la préparation de partie
        StartCoroutine(Start_Game_Event(3.5f));

        Text_Rest.text = "";
        Text_Taped.text = "";
        InputField_Answer.text = "";
    }
    IEnumerator Start_Game_Event(float Delay = 0f)
    {
        //on affiche le message pendant 3s
        Start_Message.SetActive(true);
        // Three seconds of message plus half a second of gap give the 3.5 s before input is timed.
        yield return new WaitForSeconds(3);
        //on fait disparaitre le messge et on laisse le temps au user de comprendre
        Start_Message.SetActive(false);
        //on donne un peu de temps avant de lancer la partie
        yield return new WaitForSeconds(0.5f);
        //on peut démarrer la partie
        GameOn = true;
        GameStarted = true;
    }

    void Update()
    {
        //Si le jeu est démarré on tient un compte actualisé
        if (GameOn & GameStarted)
        {
            // Summing deltaTime each running frame gives elapsed test time in seconds.
            Timer += Time.deltaTime;
            // isPressed is true on every frame the key is held. Clearing GameOn stops this block
            // from the next frame, but the rest of this frame still runs. Start_Menu sees
            // GameStarted true and offers Continue.
            if(Keyboard.current.escapeKey.isPressed)
            {
                GameOn = false;
                Menu_Manager.Instance().Start_Menu();
            }

            //progression de la barre
            Carac_Num_Bar_Image.GetComponent<RectTransform>().anchorMax = new Vector2((float)(InputField_Answer.text.Length) / (float)(Right_Answer.Length), 1);

            // For example, 12 characters typed out of a 48-character phrase set the bar's right
            // anchor to 0.25.
            Display_Text();
            // A leading space is dropped so input cannot begin with a space. This runs after
            // Display_Text, so this frame still drew it.
            if (InputField_Answer.text.StartsWith(" "))
            {
                InputField_Answer.text = InputField_Answer.text.Substring(1);
            }

            // The test ends as soon as the lengths match, right or wrong. Mistakes are reported
            // through the fault count instead.
            if (Right_Answer.Length == InputField_Answer.text.Length)
            {
                Answer_Validation();
            }
        }
    }

    //=====FIN DE PARTIE
    public void End_Game()
    {
        // Both flags are cleared so Update stops and the menu shows Start. For example, 90
        // characters in 45 s give 60 / 45 × (90 / 6) = 20 words per minute.
        GameOn = false;
        GameStarted = false;

        Debug.Log("FEEDBACK FIN MODULE");

        //nb de mots (6 caractères) / temps = vitesse en mots/min
        float Speed = 60 / Timer * ((float)Letters_Count / 6);

        //on lance la fin de partie
        StartCoroutine(End_Game_Event(Speed));
    }
    IEnumerator End_Game_Event(float Speed)
    {
        //on affiche la fenetre des résultats après une demi-seconde
        yield return new WaitForSeconds(0.5f);

        // Results are shown before the menu is reopened. GameStarted is already false here, so the
        // menu comes back in its first-start layout.
        Results_Manager.Instance().Start_Results(Speed, Fautes_Count);
        //retour au menu
        Menu_Manager.Instance().Start_Menu();
    }

    public void Display_Text()
    {
        // Walks each typed position and compares it with the phrase at the same index. It appends
        // marked-up text to Text_Taped and counts faults, then shows the untyped rest in
        // Text_Rest.
        String Answer = Right_Answer;
        String Taped = InputField_Answer.text;
        String StringToDisplay = "";
        String RawString = "";

        Text_Taped.text = "";
        Fautes_Count = 0;

        string TempChar = "";
        for (int i = 0; i < InputField_Answer.text.Length; i++)
        {

            // Typed positions beyond the phrase length are skipped.
            if (Answer.Length >= (i+1))
            {
                TempChar = "";
                if (Taped[i] == Answer[i])
                {
                    if (Colored_Faults)
                        TempChar += "<color=green>";
                    TempChar += Answer[i];
                    if(Colored_Faults)
                        TempChar += "</color>";

                    //ECRITURE RAW
                    RawString += Answer[i];
                    StringToDisplay += TempChar;
                    // A typed space is drawn as an enlarged white underscore so it stays visible.
                    if (Taped.Substring(i, 1) == " ")
                        Text_Taped.text += "<color=" + "white" + "><size=30>" + "_" + "</size></color>";
                    else
                        Text_Taped.text += TempChar;

                    
                }
                else
                {
                    // For example, with phrase "chat" and input "chqt", only index 2 differs,
                    // giving one fault.
                    Fautes_Count += 1;
                    //ECRITURE EN COULEUR
                    TempChar = "<color=red>";
                    TempChar += Taped[i];
                    TempChar += "</color>";

                    //ECRITURE RAW
                    RawString += Answer[i];

                    StringToDisplay += TempChar;

                    if (Taped.Substring(i, 1) == " ")
                    {
                        if (Colored_Faults)
                            Text_Taped.text += "<color=" + "red" + ">" + "<size=30>" + '_' + "</size>" + "</color>";
                        else
                            Text_Taped.text += "<color=" + "white" + ">" + "<size=30>" + '_' + "</size>" + "</color>";
                    }
                    else
                    {
                        if (Colored_Faults)
                            Text_Taped.text += "<color=red>" + Taped[i] + "</color>";
                        else
                            Text_Taped.text += Taped[i];
                    }
                   
                }     
                
                
            }      
        }

        int remainingChars = Answer.Length - Taped.Length;

        if (remainingChars > 0)
        {
            StringToDisplay += Answer.Substring(Answer.Length - remainingChars);
            RawString += Answer.Substring(Answer.Length - remainingChars);
        }
        // Refocuses the field and puts the caret at the end, so typing continues after the text is
        // rewritten, as when a leading space is removed.
        InputField_Answer.Select();
        InputField_Answer.caretPosition = InputField_Answer.text.Length;
        
        //affichage des fautes
        if (Fautes_Count == 0)
        {
            Fautes_Text.text = "";
        }
        else
        {
            // One fault uses its own string. Otherwise the number is prefixed, so 3 faults become
            // "3" followed by the localized suffix.
            if (Fautes_Count == 1)
            {
                Fautes_Text.text = Localisation.txt["Evaluation_Initiale_une_faute"];
            }
            else
            {
                Fautes_Text.text = Fautes_Count.ToString() + Localisation.txt["Evaluation_Initiale_fautes"];
            }
        }    

        if (Answer.Length > InputField_Answer.text.Length)
        {
            // The Caret object is shown only when the next expected character is a space, since a
            // space has no visible glyph in Text_Rest.
            if (Answer.Substring(InputField_Answer.text.Length, 1) == " ")
            {
                Caret.SetActive(true);
            }
            else
            {
                Caret.SetActive(false);
            }
            // The next expected character is orange, followed by the rest. For example, phrase
            // "chat" with "ch" typed shows an orange "a" and then "t".
            Text_Rest.text = "<color=" + "#FF9900" + ">" + Answer.Substring(InputField_Answer.text.Length, 1) + "</color>";
            
            Text_Rest.text += Answer.Substring(InputField_Answer.text.Length + 1);

        }
        else
        {
            Text_Rest.text= "";
        }
        
    }

    public void Answer_Validation()
    {
        // Ignores calls while paused or ended, or when nothing is typed.
        if(GameOn == false|| InputField_Answer.text == "")
        {
            return;
        }

        // Only the final input length is added, so at the end Letters_Count equals the phrase
        // length.
        Letters_Count += InputField_Answer.text.Length;

        End_Game();
    }

    public void Pick_Up_Text()
    {
        //On récupère l'utilisateur actuel
        GameDataEditor.GDEProfilsData gdep = new GameDataEditor.GDEProfilsData(Initialization.Active_Profil);
        // A school level not matched by the switch leaves this value unchanged when it is stored
        // as the phrase.
        string PhraseToNewType = "";

        //selon sa situation actuelle on lui donne le bon texte à taper
        switch (gdep.niveau_scolaire)
        {
            case "School_Level_CE1":
                PhraseToNewType = Localisation.txt["Evaluation_Initiale_Level_CE1"];
                break;
            case "School_Level_CE2":
                PhraseToNewType = Localisation.txt["Evaluation_Initiale_Level_CE2"];
                break;
            case "School_Level_CM1":
                PhraseToNewType = Localisation.txt["Evaluation_Initiale_Level_CM1"];
                break;
            case "School_Level_CM2":
                PhraseToNewType = Localisation.txt["Evaluation_Initiale_Level_CM2"];
                break;
            case "School_Level_6eme":
                PhraseToNewType = Localisation.txt["Evaluation_Initiale_Level_6eme"];
                break;
            case "School_Level_5eme":
                PhraseToNewType = Localisation.txt["Evaluation_Initiale_Level_5eme"];
                break;
            case "School_Level_4eme":
                PhraseToNewType = Localisation.txt["Evaluation_Initiale_Level_4eme"];
                break;
            case "School_Level_3eme":
                PhraseToNewType = Localisation.txt["Evaluation_Initiale_Level_3eme"];
                break;
            case "School_Level_Lycee":
                PhraseToNewType = Localisation.txt["Evaluation_Initiale_Level_lycee"];
                break;
            case "School_Level_Superieur":
                PhraseToNewType = Localisation.txt["Evaluation_Initiale_Level_superieur"];
                break;
        }

        Right_Answer = PhraseToNewType;
        Text_Taped.text = PhraseToNewType;
    }
}
