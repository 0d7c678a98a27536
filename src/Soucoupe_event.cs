/*
 * On Start, when an event is active, swaps the soucoupe sprite for the Resources asset
 * "Events/soucoupe_" plus the event name.
 */
using UnityEngine;

public class Soucoupe_event : MonoBehaviour {

    public SpriteRenderer soucoupe;

    void OnEnable() {
    }

    void OnDisable() {
    }

    // Use this for initialization
    public void Start () {
        if(Initialization.Active_Event!="") 
            soucoupe.sprite = Resources.Load<Sprite>("Events/soucoupe_"+Initialization.Active_Event);
	}
	
}
