/*
 * Removes the vehicle's whole GameObject when its private Destroy_Vehicle method is invoked.
 */
using UnityEngine;

public class Vehicle_Destroy : MonoBehaviour
{

  void Destroy_Vehicle()
  {

    Destroy(gameObject);

  }

}
