// Stand-in for Unity's object model (UnityEngine.Object, GameObject, Component, Behaviour,
// MonoBehaviour): hierarchy, active state, the fake-null of destroyed objects, Instantiate,
// Destroy and the lookups. The lifecycle is run by Host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string _name;
        public virtual string name { get { return _name ?? GetType().Name; } set { _name = value; } }
        public HideFlags hideFlags { get; set; }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.destroyed;
            bool bNull = ReferenceEquals(b, null) || b.destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
        public override bool Equals(object other) { return other is Object o ? this == o : (other == null && destroyed); }
        public override int GetHashCode() { return base.GetHashCode(); }
        public int GetInstanceID() { return base.GetHashCode(); }
        public override string ToString() { return name; }

        public static void Destroy(Object obj, float t = 0f)
        {
            if (!obj) return;
            if (t > 0) Host.Later(t, () => Host.DestroyNow(obj));
            else Host.QueueDestroy(obj);
        }
        /// <summary>
        /// The allowDestroyingAssets flag is ignored in this stub, so any live object, asset or
        /// not, is destroyed at once; Unity refuses to destroy an asset unless the flag is true.
        /// </summary>
        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets = false) { if (obj) Host.DestroyNow(obj); }
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            // This stub marks the root of whatever hierarchy holds the target, while Unity applies
            // DontDestroyOnLoad only to root GameObjects and just warns for a child.
            if (go != null) go.transform.root.gameObject.persistent = true;
        }

        public static T Instantiate<T>(T original) where T : Object { return (T)Clone(original, null, false, null); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Clone(original, parent, false, null); }
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object { return (T)Clone(original, parent, worldPositionStays, null); }
        /// <summary>
        /// The rotation argument is ignored in this stub and only the position is applied; Unity
        /// sets the clone's rotation as well.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Clone(original, null, true, position); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object { return (T)Clone(original, parent, true, position); }
        public static Object Instantiate(Object original) { return Clone(original, null, false, null); }
        public static Object Instantiate(Object original, Transform parent) { return Clone(original, parent, false, null); }
        /// <summary>
        /// As in the other overloads that take a position, the rotation is dropped in this stub,
        /// unlike Unity.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Clone(original, null, true, position); }

        static Object Clone(Object original, Transform parent, bool worldStays, Vector3? position)
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject sourceGo = original as GameObject ?? (original as Component)?.gameObject;
            if (sourceGo == null) return (Object)CopyPlain(original);
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CopyTree(sourceGo, map);
            foreach (var pair in map.ToList())
                if (pair.Key is Component src) FillFields(src, (Component)pair.Value, map);
            copy.name = sourceGo.name + "(Clone)";
            copy.transform.SetParent(parent, worldStays);
            if (position.HasValue) copy.transform.position = position.Value;
            copy.persistent = false;
            copy.asset = false;
            Host.Activate(copy);
            return (Object)map[original];
        }

        static object CopyPlain(Object original)
        {
            var copy = (Object)Activator.CreateInstance(original.GetType(), true);
            foreach (var f in Fields(original.GetType())) f.SetValue(copy, f.GetValue(original));
            copy.destroyed = false;
            return copy;
        }

        static GameObject CopyTree(GameObject source, Dictionary<object, object> map)
        {
            var go = new GameObject(source.name, false);
            go.tag = source.tag; go.layer = source.layer; go.activeSelfValue = source.activeSelf;
            map[source] = go;
            foreach (var c in source.components)
            {
                Component nc = c is Transform ? go.transform : (Component)Activator.CreateInstance(c.GetType(), true);
                if (!(c is Transform)) { nc.gameObjectValue = go; go.components.Add(nc); }
                map[c] = nc;
            }
            foreach (Transform child in source.transform.children.ToList())
            {
                var cc = CopyTree(child.gameObject, map);
                cc.transform.parentValue = go.transform;
                go.transform.children.Add(cc.transform);
            }
            return go;
        }

        internal static IEnumerable<FieldInfo> Fields(Type t)
        {
            for (; t != null && t != typeof(Object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly || f.DeclaringType.Assembly != typeof(Object).Assembly) yield return f;
        }

        static void FillFields(Component src, Component dst, Dictionary<object, object> map)
        {
            foreach (var f in Fields(src.GetType()))
            {
                if (f.DeclaringType == typeof(Component)) continue;
                if ((f.DeclaringType == typeof(Transform) || f.DeclaringType == typeof(RectTransform)) && !f.FieldType.IsValueType) continue;
                if (f.DeclaringType == typeof(Behaviour) || f.DeclaringType == typeof(MonoBehaviour))
                {
                    if (f.Name == "enabledValue") f.SetValue(dst, f.GetValue(src));
                    continue;
                }
                f.SetValue(dst, CopyValue(f.GetValue(src), map));
            }
        }

        internal static object CopyValue(object v, Dictionary<object, object> map)
        {
            if (v == null) return null;
            if (map.TryGetValue(v, out var mapped)) return mapped;
            if (v is Object) return v;
            if (v is Delegate d)
            {
                if (d.Target != null && map.TryGetValue(d.Target, out var target))
                    return Delegate.CreateDelegate(d.GetType(), target, d.Method);
                return d;
            }
            var t = v.GetType();
            if (t.IsArray)
            {
                var a = (Array)v;
                var na = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) na.SetValue(CopyValue(a.GetValue(i), map), i);
                return na;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var l = (IList)Activator.CreateInstance(t);
                foreach (var e in (IList)v) l.Add(CopyValue(e, map));
                return l;
            }
            if (t.IsClass && t != typeof(string) && t.GetCustomAttribute<SerializableAttribute>() != null && t.Assembly == typeof(Object).Assembly)
            {
                var n = Activator.CreateInstance(t, true);
                map[v] = n;
                for (var bt = t; bt != null; bt = bt.BaseType)
                    foreach (var f in bt.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        f.SetValue(n, CopyValue(f.GetValue(v), map));
                return n;
            }
            return v;
        }

        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
        public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }
        public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }
        public static Object[] FindObjectsOfType(Type type)
        {
            var found = new List<Object>();
            foreach (var go in Host.AllObjects())
            {
                if (!go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) found.Add(go);
                foreach (var c in go.components) if (type.IsInstanceOfType(c) && c) found.Add(c);
            }
            return found.ToArray();
        }
    }

    /// <summary>
    /// Only four members are defined here, though their values match Unity's; Unity also has
    /// HideInInspector, DontSaveInEditor, NotEditable, DontSaveInBuild and DontUnloadUnusedAsset.
    /// </summary>
    [Flags] public enum HideFlags { None = 0, HideInHierarchy = 1, DontSave = 52, HideAndDontSave = 61 }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfValue = true;
        internal bool persistent, asset, awakened;
        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; private set; }
        public GameObject gameObject { get { return this; } }
        /// <summary>
        /// This stub always gives the active scene, while Unity gives the scene the object actually
        /// belongs to.
        /// </summary>
        public SceneManagement.Scene scene { get { return SceneManagement.SceneManager.GetActiveScene(); } }

        internal GameObject(string name, bool noRegister)
        {
            this.name = name;
            // Every object in this stub gets a RectTransform, even one made with no UI components;
            // in Unity a plain GameObject gets a Transform.
            transform = new RectTransform();
            transform.gameObjectValue = this;
            components.Add(transform);
            if (!noRegister) Host.Register(this);
        }
        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false) { }
        public GameObject(string name, params Type[] components) : this(name, false)
        {
            foreach (var t in components) AddComponent(t);
        }

        public bool activeSelf { get { return activeSelfValue; } }
        public bool activeInHierarchy
        {
            get
            {
                if (destroyed || !activeSelfValue) return false;
                var p = transform.parentValue;
                return p == null ? !asset : p.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (activeSelfValue == value) return;
            bool was = activeInHierarchy;
            activeSelfValue = value;
            if (!was && activeInHierarchy) Host.Activate(this);
            else if (was && !activeInHierarchy) Host.Deactivate(this);
        }

        public bool CompareTag(string t) { return tag == t; }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            if (type == typeof(Transform) || type == typeof(RectTransform)) return transform;
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (var req in new[] { r.m_Type0, r.m_Type1, r.m_Type2 })
                    if (req != null && GetComponent(req) == null) AddComponent(req);
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObjectValue = this;
            components.Add(c);
            if (activeInHierarchy) Host.Activate(this);
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type type) { return components.FirstOrDefault(c => type.IsInstanceOfType(c) && c); }
        public Component GetComponent(string type) { return components.FirstOrDefault(c => c.GetType().Name == type && c); }
        public bool TryGetComponent<T>(out T component) { component = GetComponent<T>(); return component != null; }
        public T[] GetComponents<T>() { return components.Where(c => c is T && c).Cast<T>().ToArray(); }
        public T GetComponentInChildren<T>(bool includeInactive = false) { return GetComponentsInChildren<T>(includeInactive).FirstOrDefault(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            Collect(this, list, includeInactive);
            return list.ToArray();
        }
        static void Collect<T>(GameObject go, List<T> list, bool includeInactive)
        {
            if (!includeInactive && !go.activeInHierarchy) return;
            list.AddRange(go.components.Where(c => c is T && c).Cast<T>());
            foreach (var child in go.transform.children.ToList()) Collect(child.gameObject, list, includeInactive);
        }
        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.parentValue)
            {
                var c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default(T);
        }

        public void SendMessage(string methodName, object value = null) { Host.Send(this, methodName, value); }
        public void SendMessageUpwards(string methodName, object value = null)
        {
            for (var t = transform; t != null; t = t.parentValue) Host.Send(t.gameObject, methodName, value);
        }

        public static GameObject Find(string name)
        {
            foreach (var go in Host.AllObjects())
            {
                if (!go.activeInHierarchy) continue;
                if (name.Contains("/") ? go.transform.Path().EndsWith(name.TrimStart('/')) : go.name == name) return go;
            }
            return null;
        }
        public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) { return Host.AllObjects().FirstOrDefault(g => g.activeInHierarchy && g.tag == tag); }
        public static GameObject[] FindGameObjectsWithTag(string tag) { return Host.AllObjects().Where(g => g.activeInHierarchy && g.tag == tag).ToArray(); }
    }

    public class Component : Object
    {
        internal GameObject gameObjectValue;
        public GameObject gameObject { get { return gameObjectValue; } }
        public Transform transform { get { return gameObjectValue.transform; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public override string name { get { return gameObjectValue != null ? gameObjectValue.name : base.name; } set { if (gameObjectValue != null) gameObjectValue.name = value; else base.name = value; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
        public Component GetComponent(string type) { return gameObject.GetComponent(type); }
        public bool TryGetComponent<T>(out T component) { return gameObject.TryGetComponent(out component); }
        public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() { return gameObject.GetComponentInParent<T>(); }
        public bool CompareTag(string t) { return gameObject.tag == t; }
        public void SendMessage(string methodName, object value = null) { gameObject.SendMessage(methodName, value); }
        public void SendMessageUpwards(string methodName, object value = null) { gameObject.SendMessageUpwards(methodName, value); }
    }

    public class Behaviour : Component
    {
        internal bool enabledValue = true, onEnableCalled;
        public bool enabled
        {
            get { return enabledValue; }
            set
            {
                if (enabledValue == value) return;
                enabledValue = value;
                if (value && gameObject.activeInHierarchy) Host.Activate(gameObject);
                else if (!value && onEnableCalled) { onEnableCalled = false; Host.Call(this, "OnDisable"); }
            }
        }
        public bool isActiveAndEnabled { get { return enabledValue && gameObject != null && gameObject.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        public bool useGUILayout = true;

        public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartCoroutine(this, routine); }
        public Coroutine StartCoroutine(string methodName, object value = null)
        {
            var m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            var routine = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
            var c = Host.StartCoroutine(this, routine);
            c.methodName = methodName;
            return c;
        }
        public void StopCoroutine(Coroutine routine) { Host.StopCoroutines(this, c => c == routine); }
        public void StopCoroutine(IEnumerator routine) { Host.StopCoroutines(this, c => c.root == routine); }
        public void StopCoroutine(string methodName) { Host.StopCoroutines(this, c => c.methodName == methodName); }
        public void StopAllCoroutines() { Host.StopCoroutines(this, c => true); }

        public void Invoke(string methodName, float time) { Host.Invoke(this, methodName, time, -1); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { Host.Invoke(this, methodName, time, repeatRate); }
        public void CancelInvoke() { Host.CancelInvoke(this, null); }
        public void CancelInvoke(string methodName) { Host.CancelInvoke(this, methodName); }
        public bool IsInvoking(string methodName) { return Host.IsInvoking(this, methodName); }
        public bool IsInvoking() { return Host.IsInvoking(this, null); }

        public static void print(object message) { Debug.Log(message); }
    }
}
