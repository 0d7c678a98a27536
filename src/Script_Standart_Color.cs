/*
 * Sends its Image colour to Apply_Color on itself and its parents when clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class Script_Standart_Color : MonoBehaviour
{
	public void Click_Me()
	{
		SendMessageUpwards("Apply_Color",GetComponent<Image>().color);

	}
}
