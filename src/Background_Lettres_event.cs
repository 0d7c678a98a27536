/*
 * When an event is active, loads the Resources sprite "Events/module_lettres_" plus the event key
 * into the SpriteRenderer if one is assigned, otherwise into the UI Image.
 */
using UnityEngine;
using UnityEngine.UI;

public class Background_Lettres_event : MonoBehaviour
{
    public SpriteRenderer background_spriteRenderer;
    public Image background_Image;
    void OnEnable()
    {
        
    }

    void OnDisable()
    {
        
    }
    
    public void Start()
    {
		// With no active event, the sprite set in the scene stays as it is.
		if(Initialization.Active_Event != "")
		{
			if(background_spriteRenderer != null)
			{
				background_spriteRenderer.sprite = Resources.Load<Sprite>("Events/module_lettres_"+Initialization.Active_Event);
			}else if(background_Image != null)
			{
				background_Image.sprite = Resources.Load<Sprite>("Events/module_lettres_"+Initialization.Active_Event);
			}
		}
	}
}
