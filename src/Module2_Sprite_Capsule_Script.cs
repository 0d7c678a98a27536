/*
 * Drives one word shown in the second module's game. Setup draws a random word from
 * Module2_Manager's remaining words, then scales, styles and places it, and speaks it when the
 * voice is on. Show_Word and Hide_Word show or hide the word and its timer bar; in timed mode
 * Update grows the bar and asks the manager to hide the word when the display duration runs out.
 * Every entry point does nothing while the manager's game is off.
 */
using UnityEngine;
using TMPro;
using DG.Tweening;
using GameDataEditor;

public class Module2_Sprite_Capsule_Script : MonoBehaviour
{
    private GDEModule_PresetsData My_Module;

    public string Word;
    public TextMeshPro Text_Word;

    public GameObject Timer_Meter_Object;
    public Transform Time_Transform; // Echelle du temps.
    public GameObject Success_Game_Feedback; // Retour visuel au click.
    public GameObject Failure_Game_Feedback;//Retour visuel au click.

    void OnEnable()
    {
    }

    void OnDisable()
    {
    }

    /// <summary>
    /// Must run before Show_Word and Update, which both read the My_Module set here.
    /// </summary>
    public void Setup(string Ref_Module2)
    {
        if (!Module2_Manager.Instance ().GameOn)
        {
            return;
        }

        My_Module = new GDEModule_PresetsData (Ref_Module2);

        // Words are drawn without repeats, and once all have been used the manager refills the
        // list.
        if (Module2_Manager.Instance ().Remaining_Words.Count == 0)
        {
            Module2_Manager.Instance ().Reset_Word_List ();
        }

        // Integer Random.Range excludes its upper bound, so the index stays below Count.
        int My_Rand = Random.Range (0, Module2_Manager.Instance ().Remaining_Words.Count);

        Word = Module2_Manager.Instance ().Remaining_Words [My_Rand];
        Module2_Manager.Instance ().Remaining_Words.RemoveAt (My_Rand);

        Text_Word.text = Word;

        // Echelle
        transform.localScale = transform.localScale * (float) (My_Module.Text_Size) / 100;

        // Style
        GDEStylesData currentStyle = new GDEStylesData (My_Module.Ref_Style);

        Styles_Manager.Apply_Style (Text_Word, currentStyle);

        // Position
        Vector3 tmpPos = Camera.main.ViewportToWorldPoint (new Vector3 (0, 0.62f, 0));
        // Viewport y 0.62 puts the word 62% of the way up the screen; x is set to 0 and z to 80
        // instead of being taken from the viewport point.
        transform.position = new Vector3 (0, tmpPos.y, 80);

        if (My_Module.Background_Voice)
        {
            RT_Speaker_Script.Instance ().Speak (Word, true);
        }
    }

    public bool Word_Timer_On;
    public float Word_Timer;

    void Update()
    {
        if (!Module2_Manager.Instance ().GameOn)
        {
            return;
        }

        // The bar's x scale goes from 0 to 1 over the duration; with 2 s it is 0.5 after one
        // second. Past the end, the timer resets and the manager hides the word.
        if (Word_Timer_On)
        {
            float MyWord_Duration = 0;

            // Same "2" second default as the settings screen; a non-numeric value makes
            // float.Parse throw every frame. A dot or a comma marks the decimals on any system.
            if (My_Module.Module_Text1 == "")
            {
                MyWord_Duration = 2f;
                My_Module.Module_Text1 = "2";
            }
            else
            {
                MyWord_Duration = float.Parse(My_Module.Module_Text1.Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
            }

            Word_Timer += Time.deltaTime;

            Time_Transform.localScale = new Vector3 (Word_Timer / MyWord_Duration, 1, 1);

            if (Word_Timer > MyWord_Duration)
            {
                Word_Timer_On = false;
                Word_Timer = 0;
                Module2_Manager.Instance ().Hide_Word_Mode1 ();
            }
        }
    }

    public void Show_Word()
    {
        if (!Module2_Manager.Instance ().GameOn)
        {
            return;
        }

        Text_Word.gameObject.SetActive(true);

        // Only the timed mode (Module_bool2 false) shows the bar and starts the timer; in click
        // mode the word stays shown until Hide_Word is called.
        if (! My_Module.Module_bool2)
        {
            Timer_Meter_Object.SetActive (true);

            Word_Timer_On = true;
            Word_Timer = 0;
        }
    }

    public void Hide_Word()
    {
        if (!Module2_Manager.Instance ().GameOn)
        {
            return;
        }

        Text_Word.gameObject.SetActive(false);

        Timer_Meter_Object.SetActive (false);
    }
}
