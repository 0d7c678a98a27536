/*
 * A list entry that launches one module scene, chosen by the Module_1 to Module_15 flags.
 * Load_Module saves through GDE_save_manager and checks the flags in order, acting only on the
 * first that is set. It then asks Modules_Repetition whether that module may run. If yes, it sets
 * Initialization.Active_Module and loads the scene "ModuleN"; if not, it opens an MDP_Box_UI box
 * with "launch_moduleN". Modules 2 and 5 first give an empty preset a default word list, and
 * module 3 in automatic mode opens an "evaluation" box instead.
 */
using UnityEngine;
using GameDataEditor;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Module_List_Item_UI : MonoBehaviour
{
    /// <summary>
    /// Only the first true flag from Module_1 to Module_15 counts. With none set, Load_Module just
    /// saves and does nothing more.
    /// </summary>
    public bool Module_1;
    public bool Module_2;
    public bool Module_3;
    public bool Module_4;
    public bool Module_5;
    public bool Module_6;
    public bool Module_7;
    public bool Module_8;
    public bool Module_9;
    public bool Module_10;
    public bool Module_11;
    public bool Module_12;
    public bool Module_13;
    public bool Module_14;
    public bool Module_15;


    private void OnEnable()
    {
    }

    private void OnDisable()
    {
    }

    public void Load_Module()
    {
        // Saving happens before any check, so it takes place even when the module cannot be
        // launched.
        GDE_save_manager.Instance().Save(false);

        if (Module_1)
        {
            if (!Modules_Repetition.Instance().Available(1))
            {
                // When the module is not available, the box opens with a module-specific key, and
                // neither the scene nor Active_Module changes.
                MDP_Box_UI.Instance().New_MDP("launch_module1", true);
            }
            else
            {
                // Active_Module is set before LoadScene, so it already holds 1 when the Module1
                // scene starts.
                Initialization.Active_Module = 1;
                SceneManager.LoadScene("Module1");
            }
        }
        else if (Module_2)
        {
            // The preset is found through the active profile's Ref_Module2 rather than stored on
            // this item.
            GameDataEditor.GDEProfilsData Profils = new GameDataEditor.GDEProfilsData(Initialization.Active_Profil);
            GameDataEditor.GDEModule_PresetsData Presets = new GameDataEditor.GDEModule_PresetsData(Profils.Ref_Module2);

            // The non-short-circuit & evaluates both counts, and only when both lists are empty is
            // the default added. For example, both counts 0 gives Module_List2 =
            // ["List_3_Letters_words"], which is stored and saved again. This seeding happens even
            // if the availability check below then refuses the launch.
            if (Presets.Module_List2.Count == 0 & Presets.Module_List1.Count == 0)
            {
                Presets.Module_List2.Add("List_3_Letters_words");
                Presets.Set_Module_List2();
                GDE_save_manager.Instance().Save(false);
            }

            if (!Modules_Repetition.Instance().Available(2))
            {
                MDP_Box_UI.Instance().New_MDP("launch_module2", true);
            }
            else
            {
                Initialization.Active_Module = 2;
                SceneManager.LoadScene("Module2");
            }
        }
        else if (Module_3)
        {
            GameDataEditor.GDEProfilsData Profils = new GameDataEditor.GDEProfilsData(Initialization.Active_Profil);

            // In automatic mode the availability check is skipped entirely, and the "evaluation"
            // box opens with false as its second argument instead of true.
            if (!Profils.mode_automatique)
            {
                if (!Modules_Repetition.Instance().Available(3))
                {
                    MDP_Box_UI.Instance().New_MDP("launch_module3", true);
                }
                else
                {
                    Initialization.Active_Module = 3;
                    SceneManager.LoadScene("Module3");
                }
            }
            else
            {
                MDP_Box_UI.Instance().New_MDP("evaluation", false);
            }
        }
        else if (Module_4)
        {
            // Module 4 and modules 6 to 15 follow the plain pattern: availability check, then
            // either the box or the scene.
            if (!Modules_Repetition.Instance().Available(4))
            {
                MDP_Box_UI.Instance().New_MDP("launch_module4", true);
            }
            else
            {
                Initialization.Active_Module = 4;
                SceneManager.LoadScene("Module4");
            }

        }
        else if (Module_5)
        {
            GameDataEditor.GDEProfilsData Profils = new GameDataEditor.GDEProfilsData(Initialization.Active_Profil);
            GameDataEditor.GDEModule_PresetsData Presets = new GameDataEditor.GDEModule_PresetsData(Profils.Ref_Module5);

            // Same seeding as module 2, but through the profile's Ref_Module5 preset.
            if (Presets.Module_List2.Count == 0 & Presets.Module_List1.Count == 0)
            {
                Presets.Module_List2.Add("List_3_Letters_words");
                Presets.Set_Module_List2();
                GDE_save_manager.Instance().Save(false);
            }
            if (!Modules_Repetition.Instance().Available(5))
            {
                MDP_Box_UI.Instance().New_MDP("launch_module5", true);
            }
            else
            {
                Initialization.Active_Module = 5;
                SceneManager.LoadScene("Module5");
            }
        }

        else if (Module_6)
        {
            // Module 6 reads its sprite settings from its preset in its own scene; nothing is
            // seeded here.
            if (!Modules_Repetition.Instance().Available(6))
            {
                MDP_Box_UI.Instance().New_MDP("launch_module6", true);
            }
            else
            {
                Initialization.Active_Module = 6;
                SceneManager.LoadScene("Module6");
            }
        }
        else if (Module_7)
        {
            if (!Modules_Repetition.Instance().Available(7))
            {
                MDP_Box_UI.Instance().New_MDP("launch_module7", true);
            }
            else
            {
                Initialization.Active_Module = 7;
                SceneManager.LoadScene("Module7");
            }
        }
        else if (Module_8)
        {
            if (!Modules_Repetition.Instance().Available(8))
            {
                MDP_Box_UI.Instance().New_MDP("launch_module8", true);
            }
            else
            {
                Initialization.Active_Module = 8;
                SceneManager.LoadScene("Module8");
            }
        }
        else if (Module_9)
        {
            if (!Modules_Repetition.Instance().Available(9))
            {
                MDP_Box_UI.Instance().New_MDP("launch_module9", true);
            }
            else
            {
                Initialization.Active_Module = 9;
                SceneManager.LoadScene("Module9");
            }
        }
        else if (Module_10)
        {
            // The module number passed to Available, the box key suffix, Active_Module and the
            // scene name must all agree; here every one of them is 10.
            if (!Modules_Repetition.Instance().Available(10))
            {
                MDP_Box_UI.Instance().New_MDP("launch_module10", true);
            }
            else
            {
                Initialization.Active_Module = 10;
                SceneManager.LoadScene("Module10");
            }
        }
        else if (Module_11)
        {
            if (!Modules_Repetition.Instance().Available(11))
            {
                MDP_Box_UI.Instance().New_MDP("launch_module11", true);
            }
            else
            {
                Initialization.Active_Module = 11;
                SceneManager.LoadScene("Module11");
            }
        }
        else if (Module_12)
        {
            if (!Modules_Repetition.Instance().Available(12))
            {
                MDP_Box_UI.Instance().New_MDP("launch_module12", true);
            }
            else
            {
                Initialization.Active_Module = 12;
                SceneManager.LoadScene("Module12");
            }
        }
        else if (Module_13)
        {
            if (!Modules_Repetition.Instance().Available(13))
            {
                MDP_Box_UI.Instance().New_MDP("launch_module13", true);
            }
            else
            {
                Initialization.Active_Module = 13;
                SceneManager.LoadScene("Module13");
            }
        }
        else if (Module_14)
        {
            if (!Modules_Repetition.Instance().Available(14))
            {
                MDP_Box_UI.Instance().New_MDP("launch_module14", true);
            }
            else
            {
                Initialization.Active_Module = 14;
                SceneManager.LoadScene("Module14");
            }
        }
        else if (Module_15)
        {
            // The last branch in the chain; a Module_15 flag is reached only if flags 1 to 14 are
            // all false.
            if (!Modules_Repetition.Instance().Available(15))
            {
                MDP_Box_UI.Instance().New_MDP("launch_module15", true);
            }
            else
            {
                Initialization.Active_Module = 15;
                SceneManager.LoadScene("Module15");
            }
        }
    }


}
