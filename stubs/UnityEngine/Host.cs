// Stand-in for the Unity player loop: the host (the start or a test) calls Host.Frame to run one
// frame (Start, Update, coroutines, Invokes, LateUpdate, then the destroys of that frame), sets
// the input of the next frame, and calls Host.Reset between runs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator root;
        internal string methodName;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object waitingFor;
        internal float resumeAt;
        internal bool done;
        internal int lastStep = -1;
    }

    public static class Host
    {
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(MonoBehaviour owner, string method, float at, float repeat, Action action)> invokes = new List<(MonoBehaviour, string, float, float, Action)>();
        static readonly List<Object> toDestroy = new List<Object>();

        /// <summary>Keys held during the next frames; those added by Press are down for one frame.</summary>
        public static readonly HashSet<KeyCode> HeldKeys = new HashSet<KeyCode>();
        public static readonly HashSet<KeyCode> KeysDown = new HashSet<KeyCode>();
        public static readonly HashSet<int> MouseButtonsDown = new HashSet<int>();
        public static readonly HashSet<int> MouseButtonsHeld = new HashSet<int>();
        public static Vector3 MousePosition;
        internal static Vector3 lastMousePosition;
        public static bool InFrame { get; private set; }
        /// <summary>What the game asked the host for: "Quit", "OpenURL:..."</summary>
        public static readonly List<string> Requests = new List<string>();

        /// <summary>Clears every object, routine, input and setting of the previous run.</summary>
        public static void Reset(string persistentDataPath = null)
        {
            foreach (var go in objects.ToList()) go.destroyed = true;
            objects.Clear(); coroutines.Clear(); invokes.Clear(); toDestroy.Clear();
            HeldKeys.Clear(); KeysDown.Clear(); MouseButtonsDown.Clear(); MouseButtonsHeld.Clear();
            MousePosition = lastMousePosition = Vector3.zero;
            Requests.Clear();
            Time.Reset();
            SceneManagement.SceneManager.Reset();
            Application.Reset(persistentDataPath);
            PlayerPrefs.Reload();
            Cursor.visible = true;
            foreach (var reset in Resets) reset();
        }
        /// <summary>Other stand-ins register here what Reset must clear of theirs.</summary>
        public static readonly List<Action> Resets = new List<Action>();

        /// <summary>Presses keys for the next frame (down this frame, released after it).</summary>
        public static void Press(params KeyCode[] keys) { foreach (var k in keys) KeysDown.Add(k); }
        public static void Click(int button, Vector3 screenPosition) { MousePosition = screenPosition; MouseButtonsDown.Add(button); }

        /// <summary>
        /// Unlike Unity's player loop, this frame never calls FixedUpdate. A coroutine that yields
        /// WaitForFixedUpdate falls through Ready to true, so it resumes in the next frame's
        /// ordinary coroutine pass.
        /// </summary>
        public static void Frame(float deltaTime = 1f / 60f)
        {
            InFrame = true;
            Time.Advance(deltaTime);
            foreach (var mb in Behaviours().ToList())
                if (!mb.started && mb.isActiveAndEnabled && !mb.destroyed) { mb.started = true; Call(mb, "Start"); }
            MouseEvents.Send();
            foreach (var mb in Behaviours().ToList())
                if (mb.started && mb.isActiveAndEnabled && !mb.destroyed) Call(mb, "Update");
            RunCoroutines(false);
            RunInvokes();
            foreach (var mb in Behaviours().ToList())
                if (mb.started && mb.isActiveAndEnabled && !mb.destroyed) Call(mb, "LateUpdate");
            FlushDestroys();
            RunCoroutines(true);
            InFrame = false;
            FlushDestroys();
            KeysDown.Clear(); MouseButtonsDown.Clear();
            lastMousePosition = MousePosition;
        }

        /// <summary>Runs frames for the given time of play.</summary>
        public static void Run(float seconds, float deltaTime = 1f / 60f)
        {
            for (float t = 0; t < seconds; t += deltaTime) Frame(deltaTime);
        }

        internal static void Register(GameObject go) { objects.Add(go); }
        internal static IEnumerable<GameObject> AllObjects() { return objects.Where(o => !o.destroyed).ToList(); }
        static IEnumerable<MonoBehaviour> Behaviours()
        {
            return objects.Where(o => !o.destroyed).SelectMany(o => o.components).OfType<MonoBehaviour>();
        }

        internal static void Call(Object target, string method, object arg = null)
        {
            var m = FindMethod(target.GetType(), method, arg != null);
            if (m == null) return;
            object result = m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { arg });
            if (result is IEnumerator e && target is MonoBehaviour mb) StartCoroutine(mb, e);
        }
        static readonly Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();
        static MethodInfo FindMethod(Type t, string name, bool withArg)
        {
            if (!methods.TryGetValue((t, name, withArg), out var found))
                methods[(t, name, withArg)] = found = LookUp(t, name, withArg);
            return found;
        }
        static MethodInfo LookUp(Type t, string name, bool withArg)
        {
            for (; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                var ms = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(x => x.Name == name).ToList();
                var m = ms.FirstOrDefault(x => x.GetParameters().Length == (withArg ? 1 : 0)) ?? ms.FirstOrDefault(x => x.GetParameters().Length <= 1 && x.GetParameters().All(p => p.IsOptional || withArg));
                if (m != null) return m;
            }
            return null;
        }
        internal static void Send(GameObject go, string method, object arg)
        {
            foreach (var c in go.components.OfType<MonoBehaviour>().ToList()) Call(c, method, arg);
        }

        /// <summary>Awake and OnEnable for what just became active in the hierarchy.</summary>
        internal static void Activate(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            foreach (var c in go.components.ToList())
            {
                if (c.destroyed || !(c is Behaviour b)) continue;
                if (b is MonoBehaviour mb && !mb.awoken) { mb.awoken = true; Call(mb, "Awake"); }
                if (b.enabledValue && !b.onEnableCalled && go.activeInHierarchy) { b.onEnableCalled = true; Call(b, "OnEnable"); }
            }
            foreach (var child in go.transform.children.ToList())
                if (child.gameObject.activeSelf) Activate(child.gameObject);
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (var c in go.components.ToList())
                if (c is Behaviour b && b.onEnableCalled) { b.onEnableCalled = false; Call(b, "OnDisable"); }
            foreach (var co in coroutines.Where(c => c.owner.gameObject == go)) co.done = true;
            foreach (var child in go.transform.children.ToList()) Deactivate(child.gameObject);
        }

        internal static void QueueDestroy(Object obj)
        {
            if (InFrame) { if (!toDestroy.Contains(obj)) toDestroy.Add(obj); }
            else DestroyNow(obj);
        }

        static void FlushDestroys()
        {
            var list = toDestroy.ToList();
            toDestroy.Clear();
            foreach (var o in list) DestroyNow(o);
        }

        internal static void DestroyNow(Object obj)
        {
            if (!obj) return;
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy) Deactivate(go);
                DestroyTree(go);
                if (go.transform.parentValue != null) go.transform.parentValue.children.Remove(go.transform);
            }
            else if (obj is Component c)
            {
                if (c is Behaviour b && b.onEnableCalled) { b.onEnableCalled = false; Call(b, "OnDisable"); }
                if (c is MonoBehaviour mb && mb.awoken) Call(mb, "OnDestroy");
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                StopCoroutines(c as MonoBehaviour, x => true);
            }
            else obj.destroyed = true;
        }

        static void DestroyTree(GameObject go)
        {
            foreach (var child in go.transform.children.ToList()) DestroyTree(child.gameObject);
            foreach (var c in go.components.ToList())
            {
                if (c is MonoBehaviour mb && mb.awoken) Call(mb, "OnDestroy");
                c.destroyed = true;
                if (c is MonoBehaviour m) StopCoroutines(m, x => true);
            }
            invokes.RemoveAll(i => i.owner != null && i.owner.gameObject == go);
            go.destroyed = true;
            objects.Remove(go);
        }

        /// <summary>For SceneManager.LoadScene: every root object that is not DontDestroyOnLoad goes.</summary>
        internal static void UnloadScene()
        {
            foreach (var go in objects.ToList())
                if (!go.destroyed && go.transform.parentValue == null && !go.persistent && !go.asset) DestroyNow(go);
        }

        /// <summary>Marks an object as a prefab asset: it runs nothing and is found by nothing.</summary>
        public static GameObject Prefab(GameObject go)
        {
            if (go.activeInHierarchy) Deactivate(go);
            go.asset = true;
            return go;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { owner = owner, root = routine };
            co.stack.Push(routine);
            coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
        {
            if (owner == null) return;
            foreach (var c in coroutines.Where(c => c.owner == owner && which(c))) c.done = true;
        }

        static bool Ready(Coroutine co, bool endOfFrame)
        {
            var w = co.waitingFor;
            if (w is WaitForEndOfFrame) return endOfFrame;
            if (endOfFrame) return false;
            if (w == null) return true;
            if (w is WaitForSeconds ws) return Time.time >= co.resumeAt;
            if (w is Coroutine other) return other.done;
            if (w is CustomYieldInstruction cy) return !cy.keepWaiting;
            if (w is AsyncOperation op) return op.isDone;
            return true;
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (var co in coroutines.ToList())
                if (!co.done && (endOfFrame || co.lastStep != Time.frameCount) && Ready(co, endOfFrame)) Step(co);
            coroutines.RemoveAll(c => c.done);
        }

        static void Step(Coroutine co)
        {
            co.lastStep = Time.frameCount;
            while (!co.done)
            {
                if (co.owner.destroyed) { co.done = true; return; }
                var top = co.stack.Peek();
                if (!top.MoveNext())
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0) { co.done = true; return; }
                    continue;
                }
                var y = top.Current;
                if (y is IEnumerator nested && !(y is CustomYieldInstruction)) { co.stack.Push(nested); continue; }
                co.waitingFor = y;
                if (y is WaitForSeconds ws) co.resumeAt = Time.time + ws.seconds;
                return;
            }
        }

        internal static void Invoke(MonoBehaviour owner, string method, float delay, float repeat)
        {
            invokes.Add((owner, method, Time.time + delay, repeat, null));
        }
        internal static void Later(float delay, Action action) { invokes.Add((null, null, Time.time + delay, -1, action)); }
        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            invokes.RemoveAll(i => i.owner == owner && (method == null || i.method == method));
        }
        internal static bool IsInvoking(MonoBehaviour owner, string method)
        {
            return invokes.Any(i => i.owner == owner && (method == null || i.method == method));
        }

        static void RunInvokes()
        {
            foreach (var inv in invokes.ToList())
            {
                if (inv.at > Time.time + 1e-5f || !invokes.Contains(inv)) continue;
                invokes.Remove(inv);
                if (inv.repeat >= 0) invokes.Add((inv.owner, inv.method, inv.at + Math.Max(inv.repeat, 1e-4f), inv.repeat, null));
                if (inv.action != null) inv.action();
                else if (inv.owner) Call(inv.owner, inv.method);
            }
        }
    }

    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        public float waitTime;
        readonly float until;
        public WaitForSecondsRealtime(float time) { waitTime = time; until = Time.realtimeSinceStartup + time; }
        public override bool keepWaiting { get { return Time.realtimeSinceStartup < until; } }
    }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public void Reset() { }
    }
    public class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting { get { return !predicate(); } }
    }
    public class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitWhile(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting { get { return predicate(); } }
    }
    public class AsyncOperation : YieldInstruction
    {
        public virtual bool isDone { get; internal set; } = true;
        /// <summary>
        /// Here progress is only 0 or 1, and Ready looks only at isDone. Unity reports intermediate
        /// progress while loading and holds it at 0.9 while allowSceneActivation is false.
        /// </summary>
        public float progress { get { return isDone ? 1 : 0; } }
        public bool allowSceneActivation = true;
    }
}
