using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using TMPro;
using UnityEngine.InputSystem;

/// <summary>
/// Details for a button including text and what happens when it is pressed.
/// </summary>
public class EventButtonDetails
{
    public string buttonTitle;
    public UnityAction action;
}


/// <summary>
/// Details for a slider including text and intial value
/// </summary>
public class EventSliderDetails
{
}

public class Dialog_Box_Details
{
    public string title;
    public string question;
    /// <summary>
    /// NewChoice reads button1Details without a null check, so it is required. Buttons 2 and 3 are
    /// optional.
    /// </summary>
    public EventButtonDetails button1Details;        
    public EventButtonDetails button2Details;     
    public EventButtonDetails button3Details;        
    public EventButtonDetails button4Details;       
    public EventSliderDetails sliderDetails;        
}
public class Dialog_Box_UI : MonoBehaviour
{
    //cadre general
    public TextMeshProUGUI title;
    public TextMeshProUGUI question;

    //bouton 1
    public GameObject GameObjectbutton1;
    //bouton 2
    public GameObject GameObjectbutton2;
    //bouton 3
    public GameObject GameObjectbutton3;

    public Button button1;
    public Button button2;
    public Button button3;

    public Text button1Text;
    public Text button2Text;
    public Text button3Text;

    //le panel en question
    public GameObject modalPanelObject;
    //Blocker
    public GameObject Blocker;
    //référence de cette fenetre
    static Dialog_Box_UI modalPanel;
    public static Dialog_Box_UI Instance()
    {
        if (!modalPanel)
        {
            modalPanel = FindObjectOfType(typeof(Dialog_Box_UI)) as Dialog_Box_UI;
            if (!modalPanel)
                Debug.LogError("There needs to be one active ModalPanel script on a GameObject in your scene.");
        }

        return modalPanel;
    }

    //Creation d'une question/3 réponses
    public void NewChoice(Dialog_Box_Details details)
    {
        //On active le cadre
        modalPanelObject.SetActive(true);
        Blocker.SetActive(true);

        //on rend a priori invisible tous les boutons
        GameObjectbutton1.SetActive(false);
        GameObjectbutton2.SetActive(false);
        GameObjectbutton3.SetActive(false);

        //On renseigne les textes
        question.text = details.question;
        title.text = details.title;

        //Reinitialisation du bouton 1
        button1.onClick.RemoveAllListeners();
        button1.onClick.AddListener(details.button1Details.action);
        // Added after the caller's action, so that action runs before the panel closes.
        button1.onClick.AddListener(ClosePanel);

        button1Text.text = details.button1Details.buttonTitle;
        GameObjectbutton1.SetActive(true);
        
        //Si le bouton 2 existe, initialisation
        if (details.button2Details != null)
        {
            //Reinitialisation du bouton 2
            button2.onClick.RemoveAllListeners();
            button2.onClick.AddListener(details.button2Details.action);
            button2.onClick.AddListener(ClosePanel);

            button2Text.text = details.button2Details.buttonTitle;
            GameObjectbutton2.SetActive(true);
        }

        if (details.button3Details != null)
        {
            //Reinitialisation du bouton 3
            button3.onClick.RemoveAllListeners();
            button3.onClick.AddListener(details.button3Details.action);
            button3.onClick.AddListener(ClosePanel);    

            button3Text.text = details.button3Details.buttonTitle;
            GameObjectbutton3.SetActive(true);
        }
    }

    //fonction de fermeture de la fenwtre
   void ClosePanel()
   {
        modalPanelObject.SetActive(false);
        Blocker.SetActive(false);
   }

    //SRC_INPUT_SYSTEM
    private void Update()
    {
        //si pas de dialog box ouverte on sort
        if(!modalPanelObject.activeInHierarchy)
        return;

        // isPressed is true on every frame that Enter is held. After the first invoke, ClosePanel
        // hides the panel and the early return stops any repeat, unless the action opens a new
        // dialog.
        if (Keyboard.current.enterKey.isPressed)
        {
            button1.onClick.Invoke();
        }
    }
}
