// Stand-in for Unity's player loop (stub-only EngineLoop), Time, and the coroutine types Coroutine, YieldInstruction, WaitForSeconds, WaitForEndOfFrame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>Stub-only: the player loop that the example and the tests step, at a fixed time step.</summary>
    public static class EngineLoop
    {
        public const float FrameTime = 0.02f;

        /// <summary>Raised each frame after Update (plug-ins tick here).</summary>
        public static event Action OnUpdate;
        /// <summary>Raised by Reset so plug-ins clear their state.</summary>
        public static event Action OnReset;

        internal static int frame;
        internal static bool inFrame;
        internal static readonly List<GameObject> objects = new();
        internal static readonly List<MonoBehaviour> behaviours = new(), starts = new();
        internal static readonly List<Coroutine> routines = new();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new();

        /// <summary>One frame: Start (pending) -> Update -> OnUpdate -> coroutines on null/WaitForSeconds -> LateUpdate
        /// -> coroutines on WaitForEndOfFrame.</summary>
        public static void Step()
        {
            frame++;
            inFrame = true;
            while (starts.Count > 0)
            {
                var pending = starts.ToArray();
                starts.Clear();
                foreach (var b in pending)
                    if (b.live && !b.started)
                    {
                        b.started = true;
                        Send(b, "Start");
                    }
            }
            foreach (var b in behaviours.ToArray()) if (b.live && b.started) Send(b, "Update");
            OnUpdate?.Invoke();
            Resume(false);
            foreach (var b in behaviours.ToArray()) if (b.live && b.started) Send(b, "LateUpdate");
            inFrame = false;
            Resume(true);
        }

        /// <summary>Steps frames until that much game time has passed (at least one frame).</summary>
        public static void Run(float seconds)
        {
            for (int n = Math.Max(1, (int)Math.Ceiling(seconds / FrameTime - 1e-3)); n > 0; n--) Step();
        }

        /// <summary>Destroys every GameObject (OnDisable/OnDestroy run), clears the loop, sets the time back to 0 and
        /// raises OnReset.</summary>
        public static void Reset()
        {
            while (objects.Count > 0)
                foreach (var g in objects.ToArray()) if (g.transform.parentT == null) Object.Destroy(g);
            behaviours.Clear();
            starts.Clear();
            routines.Clear();
            frame = 0;
            inFrame = false;
            SceneManagement.SceneManager.active = "Menu";
            OnReset?.Invoke();
        }

        /// <summary>Calls a message (Awake, Start, Update...) found on the runtime type or its bases, any visibility,
        /// the most-derived only. As in Unity an exception is logged and the loop goes on; an IEnumerator result runs as a coroutine.</summary>
        internal static void Send(MonoBehaviour b, string message)
        {
            var type = b.GetType();
            if (!messages.TryGetValue((type, message), out var method))
            {
                for (var t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                messages[(type, message)] = method;
            }
            if (method == null) return;
            try
            {
                if (method.Invoke(b, null) is IEnumerator routine) b.StartCoroutine(routine);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
        }

        static void Resume(bool endOfFrame)
        {
            foreach (var c in routines.ToArray())
                if (!c.done && c.endOfFrame == endOfFrame && c.frame <= frame && Time.time >= c.at - 1e-4f) c.Advance();
        }
    }

    public static class Time
    {
        public static float time => EngineLoop.frame * EngineLoop.FrameTime;
        public static float deltaTime => EngineLoop.FrameTime;
        public static int frameCount => EngineLoop.frame;
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    /// <summary>A running coroutine: a stack of IEnumerators (nested ones run inside) and what it waits for.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        readonly Stack<IEnumerator> stack = new();
        internal bool done, endOfFrame;
        internal int frame;
        internal float at;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            stack.Push(routine);
        }

        internal void Advance()
        {
            while (stack.Count > 0)
            {
                var top = stack.Peek();
                try
                {
                    if (!top.MoveNext())
                    {
                        stack.Pop();
                        continue;
                    }
                }
                catch (Exception e)
                {
                    Debug.LogError(e);
                    break;
                }
                if (done) return;
                endOfFrame = top.Current is WaitForEndOfFrame;
                frame = Time.frameCount + (endOfFrame && EngineLoop.inFrame ? 0 : 1);
                at = top.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
                if (top.Current is IEnumerator nested) stack.Push(nested);
                else return;
            }
            done = true;
            EngineLoop.routines.Remove(this);
        }
    }
}
