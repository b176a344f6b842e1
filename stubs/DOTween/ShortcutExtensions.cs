// Stand-in for DOTween's shortcut and settings extensions (DG.Tweening.ShortcutExtensions,
// ShortcutExtensions46, TweenSettingsExtensions): the ones the game calls. Each shortcut tweens one
// property of its target from the value it has when the tween starts; DOKill stops the target's
// tweens without completing them.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.Play(target, () => target.position, x => target.position = x, endValue, duration, Vector3.Lerp);
        }

        public static Tweener DOMoveY(this Transform target, float endValue, float duration)
        {
            return DOTween.Play(target, () => target.position.y, y => target.position = new Vector3(target.position.x, y, target.position.z), endValue, duration, Mathf.Lerp);
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            return DOTween.Play(target, () => target.localPosition.y, y => target.localPosition = new Vector3(target.localPosition.x, y, target.localPosition.z), endValue, duration, Mathf.Lerp);
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return DOTween.Play(target, () => target.localScale, x => target.localScale = x, Vector3.one * endValue, duration, Vector3.Lerp);
        }

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.Play(target, () => target.rotation, x => target.rotation = x, Quaternion.Euler(endValue), duration, Nlerp);
        }

        // Shakes the local rotation around its start value by up to punch degrees, vibrato times,
        // and ends where it began.
        public static Tweener DOPunchRotation(this Transform target, Vector3 punch, float duration, int vibrato, float elasticity)
        {
            // elasticity is ignored in this stub, unlike DOTween, where it sets how far the shake
            // swings back past the start.
            return DOTween.Play(target, () => target.localRotation, x => target.localRotation = x, Quaternion.identity, duration,
                (start, end, t) => start * Quaternion.Euler(punch * ((float)Math.Sin(t * vibrato * Math.PI) * (1f - t))));
        }

        public static int DOKill(this Component target)
        {
            return DOTween.Kill(t => t.target != null && ReferenceEquals(t.target, target));
        }

        static Quaternion Nlerp(Quaternion a, Quaternion b, float t)
        {
            if (a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w < 0f)
            {
                b = new Quaternion(-b.x, -b.y, -b.z, -b.w);
            }
            Quaternion q = new Quaternion(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t, a.w + (b.w - a.w) * t);
            float length = Mathf.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
            return new Quaternion(q.x / length, q.y / length, q.z / length, q.w / length);
        }
    }

    public static class ShortcutExtensions46
    {
        public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration)
        {
            return DOTween.Play(target, () => target.anchoredPosition, x => target.anchoredPosition = x, endValue, duration, Vector2.Lerp);
        }

        /// <summary>
        /// snapping is ignored in this stub, unlike DOTween, which rounds the tweened value to
        /// whole numbers when it is true.
        /// </summary>
        public static Tweener DOAnchorPosX(this RectTransform target, float endValue, float duration, bool snapping)
        {
            return DOTween.Play(target, () => target.anchoredPosition.x, x => target.anchoredPosition = new Vector2(x, target.anchoredPosition.y), endValue, duration, Mathf.Lerp);
        }

        public static Tweener DOSizeDelta(this RectTransform target, Vector2 endValue, float duration)
        {
            return DOTween.Play(target, () => target.sizeDelta, x => target.sizeDelta = x, endValue, duration, Vector2.Lerp);
        }

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return DOTween.Play(target, () => target.alpha, x => target.alpha = x, endValue, duration, Mathf.Lerp);
        }

        public static Tweener DOColor(this Image target, Color endValue, float duration)
        {
            return DOTween.Play(target, () => target.color, x => target.color = x, endValue, duration,
                (a, b, t) => new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t));
        }

        public static Tweener DOFillAmount(this Image target, float endValue, float duration)
        {
            return DOTween.Play(target, () => target.fillAmount, x => target.fillAmount = x, endValue, duration, Mathf.Lerp);
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            t.loops = loops;
            return t;
        }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.loops = loops;
            t.loopType = loopType;
            return t;
        }

        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onUpdate = action;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }
    }
}
