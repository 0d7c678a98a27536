// Stand-in for Unity's Transform and RectTransform: parent, children in sibling order, and plain
// positions (a child's position is its parent's plus its local one; rotation and scale are kept
// as set, they do not move children).
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform parentValue;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Quaternion localRotation = Quaternion.identity;

        public Transform parent { get { return parentValue; } set { SetParent(value, true); } }
        public Transform root { get { var t = this; while (t.parentValue != null) t = t.parentValue; return t; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }

        public Vector3 position
        {
            // World position is the sum of local positions up the chain, without the parents'
            // rotation or scale that Unity applies: a child at (1,0,0) under a parent at (5,0,0)
            // scaled by 2 sits at (6,0,0), not (7,0,0).
            get { return parentValue == null ? localPosition : parentValue.position + localPosition; }
            set { localPosition = parentValue == null ? value : value - parentValue.position; }
        }
        public Quaternion rotation { get { return localRotation; } set { localRotation = value; } }
        public Vector3 eulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
        public Vector3 localEulerAngles { get { return eulerAngles; } set { eulerAngles = value; } }
        public Vector3 lossyScale { get { return localScale; } }
        /// <summary>
        /// These axes stay fixed whatever the rotation; Unity turns them with it.
        /// </summary>
        public Vector3 right { get { return Vector3.right; } }
        public Vector3 up { get { return Vector3.up; } }
        public Vector3 forward { get { return Vector3.forward; } }

        public void SetParent(Transform p) { SetParent(p, true); }
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == parentValue) return;
            bool was = gameObject.activeInHierarchy;
            Vector3 world = position;
            if (parentValue != null) parentValue.children.Remove(this);
            parentValue = p;
            if (p != null) p.children.Add(this);
            if (worldPositionStays) position = world;
            bool now = gameObject.activeInHierarchy;
            if (!was && now) Host.Activate(gameObject);
            else if (was && !now) Host.Deactivate(gameObject);
        }

        public int GetSiblingIndex() { return parentValue == null ? 0 : parentValue.children.IndexOf(this); }
        public void SetSiblingIndex(int index)
        {
            if (parentValue == null) return;
            parentValue.children.Remove(this);
            parentValue.children.Insert(Mathf.Clamp(index, 0, parentValue.children.Count), this);
        }
        public void SetAsFirstSibling() { SetSiblingIndex(0); }
        public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }
        public void DetachChildren() { foreach (var c in children.ToList()) c.SetParent(null); }
        public bool IsChildOf(Transform p) { for (var t = this; t != null; t = t.parentValue) if (t == p) return true; return false; }

        public Transform Find(string n)
        {
            Transform t = this;
            foreach (var part in n.Split('/'))
            {
                t = t.children.FirstOrDefault(c => c.name == part);
                if (t == null) return null;
            }
            return t;
        }
        internal string Path() { return parentValue == null ? name : parentValue.Path() + "/" + name; }

        public void Translate(Vector3 translation) { localPosition += translation; }
        public void Translate(float x, float y, float z) { localPosition += new Vector3(x, y, z); }
        public void Rotate(Vector3 eulers) { eulerAngles = eulerAngles + eulers; }
        public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }
        public void Rotate(Vector3 axis, float angle) { Rotate(axis * angle); }
        /// <summary>
        /// Does nothing; Unity turns the transform to face the target.
        /// </summary>
        public void LookAt(Transform target) { }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchorMin, anchorMax = Vector2.one, pivot = new Vector2(0.5f, 0.5f), sizeDelta, offsetMin, offsetMax;
        public Vector2 anchoredPosition { get { return new Vector2(localPosition.x, localPosition.y); } set { localPosition = new Vector3(value.x, value.y, localPosition.z); } }
        public Rect rect { get { return new Rect(0, 0, sizeDelta.x, sizeDelta.y); } }
        public void SetSizeWithCurrentAnchors(Axis axis, float size) { if (axis == Axis.Horizontal) sizeDelta.x = size; else sizeDelta.y = size; }
        public enum Axis { Horizontal, Vertical }
    }
}
