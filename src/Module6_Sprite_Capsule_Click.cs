/*
 * Turns mouse presses over this object's collider into left, double or right clicks for the
 * parent's Module6_Sprite_Capsule_Script. A first left press starts a 0.3 s timer. A second left
 * press before the timer ends counts as a double click; otherwise a single left click is sent when
 * it ends. A right press cancels a pending left press and sends a right click.
 */
using UnityEngine;

public class Module6_Sprite_Capsule_Click : MonoBehaviour
{
    bool mouse_event;
    bool mouse_over;
    float Timer;

    Module6_Sprite_Capsule_Script Parent;
    // Start is called before the first frame update
    void Start()
    {
        // The parent object must carry Module6_Sprite_Capsule_Script, or every later click call
        // fails.
        Parent = transform.parent.GetComponent<Module6_Sprite_Capsule_Script>();
    }

    // Update is called once per frame
    void Update()
    {
        // The timer check comes before the mouse_over check, so a pending single click still fires
        // after the pointer has left.
        if (mouse_event)
        {
            Timer += Time.deltaTime;
            if(Timer > .3f)
            {
                Timer = 0;
                mouse_event = false;
                Parent.Left_Click();
            }
        }
        if (!mouse_over)
        {
            return;
        }

        if (Input.GetMouseButtonDown(0))
        {
            if (mouse_event)
            {
                mouse_event = false;
                Parent.Double_Click();
            }
            else
            {
                mouse_event = true;
                Timer = 0;
            }
        }
        else if (Input.GetMouseButtonDown(1))
        {
            mouse_event = false;
            Parent.Right_Click();
        }
    }

    void OnMouseOver()
    {
        mouse_over = true;
    }
    void OnMouseExit()
    {
        mouse_over = false;
    }
}
