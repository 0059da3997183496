// Stand-in for Unity's Component, Behaviour, MonoBehaviour (lifecycle messages, coroutines) and Animator.
using System.Collections;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public override string name { get => go.name; set => go.name = value; }
        public T GetComponent<T>() => go.GetComponent<T>();

        internal virtual void Kill() => destroyed = true;
    }

    public class Behaviour : Component
    {
        [SerializeField, HideInInspector] bool m_Enabled = true;

        public bool enabled
        {
            get => m_Enabled;
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                (this as MonoBehaviour)?.Refresh();
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, live;

        /// <summary>Awake once when first active in hierarchy; OnEnable/OnDisable as active-and-enabled changes; Start is
        /// queued for the next frame. A GameObject going inactive stops its coroutines.</summary>
        internal void Refresh()
        {
            if (destroyed) return;
            if (gameObject.activeInHierarchy && !awoken)
            {
                awoken = true;
                EngineLoop.Send(this, "Awake");
            }
            if (!gameObject.activeInHierarchy) StopAllCoroutines();
            bool want = !destroyed && enabled && gameObject.activeInHierarchy;
            if (want == live) return;
            live = want;
            EngineLoop.Send(this, want ? "OnEnable" : "OnDisable");
            if (want && !started) EngineLoop.starts.Add(this);
        }

        /// <summary>Runs the routine to its first yield now; null, WaitForSeconds, WaitForEndOfFrame and nested
        /// IEnumerators are resumed by EngineLoop.Step.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError($"Coroutine couldn't be started because the the game object '{name}' is inactive!");
                return null;
            }
            var c = new Coroutine(this, routine);
            EngineLoop.routines.Add(c);
            c.Advance();
            return c;
        }

        public void StopAllCoroutines()
        {
            foreach (var c in EngineLoop.routines) if (ReferenceEquals(c.owner, this)) c.done = true;
            EngineLoop.routines.RemoveAll(c => c.done);
        }

        internal override void Kill()
        {
            if (live)
            {
                live = false;
                EngineLoop.Send(this, "OnDisable");
            }
            StopAllCoroutines();
            EngineLoop.behaviours.Remove(this);
            if (awoken) EngineLoop.Send(this, "OnDestroy");
            destroyed = true;
        }
    }

    public class Animator : Behaviour
    {
        /// <summary>Returns the animator to its default state; nothing animates here.</summary>
        public void Rebind() { }
    }
}
