// Stands in for DOTween (DG.Tweening): float tweens advanced on EngineLoop.OnUpdate, landing exactly on the end value.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    /// <summary>Tween curves; a tween without SetEase uses OutQuad, as DOTween does.</summary>
    public enum Ease { Linear, OutQuad }

    public class Tween
    {
        internal UnityEngine.Object target;
        internal float from, to, duration, elapsed;
        internal Action<float> setter;
        internal Ease ease = Ease.OutQuad;

        static readonly List<Tween> running = new List<Tween>();

        static Tween()
        {
            EngineLoop.OnUpdate += Tick;
            EngineLoop.OnReset += running.Clear;
        }

        /// <summary>Starts a tween from the current value; with duration 0 the end value is set at once.</summary>
        internal static Tween To(UnityEngine.Object target, float from, float to, float duration, Action<float> setter)
        {
            var tween = new Tween { target = target, from = from, to = to, duration = duration, setter = setter };
            if (duration <= 0) setter(to);
            else running.Add(tween);
            return tween;
        }

        /// <summary>Advances every tween by a frame; a tween whose target was destroyed is dropped.</summary>
        static void Tick()
        {
            foreach (var t in running.ToArray())
            {
                if (t.target == null) { running.Remove(t); continue; }
                t.elapsed += Time.deltaTime;
                if (t.elapsed >= t.duration - 1e-4f) { running.Remove(t); t.setter(t.to); continue; }
                float k = t.elapsed / t.duration;
                if (t.ease == Ease.OutQuad) k = k * (2 - k);
                t.setter(t.from + (t.to - t.from) * k);
            }
        }
    }

    public static class ShortcutExtensions
    {
        public static Tween DOFade(this Graphic target, float endValue, float duration)
            => Tween.To(target, target.color.a, endValue, duration, a => { var c = target.color; c.a = a; target.color = c; });

        public static Tween DOAnchorPos3DX(this RectTransform target, float endValue, float duration)
            => Tween.To(target, target.anchoredPosition3D.x, endValue, duration, x => { var p = target.anchoredPosition3D; p.x = x; target.anchoredPosition3D = p; });

        public static Tween DOAnchorPos3DY(this RectTransform target, float endValue, float duration)
            => Tween.To(target, target.anchoredPosition3D.y, endValue, duration, y => { var p = target.anchoredPosition3D; p.y = y; target.anchoredPosition3D = p; });
    }

    public static class TweenSettingsExtensions
    {
        public static Tween SetEase(this Tween t, Ease ease) { t.ease = ease; return t; }
    }
}
