// Small working replacement for DOTween (DG.Tweening): each tween takes its value from where it is
// to the end value over the duration, on the engine's frames; a duration of 0 sets it at once.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static void DOFade(this Text target, float endValue, float duration) =>
            To(target, () => target.color.a, a => target.color.a = a, endValue, duration);

        public static void DOFade(this Image target, float endValue, float duration) =>
            To(target, () => target.color.a, a => target.color.a = a, endValue, duration);

        public static void DOFillAmount(this Image target, float endValue, float duration) =>
            To(target, () => target.fillAmount, f => target.fillAmount = f, endValue, duration);

        public static void DOLocalMoveX(this Transform target, float endValue, float duration) =>
            To(target, () => target.localPosition.x, x => target.localPosition.x = x, endValue, duration);

        public static void DOMoveX(this Transform target, float endValue, float duration) =>
            To(target, () => target.position.x, x => target.position = new Vector3(x, target.position.y, target.position.z), endValue, duration);

        public static void DOMoveY(this Transform target, float endValue, float duration) =>
            To(target, () => target.position.y, y => target.position = new Vector3(target.position.x, y, target.position.z), endValue, duration);

        static void To(Component target, Func<float> getter, Action<float> setter, float endValue, float duration)
        {
            if (duration <= 0)
            {
                setter(endValue);
                return;
            }
            float startValue = getter(), elapsed = 0;
            Engine.routines.Add(() =>
            {
                if (target == null) return false;
                elapsed += Time.deltaTime;
                // The tween here is linear in time, whereas DOTween's default ease is OutQuad, so
                // midway values differ.
                setter(startValue + (endValue - startValue) * Math.Min(1, elapsed / duration));
                return elapsed < duration;
            });
        }
    }
}
