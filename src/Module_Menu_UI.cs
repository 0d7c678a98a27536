/*
 * Routes the retry, continue and close buttons of the end-of-round screen to the manager of the
 * module in play, reaching each manager through its Instance accessor. Retry chooses the manager
 * from Initialization.Active_Module and first checks the replay limit in Modules_Repetition.
 * Continue and Close choose it from the active scene's name, so both sources must agree on which
 * module is running. Modules 1 to 15 are covered.
 */
using UnityEngine;
using GameDataEditor;
using static GDE_load_manager;
using UnityEngine.SceneManagement;

public class Module_Menu_UI : MonoBehaviour {
	
	/// <summary>
	/// Each branch asks Modules_Repetition whether module N may be played again. When it may not, a
	/// password box keyed "retry_moduleN" opens instead of the retry, for example "retry_module7"
	/// for module 7.
	/// </summary>
	public void Click_Button_Retry() {
		if(Initialization.Active_Module==1){
            // Available reads the active profile's stored history on every call, so the round that
            // MPM_End_Game_Feedback just recorded already counts.
            if(!Modules_Repetition.Instance().Available(1)){
			    // The retry itself is skipped on this path. Every retry box gets true as its
			    // second argument, while Module_Presets_UI passes false for its boxes.
			    MDP_Box_UI.Instance().New_MDP("retry_module1",true);
            }else
			    Module1_Manager.Instance().Click_Button_Retry();
			
		}else if(Initialization.Active_Module==2){
            if(!Modules_Repetition.Instance().Available(2)){
			    MDP_Box_UI.Instance().New_MDP("retry_module2",true);
            }else
			    Module2_Manager.Instance().Click_Button_Retry();
			
		}else if(Initialization.Active_Module==3){
            // Module 3's manager class is named Module_3_Manager, unlike the others.
            if(!Modules_Repetition.Instance().Available(3)){
			    MDP_Box_UI.Instance().New_MDP("retry_module3",true);
            }else
			    Module_3_Manager.Instance().Click_Button_Retry();
			
		}else if(Initialization.Active_Module==4){
            if(!Modules_Repetition.Instance().Available(4)){
			    MDP_Box_UI.Instance().New_MDP("retry_module4",true);
            }else
			    Module4_Manager.Instance().Click_Button_Retry();
			
		}else if(Initialization.Active_Module==5){
            if(!Modules_Repetition.Instance().Available(5)){
			    MDP_Box_UI.Instance().New_MDP("retry_module5",true);
            }else
			    Module5_Manager.Instance().Click_Button_Retry();
			
		}else if(Initialization.Active_Module==6){
            if(!Modules_Repetition.Instance().Available(6)){
			    MDP_Box_UI.Instance().New_MDP("retry_module6",true);
            }else
			    Module6_Manager.Instance().Click_Button_Retry();
			
		}else if(Initialization.Active_Module==7){
            if(!Modules_Repetition.Instance().Available(7)){
			    MDP_Box_UI.Instance().New_MDP("retry_module7",true);
            }else
			    Module7_Manager.Instance().Click_Button_Retry();
			
		}else if(Initialization.Active_Module==8){
            if(!Modules_Repetition.Instance().Available(8)){
			    MDP_Box_UI.Instance().New_MDP("retry_module8",true);
            }else
			    Module8_Manager.Instance().Click_Button_Retry();
			
		}else if(Initialization.Active_Module==9){
            if(!Modules_Repetition.Instance().Available(9)){
			    MDP_Box_UI.Instance().New_MDP("retry_module9",true);
            }else
			    Module9_Manager.Instance().Click_Button_Retry();
			
		}else if(Initialization.Active_Module==10){
            if(!Modules_Repetition.Instance().Available(10)){
			    MDP_Box_UI.Instance().New_MDP("retry_module10",true);
            }else
			    Module10_Manager.Instance().Click_Button_Retry();
			
		}else if(Initialization.Active_Module==11){
            if(!Modules_Repetition.Instance().Available(11)){
			    MDP_Box_UI.Instance().New_MDP("retry_module11",true);
            }else
			    Module11_Manager.Instance().Click_Button_Retry();
			
		}else if(Initialization.Active_Module==12){
            if(!Modules_Repetition.Instance().Available(12)){
			    MDP_Box_UI.Instance().New_MDP("retry_module12",true);
            }else
			    Module12_Manager.Instance().Click_Button_Retry();
			
		}else if(Initialization.Active_Module==13){
            if(!Modules_Repetition.Instance().Available(13)){
			    MDP_Box_UI.Instance().New_MDP("retry_module13",true);
            }else
			    Module13_Manager.Instance().Click_Button_Retry();
			
		}else if(Initialization.Active_Module==14){
            if(!Modules_Repetition.Instance().Available(14)){
			    MDP_Box_UI.Instance().New_MDP("retry_module14",true);
            }else
			    Module14_Manager.Instance().Click_Button_Retry();
			
		}else if(Initialization.Active_Module==15){
            // There is no branch for values outside 1 to 15, so any other Active_Module makes the
            // button do nothing.
            if(!Modules_Repetition.Instance().Available(15)){
			    MDP_Box_UI.Instance().New_MDP("retry_module15",true);
            }else
			    Module15_Manager.Instance().Click_Button_Retry();
			
		}
	}
	
	/// <summary>
	/// Unlike retry, this picks the manager by the active scene's name, which must be exactly
	/// "Module1" to "Module15". A scene with any other name makes the button do nothing, even when
	/// Active_Module is set.
	/// </summary>
	public void Click_Button_Continue() {

        // GetActiveScene is queried again for each test, but it returns the same scene throughout
        // the call.
        if(SceneManager.GetActiveScene().name=="Module1"){
            Module1_Manager.Instance().Click_Button_Continue();
        }else if(SceneManager.GetActiveScene().name=="Module2"){
            Module2_Manager.Instance().Click_Button_Continue();
        }else if(SceneManager.GetActiveScene().name=="Module3"){
            Module_3_Manager.Instance().Click_Button_Continue();
        }
        
        // Modules 4 to 15 are tested in a second if chain after the first one. Because a scene has
        // a single name, at most one manager is still called.
        if(SceneManager.GetActiveScene().name=="Module4"){
            Module4_Manager.Instance().Click_Button_Continue();
        }else
        if(SceneManager.GetActiveScene().name=="Module5"){
            Module5_Manager.Instance().Click_Button_Continue();
        }else
        if(SceneManager.GetActiveScene().name=="Module6"){
            Module6_Manager.Instance().Click_Button_Continue();
        }else
        if(SceneManager.GetActiveScene().name=="Module7"){
            Module7_Manager.Instance().Click_Button_Continue();
        }else
        if(SceneManager.GetActiveScene().name=="Module8"){
            Module8_Manager.Instance().Click_Button_Continue();
        }else
        if(SceneManager.GetActiveScene().name=="Module9"){
            Module9_Manager.Instance().Click_Button_Continue();
        }else
        if(SceneManager.GetActiveScene().name=="Module10"){
            Module10_Manager.Instance().Click_Button_Continue();
        }else
        if(SceneManager.GetActiveScene().name=="Module11"){
            Module11_Manager.Instance().Click_Button_Continue();
        }else
        if(SceneManager.GetActiveScene().name=="Module12"){
            Module12_Manager.Instance().Click_Button_Continue();
        }else
        if(SceneManager.GetActiveScene().name=="Module13"){
            Module13_Manager.Instance().Click_Button_Continue();
        }else
        if(SceneManager.GetActiveScene().name=="Module14"){
            Module14_Manager.Instance().Click_Button_Continue();
        }else
        if(SceneManager.GetActiveScene().name=="Module15"){
            Module15_Manager.Instance().Click_Button_Continue();
        }
	}
	
	/// <summary>
	/// Dispatches the same way as Click_Button_Continue, by scene name, with no repetition check.
	/// </summary>
	public void Click_Button_Close() {

        if(SceneManager.GetActiveScene().name=="Module1"){
            Module1_Manager.Instance().Click_Button_Close();
        }else if(SceneManager.GetActiveScene().name=="Module2"){
            Module2_Manager.Instance().Click_Button_Close();
        }else if(SceneManager.GetActiveScene().name=="Module3"){
            Module_3_Manager.Instance().Click_Button_Close();
        }
        
        // As in Continue, this second chain runs after the first but matches at most one name.
        if(SceneManager.GetActiveScene().name=="Module4"){
            Module4_Manager.Instance().Click_Button_Close();
        }else
        if(SceneManager.GetActiveScene().name=="Module5"){
            Module5_Manager.Instance().Click_Button_Close();
        }else
        if(SceneManager.GetActiveScene().name=="Module6"){
            Module6_Manager.Instance().Click_Button_Close();
        }else
        if(SceneManager.GetActiveScene().name=="Module7"){
            Module7_Manager.Instance().Click_Button_Close();
        }else
        if(SceneManager.GetActiveScene().name=="Module8"){
            Module8_Manager.Instance().Click_Button_Close();
        }else
        if(SceneManager.GetActiveScene().name=="Module9"){
            Module9_Manager.Instance().Click_Button_Close();
        }else
        if(SceneManager.GetActiveScene().name=="Module10"){
            Module10_Manager.Instance().Click_Button_Close();
        }else
        if(SceneManager.GetActiveScene().name=="Module11"){
            Module11_Manager.Instance().Click_Button_Close();
        }else
        if(SceneManager.GetActiveScene().name=="Module12"){
            Module12_Manager.Instance().Click_Button_Close();
        }else
        if(SceneManager.GetActiveScene().name=="Module13"){
            Module13_Manager.Instance().Click_Button_Close();
        }else
        if(SceneManager.GetActiveScene().name=="Module14"){
            Module14_Manager.Instance().Click_Button_Close();
        }else
        if(SceneManager.GetActiveScene().name=="Module15"){
            Module15_Manager.Instance().Click_Button_Close();
        }
	}

}
