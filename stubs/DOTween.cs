// Stand-in for DOTween (DG.Tweening): the shortcuts, chain settings and per-frame tween runner the scripts use.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening.Core { }

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease { Unset, Linear, InBack, OutBack, InBounce, OutBounce, OutExpo, InFlash }

    public class Tween
    {
        internal object target;
        internal float duration, delay, elapsed;
        internal Ease ease;
        internal bool independent, started, alive = true;
        internal TweenCallback onComplete, onUpdate;
        internal Func<Action<float>> begin;
        Action<float> apply;

        internal void Advance(float dt)
        {
            if (delay > 0)
            {
                delay -= dt;
                if (delay > 0) return;
                dt = -delay;
                delay = 0;
            }
            Start();
            elapsed += dt;
            if (elapsed >= duration)
            {
                Complete();
                return;
            }
            apply(Evaluate(ease, elapsed / duration));
            if (onUpdate != null) onUpdate();
        }

        internal void Complete()
        {
            Start();
            alive = false;
            apply(1);
            if (onUpdate != null) onUpdate();
            if (onComplete != null) onComplete();
        }

        void Start()
        {
            if (started) return;
            started = true;
            apply = begin();
        }

        static float Evaluate(Ease e, float p)
        {
            const float s = 1.70158f;
            switch (e)
            {
                case Ease.Linear: return p;
                case Ease.InBack: return p * p * ((s + 1) * p - s);
                case Ease.OutBack: p -= 1; return p * p * ((s + 1) * p + s) + 1;
                case Ease.InBounce: return 1 - Bounce(1 - p);
                case Ease.OutBounce: return Bounce(p);
                case Ease.OutExpo: return 1 - (float)Math.Pow(2, -10 * p);
                case Ease.InFlash: return p * p;
                default: return p * (2 - p); // DOTween's default ease, OutQuad
            }
        }

        static float Bounce(float p)
        {
            const float k = 7.5625f;
            if (p < 1 / 2.75f) return k * p * p;
            if (p < 2 / 2.75f) { p -= 1.5f / 2.75f; return k * p * p + 0.75f; }
            if (p < 2.5f / 2.75f) { p -= 2.25f / 2.75f; return k * p * p + 0.9375f; }
            p -= 2.625f / 2.75f;
            return k * p * p + 0.984375f;
        }
    }

    public class Tweener : Tween { }

    public static class DOTween
    {
        static List<Tween> tweens = new List<Tween>();

        internal static Tweener Add(object target, float duration, Func<Action<float>> begin)
        {
            var t = new Tweener { target = target, duration = duration, begin = begin };
            tweens.Add(t);
            return t;
        }

        public static void Tick(float deltaTime, float unscaledDeltaTime)
        {
            foreach (var t in tweens.ToArray())
            {
                if (!t.alive) continue;
                if (t.target is UnityEngine.Object o && !o) t.alive = false;
                else t.Advance(t.independent ? unscaledDeltaTime : deltaTime);
            }
            tweens.RemoveAll(t => !t.alive);
        }

        public static void KillAll()
        {
            foreach (var t in tweens) t.alive = false;
            tweens.Clear();
        }

        public static int Kill(object target, bool complete = false)
        {
            int n = 0;
            foreach (var t in tweens.ToArray())
            {
                if (!t.alive || t.target != target) continue;
                n++;
                if (complete) t.Complete();
                else t.alive = false;
            }
            tweens.RemoveAll(t => !t.alive);
            return n;
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween { t.onUpdate = action; return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { t.independent = isIndependentUpdate; return t; }
        public static YieldInstruction WaitForCompletion(this Tween t) { return new TweenWait { tween = t }; }
    }

    class TweenWait : CustomYieldInstruction
    {
        public Tween tween;
        public override bool keepWaiting { get { return tween.alive; } }
    }

    public static class ShortcutExtensions
    {
        static float L(float a, float b, float p) { return p == 1 ? b : a + (b - a) * p; }
        static float L(float a, float b, float p, bool snap) { return snap ? (float)Math.Round(L(a, b, p)) : L(a, b, p); }
        static Vector3 L(Vector3 a, Vector3 b, float p, bool snap = false) { return new Vector3(L(a.x, b.x, p, snap), L(a.y, b.y, p, snap), L(a.z, b.z, p, snap)); }

        static float Angle(float a, float b, float p) { return p == 1 ? b : a + Mathf.DeltaAngle(a, b) * p; }

        static Vector3 Angles(Vector3 a, Vector3 b, float p) { return new Vector3(Angle(a.x, b.x, p), Angle(a.y, b.y, p), Angle(a.z, b.z, p)); }

        public static Tweener DOAnchorPos(this RectTransform t, Vector2 end, float duration, bool snapping = false)
        {
            return DOTween.Add(t, duration, () => { var a = t.anchoredPosition; return p => t.anchoredPosition = new Vector2(L(a.x, end.x, p, snapping), L(a.y, end.y, p, snapping)); });
        }

        public static Tweener DOAnchorPosX(this RectTransform t, float end, float duration, bool snapping = false)
        {
            return DOTween.Add(t, duration, () => { var a = t.anchoredPosition.x; return p => t.anchoredPosition = new Vector2(L(a, end, p, snapping), t.anchoredPosition.y); });
        }

        public static Tweener DOAnchorPosY(this RectTransform t, float end, float duration, bool snapping = false)
        {
            return DOTween.Add(t, duration, () => { var a = t.anchoredPosition.y; return p => t.anchoredPosition = new Vector2(t.anchoredPosition.x, L(a, end, p, snapping)); });
        }

        public static Tweener DOMove(this Transform t, Vector3 end, float duration, bool snapping = false)
        {
            return DOTween.Add(t, duration, () => { var a = t.position; return p => t.position = L(a, end, p, snapping); });
        }

        public static Tweener DOMoveX(this Transform t, float end, float duration, bool snapping = false)
        {
            return DOTween.Add(t, duration, () => { var a = t.position.x; return p => { var v = t.position; v.x = L(a, end, p, snapping); t.position = v; }; });
        }

        public static Tweener DORotate(this Transform t, Vector3 end, float duration)
        {
            return DOTween.Add(t, duration, () => { var a = t.eulerAngles; return p => t.eulerAngles = Angles(a, end, p); });
        }

        public static Tweener DOLocalRotate(this Transform t, Vector3 end, float duration)
        {
            return DOTween.Add(t, duration, () => { var a = t.localEulerAngles; return p => t.localEulerAngles = Angles(a, end, p); });
        }

        public static Tweener DOScale(this Transform t, float end, float duration)
        {
            return t.DOScale(new Vector3(end, end, end), duration);
        }

        public static Tweener DOScale(this Transform t, Vector3 end, float duration)
        {
            return DOTween.Add(t, duration, () => { var a = t.localScale; return p => t.localScale = L(a, end, p); });
        }

        /// <summary>
        /// This stub ignores vibrato and randomness and draws a fresh random offset on every step,
        /// scaled by strength and fading with progress. DOTween instead uses vibrato for how many
        /// shakes occur and randomness for how far each shake's direction may vary.
        /// </summary>
        public static Tweener DOShakeRotation(this Transform t, float duration, Vector3 strength, int vibrato = 10, float randomness = 90, bool fadeOut = true)
        {
            return DOTween.Add(t, duration, () =>
            {
                var a = t.localEulerAngles;
                return p =>
                {
                    float f = p == 1 ? 0 : fadeOut ? 1 - p : 1;
                    t.localEulerAngles = a + new Vector3(Shake(strength.x), Shake(strength.y), Shake(strength.z)) * f;
                };
            });
        }

        static float Shake(float s) { return s * UnityEngine.Random.Range(-1f, 1f); }

        public static Tweener DOFade(this Graphic g, float end, float duration)
        {
            return DOTween.Add(g, duration, () => { var a = g.color.a; return p => { var c = g.color; c.a = L(a, end, p); g.color = c; }; });
        }

        public static Tweener DOColor(this Graphic g, Color end, float duration)
        {
            return DOTween.Add(g, duration, () => { var a = g.color; return p => g.color = new Color(L(a.r, end.r, p), L(a.g, end.g, p), L(a.b, end.b, p), L(a.a, end.a, p)); });
        }

        public static Tweener DOFade(this CanvasGroup g, float end, float duration)
        {
            return DOTween.Add(g, duration, () => { var a = g.alpha; return p => g.alpha = L(a, end, p); });
        }

        public static Tweener DOFade(this AudioSource s, float end, float duration)
        {
            return DOTween.Add(s, duration, () => { var a = s.volume; return p => s.volume = L(a, end, p); });
        }

        public static Tweener DOValue(this Slider s, float end, float duration, bool snapping = false)
        {
            return DOTween.Add(s, duration, () => { var a = s.value; return p => s.value = L(a, end, p, snapping); });
        }

        public static Tweener DOFillAmount(this Image i, float end, float duration)
        {
            return DOTween.Add(i, duration, () => { var a = i.fillAmount; return p => i.fillAmount = L(a, end, p); });
        }

        public static Tweener DOText(this Text t, string end, float duration)
        {
            return DOTween.Add(t, duration, () => p => t.text = end.Substring(0, (int)(Math.Clamp(p, 0, 1) * end.Length)));
        }

        public static int DOKill(this Component c, bool complete = false)
        {
            return DOTween.Kill(c, complete);
        }
    }
}
