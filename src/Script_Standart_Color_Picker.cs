/*
 * Edits one colour setting chosen by Color_Picker_Type: a palette opened by Click_Me_Open passes a
 * colour up to Apply_Color, which writes it to the current style or module preset, reports the
 * change to Monitoring, updates the swatch and closes the palette.
 */
using UnityEngine;
using UnityEngine.UI;
using GameDataEditor;

public class Script_Standart_Color_Picker : MonoBehaviour
{
	public string Color_Picker_Type;
	public Image Active_Color_Image;
	public GameObject Colors_Object;

	public void SetUp(Color Ref_Color)
	{
		// An empty picker type leaves the swatch as it is.
		if(Color_Picker_Type=="")return;

		Change_UI_Color(Ref_Color);
	}

	public void Apply_Color(Color New_Color)
	{
		switch(Color_Picker_Type)
		{
		case "font_color_picker":
			GDEStylesData My_Style = new GDEStylesData(Styles_UI.Instance().Ref_Current_Style);
			My_Style.Color=Support.Instance().Color2List(New_Color);
			My_Style.Set_Color();
			Monitoring.Instance().Action_Change_Parametre(Module_Presets_UI.Instance().Current_Module, "Couleur de style");
			Styles_UI.Instance().Setup_Content(Styles_UI.Instance().Ref_Current_Style);
			break;
		case "Preset_Background_color_picker":
			GDEModule_PresetsData My_Module_Preset = new GDEModule_PresetsData(Module_Presets_UI.Instance().Ref_Current_Module_Preset);
			My_Module_Preset.UI_Bg_Color=Support.Instance().Color2List(New_Color);
			My_Module_Preset.Set_UI_Bg_Color();
			Monitoring.Instance().Action_Change_Parametre(Module_Presets_UI.Instance().Current_Module, "Couleur de fond");
			break;
		}
		// Runs for any picker type, so an unknown type still updates the swatch and closes the
		// palette without saving anything.
		Change_UI_Color(New_Color);
	}

	public void Change_UI_Color(Color New_Color)
	{
		Active_Color_Image.color=New_Color;
		Colors_Object.SetActive(false);
	}

	public void Click_Me_Open()
	{		
		Colors_Object.SetActive(true);
	}
}
