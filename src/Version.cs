/*
 * Writes a version label into the Text on the same object: the application version, the localized
 * edition name and the language. The label is rebuilt whenever the language changes. Subscribing
 * in OnEnable and unsubscribing in OnDisable keeps disabled labels off the event.
 */
using UnityEngine;
using UnityEngine.UI;

public class Version : MonoBehaviour
{


  public Image Logo;

  public Sprite Logo_Pro;

  public Sprite Logo_Famille;

  private void OnEnable()
  {
    Localisation.Language_Change_Event += Setup;
  }

  private void OnDisable()
  {
    Localisation.Language_Change_Event -= Setup;
  }

  void Start()
  {
    Setup();
  }


  public void Setup()
  {


    // Any edition other than pro, famille or demo leaves the text unchanged. For example, demo on
    // 1.3 gives "v1.3 Demo " followed by the language string.
    if (Initialization.Version == "pro")
    {
      GetComponent<Text>().text = "v" + Application.version + " " + Localisation.txt["Version_PRO"] + " " + Localisation.txt["Language"];
    }
    else if (Initialization.Version == "famille")
    {
      GetComponent<Text>().text = "v" + Application.version + " " + Localisation.txt["Version_famille"] + " " + Localisation.txt["Language"];
    }
    else if (Initialization.Version == "demo")
    {
      GetComponent<Text>().text = "v" + Application.version + " Demo " + Localisation.txt["Language"];
    }




  }

}
