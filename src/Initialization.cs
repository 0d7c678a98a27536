/*
 * Sets up shared data at startup. It sets the static Version, loads GDEDataManager from the
 * gde_data asset and finds the calendar event active today. It then raises GDEinitEvent and builds
 * the localized text table. The static fields hold app-wide state that other scripts read.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using GameDataEditor;
using System;

public class Initialization : MonoBehaviour
{
    public delegate void GDEinitHandler();
    public static event GDEinitHandler GDEinitEvent;

    public static string Version = "pro";
    public static string Active_Profil = "";
    public static int Active_Module = 0;
    public static string Active_Event = "";
    public static bool Started = false;

    void Start()
    {
        Version = "famille";
        
        // Data must be loaded before Get_Current_Event and Localisation.Setup run, because both
        // read items from GDEDataManager.
        GDEDataManager.Init("gde_data");
        Active_Event = Get_Current_Event();
        Debug.Log("Event courant : " + Active_Event);
        
        Initialisation();
    }

    public static void Initialisation()
    {
        if (GDEinitEvent != null) GDEinitEvent();
        Localisation.Setup();
    }

    public static string Get_Current_Event() //Mettre static pour utilisation dans les autres scripts
    {
        List<GDEEventsData> Les_Events = GDEDataManager.GetAllItems<GDEEventsData>();
        // Today is packed as month and day into an integer, e.g. month 3, day 7 gives 307. Each
        // event's Start_Date and End_Date use the same form, and the first matching event in the
        // list is returned.
        int Aujourdhui = int.Parse(DateTime.Now.ToString("MMdd"));
        foreach (GDEEventsData Mon_Event in Les_Events)
        {
            if ((Aujourdhui >= Mon_Event.Start_Date) && (Aujourdhui <= Mon_Event.End_Date))
            {
                return Mon_Event.Key;
            }
        }
        return "";
    }
}
