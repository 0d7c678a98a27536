/*
 * Lets the player pick a national school system, stored under the PlayerPrefs key School_System,
 * and marks the choice by moving Selector_Transform onto that country's Transform. On first run
 * the panel opens by itself and FR is stored as the default. Setup_School_System is the entry
 * point for a choice.
 */
using UnityEngine;
using UnityEngine.UI;

public class School_System_UI : MonoBehaviour {
  public GameObject Panel;
  public Transform FR_Transform;
  public Transform BE_Transform ;
  public Transform LU_Transform;
  public Transform CH_Transform;
  public Transform CA_QE_Transform;
  public Transform UK_Transform;
  public Transform US_Transform;
  public Transform DE_Transform;
  public Transform CA_Transform;
  public Transform Selector_Transform;

  private static School_System_UI School_System_Panel;
  public static School_System_UI Instance() {
    if(!School_System_Panel) {
      School_System_Panel = FindObjectOfType(typeof(School_System_UI)) as School_System_UI;
      if (!School_System_Panel) {
        Debug.LogError ("There needs to be one active ModalPanel script on a GameObject in your scene.");
      }
    }
    return School_System_Panel;
  }
  
  void Start () {
    // The panel opens automatically only while no system is stored.
    if(PlayerPrefs.GetString("School_System") == "") {
      Setup_Content();
    }
  }

  public void Setup_Content () {
    Panel.SetActive(true);

    // Writing FR here means that once the panel is shown a system is always stored, and
    // School_Levels reads that system to pick its labels.
    if(PlayerPrefs.GetString("School_System") == "") {
      PlayerPrefs.SetString("School_System", "FR");
      PlayerPrefs.Save();
    }
    
    // A code that matches no branch leaves the selector where it was.
    if(PlayerPrefs.GetString("School_System") == "FR" || PlayerPrefs.GetString("School_System") == "") {
      Selector_Transform.position = FR_Transform.position;
    } else if(PlayerPrefs.GetString("School_System") == "BE") {
      Selector_Transform.position = BE_Transform.position;
    } else if(PlayerPrefs.GetString("School_System") == "LU") {
      Selector_Transform.position = LU_Transform.position;
    } else if(PlayerPrefs.GetString("School_System") == "CH") {
      Selector_Transform.position = CH_Transform.position;
    } else if(PlayerPrefs.GetString("School_System") == "CA_QE") {
      Selector_Transform.position = CA_QE_Transform.position;
    } else if(PlayerPrefs.GetString("School_System") == "UK") {
      Selector_Transform.position = UK_Transform.position;
    } else if(PlayerPrefs.GetString("School_System") == "US") {
      Selector_Transform.position = US_Transform.position;
    } else if(PlayerPrefs.GetString("School_System") == "DE") {
      Selector_Transform.position = DE_Transform.position;
    } else if(PlayerPrefs.GetString("School_System") == "CA") {
      Selector_Transform.position = CA_Transform.position;
    }
  }

  public void Setup_School_System (string School_System) {
    // Save writes the choice to disk at once, and then the selector is moved to match.
    PlayerPrefs.SetString("School_System", School_System);
    PlayerPrefs.Save();

    Setup_Content();
  }
}
