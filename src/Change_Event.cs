/*
 * Sets the shared active event name that Initialization holds for other code.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
using UnityEngine.SceneManagement;
using Ookii.Dialogs;
using SimpleFileBrowser;
using Myriad;

public class Change_Event : MonoBehaviour
{
	public void Change(string Event_Name){
		Initialization.Active_Event=Event_Name;
	}
}
