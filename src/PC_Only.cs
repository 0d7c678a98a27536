using UnityEngine;

public class PC_Only : MonoBehaviour
{
	void Start()
	{	  
		#if UNITY_EDITOR
		
		#elif fullModeDev
		
		#elif UNITY_WEBGL
		
		#elif UNITY_ANDROID
        	Destroy(this.gameObject);
		#elif UNITY_IOS
        	Destroy(this.gameObject);
		#elif UNITY_WSA
        	Destroy(this.gameObject);
		#elif UNITY_STANDALONE_OSX
		
		#elif UNITY_STANDALONE_LINUX
		
		#elif UNITY_STANDALONE_WIN
		
		#endif
	}
}
