using UnityEngine;
using UnityEngine.UI;
using GameDataEditor;
using UnityEngine.SceneManagement;
using TMPro;

/// <summary>
/// Stores the profile editing toggle in the shared "Password" record.
/// </summary>
public class Preset_Profiles_Access : MonoBehaviour
{
    //Preset du Toggle d'accès à l'edition des profiles
    public void Preset_Change()
    {
        //Requette sur la prédéfinition des paramètres d'accès au MDP
        GDEPasswordData Default_Test = new GDEPasswordData("Password");
        //On confirme le paramètre dans la sauvagarde
        Default_Test.Profile_Edition = GetComponent<Toggle>().isOn;
    }
}
