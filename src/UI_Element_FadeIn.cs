/*
 * Each time this object is enabled, it hides My_UI_Element, waits Enable_Time seconds, then shows
 * it again. It then fires the "Fade" trigger on the element's own Animator, or on this object's
 * Animator when the element has none.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using TMPro;

public class UI_Element_FadeIn : MonoBehaviour
{
    public float Enable_Time;
    public GameObject My_UI_Element;

    // Use this for initialization
    void OnEnable()
    {
        My_UI_Element.SetActive(false);
        // The wait restarts on every enable, and Unity stops it if this object is deactivated
        // first.
        StartCoroutine(FadeIn());
    }

    IEnumerator FadeIn()
    {
        yield return new WaitForSeconds(Enable_Time);

        My_UI_Element.SetActive(true);

        Animator Element_Animator = null;
        if (My_UI_Element.GetComponent<Animator>())
        {
            Element_Animator = My_UI_Element.GetComponent<Animator>();
        }
        else
        {
            Element_Animator = GetComponent<Animator>();
        }
        Element_Animator.SetTrigger("Fade");
    }
}
