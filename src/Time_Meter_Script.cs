/*
 * Drives a countdown bar from an elapsed value: Init stores the maximum and shows a full bar. Each
 * Change call shows the remaining amount and shrinks the bar to match. Instance locates and caches
 * the single scene copy.
 */
using UnityEngine;
using UnityEngine.UI;

public class Time_Meter_Script : MonoBehaviour
{
    public Text Meter_Text;
    float Max_Meter;
    public Image Time_Bar_Image;
    static Time_Meter_Script Time_Meter_Object;

    void OnEnable()
    {
    }
    void OnDisable()
    {
    }

    public static Time_Meter_Script Instance()
    {
        if( !Time_Meter_Object )
        {
            Time_Meter_Object = FindObjectOfType( typeof( Time_Meter_Script ) ) as Time_Meter_Script;
            if( !Time_Meter_Object )
                Debug.LogError( "There needs to be one active script on a GameObject in your scene." );
        }

        return Time_Meter_Object;
    }

    public void Hide()
    {
        gameObject.SetActive( false );
    }

    public void Init(float Init_Max_Meter)
    {
        Max_Meter = Init_Max_Meter;
        Meter_Text.text = Max_Meter.ToString();
        Time_Bar_Image.GetComponent<RectTransform>().anchorMax = new Vector2(1, 1);
    }

    public void Change(float value)
    {
        if (Meter_Text.text != value.ToString())
        {
            // The "#" format drops the decimals and rounds; maximum 60 and value 15.4 show "45".
            Meter_Text.text = (Max_Meter - value).ToString("#");
            // Width is the remaining share: 1 - 15/60 gives 0.75.
            Time_Bar_Image.GetComponent<RectTransform>().anchorMax = new Vector2(1 - value / Max_Meter, 1);
        }
    }
}
