// Stands in for More Effective Coroutines (MEC): float-yielding coroutines ticked on EngineLoop.OnUpdate.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MEC
{
    public static class Timing
    {
        /// <summary>Yielded, resumes the coroutine on the next frame.</summary>
        public const float WaitForOneFrame = float.NegativeInfinity;

        class Process { public IEnumerator<float> routine; public string tag; public float lastStep; public bool dead; }

        static readonly List<Process> processes = new List<Process>();

        static Timing()
        {
            EngineLoop.OnUpdate += Tick;
            EngineLoop.OnReset += () => { foreach (var p in processes) p.dead = true; processes.Clear(); };
        }

        /// <summary>Runs the first step at once; each yielded value is the time stamp to resume at (at most once a frame).</summary>
        public static void RunCoroutine(IEnumerator<float> coroutine, string tag = null)
        {
            var p = new Process { routine = coroutine, tag = tag };
            processes.Add(p);
            Step(p);
        }

        public static void KillCoroutines(string tag)
        {
            foreach (var p in processes.FindAll(p => p.tag == tag)) Kill(p);
        }

        /// <summary>The time stamp <paramref name="waitTime"/> seconds from now.</summary>
        public static float WaitForSeconds(float waitTime) => Time.time + waitTime;

        /// <summary>Ends the coroutine once the GameObject is destroyed or inactive.</summary>
        public static IEnumerator<float> CancelWith(this IEnumerator<float> coroutine, GameObject gameObject)
        {
            while (gameObject != null && gameObject.activeInHierarchy && coroutine.MoveNext()) yield return coroutine.Current;
        }

        static void Tick()
        {
            foreach (var p in processes.ToArray())
                if (!p.dead && p.lastStep < Time.time && p.routine.Current <= Time.time + 1e-4f) Step(p);
        }

        /// <summary>As in MEC, an exception is logged and ends only its own coroutine.</summary>
        static void Step(Process p)
        {
            p.lastStep = Time.time;
            try
            {
                if (p.routine.MoveNext()) return;
            }
            catch (Exception e)
            {
                Debug.LogError(e);
            }
            Kill(p);
        }

        static void Kill(Process p)
        {
            p.dead = true;
            processes.Remove(p);
        }
    }
}
