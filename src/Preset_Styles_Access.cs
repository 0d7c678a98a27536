using UnityEngine;
using UnityEngine.UI;
using GameDataEditor;
using UnityEngine.SceneManagement;
using TMPro;

/// <summary>
/// Stores the style editing toggle in the shared "Password" record.
/// </summary>
public class Preset_Styles_Access : MonoBehaviour
{
    //Préset du Toggle d'accès ä l'édition des styles
    public void Preset_Change()
    {
        //Requette sur la prédéfinition des paramètres d'accès au MDP
        GDEPasswordData Default_Test = new GDEPasswordData("Password");
        //On confirme le paramètre dans la sauvagarde
        Default_Test.Styles = GetComponent<Toggle>().isOn;
    }
}
