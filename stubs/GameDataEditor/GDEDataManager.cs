// Stand-in for the GameDataEditor runtime: loads the data file Resources/<name> (a JSON object:
// an entry with "_gdeSchema" is an item of that schema, an entry without it is a schema, with its
// field defaults and their "_gdeType_<field>" types), then the changes saved in
// persistentDataPath/gde_mod_data.bytes. Changes stay in memory until Save() writes them all.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;
using UnityEngine;

namespace GameDataEditor
{
    public static class GDEDataManager
    {
        const string SchemaKey = "_gdeSchema";
        static JsonObject data = new JsonObject();
        static JsonObject changes = new JsonObject();

        public static string ModFilePath { get { return Path.Combine(Application.persistentDataPath, "gde_mod_data.bytes"); } }

        public static bool Init(string dataFilePath)
        {
            var asset = Resources.Load<TextAsset>(dataFilePath);
            if (asset == null) return false;
            data = JsonNode.Parse(asset.text).AsObject();
            changes = File.Exists(ModFilePath) ? JsonNode.Parse(File.ReadAllText(ModFilePath)).AsObject() : new JsonObject();
            return true;
        }

        public static void Save()
        {
            File.WriteAllText(ModFilePath, changes.ToJsonString());
        }

        public static List<T> GetAllItems<T>() where T : GDEItem
        {
            string schema = SchemaOf(typeof(T));
            return Keys().Where(k => ItemSchema(k) == schema)
                .Select(k => (T)Activator.CreateInstance(typeof(T), k)).ToList();
        }

        internal static string SchemaOf(Type t) { return t.Name.Substring(3, t.Name.Length - 7); }

        static IEnumerable<string> Keys()
        {
            foreach (var p in data) yield return p.Key;
            foreach (var p in changes) if (!data.ContainsKey(p.Key)) yield return p.Key;
        }

        static JsonObject Item(JsonObject from, string key)
        {
            return from.TryGetPropertyValue(key, out var n) && n is JsonObject o ? o : null;
        }
        static string ItemSchema(string key)
        {
            var item = Item(changes, key) ?? Item(data, key);
            return item != null && item.TryGetPropertyValue(SchemaKey, out var s) ? (string)s : null;
        }

        internal static JsonNode GetNode(string key, string schema, string field)
        {
            var changed = Item(changes, key);
            if (changed != null && changed.TryGetPropertyValue(field, out var v)) return v;
            var item = Item(data, key);
            if (item != null && item.TryGetPropertyValue(field, out v)) return v;
            var def = Item(data, ItemSchema(key) ?? schema);
            return def != null && def.TryGetPropertyValue(field, out v) ? v : null;
        }

        internal static void SetNode(string key, string schema, string field, JsonNode value)
        {
            var changed = Item(changes, key);
            if (changed == null)
            {
                changed = new JsonObject { [SchemaKey] = ItemSchema(key) ?? schema };
                changes[key] = changed;
            }
            changed[field] = value;
        }

        /// <summary>Copies every field of an item under a new unique key.</summary>
        internal static string Clone(string key, string schema)
        {
            string newKey = key + "_" + Guid.NewGuid().ToString("N");
            var copy = new JsonObject { [SchemaKey] = ItemSchema(key) ?? schema };
            var def = Item(data, ItemSchema(key) ?? schema);
            var fields = new HashSet<string>();
            foreach (var src in new[] { def, Item(data, key), Item(changes, key) })
                if (src != null) foreach (var p in src) if (!p.Key.StartsWith("_")) fields.Add(p.Key);
            foreach (var f in fields) copy[f] = GetNode(key, schema, f)?.DeepClone();
            changes[newKey] = copy;
            return newKey;
        }

        /// <summary>Drops an item's changes: a clone is gone, an original is back to its data.</summary>
        internal static void Reset(string key)
        {
            changes.Remove(key);
        }

        public static bool TryGetString(this Dictionary<string, object> dict, string key, out string value)
        {
            value = string.Empty;
            if (dict == null || !dict.TryGetValue(key, out var v) || v == null) return false;
            value = v.ToString();
            return true;
        }
    }

    /// <summary>Base of the generated data classes: reads and writes the fields of one item.</summary>
    public abstract class GDEItem
    {
        readonly string schema;
        readonly Dictionary<string, object> lists = new Dictionary<string, object>();
        public string Key { get; private set; }

        protected GDEItem(string key)
        {
            Key = key;
            schema = GDEDataManager.SchemaOf(GetType());
        }

        protected T Get<T>(string field)
        {
            var node = GDEDataManager.GetNode(Key, schema, field);
            return node == null ? (typeof(T) == typeof(string) ? (T)(object)"" : default(T)) : node.Deserialize<T>();
        }

        protected void Set<T>(string field, T value)
        {
            GDEDataManager.SetNode(Key, schema, field, JsonSerializer.SerializeToNode(value));
        }

        /// <summary>The object's own copy of a list field, written only by SetList.</summary>
        protected List<T> GetList<T>(string field)
        {
            if (!lists.TryGetValue(field, out var l))
                lists[field] = l = Get<List<T>>(field) ?? new List<T>();
            return (List<T>)l;
        }

        protected void SetList<T>(string field, List<T> value)
        {
            lists[field] = value;
            Set(field, value);
        }

        protected void SaveList<T>(string field) { Set(field, GetList<T>(field)); }

        protected string CloneItem() { return GDEDataManager.Clone(Key, schema); }

        protected void ResetItem()
        {
            GDEDataManager.Reset(Key);
            lists.Clear();
        }
    }
}
