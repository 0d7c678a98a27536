/*
 * Holds the reward popup that Achievement_List_Item fills and opens: its window, the coin count
 * text and the chest particle effect. Instance finds the component in the scene once, caches it,
 * and logs an error if there is none.
 */
using UnityEngine;
using UnityEngine.UI;
using GameDataEditor;

public class Achievements_Reward_UI:MonoBehaviour
{
	public GameObject Recompense_Window;
	public Text Nbr_Pieces;
	public ParticleSystem Chest_Particles;

	private static Achievements_Reward_UI Achievements_Reward_Window;

	public static Achievements_Reward_UI Instance()
	{
		if (!Achievements_Reward_Window)
		{
			Achievements_Reward_Window = FindObjectOfType(typeof(Achievements_Reward_UI)) as Achievements_Reward_UI;
			if (!Achievements_Reward_Window)
				Debug.LogError ("There needs to be one active script on a GameObject in your scene.");
		}					
		return Achievements_Reward_Window;
	}

	void OnEnable() {
	}

	void OnDisable() {
	}

}
