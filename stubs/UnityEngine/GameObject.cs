// Stand-in for Unity's UnityEngine.GameObject: a named node holding its RectTransform and components; SetActive drives their lifecycle.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new();
        internal bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = new RectTransform { go = this };
            components.Add(transform);
            EngineLoop.objects.Add(this);
        }

        public Transform transform { get; }
        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (transform.parentT == null || transform.parentT.gameObject.activeInHierarchy);

        /// <summary>OnEnable/OnDisable (and a first Awake) run down the tree for the children that are active themselves.</summary>
        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            Cascade();
        }

        /// <summary>Awake and OnEnable run at once when this GameObject is active in hierarchy.</summary>
        public T AddComponent<T>() where T : Component => (T)Add(typeof(T), true);

        internal Component Add(Type type, bool wake)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            components.Add(c);
            if (c is MonoBehaviour m)
            {
                EngineLoop.behaviours.Add(m);
                if (wake) m.Refresh();
            }
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (var c in components) if (c is T t) return t;
            return default;
        }

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        /// <summary>Brings every behaviour of the tree in line with its active/enabled state.</summary>
        internal void Cascade()
        {
            foreach (var c in components.ToArray()) (c as MonoBehaviour)?.Refresh();
            foreach (var t in transform.children.ToArray()) t.gameObject.Cascade();
        }

        internal void Kill()
        {
            active = false;
            Cascade();
            KillTree();
        }

        void KillTree()
        {
            foreach (var t in transform.children.ToArray()) t.gameObject.KillTree();
            foreach (var c in components.ToArray()) c.Kill();
            EngineLoop.objects.Remove(this);
            destroyed = true;
        }
    }
}
