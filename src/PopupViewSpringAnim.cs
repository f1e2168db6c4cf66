/*
 * Scales a popup in and out with back easing. Normal starts from zero and grows to full size over
 * 0.3 s with OutBack overshoot 1.3; BringBack shrinks to zero over 0.3 s with InBack 1.5. spring
 * is a separate static easing curve matching the EaseFunction signature.
 */
using UnityEngine;
using DG.Tweening;

public class PopupViewSpringAnim : BaseSwitchViewAnim
{

    public delegate float EaseFunction(float time, float duration, float overshootOrAmplitude, float period);

    public static float spring(float time, float duration, float overshootOrAmplitude, float period)
    {
        // Time is normalized and clamped to 0..1. The curve gives 0 at t=0 and 1 at t=1 and
        // overshoots in between: t=0.5 gives about (0.721 × 0.218 + 0.5) × 1.6 ≈ 1.05.
        float t = time / duration;
        t = Mathf.Clamp01(t);
        t = (Mathf.Sin(t * Mathf.PI * (0.2f + 2.5f * t * t * t)) * Mathf.Pow(1f - t, 2.2f) + t) * (1f + (1.2f) * (1f - t));
        return t;
    }

    public override Sequence PlayAnim(BFViewAnimType curType)
    {

        if (_BFViewAnimType == BFViewAnimType.Normal && curType == BFViewAnimType.Normal)
        {
            Sequence s = DOTween.Sequence();
            //default
            CanvasGroup group = this.gameObject.GetComponent<CanvasGroup>();
            transform.localScale = new Vector3(0, 0, 0);
            Tweener t1 = transform.DOScale(new Vector3(1, 1, 1), 0.3f).SetEase(Ease.OutBack, 1.3f).SetAutoKill(false);
            s.Append(t1);


            return s;
        }
        else if (_BFViewAnimType == BFViewAnimType.BringBack && curType == BFViewAnimType.BringBack)
        {
            Sequence s = DOTween.Sequence();
            CanvasGroup group = this.gameObject.GetComponent<CanvasGroup>();
            Tweener t1 = transform.DOScale(new Vector3(0, 0, 0), 0.3f).SetEase(Ease.InBack, 1.5f).SetAutoKill(false);
            s.Append(t1);
            return s;
        }
        else
        {
            return null;
        }

    }
}
