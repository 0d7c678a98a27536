/*
 * Shows and copies the stored license key, and offers a confirmed wipe of all PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;

public class Reset_Player_Prefs : MonoBehaviour {
    public Text Cle_text;
    
    private void Start () {
        // The log says only whether a key is present, never its value, while the text field, if
        // assigned, shows the value.
        Debug.Log("Clé d'activation : " + (PlayerPrefs.GetString("CleLicence") != "" ? "présente" : "absente"));
        if (Cle_text != null) {
            Cle_text.text = PlayerPrefs.GetString("CleLicence", "");
        }
    }

    public void To_Clipboard () {
        GUIUtility.systemCopyBuffer = PlayerPrefs.GetString("CleLicence");
    }

    public void Reset_Playerprefs () {
        Dialog_Box_Details Dialog_Box_Parameter = new Dialog_Box_Details();
        Dialog_Box_Parameter.title = Localisation.txt["Dialog_Delete_Prefs_Title"];
        Dialog_Box_Parameter.question = Localisation.txt["Dialog_Delete_Prefs_Desc"];
        Dialog_Box_Parameter.button1Details = new EventButtonDetails();
        Dialog_Box_Parameter.button1Details.buttonTitle = Localisation.txt["Bouton_Oui"];
        // On yes, every PlayerPrefs entry is deleted, the game data is saved through
        // GDE_save_manager and the application quits; the no button only prints to the console.
        Dialog_Box_Parameter.button1Details.action = () => {
            PlayerPrefs.DeleteAll();
            GDE_save_manager.Instance().Save(false);
            Application.Quit();
        };
        Dialog_Box_Parameter.button2Details = new EventButtonDetails();
        Dialog_Box_Parameter.button2Details.buttonTitle = Localisation.txt["Bouton_Non"];
        Dialog_Box_Parameter.button2Details.action = () => {
            print("CancelReset");
        };
        Dialog_Box_UI.Instance().NewChoice(Dialog_Box_Parameter);
  }
}
