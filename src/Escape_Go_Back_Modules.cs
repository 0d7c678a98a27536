/*
 * Makes the Escape key press the UI Button on this same GameObject, unless a module preset panel,
 * the profile options window or the styles panel is open. The checks run in order and stop at the
 * first open one, so Escape is left to that window instead of leaving the screen.
 */
using UnityEngine;

public class Escape_Go_Back_Modules : MonoBehaviour
{

    /// <summary>
    /// Each of the fifteen module preset panels is checked through the Module_Presets_UI singleton.
    /// Any one of them being active in the hierarchy ends the frame before the key is read.
    /// </summary>
    void Update()
    {
        //si le window de preset du module est actif on sort
        if (Module_Presets_UI.Instance().Module1_Preset_Panel.activeInHierarchy)
        return;

        if (Module_Presets_UI.Instance().Module2_Preset_Panel.activeInHierarchy)
            return;

        if (Module_Presets_UI.Instance().Module3_Preset_Panel.activeInHierarchy)
            return;

        if (Module_Presets_UI.Instance().Module4_Preset_Panel.activeInHierarchy)
            return;

        if (Module_Presets_UI.Instance().Module5_Preset_Panel.activeInHierarchy)
            return;

        if (Module_Presets_UI.Instance().Module6_Preset_Panel.activeInHierarchy)
            return;

        if (Module_Presets_UI.Instance().Module7_Preset_Panel.activeInHierarchy)
            return;

        if (Module_Presets_UI.Instance().Module8_Preset_Panel.activeInHierarchy)
            return;

        if (Module_Presets_UI.Instance().Module9_Preset_Panel.activeInHierarchy)
            return;

        if (Module_Presets_UI.Instance().Module10_Preset_Panel.activeInHierarchy)
            return;

        if (Module_Presets_UI.Instance().Module11_Preset_Panel.activeInHierarchy)
            return;

        if (Module_Presets_UI.Instance().Module12_Preset_Panel.activeInHierarchy)
            return;

        if (Module_Presets_UI.Instance().Module13_Preset_Panel.activeInHierarchy)
            return;

        if (Module_Presets_UI.Instance().Module14_Preset_Panel.activeInHierarchy)
            return;

        if (Module_Presets_UI.Instance().Module15_Preset_Panel.activeInHierarchy)
            return;

        // The options and styles windows block Escape in the same way as the preset panels.
        if (Profil_Options_UI.Instance().Options_Window.activeInHierarchy)
            return;

        if (Styles_UI.Instance().Styles_Panel.activeInHierarchy)
            return;

        // GetKeyDown is true only on the frame the key goes down, so holding Escape fires the
        // button once. The button must be on this GameObject, because GetComponent looks only
        // here.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Debug.Log("Escape key was pressed");
            //activate event of button
            this.GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
        }
    }
}
