/*
 * Music toggle of the preset panel. Turning it off sets Background_Music_Volume to 0 and hides
 * Bloc_Musique, and turning it on shows Bloc_Musique. The change is then reported and the panel
 * redrawn.
 */
using UnityEngine;
using GameDataEditor;

public class Toggle_Musique : MonoBehaviour
{
	public string paramID = "Toggle_Musique";
    public GameObject Bloc_Musique;

    public void Toggle_Musique_Change()
    {
		GDEModule_PresetsData My_Preset = new GDEModule_PresetsData(Module_Presets_UI.Instance().Ref_Current_Module_Preset);

		if (GetComponent<UnityEngine.UI.Toggle>().isOn)
        {
			// A muted preset gets volume 5 when switched on; any other nonzero volume is kept.
			if (My_Preset.Background_Music_Volume == 0) My_Preset.Background_Music_Volume = 5;
			Bloc_Musique.SetActive(true);
        }
        else
        {
			My_Preset.Background_Music_Volume = 0;
			Bloc_Musique.SetActive(false);
        }
		
		Monitoring.Instance().Action_Change_Parametre(My_Preset.Module, paramID);
		Module_Presets_UI.Instance().Setup_Content(0);
	}
}
