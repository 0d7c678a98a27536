/*
 * On each left or right click, calls Echec on My_Manager when no 2D collider lies under the
 * pointer in the main camera's world space.
 */
using UnityEngine;

public class MouseClickDetector : MonoBehaviour
{
    public Module6_Manager My_Manager;

    void Update()
    {
        if (Input.GetMouseButtonDown(0) || Input.GetMouseButtonDown(1))
        {
            Vector3 mousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            if (Physics2D.OverlapPoint(mousePosition) == null)
            {
                My_Manager.Echec();
            }
        }
    }
}
