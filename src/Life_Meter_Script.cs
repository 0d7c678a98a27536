/*
 * Drives a life bar made of a Text label and an Image whose width follows the RectTransform's
 * anchorMax.x. Init stores the maximum, shows it and fills the bar. Each later Change call shows
 * the new value, plays the Animator's "Shake" trigger and scales the bar to value over that
 * maximum. Instance finds the single scene copy and caches it statically.
 */
using UnityEngine;
using UnityEngine.UI;

public class Life_Meter_Script : MonoBehaviour
{
    public Text Meter_Text;
    float Max_Meter;
    public Image Life_Bar_Image;
    static Life_Meter_Script Life_Meter_Object;

    void OnEnable()
    {
    }
    void OnDisable()
    {
    }

    public static Life_Meter_Script Instance()
    {
        // Unity's overloaded bool turns a destroyed component into false, so a destroyed cache is
        // searched for again.
        if( !Life_Meter_Object )
        {
            Life_Meter_Object = FindObjectOfType( typeof( Life_Meter_Script ) ) as Life_Meter_Script;
            if( !Life_Meter_Object )
                Debug.LogError( "There needs to be one active script on a GameObject in your scene." );
        }

        return Life_Meter_Object;
    }

    public void Hide()
    {
        gameObject.SetActive( false );
    }

    public void Init(float Init_Max_Meter, bool Init_Start_Full = true)
    {
        Max_Meter = Init_Max_Meter;
        Meter_Text.text = Max_Meter.ToString();
        Life_Bar_Image.GetComponent<RectTransform>().anchorMax = new Vector2(1, 1);
    }

    public void Change(float value)
    {
        // Compares the label's text to the new value, so repeating the shown value neither shakes
        // nor resizes.
        if (Meter_Text.text != value.ToString())
        {
            Meter_Text.text = value.ToString();
            GetComponent<Animator>().SetTrigger("Shake");
            // Example: maximum 100 and value 40 give anchorMax (0.4, 1), a bar 40% wide.
            Life_Bar_Image.GetComponent<RectTransform>().anchorMax = new Vector2(value / Max_Meter, 1);
        }
    }
}
