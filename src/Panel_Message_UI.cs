/*
 * Keeps the message fully visible for Message_Fading_Delay seconds, then lowers the CanvasGroup
 * alpha by one per second. The object is destroyed when alpha reaches zero, so a delay of 2 from
 * full alpha removes it after about 3 s.
 */
using UnityEngine;
using TMPro;

public class Panel_Message_UI : MonoBehaviour {
	
	public TextMeshProUGUI Message_Text; 
    public float Message_Fading_Delay;
    private float Timer;
    private CanvasGroup My_Canvas_Group;

    void Start()
    {
        My_Canvas_Group = GetComponent<CanvasGroup>();
    }

    void Update()
    {
        Timer += Time.deltaTime;
        if (Timer > Message_Fading_Delay)
        {
            My_Canvas_Group.alpha -= Time.deltaTime;
            if (My_Canvas_Group.alpha <= 0)
            {
                Destroy(this.gameObject);
            }
        }
    }
}
