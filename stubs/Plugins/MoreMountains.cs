// Stands in for MoreMountains.Tools' singletons (the Corgi/TopDown engines' tools).
using UnityEngine;

namespace MoreMountains.Tools
{
    /// <summary>Scene singleton: the cached instance while it lives, else the one in the scene, else a new GameObject.</summary>
    public class Singleton<T> : MonoBehaviour where T : Component
    {
        protected static T _instance;

        public static T Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = FindObjectOfType<T>();
                    if (_instance == null) _instance = new GameObject(typeof(T).Name).AddComponent<T>();
                }
                return _instance;
            }
        }

        protected virtual void Awake() { _instance = this as T; }
    }

    /// <summary>The first instance stays; a later one destroys its own GameObject.</summary>
    public class PersistentSingleton<T> : Singleton<T> where T : Component
    {
        protected override void Awake()
        {
            if (_instance == null) _instance = this as T;
            else if (_instance != this) Destroy(gameObject);
        }
    }

    /// <summary>The newest instance stays; it destroys the older one's GameObject.</summary>
    public class PersistentHumbleSingleton<T> : Singleton<T> where T : Component
    {
        protected override void Awake()
        {
            if (_instance != null && _instance != this) Destroy(_instance.gameObject);
            base.Awake();
        }
    }
}
