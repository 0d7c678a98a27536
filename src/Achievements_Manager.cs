/*
 * Keeps each achievement's progress in the active profile's reussites list, which holds a run of
 * three entries per active achievement: its key, its ';'-separated objective counts and a reward
 * flag. Reset_Achievements builds that list, Add_Achievement raises one count and sets the flag to
 * "true" once every objective is met, and Check_Hebdos restores the weekly ones at most once a
 * day. Every lookup finds the key with IndexOf and reads the next two entries, so the three must
 * stay together and in that order.
 */
using UnityEngine;
using GameDataEditor;


public class Achievements_Manager:MonoBehaviour
{
	private static Achievements_Manager Achievements_Manager_Window;

    /// <summary>
    /// Finds the component in the scene on first use and caches it in the static field; if none is
    /// found it logs an error and returns null.
    /// </summary>
    public static Achievements_Manager Instance()
    {
        if (!Achievements_Manager_Window)
        {
            Achievements_Manager_Window = FindObjectOfType(typeof(Achievements_Manager)) as Achievements_Manager;
            if (!Achievements_Manager_Window)
                Debug.LogError ("There needs to be one active script on a GameObject in your scene.");
        }					
        return Achievements_Manager_Window;
    }

    void OnEnable() {
	}

	void OnDisable() {
	}


	/// <summary>
	/// Rebuilds the given profile's list from scratch, so all stored progress and flags are lost;
	/// inactive achievements get no entries.
	/// </summary>
	public void Reset_Achievements(string Ref_Profil)
	{
		GDEProfilsData My_Profil = new GDEProfilsData(Ref_Profil);
		My_Profil.reussites.Clear();

		foreach (GDEReussitesData Open_Reussite in GDEDataManager.GetAllItems<GDEReussitesData>())
		{
			if(Open_Reussite.Active)//uniquement si elle est actives
			{
				My_Profil.reussites.Add(Open_Reussite.Key);
				string objetifs=Support.Instance().Get_String_Objectives(Open_Reussite.Count);
				My_Profil.reussites.Add(objetifs);
				My_Profil.reussites.Add("false");
			}
		}
		My_Profil.Set_reussites();
	}

	/// <summary>
	/// index_value picks which objective to raise; for stored "3;10", targets 5 and 10, index 0 and
	/// Add_Value 4, the string becomes "7;10" and, since the second objective is met too, the flag
	/// turns "true".
	/// </summary>
	public void Add_Achievement(string Ref_Achievement, int Add_Value, int index_value=0)
	{
		GDEProfilsData My_Profil = new GDEProfilsData(Initialization.Active_Profil);
		int index_data = My_Profil.reussites.IndexOf(Ref_Achievement);
		GDEReussitesData Open_Reussite = new GDEReussitesData(My_Profil.reussites[index_data]);

		string[] Progress_Data_current=(My_Profil.reussites[index_data+1]).Split(";"[0]); 
		int Progress_Data_Int = int.Parse(Progress_Data_current[index_value]);
		int Success_Data=Open_Reussite.Count[index_value];
		// An objective already at or past its target is left untouched, so a finished objective is
		// not pushed further.
		if(Progress_Data_Int>=Success_Data)return;

		Progress_Data_Int+=Add_Value;
		Progress_Data_current[index_value]=Progress_Data_Int.ToString();
		string My_String="";
		foreach(string Item in Progress_Data_current)
		{
			My_String=My_String+Item+";";
		}
		// Drops the trailing ';' left by the loop so the stored string keeps its original form.
		My_String=My_String.Substring(0, My_String.Length - 1);
		My_Profil.reussites[index_data+1]=My_String;
		My_Profil.Set_reussites();

		// The flag is set only when this step finished the chosen objective and all the others are
		// finished as well.
		if(Progress_Data_Int>=Success_Data && Objectives_Done(Ref_Achievement))
		{
			My_Profil.reussites[index_data+2]="true";
			My_Profil.Set_reussites();//recompense dispo
		}
	}

	/// <summary>
	/// Restores weekly achievements' progress and clears their flags when the last reset is more
	/// than seven days back or today is a Monday, and records today so a second call on the same
	/// day does nothing.
	/// </summary>
	public void Check_Hebdos()
	{
		Debug.Log("Check_Hebdos");
		GDEProfilsData My_Profil = new GDEProfilsData(Initialization.Active_Profil);
		// Dates are stored as yyMMdd integers; the gap is counted in real days, and a stored date
		// that does not read as one (0 before the first reset) counts as long ago.
		int today=int.Parse(System.DateTime.Now.ToString("yyMMdd"));
		System.DateTime last_reset_date;
		bool semaine_passee=!System.DateTime.TryParseExact(My_Profil.last_reset.ToString("000000"),"yyMMdd",null,System.Globalization.DateTimeStyles.None,out last_reset_date) || (System.DateTime.Today-last_reset_date).Days>7;
		if(today==My_Profil.last_reset)//deja fait, il faut donc sortir
		{
			Debug.Log("Pas de reset, il a déjà été fait aujourd'hui");
			return;
		}

		if(semaine_passee||(System.DateTime.Now.DayOfWeek == System.DayOfWeek.Monday))//reset
		{
			Debug.Log("reset !");
			Debug.Log("today - My_Profil.last_reset>7 ---> "+semaine_passee.ToString());
			Debug.Log("System.DateTime.Now.DayOfWeek == System.DayOfWeek.Monday ---> "+(System.DateTime.Now.DayOfWeek == System.DayOfWeek.Monday).ToString());
			My_Profil.last_reset=today;
			foreach (GDEReussitesData Open_Reussite in GDEDataManager.GetAllItems<GDEReussitesData>())
			{
				// An inactive achievement has no entries in the profile's list, so it is skipped.
				if(Open_Reussite.Hebdomadaire && My_Profil.reussites.Contains(Open_Reussite.Key))//uniquement si elle est hebdomadaire
				{
					int index_data = My_Profil.reussites.IndexOf(Open_Reussite.Key);
					string objetifs=Support.Instance().Get_String_Objectives(Open_Reussite.Count);
					My_Profil.reussites[index_data+1]=objetifs;
					My_Profil.reussites[index_data+2]="false";
					My_Profil.Set_reussites();
				}
			}
		}
	}

	/// <summary>
	/// Compares each stored count with the target at the same position and fails on the first one
	/// still short; a count past its target still counts as met.
	/// </summary>
	public bool Objectives_Done(string Ref_Achievement)
	{
		GDEProfilsData My_Profil = new GDEProfilsData(Initialization.Active_Profil);
		int index_data = My_Profil.reussites.IndexOf(Ref_Achievement);
		string[] Progress_Data_current=(My_Profil.reussites[index_data+1]).Split(";"[0]); 
		GDEReussitesData Open_Reussite = new GDEReussitesData(Ref_Achievement);

		for (int i =0; i< Progress_Data_current.Length; i++)
		{
			if(int.Parse(Progress_Data_current[i])<Open_Reussite.Count[i]) return false; //objectif incomplet
		}
		return true; //objectifs complets
	}

	/// <summary>
	/// True only while the reward flag is "true", meaning a reward waits to be collected; a
	/// collected reward reads as not done.
	/// </summary>
	public bool Is_Done(string Ref_Achievement)
	{
		GDEProfilsData My_Profil = new GDEProfilsData(Initialization.Active_Profil);
		int index_data = My_Profil.reussites.IndexOf(Ref_Achievement);
		if(My_Profil.reussites[index_data+2]=="true")return true;
		else return false;
	}
		
	/// <summary>
	/// Counts the achievements whose reward flag is "true", going over every defined achievement.
	/// </summary>
	public int Get_Done_Num()
	{
		GDEProfilsData My_Profil = new GDEProfilsData(Initialization.Active_Profil);
		int Done_Num=0;
		foreach (GDEReussitesData Open_Reussite in GDEDataManager.GetAllItems<GDEReussitesData>())
		{
			if(Is_Done(Open_Reussite.Key)) Done_Num++;
		}
		return Done_Num;
	}
}
