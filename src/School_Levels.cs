/*
 * Turns a school level key into its display name for the school system chosen in PlayerPrefs;
 * Instance lazily finds and caches the scene's one School_Levels.
 */
using UnityEngine;
using UnityEngine.UI;

public class School_Levels : MonoBehaviour {
  private static School_Levels School_Levels_Panel;
  public static School_Levels Instance() {
    if(!School_Levels_Panel) {
      School_Levels_Panel = FindObjectOfType(typeof(School_Levels)) as School_Levels;
      if (!School_Levels_Panel) {
        Debug.LogError ("There needs to be one active ModalPanel script on a GameObject in your scene.");
      }
    }
    
    return School_Levels_Panel;
  }
  /// <summary>
  /// Reads the level record for the key and picks the name field by School_System code. An unset
  /// value and FR both give name_FR, and an unknown code such as JP gives an empty label.
  /// </summary>
  public string Get_School_Level (string level) {
    GameDataEditor.GDESchool_LevelsData thisschool_Level = new GameDataEditor.GDESchool_LevelsData(level);
    switch (PlayerPrefs.GetString("School_System")) {
        case "" :
            return thisschool_Level.name_FR;
        case "FR":
            return thisschool_Level.name_FR;
        case "BE":
            return thisschool_Level.name_BE;
        case "LU":
            return thisschool_Level.name_LU;
        case "CH":
            return thisschool_Level.name_CH;
        case "CA_QE":
            return thisschool_Level.name_CA_QE;
        case "UK":
            return thisschool_Level.name_UK;
        case "US":
            return thisschool_Level.name_US;
        case "DE":
            return thisschool_Level.name_DE;
        case "CA":
            return thisschool_Level.name_CA;
        default:
            return  "";
    }
  }
}
