// Stand-in for DOTween's shortcuts (DG.Tweening.ShortcutExtensions and the UI module's DOFade):
// each tweens its target from the value it has when the tween starts to the end value.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        static float L(float a, float b, float k) { return k >= 1f ? b : a + (b - a) * k; }
        static Vector3 L(Vector3 a, Vector3 b, float k) { return k >= 1f ? b : a + (b - a) * k; }
        // Shortest way round per axis, as RotateMode.Fast does.
        static Vector3 Turn(Vector3 a, Vector3 b) { return new Vector3(Short(b.x - a.x), Short(b.y - a.y), Short(b.z - a.z)); }
        static float Short(float d) { d %= 360f; return d > 180f ? d - 360f : d < -180f ? d + 360f : d; }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration)
        {
            return new Tweener(target, duration, () => { float s = target.localPosition.x;
                return k => { var p = target.localPosition; p.x = L(s, endValue, k); target.localPosition = p; }; });
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            return new Tweener(target, duration, () => { float s = target.localPosition.y;
                return k => { var p = target.localPosition; p.y = L(s, endValue, k); target.localPosition = p; }; });
        }

        public static Tweener DOLocalMoveZ(this Transform target, float endValue, float duration)
        {
            return new Tweener(target, duration, () => { float s = target.localPosition.z;
                return k => { var p = target.localPosition; p.z = L(s, endValue, k); target.localPosition = p; }; });
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return new Tweener(target, duration, () => { var s = target.localScale;
                return k => target.localScale = L(s, endValue, k); });
        }

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration)
        {
            return new Tweener(target, duration, () => { var s = target.localEulerAngles; var c = Turn(s, endValue);
                return k => target.localRotation = Quaternion.Euler(k >= 1f ? endValue : s + c * k); });
        }

        // Turns the transform to face `towards` (a world point).
        public static Tweener DOLookAt(this Transform target, Vector3 towards, float duration)
        {
            return new Tweener(target, duration, () => {
                var s = target.eulerAngles; var dir = towards - target.position;
                var e = dir == Vector3.zero ? s : Quaternion.LookRotation(dir).eulerAngles; var c = Turn(s, e);
                return k => target.rotation = Quaternion.Euler(k >= 1f ? e : s + c * k); });
        }

        // DOFade on an Image or a Text: the alpha only, the colour's other channels stay as they are.
        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            return new Tweener(target, duration, () => { float s = target.color.a;
                return k => { var c = target.color; c.a = L(s, endValue, k); target.color = c; }; });
        }
    }
}
