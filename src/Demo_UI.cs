using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class Demo_UI : MonoBehaviour
{
    //reference du bloqueur de la demo
    public GameObject Demo_Blocker;

    public TextMeshProUGUI Demo_restant_text;

    //=====vérification de la demo au démarrage
    void OnEnable()
    {
        StartCoroutine(TestInternetConnection());
    }
    IEnumerator TestInternetConnection()
    {
        //on vérifie la connexion internet en essayant d'accéder à la page de current_date.php sur le serveur
        WWW www = new WWW("https://demo-server.example/current_date.php");
        // Waits until the request finishes. A non-null error, such as having no network, shows the
        // blocker with the no-connection text.
        yield return www;

        if (www.error != null)
        {
            //connexion impossible au serveur
            Debug.Log("bug : " + www.error);
            Demo_Blocker.SetActive(true);
            Demo_restant_text.text = Localisation.txt["Demo_Version_No_Connection"];
        }
        else
        {
            Demo_validity(www.text);
        }
    }
    void Demo_validity(string current_date)
    {
        //quelle est la date du serveur
        int aujourdhui = int.Parse(current_date);

        //nombre de jours écoulés depuis la date de début de demo enregistrée dans les PlayerPrefs
        int demo_days = aujourdhui - PlayerPrefs.GetInt("Demo_Date_MMdd");

        //les infos pour débugo
        Debug.Log("aujourd'hui : " + aujourdhui); 
        Debug.Log("date demo : " + PlayerPrefs.GetInt("Demo_Date_MMdd"));
        Debug.Log("demo_days : " + demo_days);
        Debug.Log("restants : " + (15-demo_days));

        //s'il reste au moins 0 jour de demo
        if (15 - demo_days >= 0 && demo_days <= 15)
        {
            int number_of_days_restant = 15 - demo_days;

            if (number_of_days_restant == 0)
            {
                Demo_restant_text.text = Localisation.txt["Demo_Version_Last_Day"];
            }
            else
            {
                if (number_of_days_restant == 1)
                    Demo_restant_text.text = Localisation.txt["Demo_Version_Remain_beginning"] + number_of_days_restant.ToString() + Localisation.txt["Demo_Version_Remain_end"];
                else
                    Demo_restant_text.text = Localisation.txt["Demo_Version_Remain_beginning"] + number_of_days_restant.ToString() + Localisation.txt["Demo_Version_Remain_end"];
            }
        }

        //s'il ne reste pas au moins 0 jour de demo
        if (15 - demo_days < 0 || demo_days > 15)
        {
            Demo_Blocker.SetActive(true);
            Demo_restant_text.text = Localisation.txt["Demo_Version_Expiration"];
        }
    }


    //=====redirection vers la boutique en cas de demande d'achat du joueur
    public void Go_Buy_famille_version()
    {
        // Only "french", "english" and "german" open a page; any other language value does
        // nothing. The same holds in Go_Buy_PRO_version.
        if (PlayerPrefs.GetString("language") == "french")
            Application.OpenURL("https://shop.example/buy/family?locale=fr&client_reference_id=app-ref");
        else
        {
            if (PlayerPrefs.GetString("language") == "english")
                Application.OpenURL("https://shop.example/buy/family?locale=en&client_reference_id=app-ref");
            else
            {
                if (PlayerPrefs.GetString("language") == "german")
                    Application.OpenURL("https://shop.example/buy/family?locale=de&client_reference_id=app-ref");
            }
        }
    }
    public void Go_Buy_PRO_version()
    {
        if (PlayerPrefs.GetString("language") == "french")
            Application.OpenURL("https://shop.example/buy/pro?locale=fr&client_reference_id=app-ref");
        else
        {
            if (PlayerPrefs.GetString("language") == "english")
                Application.OpenURL("https://shop.example/buy/pro?locale=en&client_reference_id=app-ref");
            else
            {
                if (PlayerPrefs.GetString("language") == "german")
                    Application.OpenURL("https://shop.example/buy/pro?locale=de&client_reference_id=app-ref");
            }
        }
    }
    public void Go_Buy_all_version()
    {
        Application.OpenURL("https://store.example/app/typing-app");
    }
}
