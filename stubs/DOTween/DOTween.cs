// Stand-in for DOTween (DG.Tweening), which cannot be had here: linear tweens advanced each frame by the
// scaled delta from a hidden MonoBehaviour, as DOTween's own are.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public delegate void TweenCallback<in T>(T value);

    public enum RotateMode
    {
        Fast,
        FastBeyond360
    }

    public class Tween
    {
        internal UnityEngine.Object target;
        internal float duration;
        internal float delay;
        internal float elapsed;
        internal Func<Action<float>> begin;
        internal Action<float> apply;
        internal TweenCallback onComplete;
        internal bool killed;

        // Stops the tween without calling OnComplete.
        public void Kill()
        {
            killed = true;
        }
    }

    public class Tweener : Tween
    {
    }

    public static class TweenSettingsExtensions
    {
        public static T SetDelay<T>(this T tween, float delay) where T : Tween
        {
            tween.delay = delay;
            return tween;
        }

        public static T OnComplete<T>(this T tween, TweenCallback action) where T : Tween
        {
            tween.onComplete = action;
            return tween;
        }
    }

    internal class DOTween : MonoBehaviour
    {
        internal static readonly List<Tween> tweens = new List<Tween>();
        private static DOTween runner;

        internal static Tweener To(UnityEngine.Object target, float duration, Func<Action<float>> begin)
        {
            if (runner == null)
            {
                GameObject gameObject = new GameObject("[DOTween]");
                DontDestroyOnLoad(gameObject);
                runner = gameObject.AddComponent<DOTween>();
            }
            Tweener tween = new Tweener { target = target, duration = duration, begin = begin };
            tweens.Add(tween);
            return tween;
        }

        private void Update()
        {
            foreach (Tween tween in tweens.ToList())
            {
                if (tween.killed || (!(tween.target is null) && tween.target == null))
                {
                    tweens.Remove(tween);
                    continue;
                }

                float delta = Time.deltaTime;
                if (tween.delay > 0f)
                {
                    tween.delay -= delta;
                    if (tween.delay > 0f)
                    {
                        continue;
                    }
                    delta = -tween.delay;
                }

                if (tween.apply == null)
                {
                    tween.apply = tween.begin();
                }
                tween.elapsed += delta;
                // Progress is linear here, whereas DOTween eases by default with Ease.OutQuad, so
                // in-between values differ while end values match.
                float t = tween.duration <= 0f ? 1f : Math.Min(1f, tween.elapsed / tween.duration);
                tween.apply(t);
                if (t >= 1f)
                {
                    tweens.Remove(tween);
                    tween.onComplete?.Invoke();
                }
            }
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return To(target, duration, () => target.localScale, value => target.localScale = value, (from, t) => Vector3.Lerp(from, new Vector3(endValue, endValue, endValue), t));
        }

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return To(target, duration, () => target.position, value => target.position = value, (from, t) => Vector3.Lerp(from, endValue, t));
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration)
        {
            return To(target, duration, () => target.localPosition.x, value => target.localPosition = new Vector3(value, target.localPosition.y, target.localPosition.z), (from, t) => from + (endValue - from) * t);
        }

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            // The RotateMode argument is ignored, and Euler angles are lerped one by one. In
            // DOTween, Fast mode turns the shortest way round and never beyond 360°.
            return To(target, duration, () => target.localRotation.eulerAngles, value => target.localRotation = Quaternion.Euler(value.x, value.y, value.z), (from, t) => Vector3.Lerp(from, endValue, t));
        }

        public static Tweener DOColor(this SpriteRenderer target, Color endValue, float duration)
        {
            return To(target, duration, () => target.color, value => target.color = value, (from, t) => Color.Lerp(from, endValue, t));
        }

        public static Tweener DOColor(this RawImage target, Color endValue, float duration)
        {
            return To(target, duration, () => target.color, value => target.color = value, (from, t) => Color.Lerp(from, endValue, t));
        }

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return To(target, duration, () => target.alpha, value => target.alpha = value, (from, t) => from + (endValue - from) * t);
        }

        // The start value is read when the tween begins, after its delay.
        private static Tweener To<T>(UnityEngine.Object target, float duration, Func<T> getter, Action<T> setter, Func<T, float, T> valueAt)
        {
            return DOTween.To(target, duration, () =>
            {
                T from = getter();
                return t => setter(valueAt(from, t));
            });
        }
    }

    public static class DOVirtual
    {
        public static Tweener Float(float from, float to, float duration, TweenCallback<float> onVirtualUpdate)
        {
            return DOTween.To(null, duration, () => t => onVirtualUpdate(from + (to - from) * t));
        }
    }
}
