// Small working stand-in for the DOTween tween library (core: tweens, sequences, eases, settings),
// own code written from the game's calls. Tweens advance once a frame on SceneRunner.FrameUpdate.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease
    {
        Linear,
        OutQuad,
        OutSine,
        OutCubic
    }

    /// <summary>
    /// Base of every tween: delay, loops, ease, update mode, the completion and kill callbacks and
    /// the linked object.
    /// Loops are "restart" loops: every loop plays again from the recorded start values.
    /// </summary>
    public abstract class Tween
    {
        internal float delay;
        internal int loops = 1;
        internal Ease ease = Ease.Linear;
        internal bool independentUpdate;
        internal TweenCallback onComplete;
        internal TweenCallback onKill;
        internal GameObject link;
        internal bool active = true;      // false once killed, completed or appended to a sequence

        private float _delayElapsed;
        private float _position;          // time inside the current loop
        private int _completedLoops;
        private bool _started;

        internal Tween()
        {
            DOTween.Register(this);
        }

        /// <summary>Length of one loop in seconds, without the delay.</summary>
        internal abstract float Duration { get; }

        /// <summary>False when a target this tween animates has been destroyed.</summary>
        internal abstract bool TargetsAlive();

        /// <summary>Records start values the first time the tween plays; later calls keep them.</summary>
        internal abstract void Begin();

        /// <summary>Shows the state at the given eased fraction (0..1) of one loop.</summary>
        internal abstract void Render(float easedFraction);

        /// <summary>Called when a new loop starts over.</summary>
        internal virtual void Restart()
        {
        }

        internal void RenderProgress(float fraction)
        {
            Render(Evaluate(ease, fraction));
        }

        /// <summary>Moves the tween on by dt seconds; true when its last loop has finished.</summary>
        internal bool Advance(float dt)
        {
            if (_delayElapsed < delay)
            {
                _delayElapsed += dt;
                if (_delayElapsed < delay)
                {
                    return false;
                }
                dt = _delayElapsed - delay;
            }
            if (!_started)
            {
                _started = true;
                Begin();
            }
            float duration = Duration;
            while (true)
            {
                if (duration > 0f)
                {
                    _position += dt;
                    if (_position < duration)
                    {
                        RenderProgress(_position / duration);
                        return false;
                    }
                    dt = _position - duration;
                }
                RenderProgress(1f);
                _completedLoops++;
                if (loops >= 0 && _completedLoops >= loops)
                {
                    return true;
                }
                _position = 0f;
                Restart();
                if (duration <= 0f)
                {
                    // A zero-length looping tween plays one loop a frame.
                    return false;
                }
            }
        }

        internal static float Evaluate(Ease ease, float t)
        {
            if (t <= 0f)
            {
                return 0f;
            }
            if (t >= 1f)
            {
                return 1f;
            }
            switch (ease)
            {
                case Ease.OutQuad:
                    return 1f - (1f - t) * (1f - t);
                case Ease.OutSine:
                    return System.MathF.Sin(t * System.MathF.PI / 2f);
                case Ease.OutCubic:
                    float u = 1f - t;
                    return 1f - u * u * u;
                default:
                    return t;
            }
        }
    }

    /// <summary>A tween of one value of one target, made by the shortcut extension methods.</summary>
    public class Tweener : Tween
    {
        private readonly UnityEngine.Object _target;
        private readonly float _duration;
        private readonly System.Action _capture;
        private readonly System.Action<float> _apply;
        private bool _captured;

        internal Tweener(UnityEngine.Object target, float duration, System.Action capture, System.Action<float> apply)
        {
            _target = target;
            _duration = duration;
            _capture = capture;
            _apply = apply;
            ease = Ease.OutQuad; // DOTween's default ease; a Sequence's own ease stays Linear
        }

        internal override float Duration
        {
            get { return _duration; }
        }

        internal override bool TargetsAlive()
        {
            return _target != null;
        }

        internal override void Begin()
        {
            if (!_captured)
            {
                _captured = true;
                _capture();
            }
        }

        internal override void Render(float easedFraction)
        {
            _apply(easedFraction);
        }
    }

    /// <summary>Plays appended tweens one after another; the appended tweens no longer run on their own.</summary>
    public sealed class Sequence : Tween
    {
        private readonly List<Tween> _children = new List<Tween>();
        private readonly List<bool> _done = new List<bool>();

        internal Sequence()
        {
        }

        public Sequence Append(Tween tween)
        {
            if (tween != null)
            {
                tween.active = false;
                _children.Add(tween);
                _done.Add(false);
            }
            return this;
        }

        internal override float Duration
        {
            get
            {
                float total = 0f;
                foreach (Tween child in _children)
                {
                    total += child.delay + child.Duration;
                }
                return total;
            }
        }

        internal override bool TargetsAlive()
        {
            foreach (Tween child in _children)
            {
                if (!child.TargetsAlive())
                {
                    return false;
                }
            }
            return true;
        }

        internal override void Begin()
        {
        }

        internal override void Restart()
        {
            for (int i = 0; i < _done.Count; i++)
            {
                _done[i] = false;
            }
        }

        internal override void Render(float easedFraction)
        {
            // At the very end every child is finished, whatever the float sums say.
            float time = easedFraction >= 1f ? float.PositiveInfinity : easedFraction * Duration;
            float slotStart = 0f;
            for (int i = 0; i < _children.Count; i++)
            {
                Tween child = _children[i];
                float local = time - slotStart - child.delay;
                if (local < 0f)
                {
                    return;
                }
                if (!_done[i])
                {
                    child.Begin();
                    float duration = child.Duration;
                    float fraction = duration > 0f ? System.Math.Min(local / duration, 1f) : 1f;
                    child.RenderProgress(fraction);
                    _done[i] = fraction >= 1f;
                    if (!_done[i])
                    {
                        return;
                    }
                }
                slotStart += child.delay + child.Duration;
            }
        }
    }

    public static class DOTween
    {
        private static readonly List<Tween> Running = new List<Tween>();
        private static bool _hooked;

        public static Sequence Sequence()
        {
            return new Sequence();
        }

        internal static void Register(Tween tween)
        {
            if (!_hooked)
            {
                _hooked = true;
                SceneRunner.FrameUpdate += Update;
                SceneRunner.Cleared += Running.Clear;
            }
            Running.Add(tween);
        }

        private static void Update()
        {
            float scaled = Time.deltaTime;
            float unscaled = Time.unscaledDeltaTime;
            // Callbacks may start new tweens; those wait for the next frame.
            foreach (Tween tween in Running.ToArray())
            {
                if (!tween.active)
                {
                    continue;
                }
                // A destroyed target or linked object kills the tween, as DOTween's safe mode and link do.
                if (!tween.TargetsAlive() || (!ReferenceEquals(tween.link, null) && tween.link == null))
                {
                    tween.active = false;
                    tween.onKill?.Invoke();
                    continue;
                }
                if (tween.Advance(tween.independentUpdate ? unscaled : scaled))
                {
                    tween.active = false;
                    if (tween.onComplete != null)
                    {
                        tween.onComplete();
                    }
                    // A completed tween is killed, so its kill callback follows.
                    tween.onKill?.Invoke();
                }
            }
            Running.RemoveAll(t => !t.active);
        }
    }

    /// <summary>Chainable settings; each returns the tween it was called on.</summary>
    public static class TweenSettings
    {
        public static T SetEase<T>(this T tween, Ease ease) where T : Tween
        {
            tween.ease = ease;
            return tween;
        }

        /// <summary>-1 loops for ever.</summary>
        public static T SetLoops<T>(this T tween, int loops) where T : Tween
        {
            tween.loops = loops < 0 ? -1 : System.Math.Max(loops, 1);
            return tween;
        }

        /// <summary>true: unscaled time, so the tween runs while Time.timeScale is 0.</summary>
        public static T SetUpdate<T>(this T tween, bool isIndependentUpdate) where T : Tween
        {
            tween.independentUpdate = isIndependentUpdate;
            return tween;
        }

        public static T SetDelay<T>(this T tween, float delay) where T : Tween
        {
            tween.delay = System.Math.Max(delay, 0f);
            return tween;
        }

        public static T OnComplete<T>(this T tween, TweenCallback action) where T : Tween
        {
            tween.onComplete = action;
            return tween;
        }

        public static T OnKill<T>(this T tween, TweenCallback action) where T : Tween
        {
            tween.onKill = action;
            return tween;
        }

        /// <summary>The tween is killed when gameObject is destroyed.</summary>
        public static T SetLink<T>(this T tween, GameObject gameObject) where T : Tween
        {
            tween.link = gameObject;
            return tween;
        }
    }
}
