/*
 * Runs a timed typing test against a localized reference text. Start loads the profile and preset,
 * styles both texts and shows the reference, and Start_Game opens the input field after a
 * four-second countdown. While GameOn and GameStarted are both set, Update advances the timer,
 * scrolls the reference along with the typed length and can recolour it. End_Game turns the typed
 * length into words per minute and stores it as a profile record, and the menu buttons log the
 * round and either restart it or return to the main menu.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using System.Linq;

public class Module_3_Manager : MonoBehaviour
{

	[Header("INTERNE")]
	public GameDataEditor.GDEProfilsData My_Profil;
	public GameDataEditor.GDEModule_PresetsData My_Module;
	public bool GameOn = false;
	bool GameStarted = false;
	/// <summary>
	/// The reference text, whose length bounds the highlight in Text_Colors and the scroll range in
	/// Update.
	/// </summary>
	string Initial_Text;
	
	[Header("QUESTION")]
	public GameObject Panel;
	public GameObject Buttons_Panel;
	public GameObject Button_Continue;
	public GameObject Button_Start;
	

	[Header("INPUT")]
	public TMP_InputField Input_Field;
	public TextMeshProUGUI Input_Text;
	public GameObject Button_Go_ON;
	public GameObject Button_Go_OFF;
	public RectTransform Ref_Text_Transform_ON;
	public RectTransform Ref_Text_Transform_OFF;
	public RectTransform Input_Text_Transform_ON;
	public RectTransform Input_Text_Transform_OFF;
	public GameObject Input_Text_Object;
	public GameObject Ref_Text_Object;
	public TextMeshProUGUI Ref_Text;
	public Image Background_Color;
	public GameObject Button_Menu;

	[Header("GAME")]
	public float Timer = 0f;
	public Transform Middle_Feedback_Transform;
	public GameObject Start_Game_Feedback;
	public GameObject End_Game_Feedback;
	public AudioClip End_Sound;

	static Module_3_Manager Module_3_Window;
	private void OnEnable()
	{
	}

	private void OnDisable()
	{
	}

	public static Module_3_Manager Instance()
	{
		if (!Module_3_Window)
		{
			Module_3_Window = FindObjectOfType(typeof(Module_3_Manager)) as Module_3_Manager;
			if (!Module_3_Window)
				Debug.LogError("There needs to be one active script on a GameObject in your scene.");
		}

		return Module_3_Window;
	}
	void Start()
	{
		My_Profil = new GameDataEditor.GDEProfilsData(Initialization.Active_Profil);
		// There is no automatic preset here; the profile's Ref_Module3 is always used.
		My_Module = new GameDataEditor.GDEModule_PresetsData(My_Profil.Ref_Module3);
		Debug.Log("Vitesse " + My_Profil.vitesse_de_frappe_modules + ". Le preset de module actif est " + My_Module.Key);


		// Typing stays blocked until the countdown ends.
		Input_Field.interactable = false;
		Game_Description_Script.Instance().Setup(My_Profil.Ref_Module3);
		Time_Meter_Script.Instance().Init(My_Module.Max_Game_Duration);

		Background_Color.color = Support.Instance().List2Color(My_Module.UI_Bg_Color);


		GameDataEditor.GDEStylesData Ref_Style = new GameDataEditor.GDEStylesData(My_Module.Ref_Style);
		Styles_Manager.Apply_Style(Ref_Text, Ref_Style);
		Styles_Manager.Apply_Style(Input_Text, Ref_Style);

		// The font sizes are scaled from their styled values, so Text_Size 100 turns 40 into 32.
		// Start runs once, so the factor is applied once.
		Ref_Text.fontSize *= (float)My_Module.Text_Size / 100f * 0.8f;
		Input_Text.fontSize *= (float)My_Module.Text_Size / 100f * 0.8f;

		Initial_Text = Localisation.txt["Module_Evaluation_TEXT"];
		Ref_Text.text = Initial_Text;

		Text_Colors();
	}

    /// <summary>
    /// Highlights the part of the reference already covered by typing. The covered count is the
    /// displayed input length minus one, capped at the reference length: with a 200-character
    /// reference and 51 displayed characters, the first 50 are marked and the other 150 stay plain.
    /// </summary>
    public void Text_Colors()
	{
		int Correct_Pixels = Input_Text.text.Length - 1;
		if (Correct_Pixels > Initial_Text.Length) Correct_Pixels = Initial_Text.Length;

		int Bad_Pixels = Initial_Text.Length - Correct_Pixels;
		if (Bad_Pixels < 0) Bad_Pixels = 0;

		Ref_Text.text = "<mark=#ffff0046>" + Initial_Text.Substring(0, Correct_Pixels) + "</mark>" + Initial_Text.Substring(Correct_Pixels, Bad_Pixels);

		// Word colouring runs before line banding, so the bands wrap the already coloured lines.
		if (My_Module.Module_bool2) Ref_Text.text = Color_Alt(Ref_Text.text);
		if (My_Module.Module_bool1) Ref_Text.text = Highlight_Alt(Ref_Text.text);
		
	}

    /// <summary>
    /// Cycles three colours over the words, carrying the cycle on across lines. Each word gets a
    /// trailing space and each line a newline, so the result ends with both.
    /// </summary>
    public string Color_Alt(string Texte)
    {
		string Color_1 = "#de3666";
		string Color_2 = "#1354b0";
		string Color_3 = "#3f8d5f";
		string Last_Color = Color_1;
		string Resultat = "";

		string[] Lines = Texte.Split('\n');
		foreach (string Ligne in Lines)
        {
			string[] Mots = Ligne.Split(' ');
			
            for (int i = 0; i < Mots.Length; i++)
            {
				Resultat += "<color=" + Last_Color + ">" + Mots[i] + "</color> ";

				if (Last_Color == Color_1) Last_Color = Color_2;
				else if (Last_Color == Color_2) Last_Color = Color_3;
				else if (Last_Color == Color_3) Last_Color = Color_1;
            }
			Resultat += "\n";
		}

		return Resultat;
    }

	/// <summary>
	/// Marks every other line, starting with the first, and appends a newline to every line, marked
	/// or not.
	/// </summary>
	public string Highlight_Alt(string Texte)
	{
		bool Color_Bool = true;
		string Resultat = "";

		string[] Lines = Texte.Split('\n');
		for (int i = 0; i < Lines.Length; i++)
        {
			if (Color_Bool) Resultat += "<mark=#ffff0046>" + Lines[i] + "</mark>\n";
			else Resultat += Lines[i] + "\n";

			Color_Bool = !Color_Bool;

		}
		

		return Resultat;
	}

	/// <summary>
	/// Always starts in the ON layout, and the field stays non-interactable for 0.5 s plus the
	/// delay passed to the coroutine.
	/// </summary>
	public void Start_Game()
    {
		Click_Button_Go_ON();

		Panel.SetActive(true);
		Input_Field.text = "";
		Input_Field.interactable = false;
		Cursor_Manager.Instance().is_active(false);
		Timer = 0;

		StartCoroutine(Start_Game_Event(3.5f));

		Button_Menu.SetActive(false);

		Input_Field.ActivateInputField();
	}

	IEnumerator Start_Game_Event(float Delay = 0)
	{
		yield return new WaitForSeconds(0.5f);
		Instantiate(Start_Game_Feedback, Middle_Feedback_Transform);

		yield return new WaitForSeconds(Delay);

		GameOn = true;
		GameStarted = true;
		Input_Field.interactable = true;
		Input_Field.Select();
		Input_Field.ActivateInputField();
		Button_Menu.SetActive(true);
	}

	public void Text_Setup ()
    {
		

	}



	void Update()
	{

		if (GameOn & GameStarted)
		{
			// Tab also toggles the meters below, so tab characters are removed from the answer.
			if (Input_Field.text.Contains("\t")) Input_Field.text = Input_Field.text.Replace("\t", "");

			Timer += Time.deltaTime;
			Time_Meter_Script.Instance().Change(Timer);

			if (Timer > My_Module.Max_Game_Duration & My_Module.Max_Game_Duration > 0)
			{
				Debug.Log("Fin de partie à cause de Timer");
				End_Game();
			}

			if (Keyboard.current.escapeKey.isPressed)
			{
				ActiveMenu();
			}

			// Scroll_Ref is the typed length minus 100 plus half the font size, clamped to
			// 0..Max_Scroll_Ref. With a 1000-character reference, font size 40 and 300 typed
			// characters, Max is 870, Scroll is 220 and the scrollbar value is 1 - 220/870 ≈ 0.75.
			// Until 80 characters are typed, the value stays at 1.
			float Max_Scroll_Ref = (Initial_Text.Length - 150 + Input_Field.textComponent.fontSize/2) ;
			float Scroll_Ref = (Input_Field.text.Length - 100 + Input_Field.textComponent.fontSize / 2);
			if (Scroll_Ref < 0) Scroll_Ref = 0;
			if (Scroll_Ref > Max_Scroll_Ref) Scroll_Ref = Max_Scroll_Ref;

			Ref_Text_Object.GetComponent<ScrollRect>().verticalScrollbar.value = 1 - (Scroll_Ref / Max_Scroll_Ref);
			// Once the input overflows its view, its scrollbar is held at 1 on every frame.
			if (Input_Text_Object.GetComponent<TMP_InputField>().verticalScrollbar.size < 1) Input_Text_Object.GetComponent<TMP_InputField>().verticalScrollbar.value = 1;

			// With Module_bool3 set the highlight follows typing every frame; otherwise it is set
			// only in Start.
			if (My_Module.Module_bool3) Text_Colors();

			// Visibility flips once per press, however long the key is held.
			if (Keyboard.current.tabKey.wasPressedThisFrame)
			{
				if (My_Module.Max_Lifes > 0) Life_Meter_Script.Instance().gameObject.SetActive(!Life_Meter_Script.Instance().gameObject.activeSelf);
				if (My_Module.End_Points > 0) Point_Meter_Script.Instance().gameObject.SetActive(!Point_Meter_Script.Instance().gameObject.activeSelf);
				if (My_Module.Max_Game_Duration > 0) Time_Meter_Script.Instance().gameObject.SetActive(!Time_Meter_Script.Instance().gameObject.activeSelf);
			}

		}

	}

	/// <summary>
	/// Pauses the round but keeps the field focused.
	/// </summary>
	public void ActiveMenu()
	{
		GameOn = false;
		Button_Continue.SetActive(GameStarted);
		Buttons_Panel.SetActive(true);
		Input_Field.Select();
		Input_Field.ActivateInputField();
	}

	public void End_Game()
	{
		Input_Field.DeactivateInputField();
		GameOn = false;
		GameStarted = false;
		Input_Field.interactable = false;
		Cursor_Manager.Instance().is_active(true);
		Debug.Log("FEEDBACK FIN MODULE");

		Monitoring.Instance().Action_End_Module(3);

		// The best earlier speed, or -1 with no records, read before this round's record is added.
		float Top_Speed = -1f;
		if (My_Profil.Module3_Speed_Records.Count > 0) Top_Speed = Mathf.Max(My_Profil.Module3_Speed_Records.ToArray());

		StartCoroutine(End_Game_Feedback_Event(Top_Speed));



		// Six characters count as a word, so 300 characters in 60 s gives (60 / 60) × 50 = 50. A
		// value that rounds to 0 is shown but not stored.
		float WPM = (60f / Timer) * ((float)Input_Field.text.Length / 6f);
		if (Mathf.RoundToInt(WPM) == 0) return;

		My_Profil.Module3_Speed_Records.Add(WPM);
		My_Profil.Set_Module3_Speed_Records();

		My_Profil.Module3_Date_Records.Add(DateTime.Now.ToString("yyyy-MM-dd"));
		My_Profil.Set_Module3_Date_Records();

		GDE_save_manager.Instance().Save(false);




	}

	/// <summary>
	/// The end sound plays only when son_victoire is false. The speed is recomputed the same way as
	/// in End_Game, and the score and life texts are left empty.
	/// </summary>
	IEnumerator End_Game_Feedback_Event(float Top_Speed)
	{
		if(!My_Profil.son_victoire) Camera.main.GetComponent<AudioSource>().PlayOneShot(End_Sound, 1f);

		yield return new WaitForSeconds(0.5f);

		MPM_End_Game_Feedback Feedback = Instantiate(End_Game_Feedback, Middle_Feedback_Transform).GetComponent<MPM_End_Game_Feedback>();
		Feedback.Setup_Content(My_Profil.Key,  Top_Speed, (60f / Timer) * ((float)Input_Field.text.Length / 6f), Timer, "", "");
	}

	/// <summary>
	/// Opens the menu without clearing GameOn, so the round keeps running behind it.
	/// </summary>
	public void Cancel_Validation()
	{
		Button_Continue.SetActive(GameStarted);
		Buttons_Panel.SetActive(true);
	}

	public void Click_Button_Retry()
    {
		// GameStarted is false and Timer above zero after End_Game, so this branch logs a finished
		// round's speed. Otherwise (a round running, or none played yet) it is logged as not finished.
		if (!GameStarted & Timer > 0)
		{
			My_Profil.logs.Insert(0, DateTime.Now.ToString(Localisation.txt["Logs_Profil_Format_Date"]) + "\t\t"
			+ Localisation.txt["Module_Evaluation_Titre_LABEL"] + "\t\t\t"
			+ ((60f / Timer) * ((float)Input_Field.text.Length / 6f)).ToString("0.0") + " " + Localisation.txt["Logs_Profil_MPM"]);
		}
		else
		{
			My_Profil.logs.Insert(0, DateTime.Now.ToString(Localisation.txt["Logs_Profil_Format_Date"]) + "\t\t"
			+ Localisation.txt["Module_Evaluation_Titre_LABEL"] + "\t\t\t"
			+ Localisation.txt["Logs_Profil_Non_Termine"]);
		}

		// The log is saved first, and the flags are cleared so that Start_Game begins from a
		// stopped state.
		My_Profil.Set_logs();
		GDE_save_manager.Instance().Save(false);

		GameOn = false;
		GameStarted = false;
		Buttons_Panel.SetActive(false);

		Start_Game();
	}

	/// <summary>
	/// Resumes only a round past its countdown and returns focus to the field.
	/// </summary>
	public void Click_Button_Continue()
	{
		Buttons_Panel.SetActive(false);
		if (GameStarted) GameOn = true;

		Input_Field.Select();
		Input_Field.ActivateInputField();
	}

	/// <summary>
	/// Logs the round the same way as Click_Button_Retry, saves, and loads the main menu scene.
	/// </summary>
	public void Click_Button_Close ()
	{
		if (!GameStarted & Timer > 0)
		{
			My_Profil.logs.Insert(0, DateTime.Now.ToString(Localisation.txt["Logs_Profil_Format_Date"]) + "\t\t"
			+ Localisation.txt["Module_Evaluation_Titre_LABEL"] + "\t\t\t"
			+ ((60f / Timer) * ((float)Input_Field.text.Length / 6f)).ToString("0.0") + " " + Localisation.txt["Logs_Profil_MPM"]);
		}
		else
		{
			My_Profil.logs.Insert(0, DateTime.Now.ToString(Localisation.txt["Logs_Profil_Format_Date"]) + "\t\t"
			+ Localisation.txt["Module_Evaluation_Titre_LABEL"] + "\t\t\t"
			+ Localisation.txt["Logs_Profil_Non_Termine"]);
		}

		My_Profil.Set_logs();
		GDE_save_manager.Instance().Save(false);

		SceneManager.LoadScene("Main_Menu");
	}

	/// <summary>
	/// Shows the OFF button and moves both text panels to their ON reference positions;
	/// Click_Button_Go_OFF does the reverse. Focus returns to the field either way.
	/// </summary>
	public void Click_Button_Go_ON ()
    {
		Button_Go_ON.SetActive(false);
		Button_Go_OFF.SetActive(true);

		Input_Text_Object.GetComponent<RectTransform>().anchoredPosition = Input_Text_Transform_ON.anchoredPosition;
		Ref_Text_Object.GetComponent<RectTransform>().anchoredPosition = Ref_Text_Transform_ON.anchoredPosition;

		Input_Field.Select();
	}

	public void Click_Button_Go_OFF()
	{
		Button_Go_ON.SetActive(true);
		Button_Go_OFF.SetActive(false);

		Input_Text_Object.GetComponent<RectTransform>().anchoredPosition = Input_Text_Transform_OFF.anchoredPosition;
		Ref_Text_Object.GetComponent<RectTransform>().anchoredPosition = Ref_Text_Transform_OFF.anchoredPosition;

		Input_Field.Select();
	}
}
