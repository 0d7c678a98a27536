/*
 * Checks at startup whether a newer build is published. It downloads a version string, compares it
 * with Application.version, and if the server's version is newer it shows a panel and, once per
 * new remote version, a dialog offering the download. Two PlayerPrefs keys carry state across
 * runs: Next_Version holds the highest remote version already announced, and Current_Version holds
 * the last local version run, so a news panel opens once after an upgrade. The dialog's Later
 * button schedules a second, informational dialog half a second later.
 */
using Ookii.Dialogs;

using System.Collections;

using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Networking;
using UnityEngine.UI;

using System;

using TMPro;
using UnityEngine.SocialPlatforms;

public class New_Version_UI : MonoBehaviour
{
  public GameObject New_Version_Panel;
  public TextMeshProUGUI New_Version_Text;
  public TextMeshProUGUI temp_text;


  public GameObject News_Panel;

  /// <summary>
  /// Points to a plain text file whose whole body is read as the latest version string.
  /// </summary>
  private string VNurl = "https://downloads.example/assets/FacilORDYS_version.txt";

  private string WindowsUrl_pro = "https://downloads.example/assets/FacilOrdys_windows.exe";
  private string WindowsUrl_famille = "https://downloads.example/assets/FacilOrdys_windows_famille.exe";
  private string OSXUrl_pro = "https://downloads.example/assets/FacilOrdys_macos.zip";
  private string OSXUrl_famille = "https://downloads.example/assets/FacilOrdys_macos_famille.zip";


  /// <summary>
  /// Remote version string, stored only when it is newer than the local one.
  /// </summary>
  private string New_Version;


  //--------------------------------------------------------------------------

  private void OnEnable()
  {

  }

  private void OnDisable()
  {

  }

  //--------------------------------------------------------------------------

  static New_Version_UI New_Version_Window;

  //--------------------------------------------------------------------------
  public static New_Version_UI Instance()
  {

    // The instance is cached after the first successful FindObjectOfType. If none is found, an
    // error is logged, null is returned, and the search runs again on the next call.
    if (!New_Version_Window)
    {
      New_Version_Window = FindObjectOfType(typeof(New_Version_UI)) as New_Version_UI;
      if (!New_Version_Window)
        Debug.LogError("There needs to be one active ModalPanel script on a GameObject in your scene.");
    }

    return New_Version_Window;
  }
  
  // Start is called before the first frame update
  void Start()
  {
    // The panel starts hidden and is shown only when the server reports a newer version.
    New_Version_Panel.SetActive(false);

    temp_text.text = "Début de la recherche de nouvelle version";

    StartCoroutine(Get_Version_Number());
  }

  IEnumerator Get_Version_Number()
  {
    UnityWebRequest www = UnityWebRequest.Get(VNurl);

    temp_text.text += "\nSoumission de la requete";

    // The response text is read only after the request completes; an empty body is handled below
    // as an error.
    yield return www.SendWebRequest();

    temp_text.text += "\nV locale/V serveur : " + Application.version + "/" + www.downloadHandler.text;

    // GetString returns an empty string for a missing key, so on the first run Next_Version is
    // seeded with the local version as the baseline for the once-per-version check.
    if( PlayerPrefs.GetString("Next_Version") == "")
    {
      PlayerPrefs.SetString("Next_Version", Application.version);
    }
   
    if (www.downloadHandler.text == "")
    {
      Debug.Log(www.error);
      temp_text.text += "\nErreur : " + www.error;
    }
    else if (Compare_Versions(Application.version, www.downloadHandler.text) < 0)
    {
      New_Version_Panel.SetActive(true);

      New_Version_Text.text = www.downloadHandler.text;
      New_Version = www.downloadHandler.text;

      temp_text.text += "\nTéléchargement nécessaire";

      // Info présente qu'une fois par nouvelle version
      if (Compare_Versions(PlayerPrefs.GetString("Next_Version"), www.downloadHandler.text) < 0)
      {
        // Storing the version before showing the dialog makes later launches with the same remote
        // version skip it. For example, with local 1.2, remote 1.3 and stored 1.2, the dialog
        // shows and 1.3 is stored.
        PlayerPrefs.SetString("Next_Version", www.downloadHandler.text);
        New_Version_DB();
      }
    }
    else
    {
      temp_text.text += "\nPas de téléchargement nécessaire";
    }

    //if version change => display new in-game version

    if (PlayerPrefs.GetString("Current_Version") == "")
    {
      PlayerPrefs.SetString("Current_Version", Application.version);
    }

    if (Compare_Versions(PlayerPrefs.GetString("Current_Version"), Application.version) < 0)
    {
      PlayerPrefs.SetString("Current_Version", Application.version);

      News_Panel.SetActive(true);
        
    }
    www.Dispose();
  }

  /// <summary>
  /// Compares two versions part by part as numbers, so "1.9" comes before "1.10"; text that does
  /// not read as a version is compared as a string.
  /// </summary>
  public static int Compare_Versions(string Version_A, string Version_B)
  {
    System.Version A, B;
    // Both strings must parse. Under System.Version, "1.2" sorts before "1.2.0" because a missing
    // part counts as -1.
    if (System.Version.TryParse(Version_A, out A) && System.Version.TryParse(Version_B, out B))
      return A.CompareTo(B);
    return string.Compare(Version_A, Version_B);
  }


  public void Click_Download_Button()
  {
    // Only the pro and famille editions get a link, both to Windows installers. Any other edition
    // value, such as demo, makes the click do nothing.
    if (Initialization.Version == "pro")
    {
      Application.OpenURL(WindowsUrl_pro);
    }
    else if (Initialization.Version == "famille")
    {
      Application.OpenURL(WindowsUrl_famille);
    }
  }

  public void New_Version_DB()
  {
    // Two-button dialog: Download calls Click_Download_Button, and Later schedules the reminder
    // dialog.
    Dialog_Box_Details dialogDetails = new Dialog_Box_Details
    {
      title = Localisation.txt["Dialog_NewVersionAvailable_Title"],
      question = Localisation.txt["Dialog_NewVersionAvailable_Desc"],
    };

    dialogDetails.button1Details = new EventButtonDetails
    {
      buttonTitle = Localisation.txt["Dialog_NewVersionAvailable_Download"],
      action = () =>
      {
        Click_Download_Button();
      }
    };

    dialogDetails.button2Details = new EventButtonDetails
    {
      buttonTitle = Localisation.txt["Dialog_NewVersionAvailable_Later"],
      action = () =>
      {
        Debug.Log("bouton cancel");
        // Invoke finds the method by its name string, so renaming New_Version_always_available_DB
        // breaks this call without a compile error.
        Invoke("New_Version_always_available_DB", 0.5f);
      }
    };

    Dialog_Box_UI.Instance().NewChoice(dialogDetails);

  }
  public void New_Version_always_available_DB()
  {

    Debug.Log("New_Version_always_available_DB");

    // One OK button whose action only logs.
    Dialog_Box_Details dialogDetails = new Dialog_Box_Details
    {
      title = Localisation.txt["Dialog_NewVersionAvailable_Title"],
      question = Localisation.txt["Dialog_NewVersionAvailable_Later_Comment"],
    };

    dialogDetails.button1Details = new EventButtonDetails
    {
      buttonTitle = Localisation.txt["Bouton_Ok"],
      action = () =>
      {
        Debug.Log("bouton ok");
        
      }
    };

    Dialog_Box_UI.Instance().NewChoice(dialogDetails);

  }
}
