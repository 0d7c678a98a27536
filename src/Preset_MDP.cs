using UnityEngine;
using GameDataEditor;

/// <summary>
/// Stores the field's current text as the password each time the handler runs.
/// </summary>
public class Preset_MDP : MonoBehaviour
{
    //Preset Du champs de mot de passe
    public void Preset_Change()
    {
        //Requette sur la prédéfinition des paramètres d'accès au MDP
        GDEPasswordData Default_Test = new GDEPasswordData("Password");
        //On confirme le paramètre dans la sauvagarde
        Default_Test.MDP = GetComponent<UnityEngine.UI.InputField>().text;
    }
}
