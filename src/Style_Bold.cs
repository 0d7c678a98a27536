/*
 * Copies this object's Toggle state into the Bold flag of the style open in Styles_UI, then
 * rebuilds the panel. It does nothing while no style is open.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Ookii.Dialogs;
using GameDataEditor;

public class Style_Bold : MonoBehaviour
{
    public void Style_Change()
    {
        if (Styles_UI.Instance().Ref_Current_Style == "") return;
        
        GDEStylesData My_Style = new GDEStylesData(Styles_UI.Instance().Ref_Current_Style);
        My_Style.Bold = GetComponent<Toggle>().isOn;

        Styles_UI.Instance().Setup_Content(Styles_UI.Instance().Ref_Current_Style);
    }
}
