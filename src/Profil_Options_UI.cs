/*
 * Edits the active profile in a modal window. Setup_Content loads the profile named by
 * Initialization.Active_Profil into the fields. Validation writes them back, saves through
 * GDE_save_manager and refreshes the profile list and modules view, and the delete path wipes the
 * profile after a confirmation dialog. My_Profil is set only by Setup_Content, so Validation and
 * Delete_Profil act on the profile that was active when the window was last opened. Instance
 * lazily finds and caches the scene's one Profil_Options_UI.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System;

public class Profil_Options_UI : MonoBehaviour {
  private GameDataEditor.GDEProfilsData My_Profil;
  
  public GameObject Options_Window;
  public GameObject Panel_Message_Prefab;
  public InputField Name_InputField;
  
  public Dropdown Level_Dropdown;
  /// <summary>
  /// Stored level keys in dropdown order, with index 0 as the blank entry, so a dropdown value maps
  /// straight back to a key: value 3 is School_Level_CM1.
  /// </summary>
  public List<string> Level_DropOptions = new List<string>{"", "School_Level_CE1", "School_Level_CE2", "School_Level_CM1", "School_Level_CM2", "School_Level_6eme", "School_Level_5eme", "School_Level_4eme", "School_Level_3eme", "School_Level_Lycee", "School_Level_Superieur"};

  public Toggle Toggle_Archivage;
  public Toggle Toggle_Son_Victoire;
  
  public InputField Gold_InputField;
  
  public TextMeshProUGUI text_logs;

  public Toggle Toggle_Progression_Auto;

  /// <summary>
  /// Groups the module-lock toggles and is made non-interactive while automatic progression is on.
  /// </summary>
  public CanvasGroup CanvasGroup_Blocage;

  public Toggle toggle_blocage_module1;
  public Toggle toggle_blocage_module2;
  public Toggle toggle_blocage_module3;
  public Toggle toggle_blocage_module4;
  public Toggle toggle_blocage_module5;
  public Toggle toggle_blocage_module6;
  public Toggle toggle_blocage_module7;
  public Toggle toggle_blocage_module8;
  public Toggle toggle_blocage_module9;
  public Toggle toggle_blocage_module10;
  public Toggle toggle_blocage_module11;
  public Toggle toggle_blocage_module12;
  public Toggle toggle_blocage_module13;
  public Toggle toggle_blocage_module14;
  public Toggle toggle_blocage_module15;
  
// Singleton
  private static Profil_Options_UI Profil_Options_Window;
  
  void OnEnable() {
  }
    
  void OnDisable() {
  }
    
  /// <summary>
  /// Returns the cached instance and searches the scene only on first use; if none is active it
  /// logs an error and returns null.
  /// </summary>
  public static Profil_Options_UI Instance() {
    if (!Profil_Options_Window) {
      Profil_Options_Window = FindObjectOfType(typeof (Profil_Options_UI)) as Profil_Options_UI;
      if (!Profil_Options_Window) {
        Debug.LogError ("There needs to be one active script on a GameObject in your scene.");
      }
    }
    return Profil_Options_Window;
  }
  
  void Start () {
    // The window starts hidden and is shown only by Setup_Content.
    Options_Window.SetActive(false);
  }
  
  public void Setup_Content () {
    Options_Window.SetActive (true);
    
    My_Profil = new GameDataEditor.GDEProfilsData(Initialization.Active_Profil);
    
    Name_InputField.text = My_Profil.Name;
    Gold_InputField.text = My_Profil.Money.ToString();

    // Options are rebuilt on every opening, in the same order as Level_DropOptions, with labels
    // from School_Levels for the chosen school system, so the index set below matches the stored
    // key.
    Level_Dropdown.ClearOptions ();
    foreach (string Level in Level_DropOptions) {
      if(Level != "") {
        Level_Dropdown.options.Add (new Dropdown.OptionData() {text = School_Levels.Instance().Get_School_Level(Level)});
      } else {
        Level_Dropdown.options.Add (new Dropdown.OptionData() {text = ""});
      }
    }

    int Level_Dropdown_Index = Level_DropOptions.IndexOf(My_Profil.niveau_scolaire);
    Level_Dropdown.value = Level_Dropdown_Index;
    
    text_logs.text = "";
    foreach (string log in My_Profil.logs) {
      text_logs.text += log + "\n";
    }

    // With automatic progression on, the lock toggles keep their state but cannot be changed.
    CanvasGroup_Blocage.interactable = !My_Profil.mode_automatique;

    // Lock state is read for modules 1 to 5, the same five that Validation writes back.
    toggle_blocage_module1.isOn = My_Profil.blocage_modules.Contains(1);
    toggle_blocage_module2.isOn = My_Profil.blocage_modules.Contains(2);
    toggle_blocage_module3.isOn = My_Profil.blocage_modules.Contains(3);
    toggle_blocage_module4.isOn = My_Profil.blocage_modules.Contains(4);
    toggle_blocage_module5.isOn = My_Profil.blocage_modules.Contains(5);

    Toggle_Progression_Auto.isOn = My_Profil.mode_automatique;
    Toggle_Archivage.isOn = My_Profil.Archived;
    Toggle_Son_Victoire.isOn =  My_Profil.son_victoire;
  }
  
  /// <summary>
  /// Keeps the lock toggles in step with the auto-progression toggle while the window is open,
  /// before anything is saved.
  /// </summary>
  public void Switch_Progression_Auto() {
    CanvasGroup_Blocage.interactable = !Toggle_Progression_Auto.isOn;
  }
  
  public void Validation () {
    // The non-short-circuit & runs every check; a name, a level other than the blank entry and a
    // whole number of gold are needed, or nothing is saved and the window stays open.
    if (Name_Input_Event () & Select_Level_Event () & int.TryParse (Gold_InputField.text, out int Gold)) {
      My_Profil.Name = Name_InputField.text;
      // The parsed gold is passed to Modules_UI.Ajust_po and is not set on My_Profil.Money in this
      // method; a field of -5 parses and is passed on, while 12a blocks the whole save.
      Modules_UI.Instance ().Ajust_po (Gold);

      // Only a changed level triggers Typing_Speed.New(0f) and a reset of this profile's
      // achievements, so saving with the same level keeps them.
      if(My_Profil.niveau_scolaire != Level_DropOptions[Level_Dropdown.value]) {
        My_Profil.niveau_scolaire = Level_DropOptions[Level_Dropdown.value];
        Typing_Speed.New(0f);
        Achievements_Manager.Instance().Reset_Achievements(My_Profil.Key);
      }
            
      My_Profil.Archived = Toggle_Archivage.isOn;
      My_Profil.son_victoire = Toggle_Son_Victoire.isOn;
      
      My_Profil.mode_automatique = Toggle_Progression_Auto.isOn;
      // When automatic mode is on and no evaluation time is stored, the stored time is set to
      // eight days before now, written as a DateTime string in the current culture's format.
      if(My_Profil.mode_automatique & My_Profil.last_evaluation == "") {
        DateTime result = DateTime.Now;
        result = result.AddDays(-8);
        My_Profil.last_evaluation = result.ToString();
      }
      
      // The lock list is cleared and rebuilt from the toggles, so unticking a module removes it,
      // and Set_blocage_modules runs only after the list is final.
      My_Profil.blocage_modules.Clear();
      if(toggle_blocage_module1.isOn) {
        My_Profil.blocage_modules.Add(1);
      }
      if(toggle_blocage_module2.isOn) {
        My_Profil.blocage_modules.Add(2);
      }
      if(toggle_blocage_module3.isOn) {
        My_Profil.blocage_modules.Add(3);
      }
      if(toggle_blocage_module4.isOn) {
        My_Profil.blocage_modules.Add(4);
      }
      if(toggle_blocage_module5.isOn) {
        My_Profil.blocage_modules.Add(5);
      }
      My_Profil.Set_blocage_modules();

      GDE_save_manager.Instance().Save(false);
      
      Profils_UI.Instance().Setup_Content (false);
      Modules_UI.Instance ().Setup_Content();
      
      Options_Window.SetActive (false);
    }
  }
  
  /// <summary>
  /// Only an empty name fails; a name made of spaces passes.
  /// </summary>
  public bool Name_Input_Event() {
    return Name_InputField.text != "";
  }
  
  /// <summary>
  /// Value 0 is the blank level entry, so any real level passes.
  /// </summary>
  public bool Select_Level_Event () {
    return Level_Dropdown.value > 0;
  }
    
  /// <summary>
  /// Asks for confirmation first; only the first button runs Delete_Profil, and the second only
  /// prints to the console.
  /// </summary>
  public void Click_Button_Delete_Profil () {
    Dialog_Box_Details Dialog_Box_Parameter = new Dialog_Box_Details();
    Dialog_Box_Parameter.title = Localisation.txt["Dialog_Delete_Profile_Title"];
    Dialog_Box_Parameter.question = Localisation.txt["Dialog_Delete_Profile_Desc"];
    Dialog_Box_Parameter.button1Details = new EventButtonDetails();
    Dialog_Box_Parameter.button1Details.buttonTitle = Localisation.txt["Bouton_Oui"];
    Dialog_Box_Parameter.button1Details.action = () => {
      Delete_Profil();
    };
    Dialog_Box_Parameter.button2Details = new EventButtonDetails();
    Dialog_Box_Parameter.button2Details.buttonTitle = Localisation.txt["Bouton_Non"];
    Dialog_Box_Parameter.button2Details.action = () => {
      print("CancelQuit");
    };
    Dialog_Box_UI.Instance().NewChoice(Dialog_Box_Parameter);
  }
  
  /// <summary>
  /// Resets each non-empty module preset reference of the profile, Ref_Module1 through
  /// Ref_Module15, then resets the profile itself, saves, hides the modules panel and this window,
  /// and shows a message panel. A blank reference is skipped, so a profile with three module
  /// references resets three presets.
  /// </summary>
  void Delete_Profil () {

    if(My_Profil.Ref_Module1 != "") {
      GameDataEditor.GDEModule_PresetsData Module1 = new GameDataEditor.GDEModule_PresetsData(My_Profil.Ref_Module1);
      Module1.ResetAll();
    }

    if(My_Profil.Ref_Module2 != "") {
      GameDataEditor.GDEModule_PresetsData Module2 = new GameDataEditor.GDEModule_PresetsData(My_Profil.Ref_Module2);
      Module2.ResetAll();
    }
    
    if(My_Profil.Ref_Module3 != "") {
      GameDataEditor.GDEModule_PresetsData Module3 = new GameDataEditor.GDEModule_PresetsData(My_Profil.Ref_Module3);
      Module3.ResetAll();
    }
    
    if(My_Profil.Ref_Module4 != "") {
      GameDataEditor.GDEModule_PresetsData Module4 = new GameDataEditor.GDEModule_PresetsData(My_Profil.Ref_Module4);
      Module4.ResetAll();
    }
    
    if(My_Profil.Ref_Module5 != "") {
      GameDataEditor.GDEModule_PresetsData Module5 = new GameDataEditor.GDEModule_PresetsData(My_Profil.Ref_Module5);
      Module5.ResetAll();
    }

    if(My_Profil.Ref_Module6 != "") {
      GameDataEditor.GDEModule_PresetsData Module6 = new GameDataEditor.GDEModule_PresetsData(My_Profil.Ref_Module6);
      Module6.ResetAll();
    }

    if(My_Profil.Ref_Module7 != "") {
      GameDataEditor.GDEModule_PresetsData Module7 = new GameDataEditor.GDEModule_PresetsData(My_Profil.Ref_Module7);
      Module7.ResetAll();
    }

    if(My_Profil.Ref_Module8 != "") {
      GameDataEditor.GDEModule_PresetsData Module8 = new GameDataEditor.GDEModule_PresetsData(My_Profil.Ref_Module8);
      Module8.ResetAll();
    }

    if(My_Profil.Ref_Module9 != "") {
      GameDataEditor.GDEModule_PresetsData Module9 = new GameDataEditor.GDEModule_PresetsData(My_Profil.Ref_Module9);
      Module9.ResetAll();
    }

    if(My_Profil.Ref_Module10 != "") {
      GameDataEditor.GDEModule_PresetsData Module10 = new GameDataEditor.GDEModule_PresetsData(My_Profil.Ref_Module10);
      Module10.ResetAll();
    }

    if(My_Profil.Ref_Module11 != "") {
      GameDataEditor.GDEModule_PresetsData Module11 = new GameDataEditor.GDEModule_PresetsData(My_Profil.Ref_Module11);
      Module11.ResetAll();
    }

    if(My_Profil.Ref_Module12 != "") {
      GameDataEditor.GDEModule_PresetsData Module12 = new GameDataEditor.GDEModule_PresetsData(My_Profil.Ref_Module12);
      Module12.ResetAll();
    }

    if(My_Profil.Ref_Module13 != "") {
      GameDataEditor.GDEModule_PresetsData Module13 = new GameDataEditor.GDEModule_PresetsData(My_Profil.Ref_Module13);
      Module13.ResetAll();
    }

    if(My_Profil.Ref_Module14 != "") {
      GameDataEditor.GDEModule_PresetsData Module14 = new GameDataEditor.GDEModule_PresetsData(My_Profil.Ref_Module14);
      Module14.ResetAll();
    }

    if(My_Profil.Ref_Module15 != "") {
      GameDataEditor.GDEModule_PresetsData Module15 = new GameDataEditor.GDEModule_PresetsData(My_Profil.Ref_Module15);
      Module15.ResetAll();
    }

    // All the module keys are read from the profile above before the profile itself is reset.
    My_Profil.ResetAll();
    
    GDE_save_manager.Instance().Save(false);

    Profils_UI.Instance().Setup_Content (false);
    Modules_UI.Instance ().Modules_Panel.SetActive(false);

    Profils_UI.Instance ().Setup_Content (false);

    Options_Window.SetActive(false);
    
    // The message panel is created under this object's parent, and its text is set to the
    // localized delete confirmation.
    var Panel_Message = Instantiate(Panel_Message_Prefab, transform.parent);
    Panel_Message_UI panel_message_ui = Panel_Message.GetComponent<Panel_Message_UI>();
    
    panel_message_ui.Message_Text.text = Localisation.txt["Dialog_Delete_Profile_Confirm"];
  }
  
  public void Click_Open_Button () {
    // Hands the open request to MDP_Box_UI.New_MDP with the key profil_options and false rather
    // than calling Setup_Content directly.
    MDP_Box_UI.Instance().New_MDP("profil_options", false);
  }
}
