// Small working stand-in for the DOTween tween library (shortcut extension methods on Transform,
// RectTransform, Camera and Image), own code written from the game's calls.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class TweenShortcuts
    {
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 start = Vector3.zero;
            return new Tweener(target, duration,
                () => start = target.localScale,
                t => target.localScale = Lerp(start, endValue, t));
        }

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 start = Vector3.zero;
            return new Tweener(target, duration,
                () => start = target.position,
                t => target.position = Lerp(start, endValue, t));
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 start = Vector3.zero;
            return new Tweener(target, duration,
                () => start = target.localPosition,
                t => target.localPosition = Lerp(start, endValue, t));
        }

        /// <summary>Interpolates euler angles, the shortest way round on each axis.</summary>
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 start = Vector3.zero;
            Vector3 change = Vector3.zero;
            return new Tweener(target, duration,
                () =>
                {
                    start = target.eulerAngles;
                    change = new Vector3(ShortestAngle(start.x, endValue.x), ShortestAngle(start.y, endValue.y),
                        ShortestAngle(start.z, endValue.z));
                },
                t => target.eulerAngles = start + change * t);
        }

        /// <summary>
        /// Swings the scale around its start value: vibrato half-swings whose size shrinks to nothing;
        /// elasticity (0..1) is how far the swings go back past the start. Ends on the start scale.
        /// </summary>
        public static Tweener DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato = 10,
            float elasticity = 1f)
        {
            Vector3 start = Vector3.zero;
            float swings = System.Math.Max(vibrato, 1);
            float back = System.Math.Clamp(elasticity, 0f, 1f);
            return new Tweener(target, duration,
                () => start = target.localScale,
                t =>
                {
                    if (t >= 1f)
                    {
                        target.localScale = start;
                        return;
                    }
                    float wave = System.MathF.Sin(t * swings * System.MathF.PI);
                    if (wave < 0f)
                    {
                        wave *= back;
                    }
                    target.localScale = start + punch * (wave * (1f - t));
                });
        }

        /// <summary>
        /// Shakes the camera: about vibrato random points a second, each strength far at first and
        /// fading out; randomness (degrees) is how far each new direction may turn from straight back.
        /// Ends where it started.
        /// </summary>
        public static Tweener DOShakePosition(this Camera target, float duration, float strength = 3f,
            int vibrato = 10, float randomness = 90f)
        {
            Vector3 start = Vector3.zero;
            Vector3[] points = null;
            return new Tweener(target, duration,
                () =>
                {
                    start = target.transform.position;
                    int count = System.Math.Max(2, (int)System.MathF.Round(vibrato * duration));
                    points = new Vector3[count + 1];
                    float angle = Random.Range(0f, 360f);
                    for (int i = 0; i < count; i++)
                    {
                        float size = strength * (1f - (float)i / count) * Random.Range(0.5f, 1f);
                        float radians = angle * System.MathF.PI / 180f;
                        points[i] = new Vector3(System.MathF.Cos(radians) * size, System.MathF.Sin(radians) * size, 0f);
                        angle += 180f + Random.Range(-randomness, randomness);
                    }
                    points[count] = Vector3.zero;
                },
                t =>
                {
                    if (t >= 1f)
                    {
                        target.transform.position = start;
                        return;
                    }
                    // Glide from the start to the first point, then from point to point.
                    float along = t * points.Length;
                    int index = (int)along;
                    Vector3 from = index == 0 ? Vector3.zero : points[index - 1];
                    target.transform.position = start + Lerp(from, points[index], along - index);
                });
        }

        public static Tweener DOColor(this Image target, Color endValue, float duration)
        {
            Color start = Color.white;
            return new Tweener(target, duration,
                () => start = target.color,
                t => target.color = Color.Lerp(start, endValue, t));
        }

        /// <summary>No snapping: the game always passes false.</summary>
        public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration,
            bool snapping = false)
        {
            Vector2 start = Vector2.zero;
            return new Tweener(target, duration,
                () => start = target.anchoredPosition,
                t => target.anchoredPosition = new Vector2(start.x + (endValue.x - start.x) * t,
                    start.y + (endValue.y - start.y) * t));
        }

        private static Vector3 Lerp(Vector3 from, Vector3 to, float t)
        {
            return new Vector3(from.x + (to.x - from.x) * t, from.y + (to.y - from.y) * t, from.z + (to.z - from.z) * t);
        }

        /// <summary>Signed turn in degrees (-180..180] that takes from onto to.</summary>
        private static float ShortestAngle(float from, float to)
        {
            float delta = (to - from) % 360f;
            if (delta > 180f)
            {
                delta -= 360f;
            }
            else if (delta <= -180f)
            {
                delta += 360f;
            }
            return delta;
        }
    }
}
