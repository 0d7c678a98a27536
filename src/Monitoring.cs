/*
 * Offers one scene-wide object whose Action_ methods are called on user actions such as a preset
 * parameter change. Action_Change_Parametre and Action_Store_Transaction place their arguments in
 * a local dictionary under fixed keys. The other handlers and Start have empty bodies.
 */
using System.Collections.Generic;
using UnityEngine;
using GameDataEditor;

public class Monitoring : MonoBehaviour {
    	
	private static Monitoring Monitoring_Window;

    void OnEnable () {
   }

   void OnDisable () {
   }

	/// <summary>
	/// Finds and caches the single Monitoring in the scene, and logs an error and returns null when
	/// there is none.
	/// </summary>
	public static Monitoring Instance()
	{
		if (!Monitoring_Window)
		{
			Monitoring_Window = FindObjectOfType(typeof (Monitoring)) as Monitoring;
			if (!Monitoring_Window)
			{
				Debug.LogError ("There needs to be one active script on a GameObject in your scene.");
			}
		}
		
		return Monitoring_Window;
	}

	async void Start () {
	}

	public void Action_Click_Pub(string pubID){
	}

	public void Action_Create_Profile(string schoolLevel){
	}

	public void Action_Change_Parametre(int moduleID, string paramID){
		Dictionary<string, object> custom_parameters = new Dictionary<string, object>();
		custom_parameters.Add("Preset_edition_module", moduleID);
		custom_parameters.Add("Preset_edition_parameter", paramID);
	}

	public void Action_End_Module(int moduleID){
	}

	public void Action_Store_Transaction(int amount, string item){
		Dictionary<string, object> custom_parameters = new Dictionary<string, object>();

		custom_parameters.Add("Store_transaction_amount", amount);
		custom_parameters.Add("Store_transaction_item", item);
	}
}
