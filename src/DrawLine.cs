/*
 * Draws a brief laser line from a fixed start point to the spot where a mouse click meets the z =
 * 0 plane, but only while Module6_Manager reports a running, started round. Each left click
 * redraws the line and resets Timer, and Update hides the line once Timer passes laser_duration.
 */
using UnityEngine;

public class DrawLine : MonoBehaviour
{
    /// <summary>
    /// Seconds a drawn line stays visible before Update hides it.
    /// </summary>
    float laser_duration = 0.2f;
    public float Timer;

    public Transform LineStart;

    LineRenderer _lineRenderer;
    Vector3 _initialPosition;
    Vector3 _currentPosition;
    
    public void Start()
    {
        _lineRenderer = gameObject.GetComponent<LineRenderer>();
        _lineRenderer.startWidth = 0.1f;
        _lineRenderer.enabled = false;
        Timer = 0f;
        
    }
    
    public void Update()
    {
        if(Module6_Manager.Instance().GameOn && Module6_Manager.Instance().GameStarted)
        {
            if (_lineRenderer.enabled)
            {
                Timer += Time.deltaTime;
                if(Timer > laser_duration) {_lineRenderer.enabled = false; Timer = 0f;}
            }

            if (Input.GetMouseButtonDown(0))
            {
                _initialPosition = LineStart.position;

                _lineRenderer.SetPosition(0, _initialPosition);
                _lineRenderer.positionCount = 1;

                // If the click ray misses the plane, GetValueOrDefault turns the null into
                // Vector3.zero, so the line then ends at the world origin.
                _currentPosition = GetCurrentMousePosition().GetValueOrDefault();
                _lineRenderer.positionCount = 2;
                _lineRenderer.SetPosition(1, _currentPosition);
                
                _lineRenderer.enabled = true;
                Timer = 0f;
            }
        }
    }
    
    Vector3? GetCurrentMousePosition()
    {
        var ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        // The normal is +z through the origin, which gives the world plane z = 0.
        var plane = new Plane(Vector3.forward, Vector3.zero);
        if (plane.Raycast(ray, out var distance))
        {
            return ray.GetPoint(distance);
        }
        else
        {
            return null;
        }
    }
}
