// Stand-in for Unity's camera and 2D physics: Camera (orthographic, centred on its position;
// viewport and screen points map linearly onto world space), Ray, Plane, Physics2D.OverlapPoint
// over the active Collider2D (BoxCollider2D, CircleCollider2D) at their transform's position;
// OnMouseEnter, OnMouseOver and OnMouseExit sent each frame to the object whose 2D collider is
// under the mouse, seen through the main camera.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0f);
        public float orthographicSize = 5f;
        public float nearClipPlane = 0.3f;
        /// <summary>
        /// In this stub the aspect always comes from the screen size, whereas Unity's aspect can
        /// also be set to override it.
        /// </summary>
        public float aspect { get { return (float)Screen.width / Screen.height; } }

        /// <summary>The first enabled camera on an active object tagged "MainCamera".</summary>
        public static Camera main
        {
            get
            {
                foreach (var go in GameObject.FindGameObjectsWithTag("MainCamera"))
                {
                    var cam = go.GetComponent<Camera>();
                    if (cam != null && cam.enabled) return cam;
                }
                return null;
            }
        }

        /// <summary>
        /// This stub ignores the camera's rotation and always maps as an unrotated orthographic
        /// camera, whereas Unity applies both the rotation and the projection mode.
        /// </summary>
        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (position.x - 0.5f) * 2f * orthographicSize * aspect,
                               c.y + (position.y - 0.5f) * 2f * orthographicSize,
                               c.z + position.z);
        }
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return ViewportToWorldPoint(new Vector3(position.x / Screen.width, position.y / Screen.height, position.z));
        }
        public Ray ScreenPointToRay(Vector3 pos)
        {
            return new Ray(ScreenToWorldPoint(new Vector3(pos.x, pos.y, nearClipPlane)), Vector3.forward);
        }
    }

    public struct Ray
    {
        Vector3 m_Direction;
        public Vector3 origin;
        public Vector3 direction { get { return m_Direction; } set { m_Direction = value.normalized; } }
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; m_Direction = direction.normalized; }
        public Vector3 GetPoint(float distance) { return origin + direction * distance; }
    }

    public struct Plane
    {
        public Vector3 normal;
        public float distance;
        public Plane(Vector3 inNormal, Vector3 inPoint)
        {
            normal = inNormal.normalized;
            distance = -Dot(normal, inPoint);
        }
        static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
        public bool Raycast(Ray ray, out float enter)
        {
            float along = Dot(ray.direction, normal);
            float toPlane = -Dot(ray.origin, normal) - distance;
            if (Mathf.Approximately(along, 0f)) { enter = 0f; return false; }
            enter = toPlane / along;
            return enter > 0f;
        }
    }

    public class Collider2D : Behaviour
    {
        public Vector2 offset;
        internal virtual bool Contains(Vector2 p) { return false; }
        internal Vector2 Centre { get { return (Vector2)transform.position + offset; } }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        /// <summary>
        /// Here the box stays axis-aligned because the transform's rotation is ignored, whereas
        /// Unity rotates the box with its transform.
        /// </summary>
        internal override bool Contains(Vector2 p)
        {
            Vector3 s = transform.lossyScale;
            return Mathf.Abs(p.x - Centre.x) <= size.x * Mathf.Abs(s.x) / 2f && Mathf.Abs(p.y - Centre.y) <= size.y * Mathf.Abs(s.y) / 2f;
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal override bool Contains(Vector2 p)
        {
            Vector3 s = transform.lossyScale;
            return Vector2.Distance(p, Centre) <= radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.y));
        }
    }

    public static class Physics2D
    {
        /// <summary>The first enabled collider on an active object that holds the point, else null.</summary>
        public static Collider2D OverlapPoint(Vector2 point)
        {
            foreach (var c in Object.FindObjectsOfType<Collider2D>())
                if (c.enabled && c.Contains(point)) return c;
            return null;
        }
    }

    static class MouseEvents
    {
        static GameObject over;
        static MouseEvents() { Host.Resets.Add(() => over = null); }

        /// <summary>
        /// Only OnMouseEnter, OnMouseOver and OnMouseExit are sent here, whereas Unity also sends
        /// OnMouseDown, OnMouseDrag, OnMouseUp and OnMouseUpAsButton.
        /// </summary>
        internal static void Send()
        {
            Camera cam = Camera.main;
            Collider2D hit = cam != null ? Physics2D.OverlapPoint(cam.ScreenToWorldPoint(Host.MousePosition)) : null;
            GameObject now = hit != null ? hit.gameObject : null;
            if (over != now)
            {
                if (over) Host.Send(over, "OnMouseExit", null);
                if (now != null) Host.Send(now, "OnMouseEnter", null);
                over = now;
            }
            if (now != null) Host.Send(now, "OnMouseOver", null);
        }
    }
}
