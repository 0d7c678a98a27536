/*
 * Every Frequence seconds, fires the "move" trigger on the Animator of the last child; the timer
 * starts again from zero after each trigger.
 */
using UnityEngine;

public class Actu_Script : MonoBehaviour {
	
	public float Frequence = 10;
	float Timer = 0;
	void OnEnable() {
	}
	
	void OnDisable() {
	}
	// Update is called once per frame
	void Update () {
		if (Timer > Frequence)
		{
			Timer=0;
			transform.GetChild(transform.childCount-1).gameObject.GetComponent<Animator>().SetTrigger("move");
		}
		Timer=Timer+Time.deltaTime;
	}
}
