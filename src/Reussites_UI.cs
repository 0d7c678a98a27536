/*
 * Scene singleton found lazily by Instance, which caches the result or logs an error and returns
 * null; Setup and both enable hooks have empty bodies.
 */
using UnityEngine;
using UnityEngine.UI;

public class Reussites_UI : MonoBehaviour {
  private static Reussites_UI Reussites_UI_Window;
    
    void OnEnable() {
    }
    
    void OnDisable() {
    }
    
    public static Reussites_UI Instance() {
    if (!Reussites_UI_Window) {
      Reussites_UI_Window = FindObjectOfType(typeof (Reussites_UI)) as Reussites_UI;
      if (!Reussites_UI_Window) {
        Debug.LogError ("There needs to be one active script on a GameObject in your scene.");
      }
    }
    return Reussites_UI_Window;
  }
  
  public void Setup () {
  }
}
