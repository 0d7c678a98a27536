/*
 * Tints this object's sprite once at startup with the UI background color of the module preset
 * that the active profile references as its fifth module.
 */
using UnityEngine;
using GameDataEditor;
using TMPro;

public class Background_Color_Module5 : MonoBehaviour
{
    void Start()
    {
        // Get GDEProfilsData
        GDEProfilsData My_Profil = new GDEProfilsData(Initialization.Active_Profil);
        // Get GDEModule_PresetsData
        GDEModule_PresetsData My_Module = new GDEModule_PresetsData(My_Profil.Ref_Module5);

        GetComponent<SpriteRenderer>().color = Support.Instance().List2Color(My_Module.UI_Bg_Color);
    }
}
