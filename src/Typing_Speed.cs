using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Holds the active profile's speeds: [0] starting speed, [1] current best speed, [2] target speed.
/// </summary>
public class Typing_Speed : MonoBehaviour
{
	// ============ CODE SINGLETON ======================
	static Typing_Speed Typing_Speed_Window;
	public static Typing_Speed Instance()
    {
        if (!Typing_Speed_Window) // if instance is null
        {
            Typing_Speed_Window = FindObjectOfType(typeof(Typing_Speed)) as Typing_Speed;
            if (!Typing_Speed_Window)
                Debug.LogError("There needs to be one active script on a GameObject in your scene.");
        }
 
        return Typing_Speed_Window;
    }
	
    public static bool Typing_Speed_Animation;
    public static float Start_Speed;


    void OnEnable()
    {
    }
    void OnDisable()
    {
    }

    /// <summary>
    /// Starts a new span for the current school level: the target is capped at vitesse_cible/6, and
    /// the start can be lower but never higher.
    /// </summary>
    public static void New(float initial_speed =0)
    {
        // Démarrage d'une nouvelle portée : il faut initialiser les vitesses.
        //   Elles seront au maximum au niveau de la vitesse cible divisée par 6.
        //   Un score de départ peut être défini par l'élève s'il indique la vitesse qu'il pense avoir atteint.
        
        GameDataEditor.GDEProfilsData My_Profil = new GameDataEditor.GDEProfilsData(Initialization.Active_Profil);
        GameDataEditor.GDESchool_LevelsData Success_School_Level = new GameDataEditor.GDESchool_LevelsData(My_Profil.niveau_scolaire);
        // For example, a vitesse_cible of 60 gives a target of 10; an initial speed of 4 gives the
        // values 4, 4, 10.
        float Target_Speed_div6 = Success_School_Level.vitesse_cible /6f;


        if (initial_speed >= Target_Speed_div6)
        {
            My_Profil.vitesse_de_frappe[0] = Target_Speed_div6;
            My_Profil.vitesse_de_frappe[1] = Target_Speed_div6;
            My_Profil.vitesse_de_frappe_modules = Target_Speed_div6;
            My_Profil.vitesse_de_frappe[2] = Target_Speed_div6;
            // The changed list is written back to the profile.
            My_Profil.Set_vitesse_de_frappe();
        }
        else
        {
            My_Profil.vitesse_de_frappe[0] = initial_speed;
            My_Profil.vitesse_de_frappe[1] = initial_speed;
            My_Profil.vitesse_de_frappe_modules = initial_speed;
            My_Profil.vitesse_de_frappe[2] = Target_Speed_div6;
            My_Profil.Set_vitesse_de_frappe();
        }

        GDE_save_manager.Instance().Save(false);
    }

    /// <summary>
    /// Only raises the best speed and never lowers it; source is not used.
    /// </summary>
    public static void Change(float new_speed, string source="")
    {
        print("Change");

        GameDataEditor.GDEProfilsData My_Profil = new GameDataEditor.GDEProfilsData(Initialization.Active_Profil);
        GameDataEditor.GDESchool_LevelsData School_Level = new GameDataEditor.GDESchool_LevelsData(My_Profil.niveau_scolaire);


        // On augmente la vitesse max.
        if (new_speed > My_Profil.vitesse_de_frappe[1] & My_Profil.vitesse_de_frappe[1] < My_Profil.vitesse_de_frappe[2])
        {
            // On ne dépasse pas la limite. L'élève ne devrait pas pouvoir le faire, mais sécurité oblige.
            if (new_speed > My_Profil.vitesse_de_frappe[2])
            {
                new_speed = My_Profil.vitesse_de_frappe[2];
            }

            // Texte animé ? Petit pop/poc : m'enfin pourquoi pas.
            Typing_Speed_Animation = true;
            // The old value is kept so the UI can animate from it up to the new best.
            Start_Speed = My_Profil.vitesse_de_frappe[1];

            // Mise à jour de la vitesse max.
            My_Profil.vitesse_de_frappe[1] = new_speed;
            My_Profil.Set_vitesse_de_frappe();
            GDE_save_manager.Instance().Save(false);
        }
    }
	
}
