/*
 * Shows one random localized tip; the generator is seeded from the current millisecond, 0 to 999,
 * and Range picks an index from 0 to Count-1.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class Splash_Astuces : MonoBehaviour {
    public List<string> Astuces = new List<string>();
    
    void Start () {
        UnityEngine.Random.InitState(DateTime.Now.Millisecond);
        int Astuce_Index = UnityEngine.Random.Range(0, Astuces.Count);

        GetComponent<TextMeshProUGUI>().text = "<b>" + Localisation.txt["Tip_Label"] + "</b>: " + Localisation.txt[Astuces[Astuce_Index]];
    }
}
