using UnityEngine;
using UnityEngine.UI;
using GameDataEditor;
using UnityEngine.SceneManagement;
using TMPro;

/// <summary>
/// Handler for the password-enabled toggle. It stores the toggle's state and locks or unlocks the
/// three area toggles to match, as Setup_Content does.
/// </summary>
public class Preset_Access : MonoBehaviour
{
    public Toggle Edition_Profiles;
    public Toggle Edition_Modules;
    public Toggle Styles;
    //Preset Du Toggle du mot de passe
    public void Preset_Change()
    {
        //Requette sur la prédéfinition des paramètres d'accès au MDP
        GDEPasswordData Default_Test = new GDEPasswordData("Password");
        //On confirme le paramètre dans la sauvagarde
        Default_Test.MDP_Activated = GetComponent<Toggle>().isOn;
        Edition_Profiles.interactable = Default_Test.MDP_Activated;
        Edition_Modules.interactable = Default_Test.MDP_Activated;
        Styles.interactable = Default_Test.MDP_Activated;
    }
}
