/*
 * Migrates a stored profile to the current application version. It copies the profile field by
 * field into a fresh clone of the Empty_Profil template, then resets the old record and saves.
 * Action is the entry point: it returns the new profile's key, or an empty string when given an
 * empty key. Most lists are copied only when the old list is non-null, and each list edited in
 * place is followed by its Set_ call; portraits, smileys and typing speeds get defaults when
 * missing or empty. Module presets referenced by the profile are checked so that a preset with no
 * end condition gets a default duration.
 */
using System.Collections.Generic;
using GameDataEditor;
using UnityEngine;

public class Update_Profil : MonoBehaviour
{

  private void OnEnable()
  {

  }

  private void OnDisable()
  {

  }

  static Update_Profil Update_Profil_Window;

  /// <summary>
  /// Cached after the first successful FindObjectOfType. When no active instance exists, it logs an
  /// error and returns null.
  /// </summary>
  public static Update_Profil Instance()
  {

    if (!Update_Profil_Window)
    {
      Update_Profil_Window = FindObjectOfType(typeof(Update_Profil)) as Update_Profil;
      if (!Update_Profil_Window)
        Debug.LogError("There needs to be one active script on a GameObject in your scene.");
    }

    return Update_Profil_Window;
  }

  public string Action(string Ref_profil)
  {
    // An empty key means no active profile; nothing is changed, and the caller gets an empty key
    // back.
    if (Ref_profil == "")
    {
      Debug.Log("Update_Profil.Action --> Pas de profil actif");
      return "";
    }

    GDEProfilsData old_profil = new GDEProfilsData(Ref_profil);

    Debug.Log("Mise à jour du profil de " + old_profil.Name + " de la version " + old_profil.Version + " à la version " + Application.version);

    // The new record starts as a clone of the Empty_Profil template, so any field not copied below
    // keeps the template's value.
    GDEProfilsData new_profil = new GDEProfilsData(Create_New_Profil());

    new_profil.Active = old_profil.Active;
    new_profil.Archived = old_profil.Archived;
    new_profil.Version = Application.version;
    new_profil.Name = old_profil.Name;
    new_profil.Image = old_profil.Image;
    new_profil.Money = old_profil.Money;
    new_profil.Last_Style = old_profil.Last_Style;
    new_profil.mode_automatique = old_profil.mode_automatique;

    // Cleared first, so the template's entries never mix with the old ones. When no list was
    // stored, three zero speeds are used instead.
    new_profil.vitesse_de_frappe.Clear();
    if (old_profil.vitesse_de_frappe != null)
    {
      new_profil.vitesse_de_frappe.AddRange(old_profil.vitesse_de_frappe);
    }
    else
    {
      new_profil.vitesse_de_frappe.Add(0f);
      new_profil.vitesse_de_frappe.Add(0f);
      new_profil.vitesse_de_frappe.Add(0f);
    }
    new_profil.Set_vitesse_de_frappe();

    new_profil.vitesse_de_frappe_modules = old_profil.vitesse_de_frappe_modules;
    new_profil.niveau_scolaire = old_profil.niveau_scolaire;

    if (old_profil.reussites != null)
    {
      new_profil.reussites.Clear();
      new_profil.reussites.AddRange(old_profil.reussites);
      new_profil.Set_reussites();
    }
    else
    {
      // With no stored achievements, the new profile's achievements are reset through
      // Achievements_Manager using the new key.
      Achievements_Manager.Instance().Reset_Achievements(new_profil.Key);
    }

    new_profil.last_reset = old_profil.last_reset;

    // Portraits
    if (old_profil.portraits != null)
    {
      new_profil.portraits.Clear();
      // A list that exists but is empty is replaced by the sixteen default portraits. A null list
      // skips this block and keeps the template's portraits.
      if (old_profil.portraits.Count > 0)
      {
        new_profil.portraits.AddRange(old_profil.portraits);
      }
      else
      {
        string[] default_portraits = { "Profile_Image_01", "Profile_Image_02", "Profile_Image_03", "Profile_Image_04",
                                       "Profile_Image_05", "Profile_Image_06", "Profile_Image_07", "Profile_Image_08",
                                       "Profile_Image_09", "Profile_Image_10", "Profile_Image_11", "Profile_Image_12",
                                       "Profile_Image_13", "Profile_Image_14", "Profile_Image_15", "Profile_Image_16" };
        new_profil.portraits = new List<string>(default_portraits);
      }
      new_profil.Set_portraits();
    }

    // Animaux
    new_profil.pet = old_profil.pet ?? "";

    // A null pets list keeps the template's list, while a null selected pet becomes an empty
    // string.
    if (old_profil.pets != null)
    {
      new_profil.pets.Clear();
      new_profil.pets.AddRange(old_profil.pets);
      new_profil.Set_pets();
    }

    // Cadres
    new_profil.cadre = old_profil.cadre ?? "";

    if (old_profil.cadres != null)
    {
      new_profil.cadres.Clear();
      new_profil.cadres.AddRange(old_profil.cadres);
      // The default frame is always present in a copied frame list, and it is not added twice. For
      // example, [A] becomes [A, Recompense_Frame_default].
      if (!new_profil.cadres.Contains("Recompense_Frame_default"))
        new_profil.cadres.Add("Recompense_Frame_default");
      new_profil.Set_cadres();
    }

    // Smileys
    new_profil.smiley = old_profil.smiley ?? "";

    if (old_profil.smileys != null)
    {
      new_profil.smileys.Clear();
      // Same rule as portraits: an empty list becomes the six default smileys.
      if (old_profil.smileys.Count > 0)
      {
        new_profil.smileys.AddRange(old_profil.smileys);
      }
      else
      {
        string[] default_smileys = { "Smiley_001", "Smiley_002", "Smiley_003", "Smiley_004", "Smiley_005", "Smiley_006" };
        new_profil.smileys = new List<string>(default_smileys);
      }
      new_profil.Set_smileys();
    }

    new_profil.son_victoire = old_profil.son_victoire;

    if (old_profil.last_modules != null)
    {
      new_profil.last_modules.Clear();
      new_profil.last_modules.AddRange(old_profil.last_modules);
      new_profil.Set_last_modules();
    }

    if (old_profil.progression_reussites != null)
    {
      new_profil.progression_reussites.Clear();
      new_profil.progression_reussites.AddRange(old_profil.progression_reussites);
      new_profil.Set_progression_reussites();
    }

    if (old_profil.blocage_modules != null)
    {
      new_profil.blocage_modules.Clear();
      new_profil.blocage_modules.AddRange(old_profil.blocage_modules);
      new_profil.Set_blocage_modules();
    }

    new_profil.last_evaluation = old_profil.last_evaluation;

    if (old_profil.logs != null)
    {
      new_profil.logs.Clear();
      new_profil.logs.AddRange(old_profil.logs);
      new_profil.Set_logs();
    }

    // Module 1
    new_profil.Ref_Module1 = old_profil.Ref_Module1;
    // The default durations are 180 for modules 1, 2, 4 and 5, and 300 for module 3.
    Check_Module_Preset(new_profil.Ref_Module1, 180f);

    if (old_profil.Module1_Speed_Records != null)
    {
      new_profil.Module1_Speed_Records.Clear();
      new_profil.Module1_Speed_Records.AddRange(old_profil.Module1_Speed_Records);
      new_profil.Set_Module1_Speed_Records();
    }
    if (old_profil.Module1_Date_Records != null)
    {
      new_profil.Module1_Date_Records.Clear();
      new_profil.Module1_Date_Records.AddRange(old_profil.Module1_Date_Records);
      new_profil.Set_Module1_Date_Records();
    }

    // Module 2
    new_profil.Ref_Module2 = old_profil.Ref_Module2;
    Check_Module_Preset(new_profil.Ref_Module2, 180f);

    if (old_profil.Module2_Speed_Records != null)
    {
      new_profil.Module2_Speed_Records.Clear();
      new_profil.Module2_Speed_Records.AddRange(old_profil.Module2_Speed_Records);
      new_profil.Set_Module2_Speed_Records();
    }
    if (old_profil.Module2_Date_Records != null)
    {
      new_profil.Module2_Date_Records.Clear();
      new_profil.Module2_Date_Records.AddRange(old_profil.Module2_Date_Records);
      new_profil.Set_Module2_Date_Records();
    }

    // Module 3
    new_profil.Ref_Module3 = old_profil.Ref_Module3;
    Check_Module_Preset(new_profil.Ref_Module3, 300f);

    if (old_profil.Module3_Speed_Records != null)
    {
      new_profil.Module3_Speed_Records.Clear();
      new_profil.Module3_Speed_Records.AddRange(old_profil.Module3_Speed_Records);
      new_profil.Set_Module3_Speed_Records();
    }
    if (old_profil.Module3_Date_Records != null)
    {
      new_profil.Module3_Date_Records.Clear();
      new_profil.Module3_Date_Records.AddRange(old_profil.Module3_Date_Records);
      new_profil.Set_Module3_Date_Records();
    }

    // Module 4
    new_profil.Ref_Module4 = old_profil.Ref_Module4;
    Check_Module_Preset(new_profil.Ref_Module4, 180f);

    if (old_profil.Module4_Speed_Records != null)
    {
      new_profil.Module4_Speed_Records.Clear();
      new_profil.Module4_Speed_Records.AddRange(old_profil.Module4_Speed_Records);
      new_profil.Set_Module4_Speed_Records();
    }
    if (old_profil.Module4_Date_Records != null)
    {
      new_profil.Module4_Date_Records.Clear();
      new_profil.Module4_Date_Records.AddRange(old_profil.Module4_Date_Records);
      new_profil.Set_Module4_Date_Records();
    }

    // Module 5
    new_profil.Ref_Module5 = old_profil.Ref_Module5;
    Check_Module_Preset(new_profil.Ref_Module5, 180f);

    if (old_profil.Module5_Speed_Records != null)
    {
      new_profil.Module5_Speed_Records.Clear();
      new_profil.Module5_Speed_Records.AddRange(old_profil.Module5_Speed_Records);
      new_profil.Set_Module5_Speed_Records();
    }
    if (old_profil.Module5_Date_Records != null)
    {
      new_profil.Module5_Date_Records.Clear();
      new_profil.Module5_Date_Records.AddRange(old_profil.Module5_Date_Records);
      new_profil.Set_Module5_Date_Records();
    }

    // The old record is reset only after everything has been read from it; doing this earlier
    // would copy reset values.
    old_profil.ResetAll();

    // A single save runs after both the migration and the reset.
    GDE_save_manager.Instance().Save(false);

    return new_profil.Key;
  }

  // Preset without any end condition gets a default game duration
  void Check_Module_Preset(string Ref_Module, float Default_Duration)
  {
    GDEModule_PresetsData preset = new GDEModule_PresetsData(Ref_Module);

    // The duration is set only when all three values are zero. For example, 0/0/0 on module 3 gets
    // 300, while Max_Lifes 3 keeps a duration of 0.
    if (preset.Max_Game_Duration == 0f & preset.Max_Lifes == 0 & preset.End_Points == 0)
    {
      preset.Max_Game_Duration = Default_Duration;
    }
  }

  string Create_New_Profil()
  {
    // ShallowClone makes a new record from the template, and that record's key identifies the new
    // profile; the template itself is not changed here.
    GDEProfilsData empty_profil = new GDEProfilsData("Empty_Profil");

    return empty_profil.ShallowClone().Key;
  }

}
