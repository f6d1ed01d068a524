// Stand-in for DOTween's core (DG.Tweening): Tween/Tweener, TweenCallback, OnComplete, DOTween.Goto, and
// the "[DOTween]" object (kept across scene loads) whose Update advances every tween once a frame in scaled time.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public abstract class Tween
    {
        public object id;                    // what DOTween.Goto looks for
        internal UnityEngine.Object target;  // the tween dies with it
        internal TweenCallback onComplete;
        internal float duration, elapsed;
        internal bool playing = true;
        Func<Action<float>> startup;         // takes the start value, gives the setter of the eased share
        Action<float> apply;

        internal Tween(UnityEngine.Object target, float duration, Func<Action<float>> startup)
        {
            this.target = target; this.duration = duration; this.startup = startup;
            DOTween.Add(this);
        }

        // Moves to position `to` (seconds); false when the tween is over (completed or its target gone).
        internal bool Goto(float to)
        {
            if (target == null) return false;
            if (apply == null) apply = startup();
            elapsed = to >= duration - 1e-5f ? duration : Math.Max(to, 0f); // summed frame times may fall short by a rounding
            float t = duration <= 0f ? 1f : elapsed / duration;
            apply(t >= 1f ? 1f : t * (2f - t)); // DOTween's default ease, OutQuad
            return t < 1f;
        }

        internal void Complete() { if (onComplete != null) onComplete(); }
    }

    public sealed class Tweener : Tween
    {
        internal Tweener(UnityEngine.Object target, float duration, Func<Action<float>> startup) : base(target, duration, startup) { }
    }

    public static class TweenSettingsExtensions
    {
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
    }

    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();
        static DOTweenComponent runner;

        internal static void Add(Tween t) { Ensure(); tweens.Add(t); }

        static void Ensure()
        {
            if (runner != null) return;
            var go = new GameObject("[DOTween]");
            UnityEngine.Object.DontDestroyOnLoad(go);
            runner = go.AddComponent<DOTweenComponent>();
        }

        // Sends the tweens with this id (or target) to position `to`, playing them on if andPlay, else pausing them.
        public static int Goto(object targetOrId, float to, bool andPlay = false)
        {
            if (targetOrId == null) return 0;
            Ensure();
            int n = 0;
            foreach (var t in tweens.ToArray())
            {
                if (!Equals(t.id, targetOrId) && !ReferenceEquals(t.target, targetOrId)) continue;
                n++; t.playing = andPlay;
                if (!t.Goto(to)) End(t);
            }
            return n;
        }

        // One frame: tweens made during it (in callbacks) start moving on the next.
        internal static void Step(float dt)
        {
            foreach (var t in tweens.ToArray())
                if (t.playing && tweens.Contains(t) && !t.Goto(t.elapsed + dt)) End(t);
        }

        static void End(Tween t)
        {
            tweens.Remove(t);
            if (t.target != null) t.Complete();
        }
    }

    // DOTween's own updater: lives on the "[DOTween]" object, kept across scene loads.
    public class DOTweenComponent : MonoBehaviour
    {
        void Update() { DOTween.Step(Time.deltaTime); }
    }
}
