/*
 * Scene-wide helper reached through a cached Instance() lookup. It converts colors to and from
 * four-string lists for storage in records, and maps module numbers to display names. It also
 * picks a preset key for a module from the active profile's typing speed and its school level's
 * thresholds, and builds a placeholder objectives string.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;

public class Support : MonoBehaviour
{
	// ============ CODE SINGLETON ======================
	static Support Support_Window;
	/// <summary>
	/// Same cached FindObjectOfType lookup as the other singletons. It logs an error and returns
	/// null when no active Support exists.
	/// </summary>
	public static Support Instance()
    {
        if (!Support_Window) // if instance is null
        {
            Support_Window = FindObjectOfType(typeof(Support)) as Support;
            if (!Support_Window)
                Debug.LogError("There needs to be one active script on a GameObject in your scene.");
        }
 
        return Support_Window;
    }
	
    void OnEnable()
    {
    }
    void OnDisable()
    {
    }

    /// <summary>
    /// Writes r, g, b and a in that order using the invariant culture, so the decimal separator is
    /// always a point whatever the system locale. For example (1, 0.5, 0, 1) becomes "1", "0.5",
    /// "0", "1".
    /// </summary>
    public List<string> Color2List(Color My_Color)
    {
        List<string> Color_List = new List<string>();

        // C'est pas beau, mais toutes les autres méthodes testées n'ont pas fonctionné...
        // On stocke les couleurs en list plutôt qu'en string sur le disque pour éviter l'erreur : "You have tried to convert a type which is not allowed"
        Color_List.Add(My_Color.r.ToString(CultureInfo.InvariantCulture));
        Color_List.Add(My_Color.g.ToString(CultureInfo.InvariantCulture));
        Color_List.Add(My_Color.b.ToString(CultureInfo.InvariantCulture));
        Color_List.Add(My_Color.a.ToString(CultureInfo.InvariantCulture));

        return Color_List;
    }

    /// <summary>
    /// Reverses Color2List. A list of any length other than four is logged and gives opaque black,
    /// and a non-numeric entry makes float.Parse throw.
    /// </summary>
    public Color List2Color(List<string> My_List)
    {
        Color My_Color = Color.black;
        if (My_List.Count !=4 )
        {
            Debug.Log("List2Color : la liste passée en paramètre n\'a pas le bon format");
            return My_Color;
        }
        
        My_Color = new Color(float.Parse(My_List[0], CultureInfo.InvariantCulture), float.Parse(My_List[1], CultureInfo.InvariantCulture), float.Parse(My_List[2], CultureInfo.InvariantCulture), float.Parse(My_List[3], CultureInfo.InvariantCulture));

        return My_Color;
    }

    /// <summary>
    /// Compares against the integer values of Modules_UI.Module_Type; any other number gives
    /// "Module no-name".
    /// </summary>
    public string Get_Module_Name(int module_num)
    {
        if (module_num == (int) Modules_UI.Module_Type.Lettres_Flash)
        {
            return "Module Lettres Flash";
        }
        if (module_num == (int) Modules_UI.Module_Type.Mots_Flash)
        {
            return "Module Mots Flash";
        }
        if (module_num == (int) Modules_UI.Module_Type.Evaluation)
        {
            return "Module Evaluation";
        }
        if (module_num == (int) Modules_UI.Module_Type.Pluie_de_Lettres)
        {
            return "Module Pluie de lettres";
        }
        if (module_num == (int) Modules_UI.Module_Type.Repetition_de_Mots)
        {
            return "Module Repetition de mots";
        }
        return "Module no-name";
    }

    /// <summary>
    /// Returns "" when no profile is active. Otherwise it ranks the profile's module typing speed
    /// against four ascending thresholds t0 to t3 of its school level: [t0,t1) is Rank1, [t1,t2) is
    /// Rank2 and [t2,t3) is Rank3. Example with thresholds 0, 10, 20, 30: speed 12 gives level +
    /// "_Module" + number + "_Rank2". A speed below t0 or at least t3 gives "".
    /// </summary>
    public string Get_Auto_Preset(int module_num)
    {
        if (Initialization.Active_Profil == "")
        {
            Debug.Log("Support.Get_Auto_Preset --> Pas de profil actif");
            return "";
        }
        
        GameDataEditor.GDEProfilsData My_Profil = new GameDataEditor.GDEProfilsData(Initialization.Active_Profil);
        GameDataEditor.GDESchool_LevelsData School_Level = new GameDataEditor.GDESchool_LevelsData(My_Profil.niveau_scolaire);

		// Each module reads its own array: Module1_vitesses for Lettres_Flash, Module2 for
		// Mots_Flash, Module4 for Pluie_de_Lettres and Module5 for Repetition_de_Mots. Evaluation
		// reads none and falls through to "". Each array needs at least four entries.
		if (module_num == (int) Modules_UI.Module_Type.Lettres_Flash)
        {
            if (My_Profil.vitesse_de_frappe_modules >= School_Level.Module1_vitesses[0] & My_Profil.vitesse_de_frappe_modules < School_Level.Module1_vitesses[1])
            {
                // module_num.ToString() writes the enum's integer value, so the key follows
                // Module_Type's numbering, not the array's number.
                return My_Profil.niveau_scolaire + "_Module" + module_num.ToString() + "_Rank1";
            }
            else if (My_Profil.vitesse_de_frappe_modules >= School_Level.Module1_vitesses[1] & My_Profil.vitesse_de_frappe_modules < School_Level.Module1_vitesses[2])
            {
                return My_Profil.niveau_scolaire + "_Module" + module_num.ToString() + "_Rank2";
            }
            else if (My_Profil.vitesse_de_frappe_modules >= School_Level.Module1_vitesses[2] & My_Profil.vitesse_de_frappe_modules < School_Level.Module1_vitesses[3])
            {
                return My_Profil.niveau_scolaire + "_Module" + module_num.ToString() + "_Rank3";
            }
        }
        else if (module_num == (int) Modules_UI.Module_Type.Mots_Flash)
        {
            if (My_Profil.vitesse_de_frappe_modules >= School_Level.Module2_vitesses[0] & My_Profil.vitesse_de_frappe_modules < School_Level.Module2_vitesses[1])
            {
                return My_Profil.niveau_scolaire + "_Module" + module_num.ToString() + "_Rank1";
            }
            else if (My_Profil.vitesse_de_frappe_modules >= School_Level.Module2_vitesses[1] & My_Profil.vitesse_de_frappe_modules < School_Level.Module2_vitesses[2])
            {
                return My_Profil.niveau_scolaire + "_Module" + module_num.ToString() + "_Rank2";
            }
            else if (My_Profil.vitesse_de_frappe_modules >= School_Level.Module2_vitesses[2] & My_Profil.vitesse_de_frappe_modules < School_Level.Module2_vitesses[3])
            {
                return My_Profil.niveau_scolaire + "_Module" + module_num.ToString() + "_Rank3";
            }
        }
        else if (module_num == (int) Modules_UI.Module_Type.Evaluation)
        {
        }
        else if (module_num == (int) Modules_UI.Module_Type.Pluie_de_Lettres)
        {
            if (My_Profil.vitesse_de_frappe_modules >= School_Level.Module4_vitesses[0] & My_Profil.vitesse_de_frappe_modules < School_Level.Module4_vitesses[1])
            {
                return My_Profil.niveau_scolaire + "_Module" + module_num.ToString() + "_Rank1";
            }
            else if (My_Profil.vitesse_de_frappe_modules >= School_Level.Module4_vitesses[1] & My_Profil.vitesse_de_frappe_modules < School_Level.Module4_vitesses[2])
            {
                return My_Profil.niveau_scolaire + "_Module" + module_num.ToString() + "_Rank2";
            }
            else if (My_Profil.vitesse_de_frappe_modules >= School_Level.Module4_vitesses[2] & My_Profil.vitesse_de_frappe_modules < School_Level.Module4_vitesses[3])
            {
                return My_Profil.niveau_scolaire + "_Module" + module_num.ToString() + "_Rank3";
            }
        }
        else if (module_num == (int) Modules_UI.Module_Type.Repetition_de_Mots)
        {
            if (My_Profil.vitesse_de_frappe_modules >= School_Level.Module5_vitesses[0] & My_Profil.vitesse_de_frappe_modules < School_Level.Module5_vitesses[1])
            {
                return My_Profil.niveau_scolaire + "_Module" + module_num.ToString() + "_Rank1";
            }
            else if (My_Profil.vitesse_de_frappe_modules >= School_Level.Module5_vitesses[1] & My_Profil.vitesse_de_frappe_modules < School_Level.Module5_vitesses[2])
            {
                return My_Profil.niveau_scolaire + "_Module" + module_num.ToString() + "_Rank2";
            }
            else if (My_Profil.vitesse_de_frappe_modules >= School_Level.Module5_vitesses[2] & My_Profil.vitesse_de_frappe_modules < School_Level.Module5_vitesses[3])
            {
                return My_Profil.niveau_scolaire + "_Module" + module_num.ToString() + "_Rank3";
            }
        }
        return "";
    }
    /// <summary>
    /// Every entry contributes "0" whatever its value, joined by semicolons; for example [5, 8, 2]
    /// becomes "0;0;0". The final separator is trimmed, and an empty list gives "".
    /// </summary>
    public string Get_String_Objectives(List<int> List_Objectives)
    {
        string Out_String = "";
        foreach (int Objectif in List_Objectives)
        {
            Out_String = Out_String + "0;";
        }
        if (Out_String.Length > 0)
        {
            Out_String = Out_String.Substring(0, Out_String.Length - 1);
        }
        return Out_String;
    }
}
