/*
 * Start is empty, so the component has no effect on its object.
 */
using UnityEngine;

public class Not_For_Tablets : MonoBehaviour
{
	void Start()
	{	  
	}
}
