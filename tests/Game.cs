using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using GameDataEditor;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Builds what a test's scene would hold: a fresh engine and data folder, the game's static state
/// as at launch, and script objects whose UI fields are filled with new UI objects.
/// </summary>
public static class Game
{
    static Dictionary<FieldInfo, object> launchStatics;

    /// <summary>A fresh run: new data folder, static state as at launch, game data loaded.</summary>
    public static string Fresh(bool loadData = true)
    {
        string dir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        Host.Reset(dir);
        RestoreStatics();
        Application.systemLanguage = SystemLanguage.French;
        if (loadData)
        {
            GDEDataManager.Init("gde_data");
            Localisation.Setup();
        }
        return dir;
    }

    static void RestoreStatics()
    {
        var types = typeof(Initialization).Assembly.GetTypes().Where(t => !t.ContainsGenericParameters).ToList();
        if (launchStatics == null)
        {
            launchStatics = new Dictionary<FieldInfo, object>();
            foreach (var t in types)
            {
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(t.TypeHandle);
                foreach (var f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                    if (!f.IsLiteral && !f.IsInitOnly) launchStatics[f] = Copy(f.GetValue(null));
            }
        }
        foreach (var p in launchStatics) p.Key.SetValue(null, Copy(p.Value));
    }

    static object Copy(object v)
    {
        if (v is System.Collections.IList l && v.GetType().IsGenericType)
        {
            var n = (System.Collections.IList)Activator.CreateInstance(v.GetType());
            foreach (var e in l) n.Add(e);
            return n;
        }
        if (v is System.Collections.IDictionary d && v.GetType().IsGenericType)
        {
            var n = (System.Collections.IDictionary)Activator.CreateInstance(v.GetType());
            foreach (System.Collections.DictionaryEntry e in d) n[e.Key] = e.Value;
            return n;
        }
        return v;
    }

    /// <summary>
    /// A new object holding T, its null engine-type fields (UI parts, GameObjects, Transforms)
    /// filled with new child objects before Awake; then it is made active.
    /// </summary>
    public static T Build<T>(string name = null, Transform parent = null, bool active = true) where T : Component
    {
        var go = new GameObject(name ?? typeof(T).Name);
        go.SetActive(false);
        if (parent != null) go.transform.SetParent(parent, false);
        var c = go.AddComponent<T>();
        Wire(c);
        if (active) go.SetActive(true);
        return c;
    }

    /// <summary>A prefab asset holding T, its engine fields filled: active, but outside the scene.</summary>
    public static GameObject Prefab<T>() where T : Component
    {
        var go = Build<T>(typeof(T).Name, null, false).gameObject;
        Host.Prefab(go).SetActive(true);
        return go;
    }

    /// <summary>Fills the null public fields of engine types with new child objects.</summary>
    public static void Wire(Component c)
    {
        foreach (var f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
        {
            if (f.GetValue(c) is UnityEngine.Object o && o) continue;
            var t = f.FieldType;
            if (t.Assembly != typeof(GameObject).Assembly || t.IsAbstract || t.IsValueType) continue;
            if (t == typeof(GameObject)) f.SetValue(c, Child(c, f.Name));
            else if (t == typeof(Transform) || t == typeof(RectTransform)) f.SetValue(c, Child(c, f.Name).transform);
            else if (typeof(Component).IsAssignableFrom(t)) f.SetValue(c, Child(c, f.Name).AddComponent(t));
            else if (typeof(UnityEngine.Object).IsAssignableFrom(t)) f.SetValue(c, Activator.CreateInstance(t, true));
        }
    }

    static GameObject Child(Component c, string name)
    {
        var go = new GameObject(name);
        go.transform.SetParent(c.transform, false);
        return go;
    }

    /// <summary>The component T of the object named name, among those active.</summary>
    public static T Find<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }

    /// <summary>Runs frames for the given seconds of play.</summary>
    public static void Run(float seconds = 0.1f) { Host.Run(seconds); }
}
