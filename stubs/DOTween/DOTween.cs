// Stand-in for DOTween (DG.Tweening): tweens and sequences that interpolate with their ease, driven by
// the engine stand-in's loop (Engine.OnFrame). Only the members the game calls.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease { Linear, InSine, OutSine, InOutSine, OutQuad, OutBack }

    public enum LoopType { Restart, Yoyo }

    public static class DOTween
    {
        internal static List<Tween> active = new List<Tween>();

        static DOTween()
        {
            Engine.OnFrame += Update;
            Engine.OnReset += () => active.Clear();
        }

        public static Sequence Sequence()
        {
            return Add(new Sequence());
        }

        internal static T Add<T>(T t) where T : Tween
        {
            active.Add(t);
            return t;
        }

        /// <summary>
        /// Top-level tweens advance in creation order, so each reads its start value on its first
        /// update after the ones made before it. New tweens wait for the next frame.
        /// </summary>
        static void Update()
        {
            foreach (Tween t in active.ToArray())
            {
                if (t.killed || t.sequence != null) continue;
                if (t.Dead) { t.Kill(); continue; }
                t.Goto(t.elapsed + Time.deltaTime);
                if (t.done) t.Kill();
            }
        }

        internal static float Evaluate(Ease ease, float k)
        {
            switch (ease)
            {
                case Ease.Linear: return k;
                case Ease.InSine: return 1 - Mathf.Cos(k * Mathf.PI / 2);
                case Ease.OutSine: return Mathf.Sin(k * Mathf.PI / 2);
                case Ease.InOutSine: return -0.5f * (Mathf.Cos(Mathf.PI * k) - 1);
                case Ease.OutBack: k -= 1; return k * k * (2.70158f * k + 1.70158f) + 1;
                default: return -k * (k - 2);
            }
        }
    }

    public class Tween
    {
        internal float duration, elapsed;
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal TweenCallback onComplete;
        internal object target;
        internal Sequence sequence;
        internal bool started, done, killed;

        internal float FullDuration { get { return loops < 0 ? float.PositiveInfinity : duration * loops; } }
        internal bool Dead { get { Object o = target as Object; return target != null && !o; } }

        /// <summary>Moves to time t of the whole run (loops included); reaching the end completes.</summary>
        internal void Goto(float t)
        {
            if (!started) { started = true; Startup(); }
            elapsed = Mathf.Min(t, FullDuration);
            int loop = duration > 0 ? (int)(elapsed / duration) : 0;
            if (loops >= 0 && loop >= loops) loop = loops - 1;
            Apply(loop, duration > 0 ? elapsed - loop * duration : 0);
            if (!done && elapsed >= FullDuration)
            {
                done = true;
                if (onComplete != null) onComplete();
            }
        }

        internal virtual void Startup() { }
        internal virtual void Apply(int loop, float position) { }
        internal virtual void Rewind() { }

        public void Kill(bool complete = false)
        {
            // As in DOTween, a tween that loops for ever cannot be completed.
            if (complete && !killed && loops >= 0) Goto(FullDuration);
            killed = true;
            DOTween.active.Remove(this);
        }
    }

    public class Tweener : Tween
    {
        internal System.Func<System.Action<float>> setup;
        System.Action<float> set;

        internal override void Startup()
        {
            set = setup();
        }

        internal override void Apply(int loop, float position)
        {
            if (loopType == LoopType.Yoyo && loop % 2 == 1) position = duration - position;
            set(duration > 0 ? DOTween.Evaluate(ease, position / duration) : 1);
        }

        internal override void Rewind()
        {
            if (started) set(0);
            done = false;
        }
    }

    public class Sequence : Tween
    {
        class Item { public float at; public Tween tween; public TweenCallback callback; public bool fired; }

        List<Item> items = new List<Item>();
        float lastInsert;
        int currentLoop;

        public Sequence()
        {
            // Sequence.Apply never reads ease, so SetEase on a Sequence changes nothing in this
            // stub, whereas DOTween applies the ease to the whole Sequence timeline.
            ease = Ease.Linear;
        }

        internal Sequence Insert(float at, Tween tween, TweenCallback callback)
        {
            if (tween != null)
            {
                tween.sequence = this;
                DOTween.active.Remove(tween);
            }
            lastInsert = at;
            items.Add(new Item { at = at, tween = tween, callback = callback });
            duration = Mathf.Max(duration, at + (tween != null ? tween.FullDuration : 0));
            return this;
        }

        public Sequence Append(Tween t) { return Insert(duration, t, null); }
        public Sequence Join(Tween t) { return Insert(lastInsert, t, null); }
        public Sequence Insert(float atPosition, Tween t) { return Insert(atPosition, t, null); }
        public Sequence AppendInterval(float interval) { duration += interval; return this; }
        public Sequence AppendCallback(TweenCallback callback) { return Insert(duration, null, callback); }
        public Sequence InsertCallback(float atPosition, TweenCallback callback) { return Insert(atPosition, null, callback); }

        /// <summary>
        /// Runs the items up to the position, in the order they were added. A new loop first ends the
        /// previous one, then puts the tweens back to their start values (last first).
        /// </summary>
        internal override void Apply(int loop, float position)
        {
            // loopType is not read here, so a Yoyo Sequence replays forward on every loop, whereas
            // DOTween plays alternate Yoyo loops of a Sequence backwards.
            if (loop != currentLoop)
            {
                Run(duration);
                for (int i = items.Count - 1; i >= 0; i--)
                {
                    items[i].fired = false;
                    if (items[i].tween != null) items[i].tween.Rewind();
                }
                currentLoop = loop;
            }
            Run(position);
        }

        void Run(float position)
        {
            foreach (Item item in items)
            {
                if (position < item.at) continue;
                if (item.callback != null)
                {
                    if (!item.fired) { item.fired = true; item.callback(); }
                }
                else if (!item.tween.done && !item.tween.killed && !item.tween.Dead)
                {
                    item.tween.Goto(position - item.at);
                }
            }
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween { t.loops = loops; t.loopType = loopType; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
        /// <summary>Tweens play from their creation and nothing pauses them, so this only hands the tween back.</summary>
        public static T Play<T>(this T t) where T : Tween { return t; }
    }

    public static class ShortcutExtensions
    {
        static Tweener To(object target, float duration, System.Func<System.Action<float>> setup)
        {
            return DOTween.Add(new Tweener { target = target, duration = duration, setup = setup });
        }

        static float Lerp(float a, float b, float k) { return a + (b - a) * k; }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            return To(target, duration, () => { Vector3 s = target.localPosition; return k => target.localPosition = s + (endValue - s) * k; });
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration)
        {
            return To(target, duration, () =>
            {
                float s = target.localPosition.x;
                return k => { Vector3 p = target.localPosition; p.x = Lerp(s, endValue, k); target.localPosition = p; };
            });
        }

        /// <summary>Turns each axis the short way round to the end angles.</summary>
        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration)
        {
            return To(target, duration, () =>
            {
                Vector3 s = target.localEulerAngles;
                Vector3 d = new Vector3(Mathf.DeltaAngle(s.x, endValue.x), Mathf.DeltaAngle(s.y, endValue.y), Mathf.DeltaAngle(s.z, endValue.z));
                return k => target.localEulerAngles = s + d * k;
            });
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return To(target, duration, () => { Vector3 s = target.localScale; return k => target.localScale = s + (endValue - s) * k; });
        }

        public static Tweener DOScaleX(this Transform target, float endValue, float duration)
        {
            return To(target, duration, () =>
            {
                float s = target.localScale.x;
                return k => { Vector3 v = target.localScale; v.x = Lerp(s, endValue, k); target.localScale = v; };
            });
        }

        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            return To(target, duration, () =>
            {
                float s = target.color.a;
                return k => { Color c = target.color; c.a = Lerp(s, endValue, k); target.color = c; };
            });
        }

        /// <summary>Kills the tweens started on this target (not those held by sequences); returns how many.</summary>
        public static int DOKill(this Component target, bool complete = false)
        {
            List<Tween> tweens = DOTween.active.FindAll(t => t.target == (object)target);
            foreach (Tween t in tweens) t.Kill(complete);
            return tweens.Count;
        }
    }
}
