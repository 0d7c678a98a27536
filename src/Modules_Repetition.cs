using UnityEngine;
using GameDataEditor;

/// <summary>
/// Keeps the last five modules played by the active profile, oldest at index 0.
/// </summary>
public class Modules_Repetition : MonoBehaviour {
    
	/*Limits how often the same module can be played in a row*/
	private static Modules_Repetition Modules_Repetition_Instance;

    void OnEnable () {
   }

   void OnDisable () {
   }

	public static Modules_Repetition Instance()
	{
		if (!Modules_Repetition_Instance)
		{
			Modules_Repetition_Instance = FindObjectOfType(typeof (Modules_Repetition)) as Modules_Repetition;
			if (!Modules_Repetition_Instance)
			{
				Debug.LogError ("There needs to be one active script on a GameObject in your scene.");
			}
		}
		
		return Modules_Repetition_Instance;
	}
	
	/// <summary>
	/// Clears the history. 0 is never passed as a module number by the menu.
	/// </summary>
	public void Reset(){
		GDEProfilsData prfldt = new GDEProfilsData(Initialization.Active_Profil);
		prfldt.last_modules[0]=0;
		prfldt.last_modules[1]=0;
		prfldt.last_modules[2]=0;
		prfldt.last_modules[3]=0;
		prfldt.last_modules[4]=0;
		prfldt.Set_last_modules();
	}

	/// <summary>
	/// Shifts the window left by one and appends the new module. Example: 1/2/2/2/2 plus 2 gives
	/// 2/2/2/2/2.
	/// </summary>
	public void New(int module_num){

		GDEProfilsData prfldt = new GDEProfilsData(Initialization.Active_Profil);
		prfldt.last_modules[0] = prfldt.last_modules[1];
		prfldt.last_modules[1] = prfldt.last_modules[2];
		prfldt.last_modules[2] = prfldt.last_modules[3];
		prfldt.last_modules[3] = prfldt.last_modules[4];
		prfldt.last_modules[4] = module_num;
		prfldt.Set_last_modules();
		Debug.Log("----> "+prfldt.last_modules[0].ToString()+"/"+prfldt.last_modules[1].ToString()+"/"+prfldt.last_modules[2].ToString()+"/"+prfldt.last_modules[3].ToString()+"/"+prfldt.last_modules[4].ToString());
	}

	/// <summary>
	/// Checks the newest four slots, 1 to 4. It reports false when the module was played the last
	/// four times in a row.
	/// </summary>
	public bool Available(int module_num){
		
		GDEProfilsData prfldt = new GDEProfilsData(Initialization.Active_Profil);
		// Example: history 5/3/3/3/3 blocks module 3. History 3/3/3/3/5 does not, because the
		// newest slot differs.
		if(prfldt.last_modules[1]==module_num && 
		prfldt.last_modules[2]==module_num && 
		prfldt.last_modules[3]==module_num && 
		prfldt.last_modules[4]==module_num )
			return false;
		return true;
	}
	
}
