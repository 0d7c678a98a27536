/*
 * Holds a flag, set true on Start, that Script_Licence clears once its first connected licence
 * check runs.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.SceneManagement;
using Random = UnityEngine.Random;
using Ookii.Dialogs;
using UnityEngine.Networking;
using System.Security.Cryptography;

public class Script_CheckLicence : MonoBehaviour
{
    public bool CheckLicence = true;

    void Start()
    {
        CheckLicence = true;
    }
}
