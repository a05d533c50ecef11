// Stand-in for DOTween: tweens of a transform's position and a canvas group's alpha, sequences,
// delays and completion callbacks, advanced once a frame by the host's player loop.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// This stub offers only two ease values; DOTween's Ease has many more, such as OutQuad and
    /// InOutSine.
    /// </summary>
    public enum Ease { Unset, Linear }

    public class Tween
    {
        internal float duration, delay, elapsed;
        internal bool playing = true, complete;
        internal Action onComplete;
        private readonly Func<float> getter;
        private readonly Action<float> setter;
        private readonly float end;
        private float start;
        private bool begun;

        internal Tween(Func<float> getter, Action<float> setter, float end, float duration)
        {
            (this.getter, this.setter, this.end, this.duration) = (getter, setter, end, duration);
            DOTween.tweens.Add(this);
        }

        protected Tween() => DOTween.tweens.Add(this);

        public bool IsPlaying() => playing && !complete;

        public void Play() => playing = true;

        public void Kill() => DOTween.tweens.Remove(this);

        public void Restart()
        {
            Goto(0);
            playing = true;
        }

        internal virtual void Goto(float time)
        {
            if (time < delay)
            {
                begun = false;
                elapsed = time;
                complete = false;
                return;
            }
            if (!begun)
                start = getter();
            begun = true;
            var t = duration <= 0 ? 1 : Math.Min(1, (time - delay) / duration);
            setter(start + (end - start) * t);
            elapsed = time;
            complete = t >= 1;
        }

        internal void Advance(float deltaTime)
        {
            if (!playing || complete)
                return;
            Goto(elapsed + deltaTime);
            if (complete)
                onComplete?.Invoke();
        }
    }

    public class Sequence : Tween
    {
        private readonly List<(float at, Tween tween)> tweens = new List<(float, Tween)>();

        public Sequence Append(Tween tween)
        {
            DOTween.tweens.Remove(tween);
            tweens.Add((duration, tween));
            duration += tween.delay + tween.duration;
            return this;
        }

        internal override void Goto(float time)
        {
            if (time == 0)
                tweens.ForEach(entry => entry.tween.Goto(-1));
            foreach (var (at, tween) in tweens.Where(entry => time >= entry.at))
                tween.Goto(time - at);
            elapsed = time;
            complete = time >= duration;
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> tweens = new List<Tween>();

        public static Sequence Sequence() => new Sequence();

        internal static void Update(float deltaTime)
        {
            foreach (var tween in tweens.ToList())
                tween.Advance(deltaTime);
        }
    }

    public static class TweenExtensions
    {
        /// <summary>
        /// The ease is ignored here, so every tween in this stub runs linearly. In DOTween, SetEase
        /// changes the interpolation curve, and tweens use OutQuad by default rather than linear.
        /// </summary>
        public static T SetEase<T>(this T tween, Ease ease) where T : Tween => tween;

        public static T SetDelay<T>(this T tween, float delay) where T : Tween
        {
            tween.delay = delay;
            return tween;
        }

        public static T OnComplete<T>(this T tween, Action action) where T : Tween
        {
            tween.onComplete = action;
            return tween;
        }

        public static T Pause<T>(this T tween) where T : Tween
        {
            tween.playing = false;
            return tween;
        }

        public static Tween DOFade(this CanvasGroup target, float endValue, float duration) =>
            new Tween(() => target.alpha, value => target.alpha = value, endValue, duration);

        public static Tween DOMove(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = default;
            return new Tween(() =>
            {
                from = target.position;
                return 0;
            }, t => target.position = from + (endValue - from) * t, 1, duration);
        }
    }
}
