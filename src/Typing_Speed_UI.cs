/*
 * Shows the active profile's initial, best and target typing speeds with a progress bar. When
 * Typing_Speed has recorded a new best, it sets the static Typing_Speed_Animation flag and
 * Start_Speed. Setup then clears the flag, and Update counts the displayed speed up from the old
 * best to the new one. When the count stops exactly on the target, Objectif_Atteint promotes the
 * profile to the next school level, opens a new span and shows a congratulation dialog.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Playables;

public class Typing_Speed_UI : MonoBehaviour
{
    /// <summary>
    /// Loaded by Setup and read by Update and Objectif_Atteint, so Setup must run before the
    /// animation starts.
    /// </summary>
    GameDataEditor.GDEProfilsData My_Profil;
    public Text texte_vitesse_initiale;
    public Text texte_vitesse;
    public Text texte_vitesse_objectif;
    public GameObject barre_progression;
    public Animator Speed_Tag_Animator;
    public Animator Final_Speed_Animator;
    private bool animation_on;
    /// <summary>
    /// The speed currently drawn during the count-up; it starts at the old best and stops at the
    /// new one.
    /// </summary>
    private float animated_speed_value;








	// ============ CODE SINGLETON ======================
	static Typing_Speed_UI Typing_Speed_UI_Window;
	/// <summary>
	/// Same cached scene lookup as the other singletons; it returns null and logs an error when
	/// none is active.
	/// </summary>
	public static Typing_Speed_UI Instance()
    {
        if (!Typing_Speed_UI_Window) // if instance is null
        {
            Typing_Speed_UI_Window = FindObjectOfType(typeof(Typing_Speed_UI)) as Typing_Speed_UI;
            if (!Typing_Speed_UI_Window)
                Debug.LogError("There needs to be one active script on a GameObject in your scene.");
        }
 
        return Typing_Speed_UI_Window;
    }
	
    void OnEnable()
    {
    }
    void OnDisable()
    {
    }
    public void Setup()
    {
		My_Profil = new GameDataEditor.GDEProfilsData(Initialization.Active_Profil);
        
        // Vitesse initiale : commencer au niveau initial théorique = vitesse_cible/6
        texte_vitesse_initiale.text = My_Profil.vitesse_de_frappe[0].ToString("0.0");

        // Vitesse objectif
        texte_vitesse_objectif.text = My_Profil.vitesse_de_frappe[2].ToString("0.0");


        if (Typing_Speed.Typing_Speed_Animation == false)
        {
            // Vitesse actuelle
            texte_vitesse.text = My_Profil.vitesse_de_frappe[1].ToString("0.0");
            
            // Progression
            RectTransform barre_progression_Rect = barre_progression.GetComponent<RectTransform>();
            // Fill is (best - start) / (target - start); with 4, 7 and 10 the bar is half full. A
            // span that starts at its target is full.
            barre_progression_Rect.anchorMax = new Vector2(My_Profil.vitesse_de_frappe[2] == My_Profil.vitesse_de_frappe[0] ? 1f : (My_Profil.vitesse_de_frappe[1] - My_Profil.vitesse_de_frappe[0])/(My_Profil.vitesse_de_frappe[2] - My_Profil.vitesse_de_frappe[0]), 1f);
            barre_progression.GetComponent<RectTransform>().anchorMax = barre_progression_Rect.anchorMax;
        }
        else
        {
            // Clearing the flag here means the next Setup draws the static view unless
            // Typing_Speed.Change sets the flag again.
            Typing_Speed.Typing_Speed_Animation = false;
            animated_speed_value = Typing_Speed.Start_Speed;
            texte_vitesse.text = animated_speed_value.ToString("0.0");
            animation_on = true;
        }
    }

    void Update()
    {
        // Animation
        if (animation_on == true)
        {
            // Rises by 3 speed units per second, so going from 4 to 7 takes about one second.
            animated_speed_value += Time.deltaTime * 3;
            // Clamps to the stored best so the text never overshoots, and the bump trigger fires
            // once.
            if (animated_speed_value >= My_Profil.vitesse_de_frappe[1])
            {
                animation_on = false;
                animated_speed_value = My_Profil.vitesse_de_frappe[1];
                Speed_Tag_Animator.SetTrigger("bump");
                // Exact equality works because Typing_Speed.Change clamps a new best to the target
                // value.
                if (My_Profil.vitesse_de_frappe[1] == My_Profil.vitesse_de_frappe[2])
                {
                    // Invoke calls the method by name after one second, so renaming
                    // Objectif_Atteint breaks this call silently.
                    Invoke("Objectif_Atteint", 1);
                }
            }

            texte_vitesse.text = animated_speed_value.ToString("0.0");
            
            // Progression
            RectTransform barre_progression_Rect = barre_progression.GetComponent<RectTransform>();
            // Uses the same fill formula as Setup, but with the animated value in place of the
            // stored best.
            barre_progression_Rect.anchorMax = new Vector2((animated_speed_value - My_Profil.vitesse_de_frappe[0])/(My_Profil.vitesse_de_frappe[2] - My_Profil.vitesse_de_frappe[0]), 1f);
            barre_progression.GetComponent<RectTransform>().anchorMax = barre_progression_Rect.anchorMax;
        }
    }

    public void Objectif_Atteint()
    {
        Final_Speed_Animator.SetTrigger("bump");

        // If the current level is absent from the list, IndexOf gives -1 and the first level is
        // chosen next.
        int current_level_index = Profil_Options_UI.Instance().Level_DropOptions.IndexOf(My_Profil.niveau_scolaire);
        
        string Change_Level_String;
        // On the last level there is no promotion and the dialog carries no extra line.
        if (current_level_index + 1 < Profil_Options_UI.Instance().Level_DropOptions.Count)
        {
            Debug.Log("Nouveau niveau scolaire "+Profil_Options_UI.Instance().Level_DropOptions[current_level_index + 1]);
            // The level is assigned before Typing_Speed.New runs, since New reads the school level
            // to set the new span's target; called with no argument, New starts the span at speed
            // 0.
            My_Profil.niveau_scolaire = Profil_Options_UI.Instance().Level_DropOptions[current_level_index + 1];
            
            Change_Level_String = "\n\nTu passes maintenant au niveau scolaire suivant : " + Localisation.txt["Profil_" + My_Profil.niveau_scolaire] + ".";

            // On prépare une nouvelle portée.
            Typing_Speed.New();

            // On met à jour les succés possibles.
            Achievements_Manager.Instance().Reset_Achievements(My_Profil.Key);
        }
        else
        {
            Change_Level_String = "";
        }

        Dialog_Box_Details DatasBackSpeed;
        DatasBackSpeed = new Dialog_Box_Details();
        DatasBackSpeed.title = "Objectif atteint !";
        DatasBackSpeed.question = "FELICITATIONS !\nTu as atteint la vitesse de frappe necessaire à ton niveau scolaire !" + Change_Level_String;
        DatasBackSpeed.button1Details = new EventButtonDetails();
        DatasBackSpeed.button1Details.buttonTitle = Localisation.txt["Bouton_Ok"];
        // Closing the dialog returns to the module list.
        DatasBackSpeed.button1Details.action = () =>
        {
            Modules_UI.Instance().Setup_Content();
        };
        Dialog_Box_UI.Instance().NewChoice(DatasBackSpeed);
    }
}
