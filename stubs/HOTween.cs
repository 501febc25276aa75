// Stand-in for the HOTween tweening package (Holoville.HOTween): moves a transform's position or
// rotation (Euler angles) linearly over simulated time, ends exactly on the target, then calls back.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Holoville.HOTween
{
    /// <summary>
    /// Queues tweens in To; Engine.Frame steps them once a frame through Tick.
    /// </summary>
    public enum EaseType { Linear, EaseOutQuart, EaseInOutBounce }
    public enum LoopType { Restart, Yoyo }
    public delegate void TweenCallback();

    public class TweenParms
    {
        internal string prop;
        internal Vector3 value;
        internal bool relative;
        internal LoopType loop;
        internal TweenCallback done;

        public TweenParms Prop(string name, object value, bool relative = false)
        {
            prop = name;
            this.value = (Vector3)value;
            this.relative = relative;
            return this;
        }
        public TweenParms Ease(EaseType ease) => this;
        /// <summary>
        /// The count is ignored, so a Restart tween plays once and a Yoyo tween goes out and back
        /// once, whereas HOTween repeats count times.
        /// </summary>
        public TweenParms Loops(int count, LoopType type) { loop = type; return this; }
        public TweenParms OnComplete(TweenCallback callback) { done = callback; return this; }
    }

    public static class HOTween
    {
        internal class Tween { public Transform target; public TweenParms p; public Vector3 from, to; public float time, duration; }
        internal static List<Tween> tweens = new List<Tween>();

        public static void To(object target, float duration, TweenParms p)
        {
            Transform t = (Transform)target;
            Vector3 from = p.prop == "rotation" ? t.eulerAngles : t.position;
            tweens.Add(new Tween { target = t, p = p, from = from, to = p.relative ? from + p.value : p.value, duration = duration });
        }

        internal static void Tick(float dt)
        {
            foreach (Tween tw in tweens.ToArray())
            {
                if (tw.target == null) { tweens.Remove(tw); continue; }
                tw.time += dt;
                float k = Math.Min(1, tw.time / tw.duration);
                bool yoyo = tw.p.loop == LoopType.Yoyo, end = k >= 1;
                if (yoyo) k = k < 0.5f ? 2 * k : 2 - 2 * k;
                Vector3 v = end ? (yoyo ? tw.from : tw.to) : Vector3.Lerp(tw.from, tw.to, k);
                if (tw.p.prop == "rotation") tw.target.rotation = Quaternion.Euler(v); else tw.target.position = v;
                if (!end) continue;
                tweens.Remove(tw);
                tw.p.done?.Invoke();
            }
        }
    }
}
