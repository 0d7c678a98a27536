/*
 * Adds each frame's time to Timer and loads Main_Menu once Timer exceeds Delay, 3 seconds by
 * default.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Splash_To_Menu_Script : MonoBehaviour
{
  public float Delay = 3;
  private float Timer;
  private void Update () {
    Timer +=Time.deltaTime;
    if(Timer > Delay) {
      SceneManager.LoadScene("Main_Menu");
    }
  }
}
