/*
 * Defines a component whose Start method is empty, so adding it to an object runs no code.
 */
using UnityEngine;

public class interdit_Version_Demo : MonoBehaviour
{
    void Start()
    {
    }
}
