using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;
using System.Security.Cryptography;
using System.Text;

public class Script_Licence : MonoBehaviour
{
    public GameObject Panel_Licence;
    public GameObject Panel_NonEnregistre;
    public GameObject Panel_Enregistre;
    public GameObject Panel_MessageActivation;
    public GameObject Panel_MessageErreur;
    public GameObject Panel_MessageConnexion;
    public Text Text_MessageActivation;

    public InputField InputField_Cle;
    public Text Text_Cle;
    GameObject DontDestroy_LicenceObject;
    private void Awake()
    {
        DontDestroy_LicenceObject = GameObject.Find("DontDestroy_LicenceObject");
        Initialisation_Test_License();
        
    }
    public void Initialisation_Test_License()
    {
        if (PlayerPrefs.GetString("CleLicence") == "")
            Panel_Licence.SetActive(true);

        Action<bool> action = (isConnected) =>
            {                   
                   Debug.Log("isConnected " + isConnected);
                if (isConnected && DontDestroy_LicenceObject.GetComponent<Script_CheckLicence>().CheckLicence)
                {
                        DontDestroy_LicenceObject.GetComponent<Script_CheckLicence>().CheckLicence = false;
                        Debug.Log("Licence " + (PlayerPrefs.GetString("CleLicence") == "" ? "absente" : "présente"));
                        if (PlayerPrefs.GetString("CleLicence") == "")
                            Panel_NonEnregistre.SetActive(true);
                        else
                        {
                            CheckLicence();
                        }
                }
                else
                {
                    if (DontDestroy_LicenceObject.GetComponent<Script_CheckLicence>().CheckLicence)
                    {
                        if (PlayerPrefs.GetString("CleLicence") == "")
                            Panel_MessageConnexion.SetActive(true);
                        else
                            Panel_Licence.SetActive(false);
                    }
                    else
                        Panel_Licence.SetActive(false);
                }
            };
        StartCoroutine(TestInternetConnection(action));
    }

    IEnumerator TestInternetConnection(Action<bool> action)
    {
        WWW www = new WWW("https://apple.com");
        yield return www;
        if (www.error != null)
            action(false);
        else
            action(true);
    }

    public void OuverturePanelLicence()
    {
        Panel_Licence.SetActive(true);
        Panel_NonEnregistre.SetActive(false);
        Panel_Enregistre.SetActive(false);
        Panel_MessageActivation.SetActive(false);
        Panel_MessageErreur.SetActive(false);
        Text_Cle.text = "";
        if (PlayerPrefs.GetString("CleLicence") == "")
            Panel_NonEnregistre.SetActive(true);
        else
            Panel_Enregistre.SetActive(true);

        
    }
    public void ClickActivation()
    {
        DateTime startDate = DateTime.Now;
        string Key = Text_Cle.text;
        StartCoroutine(RequestGLM(Text_Cle.text));
    }

    IEnumerator RequestGLM(string Key)
    {
        string  GrainSel = "YOUR_LICENCE_SALT";
        string plateformeMacOuPc = "";
        string deviceId = SystemInfo.deviceUniqueIdentifier;

#if UNITY_EDITOR_OSX || UNITY_STANDALONE_OSX
        plateformeMacOuPc = "mac";
#elif UNITY_EDITOR || UNITY_STANDALONE_WIN
        plateformeMacOuPc = "win";
#endif
        string Product = "facilordys";
        if (Initialization.Version == "famille")
            Product = "facilordysfamille";
        else if (Initialization.Version == "demo")
            Product = "facilordysdemo";

        string url = "http://licence-server.example/glm/check_license2.php?product=" + Product + "&platform=" + plateformeMacOuPc + "&key=" + Key + "&uniqueid=" + deviceId;

        WWW www = new WWW(url);
        yield return www;
        if (www.text == "false [get]") {
            PlayerPrefs.DeleteKey("CleLicence");
            ErreurCle();
        }
        else if (www.text == "false [licensekey]") {
            PlayerPrefs.DeleteKey("CleLicence");
            ErreurCle();
        }
        else if (Md5Sum(Key + GrainSel).ToUpper() == www.text)
            ActivationCle("Facil'ORDYS activé !");
        else
            ErreurCle();
        Debug.Log("RequestGLM avec UniqueIdentifier = "+ deviceId +" : " + www.text);
    }

    public string Md5Sum(string strToEncrypt)
    {
        System.Text.UTF8Encoding ue = new System.Text.UTF8Encoding();
        byte[] bytes = ue.GetBytes(strToEncrypt);

        // hash bytes
        System.Security.Cryptography.MD5CryptoServiceProvider md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
        byte[] hashBytes = md5.ComputeHash(bytes);

        // Convert the hash bytes to a string (base 16)
        string hashString = "";

        for (int i = 0; i < hashBytes.Length; i++)
        {
            hashString += System.Convert.ToString(hashBytes[i], 16).PadLeft(2, '0');
        }

        return hashString.PadLeft(32, '0');
    }

    void ActivationCle(string TexteActivation)
    {
        if (Text_Cle.text == "")
            return;
        PlayerPrefs.SetString("CleLicence", Text_Cle.text);
        Text_MessageActivation.text = TexteActivation;
        Panel_MessageActivation.SetActive(true);
        Invoke("Fermeture_Panel_Activation", 2f);
        Panel_NonEnregistre.SetActive(false);
    }

    void Fermeture_Panel_Activation()
    {
        Panel_MessageActivation.SetActive(false);
        Panel_Licence.SetActive(false);
    }

    void ErreurCle()
    {
        Panel_MessageErreur.SetActive(true);
        Panel_NonEnregistre.SetActive(false);
    }


     void CheckLicence()
    {
        string Key = PlayerPrefs.GetString("CleLicence");
        StartCoroutine(RequestGLM(PlayerPrefs.GetString("CleLicence")));
        if (PlayerPrefs.GetString("CleLicence") == "")
            OuverturePanelLicence();
    }
}
