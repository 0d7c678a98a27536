/*
 * Tints the sprite once at start with a random entry of Colors, which must not be empty.
 */
using System.Collections.Generic;
using UnityEngine;

public class Vehicle_Color : MonoBehaviour
{

  public List<Color> Colors;

  public Color My_Color;

  void Start()
  {
    My_Color = Colors[Random.Range(0, Colors.Count)];

    GetComponent<SpriteRenderer>().color = My_Color;
  }

}
