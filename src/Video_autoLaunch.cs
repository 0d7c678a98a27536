using UnityEngine;

/// <summary>
/// Pref_Video names the PlayerPrefs key read at startup.
/// </summary>
public class Video_autoLaunch : MonoBehaviour
{

  public GameObject Panel_Video;

  public string Pref_Video;



  // Start is called before the first frame update
  void Start()
  {
    bool Video_Deja_Vue = (PlayerPrefs.GetInt(Pref_Video) == 0) ? false : true;
    bool Full_access = (PlayerPrefs.GetString("CleLicence") != "") ? true : false;

  }

}
