// Stand-in for a Unity scene file (stub-only SceneFiller): gives a component's unassigned serialized fields child objects, as a built scene would.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class SceneFiller
    {
        /// <summary>GameObject <paramref name="name"/> under <paramref name="parent"/> (null: scene root) with T, filled while
        /// inactive and then activated, so Awake sees the filled fields.</summary>
        public static T Create<T>(string name, Transform parent, IDictionary<string, int> lengths = null) where T : Component
        {
            var go = new GameObject(name);
            go.SetActive(false);
            go.transform.SetParent(parent, false);
            var component = (T)Add(go, typeof(T));
            Fill(component, go, lengths);
            go.SetActive(true);
            return component;
        }

        /// <summary>Every null serialized field (not [HideInInspector]) gets a value: a component or GameObject on a child
        /// named after the field, a blank Sprite, an array of lengths[field] elements named field_0..., an empty List, a
        /// [Serializable] class filled under a child. Project components are filled in turn, six levels deep.</summary>
        public static void Fill(object target, GameObject owner, IDictionary<string, int> lengths = null) => Fill(target, owner, lengths, 0);

        static void Fill(object target, GameObject owner, IDictionary<string, int> lengths, int depth)
        {
            if (depth > 6) return;
            foreach (var f in Serialized.Fields(target.GetType()))
                if (f.GetValue(target) == null && !f.IsDefined(typeof(HideInInspector)))
                    f.SetValue(target, Make(f.FieldType, f.Name, owner, lengths, depth));
        }

        static object Make(Type type, string name, GameObject owner, IDictionary<string, int> lengths, int depth)
        {
            if (type.IsArray)
            {
                var array = Array.CreateInstance(type.GetElementType(), lengths != null && lengths.TryGetValue(name, out var n) ? n : 0);
                for (int i = 0; i < array.Length; i++)
                    if (Make(type.GetElementType(), $"{name}_{i}", owner, lengths, depth) is { } element) array.SetValue(element, i);
                return array;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(type);
            if (type == typeof(Sprite)) return Sprite.Create(name);
            bool isComponent = typeof(Component).IsAssignableFrom(type);
            if (type.IsAbstract || !isComponent && type != typeof(GameObject) && (typeof(Object).IsAssignableFrom(type) || type.IsValueType || type == typeof(string)))
                return null;
            var child = new GameObject(name);
            child.transform.SetParent(owner.transform, false);
            if (type == typeof(GameObject)) return child;
            if (!isComponent)
            {
                var instance = Activator.CreateInstance(type, true);
                Fill(instance, child, lengths, depth + 1);
                return instance;
            }
            var component = typeof(Transform).IsAssignableFrom(type) ? child.transform : Add(child, type);
            if (type.Assembly != typeof(SceneFiller).Assembly) Fill(component, child, lengths, depth + 1);
            return component;
        }

        static Component Add(GameObject go, Type type)
        {
            var component = go.Add(type, true);
            if (component is Selectable) go.Add(typeof(Image), true);
            return component;
        }
    }
}
