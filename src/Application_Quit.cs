/*
 * Asks for confirmation before closing the application through the shared dialog box. Yes shows
 * Canvas_Quit and then calls Application.Quit; No only prints to the console.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;


public class Application_Quit : MonoBehaviour
{
	public GameObject Canvas_Quit;
	public void Quit()
	{
		Dialog_Box_Details Box_Details = new Dialog_Box_Details();
		Box_Details.title = Localisation.txt["Dialog_Quit_Title"];
		Box_Details.question=Localisation.txt["Dialog_Quit_Desc"];
		Box_Details.button1Details = new EventButtonDetails()
		{
			buttonTitle = Localisation.txt["Bouton_Oui"],
			action = ()=>{
				Canvas_Quit.SetActive(true);
				Application.Quit();
			}
		};
		Box_Details.button2Details = new EventButtonDetails()
		{
			buttonTitle = Localisation.txt["Bouton_Non"],
			action = ()=>{print ("CancelQuit");}
		};
		Dialog_Box_UI.Instance().NewChoice(Box_Details);
	}
}
