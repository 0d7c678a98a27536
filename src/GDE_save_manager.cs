/*
 * Saves game data through GDEDataManager and limits how often saves run. A save sets a busy flag,
 * and Update clears it once more than three seconds have passed. Any Save call made during that
 * window is only logged. When a backup is requested, it also copies the data file to a backup file
 * at most once per calendar day, judged by the backup's last write time.
 */
using GameDataEditor;
using System;
using System.IO;
using UnityEngine;

public class GDE_save_manager : MonoBehaviour
{
    /// <summary>
    /// True during the three-second window after a save. Timer counts seconds only while this flag
    /// is set.
    /// </summary>
    bool sauvegarde_en_cours = false;
    float Timer;
    private static GDE_save_manager GDE_save_manager_Window;

    public static GDE_save_manager Instance()
    {
        if (!GDE_save_manager_Window)
        {
            GDE_save_manager_Window = FindObjectOfType(typeof(GDE_save_manager)) as GDE_save_manager;
            if (!GDE_save_manager_Window)
            {
                Debug.LogError("There needs to be one active script on a GameObject in your scene.");
            }
        }

        return GDE_save_manager_Window;
    }

    private void Start()
    {
        Timer = 0;
    }

    void Update()
    {
        if (sauvegarde_en_cours == true)
        {
            Timer += Time.deltaTime;
            if (Timer > 3)
            {
                sauvegarde_en_cours = false;
                Timer = 0.0f;
            }
        }
    }

    public void Save(bool backup = false)
    {
        Debug.Log("je tente une sauvegarde à " + System.DateTime.Now.ToString());
        if (sauvegarde_en_cours == true)
        {
            Debug.Log("Sauvegarde bloquée !");
            return;
        }

        Timer = 0.0f;
        sauvegarde_en_cours = true;
        GameDataEditor.GDEDataManager.Save();

        if (backup == true)
        {
            //backup

            string sourcePath = "";
            string targetPath = "";
            sourcePath = Application.persistentDataPath + @"//gde_mod_data.bytes";
            targetPath = Application.persistentDataPath + @"//gde_mod_data_backup.bytes";

            // Dates are compared as dd-MM-yyyy strings, so only the day matters. A missing backup
            // file reports a fixed early write time that never equals today, so the first backup
            // is always made.
            if (File.GetLastWriteTime(targetPath).ToString("dd-MM-yyyy") != DateTime.Today.ToString("dd-MM-yyyy"))
            {
                // File.Copy does not overwrite, so the old backup is deleted first. File.Delete
                // does nothing if the file is missing.
                File.Delete(targetPath);
                File.Copy(sourcePath, targetPath);
                Debug.Log("Backup effectué !");
            }
            else
            {
                Debug.Log("Backup dejà effectué aujourd'hui");
            }
        }
    }
}
