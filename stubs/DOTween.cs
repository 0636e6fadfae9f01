/*
 * Stand-in for DOTween (DG.Tweening): each DO* call returns a Tweener that moves its value
 * linearly from its value at start to the end value over the duration, after its delay, in scaled
 * time, on Engine's frame loop. SetEase is kept but the motion stays linear.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease
    {
        Linear,
        InQuart,
        OutQuart,
        OutBack,
        InBack,
        InOutBack,
        OutCirc
    }

    public abstract class Tween
    {
    }

    public class Tweener : Tween
    {
        internal Component m_target;
        internal Func<Quaternion> m_get;
        internal Action<Quaternion> m_set;
        internal Quaternion m_start;
        internal Quaternion m_end;
        internal float m_duration;
        internal float m_delay;
        internal float m_elapsed;
        internal bool m_started;
        internal Ease m_ease;
        internal TweenCallback m_onComplete;

        public Tweener SetEase(Ease ease)
        {
            m_ease = ease;
            return this;
        }

        public Tweener SetDelay(float delay)
        {
            m_delay = delay;
            return this;
        }

        public Tweener OnComplete(TweenCallback action)
        {
            m_onComplete = action;
            return this;
        }

        // Jumps to the end value now and tweens back to the value held before.
        public Tweener From()
        {
            Quaternion held = m_get();
            m_set(m_end);
            m_start = m_end;
            m_end = held;
            m_started = true;
            return this;
        }
    }

    internal static class TweenManager
    {
        private static readonly List<Tweener> s_tweens = new List<Tweener>();

        internal static void Clear()
        {
            s_tweens.Clear();
        }

        // Values travel as four floats: x, y, z of a vector, or a rotation.
        internal static Tweener Add(Component target, Func<Quaternion> get, Action<Quaternion> set, Quaternion end, float duration)
        {
            Tweener t = new Tweener { m_target = target, m_get = get, m_set = set, m_end = end, m_duration = duration };
            s_tweens.Add(t);
            return t;
        }

        internal static int Kill(Component target)
        {
            return s_tweens.RemoveAll(t => t.m_target == target);
        }

        // A tween whose target is destroyed or inactive is killed.
        internal static void Update(float dt)
        {
            foreach (Tweener t in s_tweens.ToArray())
            {
                if (t.m_target == null || !t.m_target.gameObject.activeInHierarchy)
                {
                    s_tweens.Remove(t);
                    continue;
                }
                float step = dt;
                if (t.m_delay > 0)
                {
                    t.m_delay -= step;
                    if (t.m_delay > 0)
                    {
                        continue;
                    }
                    step = -t.m_delay;
                    t.m_delay = 0;
                }
                if (!t.m_started)
                {
                    t.m_started = true;
                    t.m_start = t.m_get();
                }
                t.m_elapsed += step;
                float k = t.m_duration <= 0 ? 1 : Math.Min(1, t.m_elapsed / t.m_duration);
                t.m_set(new Quaternion(
                    t.m_start.x + (t.m_end.x - t.m_start.x) * k,
                    t.m_start.y + (t.m_end.y - t.m_start.y) * k,
                    t.m_start.z + (t.m_end.z - t.m_start.z) * k,
                    t.m_start.w + (t.m_end.w - t.m_start.w) * k));
                if (k >= 1)
                {
                    s_tweens.Remove(t);
                    t.m_onComplete?.Invoke();
                }
            }
        }
    }

    public static class ShortcutExtensions
    {
        private static Quaternion Q(Vector3 v)
        {
            return new Quaternion(v.x, v.y, v.z, 0);
        }

        private static Vector3 V(Quaternion q)
        {
            return new Vector3(q.x, q.y, q.z);
        }

        public static int DOKill(this Component target)
        {
            return TweenManager.Kill(target);
        }

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return TweenManager.Add(target, () => Q(target.position), q => target.position = V(q), Q(endValue), duration);
        }

        public static Tweener DOMoveY(this Transform target, float endValue, float duration)
        {
            return TweenManager.Add(target, () => Q(target.position), q => target.position = new Vector3(target.position.x, q.y, target.position.z), Q(new Vector3(0, endValue, 0)), duration);
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            return TweenManager.Add(target, () => Q(target.localPosition), q => target.localPosition = V(q), Q(endValue), duration);
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration)
        {
            return TweenManager.Add(target, () => Q(target.localPosition), q => target.localPosition = new Vector3(q.x, target.localPosition.y, target.localPosition.z), Q(new Vector3(endValue, 0, 0)), duration);
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            return TweenManager.Add(target, () => Q(target.localPosition), q => target.localPosition = new Vector3(target.localPosition.x, q.y, target.localPosition.z), Q(new Vector3(0, endValue, 0)), duration);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return TweenManager.Add(target, () => Q(target.localScale), q => target.localScale = V(q), Q(endValue), duration);
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return DOScale(target, new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration)
        {
            return TweenManager.Add(target, () => target.rotation, q => target.rotation = Normalized(q), Quaternion.Euler(endValue.x, endValue.y, endValue.z), duration);
        }

        public static Tweener DOFade(this Image target, float endValue, float duration)
        {
            return Fade(target, endValue, duration);
        }

        public static Tweener DOFade(this Text target, float endValue, float duration)
        {
            return Fade(target, endValue, duration);
        }

        private static Tweener Fade(Graphic target, float endValue, float duration)
        {
            return TweenManager.Add(target, () => new Quaternion(target.color.a, 0, 0, 0), q => target.color = new Color(target.color.r, target.color.g, target.color.b, q.x), new Quaternion(endValue, 0, 0, 0), duration);
        }

        private static Quaternion Normalized(Quaternion q)
        {
            float n = (float)Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
            return n == 0 ? Quaternion.identity : new Quaternion(q.x / n, q.y / n, q.z / n, q.w / n);
        }
    }
}
