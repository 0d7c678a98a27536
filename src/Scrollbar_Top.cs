/*
 * Every enable sets the attached Scrollbar to value 1, the top.
 */
using UnityEngine;
using UnityEngine.UI;

public class Scrollbar_Top : MonoBehaviour
{
    void OnEnable () {
        GetComponent<Scrollbar>().value = 1;
    }
    
    private void Start () {
    }
}
