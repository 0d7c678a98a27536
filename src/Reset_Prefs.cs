/*
 * Button handler with an empty body, so clicking changes nothing.
 */
using UnityEngine;

public class Reset_Prefs : MonoBehaviour
{
  public void Button_Click_Reset_Prefs () {
  }
}
