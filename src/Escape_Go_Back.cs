/*
 * Makes the Escape key press the UI Button on this same GameObject, once per key press.
 */
using UnityEngine;

public class Escape_Go_Back : MonoBehaviour
{

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Debug.Log("Escape key was pressed");
            //activate event of button
            this.GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
        }
    }
}
