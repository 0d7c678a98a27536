/*
 * Hides its object at start when version_PRO is checked, and leaves it visible otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class Version_Only : MonoBehaviour
{
  public bool version_PRO;

  private void Start()
  {




    gameObject.SetActive(!version_PRO);







  }

}
