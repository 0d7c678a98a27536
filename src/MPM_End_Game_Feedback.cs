/*
 * Fills the end-of-round result panel in one call to Setup_Content. It shows the speed, picks one
 * of four message blocks by comparing Speed with Top_Speed, awards coins and saves the profile. It
 * also keeps the best module speed and adds the active module to the repetition history, so a
 * second call for the same round counts the round twice. Click_Close_Button plays the closing
 * animation and then removes the panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GameDataEditor;
using UnityEngine.UI;
using TMPro;

public class MPM_End_Game_Feedback : MonoBehaviour
{
    public Text MPM;
    public Text MPM_Shadow;
    public TextMeshProUGUI Standart_Top_Text;
    public TextMeshProUGUI Standart_Top_Text_Shadow;

    public GameObject Block_Best_MPM;
    public GameObject Block_First_MPM;
    public GameObject Block_Zero_MPM;
    public GameObject Block_Standart_MPM;
	public GameObject Time_Object;
	public TextMeshProUGUI Time_Data;

	public GameObject Points_Object;
	public TextMeshProUGUI Points_Data;

	public GameObject Lifes_Object;
	public TextMeshProUGUI Lifes_Data;

	public GameObject Image_PO;
	public Text PO;

	public void Setup_Content(string Ref_Profil, float Top_Speed, float Speed, float Time, string Points, string Lifes)
	{

		GDEProfilsData prfldt = new GDEProfilsData(Ref_Profil);

		// All four blocks are hidden first, so only the one chosen below is visible.
		Block_Best_MPM.SetActive(false);
        Block_First_MPM.SetActive(false);
        Block_Zero_MPM.SetActive(false);
        Block_Standart_MPM.SetActive(false);

		MPM.text = Speed.ToString("0.0");
		MPM_Shadow.text = Speed.ToString("0.0");
		if (MPM.text == "")
		{
			MPM.text = "0";
			MPM_Shadow.text = "0";
		}

		if (Initialization.Active_Module == (int) Modules_UI.Module_Type.Evaluation) {
			Typing_Speed.Change(Speed, "");
			prfldt.last_evaluation = System.DateTime.Now.ToString();
		}
		// Keeps the best speed reached in any module. For example, a stored 32.5 and a Speed of
		// 40.1 store 40.1.
		if(Speed > prfldt.vitesse_de_frappe_modules) prfldt.vitesse_de_frappe_modules = Speed;

		// Coins won: 0 for a zero speed, 1 for a first score or a score that does not beat
		// Top_Speed, and 3 for a new record.
		int PO_Win = 0;
        // Zero is tested first, so a zero speed never counts as a first score or as a record.
        if (Speed == 0)
        {
            Block_Zero_MPM.SetActive(true);
			Image_PO.SetActive(false);
		}
		else if (Top_Speed == -1)
		{
			/*We saved for the first time !*/
			Block_First_MPM.SetActive(true);
			Image_PO.SetActive(true);
			PO_Win = 1;
		}
		else if (Speed > Top_Speed)
		{
			/*Best player !*/
			Block_Best_MPM.SetActive(true);
			Image_PO.SetActive(true);
			PO_Win = 3;
		}
		else
		{
			/*Best player is Top_Speed*/
			Block_Standart_MPM.SetActive(true);
			// Only the main text gets the red colour tags; the shadow copy has the same words
			// without them.
			Standart_Top_Text.text = Localisation.txt["Fin_Resultat_STANDART_Title1"]+" <color=red>" + Top_Speed.ToString("0.0")+"</color> "+ Localisation.txt["Fin_Resultat_STANDART_Title2"];
			Standart_Top_Text_Shadow.text = Localisation.txt["Fin_Resultat_STANDART_Title1"]+" " + Top_Speed.ToString("0.0")+" "+ Localisation.txt["Fin_Resultat_STANDART_Title2"];
			Image_PO.SetActive(true);
			PO_Win = 1;
		}

		// Only the first character is tested, so "0" cancels the coins while "10" keeps them.
		if (Lifes != "" && Lifes.Substring(0, 1) == "0") {
			PO_Win = 0;
		}

		// Image_PO is set again here because the lives test can cancel a reward that the branch
		// above already showed.
		if (PO_Win != 0)
		{
			Image_PO.SetActive(true);
			PO.text = PO_Win.ToString();
			prfldt.Money += PO_Win;
		}
		else
		{
			Image_PO.SetActive(false);
		}

		// Runs after the money and best-speed updates so that they are stored.
		GDE_save_manager.Instance().Save();
		
		// Example: 135 s gives "2 min 15 s". The "#" format prints nothing for 0, so each part is
		// only added when nonzero. The time is rounded first, so 119.7 s gives "2 min".
		float minutes = Mathf.Floor(Mathf.Round(Time) / 60);
		float secondes = Mathf.Round(Time) % 60;

		Time_Data.text = "";
		if (minutes >= 1)
			Time_Data.text = minutes.ToString("#") + " " + Localisation.txt["Abrv_Minutes"] + " ";
		if (secondes > 0)
			Time_Data.text += secondes.ToString("#") + " " + Localisation.txt["Abrv_Secondes"];

		if (Points != "")
		{
			Points_Object.SetActive(true);
			Points_Data.text = Points;
		}

		if (Lifes != "")
		{
			Lifes_Object.SetActive(true);
			Lifes_Data.text = Lifes;
		}
		
		// Adds the active module to the history that the retry button checks through
		// Modules_Repetition.Available.
		Modules_Repetition.Instance().New(Initialization.Active_Module);

	}

	public void Click_Close_Button()
	{
		// The object is destroyed 0.2 s after the Close trigger, which gives the animation time to
		// run.
		GetComponent<Animator>().SetTrigger("Close");
		StartCoroutine("Destroy_Window");
	}
	IEnumerator Destroy_Window()
    {
        yield return new WaitForSeconds(0.2f);
        Destroy(this.gameObject);
    }

}
