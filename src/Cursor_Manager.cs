/*
 * Hides the mouse cursor after three seconds without movement whenever the cursor is not marked
 * active, and shows it again on any movement. is_active sets that mark and cancels a pending hide;
 * enabling, disabling or starting the component always marks it active.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GameDataEditor;
using UnityEngine.UI;
using static UnityEngine.Application;
using Myriad;

public class Cursor_Manager : MonoBehaviour
{
	bool cursor_is_active = true;

	private Coroutine co_HideCursor;
	
	private static Cursor_Manager Cursor_Manager_Window;
	public static Cursor_Manager Instance()
	{
		if (!Cursor_Manager_Window)
		{
			Cursor_Manager_Window = FindObjectOfType(typeof(Cursor_Manager)) as Cursor_Manager;
			if (!Cursor_Manager_Window)
				Debug.LogError ("There needs to be one active script on a GameObject in your scene.");
		}					
		return Cursor_Manager_Window;
	}

	void OnEnable() {
		is_active(true);
	}
	void OnDisable() {
		is_active(true);
	}

    void Start()
    {
		is_active(true);
    }
    public void is_active(bool active)
	{
		cursor_is_active=active;
		Cursor.visible = cursor_is_active;
		if(co_HideCursor!=null)
        {
			StopCoroutine(co_HideCursor);
			co_HideCursor=null;
        }
	}

	void Update()
	{
        if (cursor_is_active) return;

		// A hide is started only once per still period; a set co_HideCursor means one is already
		// waiting.
		if(Input.GetAxis("Mouse X") == 0 && Input.GetAxis("Mouse Y") == 0 & Cursor.visible)
        {
			if(co_HideCursor==null)
			{
				co_HideCursor=StartCoroutine(HideCursor());
			}
        } 
		else if (Input.GetAxis("Mouse X") != 0 || Input.GetAxis("Mouse Y") != 0)
        {

			// Movement cancels a pending hide, so the three seconds start over once the mouse
			// stops again.
			if(co_HideCursor!=null)
			{
				StopCoroutine(co_HideCursor);
				co_HideCursor=null;
			}
			Cursor.visible = true;

		}
	}

	IEnumerator HideCursor()
	{
		yield return new WaitForSeconds(3);
		Cursor.visible = false;
	}
}
