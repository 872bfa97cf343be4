// Stand-in for the Unity engine: its serializer's rules (which fields it keeps and their defaults),
// JsonUtility on Newtonsoft.Json, and PlayerPrefs kept in a file.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine {
    internal static class Serialization {
        internal static bool IsSerializable(Type t) { return (t.Attributes & TypeAttributes.Serializable) != 0 && !typeof(Delegate).IsAssignableFrom(t); }

        // Public or [SerializeField] instance fields, not [NonSerialized], of the type and its bases;
        // a plain class keeps none from a base that lacks [Serializable].
        internal static IEnumerable<FieldInfo> Fields(Type type) {
            for (var t = type; t != null && (t == type || IsSerializable(t) || typeof(Object).IsAssignableFrom(t)); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsNotSerialized && !f.IsInitOnly
                        && !typeof(Delegate).IsAssignableFrom(f.FieldType))
                        yield return f;
        }

        // Null arrays, lists and serializable classes become empty instances, as the engine's serializer leaves them.
        internal static void FillDefaults(object o) {
            foreach (var f in Fields(o.GetType()).Where(f => f.GetValue(o) == null)) {
                var t = f.FieldType;
                if (t.IsArray) f.SetValue(o, Array.CreateInstance(t.GetElementType(), 0));
                else if (typeof(IList).IsAssignableFrom(t) || (IsSerializable(t) && !typeof(Object).IsAssignableFrom(t) && t != typeof(string))) {
                    var value = Activator.CreateInstance(t, true);
                    FillDefaults(value);
                    f.SetValue(o, value);
                }
            }
        }

        internal static void Copy(object from, object to, Dictionary<Object, Object> map) {
            foreach (var f in Fields(from.GetType())) f.SetValue(to, Engine.CloneValue(f.GetValue(from), map));
        }
    }

    public static class JsonUtility {
        class FieldsOnly : DefaultContractResolver {
            protected override List<MemberInfo> GetSerializableMembers(Type t) { return Serialization.Fields(t).ToList<MemberInfo>(); }
            protected override JsonProperty CreateProperty(MemberInfo m, MemberSerialization s) {
                var p = base.CreateProperty(m, s);
                p.Readable = p.Writable = true;
                return p;
            }
        }

        static readonly JsonSerializerSettings settings = new JsonSerializerSettings {
            ContractResolver = new FieldsOnly(), ObjectCreationHandling = ObjectCreationHandling.Replace,
        };

        public static string ToJson(object o) { return JsonConvert.SerializeObject(o, settings); }
        public static void FromJsonOverwrite(string json, object o) { JsonConvert.PopulateObject(json, o, settings); }
    }

    public static class PlayerPrefs {
        static Dictionary<string, string> prefs = new Dictionary<string, string>();
        static string file;

        /// <summary> The file that Save writes and that setting this reads back. </summary>
        public static string FilePath {
            get { return file; }
            set {
                file = value;
                prefs = File.Exists(file) ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(file)) : new Dictionary<string, string>();
            }
        }

        public static string GetString(string key, string defaultValue = "") { return prefs.TryGetValue(key, out var v) ? v : defaultValue; }
        public static void SetString(string key, string value) { prefs[key] = value; }
        public static void DeleteAll() { prefs.Clear(); }
        public static void Save() { if (file != null) File.WriteAllText(file, JsonConvert.SerializeObject(prefs)); }
    }
}
