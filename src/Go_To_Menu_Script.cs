/*
 * Loads the scene named Main_Menu when its public click handler is called, replacing the current
 * scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Go_To_Menu_Script : MonoBehaviour
{
    public void Click_Go_To_Menu()
    {
        SceneManager.LoadScene("Main_Menu");
    }
}
