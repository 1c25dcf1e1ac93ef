// Stand-in for the engine's Resources, ScriptableObject and TextAsset: Load<T>(path) reads
// Resources/<path>.json next to the program (src/Resources/ copied to the output). A
// ScriptableObject is filled from that JSON with Newtonsoft.Json, a TextAsset gets its text; art
// that is not there (prefabs, textures, sprites, materials, clips, meshes) is a blank placeholder
// named after the path, and a ScriptableObject with no file comes back blank.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
        public static ScriptableObject CreateInstance(Type type) { return Create(type, null); }

        /// <summary>Creates the asset, fills it from its JSON (if any), then sends Awake and OnEnable.</summary>
        internal static ScriptableObject Create(Type type, Action<ScriptableObject> fill)
        {
            var so = (ScriptableObject)Activator.CreateInstance(type, true);
            so.name = type.Name;
            Serialization.FillDefaults(so);
            fill?.Invoke(so);
            Lifecycle.CallPlain(so, "Awake");
            Lifecycle.CallPlain(so, "OnEnable");
            return so;
        }
    }

    public class TextAsset : Object
    {
        public TextAsset() : this("") { }
        public TextAsset(string text) { this.text = text; }
        public string text { get; private set; }
        public byte[] bytes { get { return System.Text.Encoding.UTF8.GetBytes(text); } }
        public override string ToString() { return text; }
    }

    public class ResourceRequest : AsyncOperation
    {
        internal Object loaded;
        public Object asset { get { return loaded; } }
    }

    public static class Resources
    {
        static readonly Dictionary<(string, Type), Object> cache = new Dictionary<(string, Type), Object>();
        /// <summary>Forgets the loaded assets (StandInPlayer.Reset): the next load reads them anew.</summary>
        internal static void Unload() { cache.Clear(); }
        static readonly JsonSerializerSettings settings = new JsonSerializerSettings
        {
            ObjectCreationHandling = ObjectCreationHandling.Replace,
            ContractResolver = new UnityContractResolver(),
        };

        public static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static Object Load(string path, Type type)
        {
            string file = Path.Combine(Root, path + ".json");
            if (type == typeof(Object) && !File.Exists(file)) type = typeof(GameObject); // one prefab, however it is asked for
            if (cache.TryGetValue((path, type), out Object cached) && cached) return cached;
            // A path with no file gives a placeholder here, or null for an abstract type, where
            // Unity's Resources.Load returns null for a missing asset.
            Object asset = File.Exists(file) ? FromFile(file, type) : Placeholder(path, type);
            if (asset != null) asset.name = Path.GetFileName(path);
            return cache[(path, type)] = asset;
        }

        static Object FromFile(string file, Type type)
        {
            string json = File.ReadAllText(file);
            if (type == typeof(TextAsset) || type == typeof(Object)) return new TextAsset(json);
            if (typeof(ScriptableObject).IsAssignableFrom(type))
            {
                return ScriptableObject.Create(type, so => JsonConvert.PopulateObject(json, so, settings));
            }
            return Placeholder(Path.GetFileNameWithoutExtension(file), type);
        }

        static Object Placeholder(string path, Type type)
        {
            if (type == typeof(GameObject) || type == typeof(Object)) return GameObjectPrefab(path);
            if (typeof(Component).IsAssignableFrom(type))
            {
                GameObject prefab = GameObjectPrefab(path);
                return prefab.GetComponent(type) ?? prefab.AddComponent(type);
            }
            if (type.IsAbstract) return null;
            if (typeof(ScriptableObject).IsAssignableFrom(type)) return ScriptableObject.CreateInstance(type);
            return (Object)Activator.CreateInstance(type, true);
        }

        /// <summary>A prefab: a GameObject that is not part of the scene until it is instantiated.</summary>
        internal static GameObject GameObjectPrefab(string path)
        {
            var go = new GameObject(Path.GetFileName(path), false, false);
            StandInPlayer.gameObjects.Remove(go);
            return go;
        }

        public static T[] LoadAll<T>(string path) where T : Object { return LoadAll(path, typeof(T)).Cast<T>().ToArray(); }
        public static Object[] LoadAll(string path) { return LoadAll(path, typeof(Object)); }
        public static Object[] LoadAll(string path, Type type)
        {
            string dir = Path.Combine(Root, path);
            if (!Directory.Exists(dir)) return new Object[0];
            return Directory.GetFiles(dir, "*.json", SearchOption.AllDirectories).OrderBy(f => f, StringComparer.Ordinal)
                .Select(f => Load(Path.GetRelativePath(Root, f).Replace('\\', '/').Replace(".json", ""), type))
                .Where(o => o != null).ToArray();
        }
        public static ResourceRequest LoadAsync<T>(string path) where T : Object { return LoadAsync(path, typeof(T)); }
        public static ResourceRequest LoadAsync(string path) { return LoadAsync(path, typeof(Object)); }
        /// <summary>
        /// Loads at once, synchronously; Unity loads in the background and fills asset when the
        /// request is done.
        /// </summary>
        public static ResourceRequest LoadAsync(string path, Type type) { return new ResourceRequest { loaded = Load(path, type) }; }
        /// <summary>
        /// Does nothing here; Unity unloads the asset from memory.
        /// </summary>
        public static void UnloadAsset(Object asset) { }
        /// <summary>
        /// Frees nothing; the returned operation does no work.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
    }

    /// <summary>Fills the public and [SerializeField] fields, as the engine's serializer does.</summary>
    class UnityContractResolver : Newtonsoft.Json.Serialization.DefaultContractResolver
    {
        protected override List<System.Reflection.MemberInfo> GetSerializableMembers(Type objectType)
        {
            var members = new List<System.Reflection.MemberInfo>();
            for (Type t = objectType; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                members.AddRange(t.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly)
                    .Where(f => !f.IsInitOnly && !f.Name.Contains("<") && (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && !f.IsDefined(typeof(NonSerializedAttribute), true)));
            return members;
        }
        protected override Newtonsoft.Json.Serialization.JsonProperty CreateProperty(System.Reflection.MemberInfo member, MemberSerialization memberSerialization)
        {
            var p = base.CreateProperty(member, memberSerialization);
            p.Readable = p.Writable = true;
            return p;
        }
    }
}
