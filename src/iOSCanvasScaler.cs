/*
 * On start, sets the CanvasScaler on the same object to match fully on height, so UI scale follows
 * screen height only.
 */
using UnityEngine;
using UnityEngine.UI;

public class iOSCanvasScaler : MonoBehaviour
{
    private void Start()
    {
        GetComponent<CanvasScaler>().matchWidthOrHeight = 1.0f;
    }
}
