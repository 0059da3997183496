// Stand-in for Unity's UnityEngine.Object: fake null once destroyed, Instantiate (deep copy of a GameObject tree), Destroy, FindObjectOfType.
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
        string objectName;

        public virtual string name { get => objectName; set => objectName = value; }

        static bool Dead(Object o) => (object)o == null || o.destroyed;
        public static bool operator ==(Object a, Object b) => Dead(a) ? Dead(b) : !Dead(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o ? this == o : other == null && destroyed;
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>Copies the GameObject tree of <paramref name="original"/>: every component anew with its serialized
        /// fields copied, references into the tree re-pointed to the copies. Awake/OnEnable run once it is placed.</summary>
        public static T Instantiate<T>(T original, Transform parent = null) where T : Object
        {
            var source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var copy = CloneTree(source, map);
            foreach (var pair in map.ToArray())
                if (pair.Key is Component c) Serialized.CopyFields(c, pair.Value, map);
            copy.name = source.name + "(Clone)";
            if (parent == null) copy.transform.local = source.transform.position;
            copy.transform.SetParent(parent, false);
            return (T)map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<object, object> map)
        {
            var copy = new GameObject(source.name) { active = source.active };
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (var c in source.components.Skip(1)) map[c] = copy.Add(c.GetType(), false);
            foreach (var child in source.transform.children)
            {
                var t = CloneTree(child.gameObject, map).transform;
                t.parentT = copy.transform;
                copy.transform.children.Add(t);
            }
            return copy;
        }

        /// <summary>Immediate: OnDisable then OnDestroy through the whole tree, which leaves its parent.</summary>
        public static void Destroy(Object obj)
        {
            // Unity only marks the object and removes it after the current Update loop; here the
            // GameObject compares equal to null as soon as Destroy returns.
            if (Dead(obj)) return;
            if (obj is GameObject g)
            {
                g.transform.parentT?.children.Remove(g.transform);
                g.transform.parentT = null;
                g.Kill();
            }
            else if (obj is Component c)
            {
                // Any component is taken off here, a Transform included; Unity will not destroy a
                // Transform and logs an error instead.
                c.gameObject.components.Remove(c);
                c.Kill();
            }
            else obj.destroyed = true;
        }

        /// <summary>The first component of type T on an active GameObject.</summary>
        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

        public static T[] FindObjectsOfType<T>(bool includeInactive = false) where T : Object =>
            EngineLoop.objects.Where(g => includeInactive || g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();
    }

    /// <summary>Unity's serialization rules: which fields a scene or a copy carries, and how they are copied.</summary>
    static class Serialized
    {
        static readonly Dictionary<Type, FieldInfo[]> cache = new();

        /// <summary>Public or [SerializeField] instance fields, not readonly nor [NonSerialized], of a serializable type.</summary>
        internal static FieldInfo[] Fields(Type type)
        {
            if (cache.TryGetValue(type, out var fields)) return fields;
            var list = new List<FieldInfo>();
            for (var t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                list.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(f => (f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute)) && Carried(f.FieldType)));
            return cache[type] = list.ToArray();
        }

        static bool Carried(Type t) =>
            t.IsArray ? t.GetArrayRank() == 1 && Element(t.GetElementType())
            : t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? Element(t.GetGenericArguments()[0])
            : Element(t);

        /// <summary>
        /// A struct from outside the core library counts even without [Serializable]; Unity
        /// serializes custom structs only when they carry that attribute.
        /// </summary>
        static bool Element(Type t) =>
            t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
            || t.Assembly != typeof(object).Assembly && !typeof(Delegate).IsAssignableFrom(t) && !t.IsAbstract && (t.IsValueType || t.IsDefined(typeof(SerializableAttribute)));

        internal static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            foreach (var f in Fields(from.GetType())) f.SetValue(to, Copy(f.GetValue(from), map));
        }

        static object Copy(object value, Dictionary<object, object> map)
        {
            switch (value)
            {
                // A null stays null here; Unity's serializer gives the clone an empty string,
                // array or List, or a new [Serializable] instance, instead.
                case null: return null;
                case Object o: return map.TryGetValue(o, out var copy) ? copy : o;
                case Array a:
                    var array = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) array.SetValue(Copy(a.GetValue(i), map), i);
                    return array;
                case IList l when value.GetType().IsGenericType:
                    var list = (IList)Activator.CreateInstance(value.GetType());
                    foreach (var e in l) list.Add(Copy(e, map));
                    return list;
            }
            var type = value.GetType();
            if (type.IsValueType || type == typeof(string)) return value;
            var instance = Activator.CreateInstance(type, true);
            CopyFields(value, instance, map);
            return instance;
        }
    }
}
