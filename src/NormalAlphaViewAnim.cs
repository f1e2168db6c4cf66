/*
 * Fades the CanvasGroup on this GameObject: Normal goes to alpha 1 and BringBack to alpha 0, each
 * over duration (0.08 s by default) with OutSine. Other type combinations return null.
 */
using UnityEngine;
using DG.Tweening;

public class NormalAlphaViewAnim : BaseSwitchViewAnim
{
    public float duration = 0.08f;

    public override Sequence PlayAnim(BFViewAnimType curType)
    {
        if (_BFViewAnimType == BFViewAnimType.Normal && curType == BFViewAnimType.Normal)
        {
            Sequence s = DOTween.Sequence();
            //default
            NoneSwitchViewAnim[] animScript = this.gameObject.GetComponents<NoneSwitchViewAnim>();
            CanvasGroup group = this.gameObject.GetComponent<CanvasGroup>();
            // Without a CanvasGroup, an empty but non-null sequence is returned instead of null.
            if (group != null)
            {
                Tweener t1 = group.DOFade(1, duration).SetEase(Ease.OutSine);
                s.Append(t1).SetAutoKill(false);
            }

            return s;
        }
        else if (_BFViewAnimType == BFViewAnimType.BringBack && curType == BFViewAnimType.BringBack)
        {
            Sequence s = DOTween.Sequence();
            CanvasGroup group = this.gameObject.GetComponent<CanvasGroup>();
            if (group != null)
            {
                Tweener t1 = group.DOFade(0, duration).SetEase(Ease.OutSine);
                s.Append(t1).SetAutoKill(false);
            }


            return s;
        }
        else
        {
            return null;
        }

    }

}
