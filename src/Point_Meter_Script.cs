/*
 * Drives a points bar that counts up toward a maximum and shows "current/max" text. Init resets
 * the count to zero, shows "0/max" and collapses the bar to anchorMax (0,0). Change accepts only
 * values that are new and not above the maximum, then updates the count, the label and the bar
 * width and plays the Animator's "Shake" trigger. Instance finds and caches the single scene copy.
 */
using UnityEngine;
using UnityEngine.UI;

public class Point_Meter_Script : MonoBehaviour
{
    public Text Meter_Text;
    float Max_Meter;
    /// <summary>
    /// Last accepted value, used only to skip repeats in Change.
    /// </summary>
    float Current_Meter;
    public Image Point_Bar_Image;
    static Point_Meter_Script Point_Meter_Object;

    void OnEnable()
    {
    }
    void OnDisable()
    {
    }

    public static Point_Meter_Script Instance()
    {
        if( !Point_Meter_Object )
        {
            Point_Meter_Object = FindObjectOfType( typeof( Point_Meter_Script ) ) as Point_Meter_Script;
            if( !Point_Meter_Object )
                Debug.LogError( "There needs to be one active script on a GameObject in your scene." );
        }

        return Point_Meter_Object;
    }

    public void Hide()
    {
        gameObject.SetActive( false );
    }

    public void Init(float Init_Max_Meter)
    {
        Max_Meter = Init_Max_Meter;
        Current_Meter = 0;
        Meter_Text.text = "0/"+Max_Meter.ToString();
        Point_Bar_Image.GetComponent<RectTransform>().anchorMax = new Vector2(0, 0);
    }

    public void Change(float value)
    {
        // Values over Max_Meter are dropped rather than clamped, so the bar never grows past full.
        if (value <= Max_Meter && value != Current_Meter)
        {
            Current_Meter = value;
            Meter_Text.text = value.ToString()+"/"+Max_Meter.ToString();
            GetComponent<Animator>().SetTrigger("Shake");
            // Also restores the height to 1 after Init set it to 0; maximum 10 and value 4 give
            // "4/10" and a 40% bar.
            Point_Bar_Image.GetComponent<RectTransform>().anchorMax = new Vector2(value / Max_Meter, 1);
        }
    }
}
