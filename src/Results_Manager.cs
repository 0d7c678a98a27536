using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TMPro;
using GameDataEditor;

public class Results_Manager : MonoBehaviour
{
    public GameObject Panel;
    public TextMeshProUGUI Speed_Text;
    public TextMeshProUGUI Level_Text;
    public TextMeshProUGUI Expected_Speed_Text;
    public TextMeshProUGUI Advice_Text;

    //=====singleton du script
    static Results_Manager Results_Manager_Window;


    void OnEnable()
    {
    }

    void OnDisable()
    {
    }

    //=====RECUPERATION SCRIPT PRINCIPAL
    public static Results_Manager Instance()
    {
        if (!Results_Manager_Window)
        {
            Results_Manager_Window = FindObjectOfType(typeof(Results_Manager)) as Results_Manager;
            if (!Results_Manager_Window)
                Debug.LogError("There needs to be one active script on a GameObject in your scene.");
        }
        return Results_Manager_Window;
    }

    void Start()
    {
        Panel.SetActive(false);
    }

    public void Start_Results(float Speed, int Fautes)
    {
        //On récupère l'utilisateur actuel
        GameDataEditor.GDEProfilsData gdep = new GameDataEditor.GDEProfilsData(Initialization.Active_Profil);

        GDESchool_LevelsData gdesl = new GDESchool_LevelsData(gdep.niveau_scolaire);

        Panel.SetActive(true);

        // Set before the cap below, so the displayed speed can exceed the target while the saved
        // value cannot.
        Speed_Text.text = Speed.ToString("0.0");

        Debug.Log("Profil " + Initialization.Active_Profil);
        Debug.Log("Niveau " + gdep.niveau_scolaire);

        Level_Text.text = Localisation.txt["Evaluation_Initiale_Niveau_scolaire"] + " \n\n<b>" + Localisation.txt["Profil_" + gdep.niveau_scolaire] + "</b>";

        // vitesse_cible / 6 turns a character rate into words of six characters; e.g. 180 gives
        // 30.0.
        Expected_Speed_Text.text = Localisation.txt["Evaluation_Initiale_Vitesse_attendue"] + " \n\n<b>" + (gdesl.vitesse_cible / 6).ToString("0.0") + " " + Localisation.txt["Evaluation_Initiale_mots_par_minute"] + "</b>";

        //on plafonne les résultats dans la limite de la cible
        if (Speed > gdesl.vitesse_cible / 6)
            Speed = gdesl.vitesse_cible / 6;

        //on sauve le résultat a minima !
        gdep.vitesse_de_frappe[0] = 0; //utilisateur non classé ou noob
        gdep.vitesse_de_frappe[1] = Speed; //sa vitesse actuelle BDD ED
        gdep.vitesse_de_frappe_modules = Speed; //sa vitesse actuelle (public variable on l'actualise si les Gd_corr > 0)
        gdep.vitesse_de_frappe[2] = (gdesl.vitesse_cible / 6); //vitesse cible atteinte

        //on sauve les données en Pdds (on ne met pas à jour l'évaluateur)
        gdep.Set_vitesse_de_frappe();

        GDE_save_manager.Instance().Save(false);

        if (Speed < gdesl.vitesse_cible / 6)
        {

            Advice_Text.text = Localisation.txt["Evaluation_Initiale_Vitesse_Inferieure1"] + (gdesl.vitesse_cible / 6).ToString("0.0") + Localisation.txt["Evaluation_Initiale_Vitesse_Inferieure2"];
            // The animation trigger fires two seconds later, and only when the speed is below the
            // target.
            StartCoroutine(Advice_Animation());

        }
        else
        {
            Advice_Text.text = Localisation.txt["Evaluation_Initiale_Vitesse_Superieure"];
        }
    }
    IEnumerator Advice_Animation()
    {
        yield return new WaitForSeconds(2f);
        Panel.GetComponent<Animator>().SetTrigger("facilordys");
    }

    public void Click_Close_Button()
    {
        SceneManager.LoadScene("Main_Menu");
    }
    public void Click_Retry_Button()
    {
        SceneManager.LoadScene("Evaluateur");
    }
}
