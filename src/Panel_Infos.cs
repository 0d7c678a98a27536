/*
 * Shows a localised info box once the pointer has stayed in for Delay seconds. Click_Open_Button
 * starts the wait, Click_Close_Button hides the box and stops speech, and Speech_Text reads the
 * shown title and content aloud.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class Panel_Infos : MonoBehaviour
{
    public TextMeshProUGUI Title_Text;
    public TextMeshProUGUI Content_Text; 
    public string Title_Ref = "Title"; 
    public string Content_Ref = "Content"; 
    public GameObject Infos;

    private bool Pointer_In = false;
    public float Delay = 0.5f;

    void Start()
    {
        Infos.SetActive(false);
    }

    IEnumerator Display_Infos()
    {
        yield return new WaitForSeconds(Delay);
        // Skipped when Click_Close_Button ran during the wait.
        if (Pointer_In)
        {
            Infos.SetActive(true);
            Title_Text.text = Localisation.txt[Title_Ref];
            Content_Text.text = Localisation.txt[Content_Ref];
            Canvas.ForceUpdateCanvases();
            // Switching the layout group off and on after the canvas update makes it lay out the
            // new text again.
            Infos.GetComponent<VerticalLayoutGroup>().enabled = false;
            Infos.GetComponent<VerticalLayoutGroup>().enabled = true;
            // Moved last among its siblings so that it draws above them.
            this.transform.SetAsLastSibling();
        }
    }
    public void Click_Open_Button()
    {
        Pointer_In = true;
        // A wait left from an earlier hover is dropped, so the delay counts from this one.
        StopAllCoroutines();
        StartCoroutine(Display_Infos());
    }

    public void Click_Close_Button()
    {
        Pointer_In = false;
        Infos.SetActive(false);
        RT_Speaker_Script.Instance().Stop();
    }

    public void Speech_Text(){
        RT_Speaker_Script.Instance().Speak(Title_Text.text+". "+Content_Text.text,true);
    }
}
