// Stand-in for what the engine's serializer does to a new component or asset: every serialized
// field (public or [SerializeField]) that is null gets its empty value: events, lists, arrays,
// strings and [Serializable] classes are created, as a scene or an asset would hold them.
using System;
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    static class Serialization
    {
        /// <summary>
        /// This stub stops creating nested serializable objects seven levels down, whereas Unity's
        /// serializer keeps going to a depth of ten.
        /// </summary>
        const int MaxDepth = 7;

        internal static void FillDefaults(object target) { Fill(target, 0); }

        static void Fill(object target, int depth)
        {
            if (depth >= MaxDepth) return;
            for (Type t = target.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true))) continue;
                    if (f.IsDefined(typeof(NonSerializedAttribute), true) || f.GetValue(target) != null) continue;
                    object value = Empty(f.FieldType, depth);
                    if (value != null) f.SetValue(target, value);
                }
            }
        }

        static object Empty(Type type, int depth)
        {
            if (type == typeof(string)) return "";
            if (type.IsArray && type.GetArrayRank() == 1) return Array.CreateInstance(type.GetElementType(), 0);
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(System.Collections.Generic.List<>)) return Activator.CreateInstance(type);
            if (!type.IsClass || type.IsAbstract || typeof(Object).IsAssignableFrom(type) || typeof(Delegate).IsAssignableFrom(type)) return null;
            if (!typeof(Events.UnityEventBase).IsAssignableFrom(type) && !type.IsDefined(typeof(SerializableAttribute), false)) return null;
            if (typeof(IDictionary).IsAssignableFrom(type) || type.IsGenericTypeDefinition) return null;
            if (type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null) return null;
            object value = Activator.CreateInstance(type, true);
            Fill(value, depth + 1);
            return value;
        }
    }
}
