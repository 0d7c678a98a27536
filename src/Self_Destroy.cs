/*
 * Destroys its own GameObject Delay seconds after Start, in scaled time; Delay 2 removes it two
 * seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Self_Destroy : MonoBehaviour
{
  public float Delay;
  void Start()
  {
    StartCoroutine(Start_Event());
  }

  IEnumerator Start_Event() {
     yield return new WaitForSeconds(Delay);
     Destroy_Me();
  }

  void Destroy_Me() {
    Destroy(this.gameObject);
  }
}
