/*
 * Opens the privacy policy document through Application.OpenURL when a UI event calls
 * Go_To_Privacy_Policy.
 */
using UnityEngine;

public class Privacy_Policy_Script : MonoBehaviour
{
  public void Go_To_Privacy_Policy()
  {
    Application.OpenURL("https://downloads.example/assets/FacilOrdys_Privacy_Policy.txt");
  }
}
