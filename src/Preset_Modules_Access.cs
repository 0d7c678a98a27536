using UnityEngine;
using UnityEngine.UI;
using GameDataEditor;
using UnityEngine.SceneManagement;
using TMPro;

/// <summary>
/// Stores the module editing toggle in the shared "Password" record.
/// </summary>
public class Preset_Modules_Access : MonoBehaviour
{
    //Preset du Toggle de l'accès à l'edition des modules
    public void Preset_Change()
    {
        //Requette sur la prédéfinition des paramètres d'accès au MDP
        GDEPasswordData Default_Test = new GDEPasswordData("Password");
        //On confirme le paramètre dans la sauvagarde  
        Default_Test.Module_Parameters = GetComponent<Toggle>().isOn;
    }
}
