/*
 * Both components deactivate their own GameObject in Start, hiding whatever they're attached to.
 */
using UnityEngine;

public class Tablets_Only : MonoBehaviour
{
    void Start()
    {
        gameObject.SetActive(false);
    }
}

public class Unity_Only : MonoBehaviour
{
    void Start()
    {
        gameObject.SetActive(false);
    }
}
