/*
 * A Normal and a BringBack component on the same GameObject cooperate through fromScale. Playing
 * BringBack records the current local scale, and playing Normal copies that value and tweens back
 * to it over Duration. For the restore to work, BringBack must have played before Normal.
 */
using UnityEngine;
using DG.Tweening;

public class NoneSwitchViewAnim : BaseSwitchViewAnim
{
    public float Duration;
    //动画缩放
    public Vector3 fromScale = Vector3.one;

    public override Sequence PlayAnim(BFViewAnimType curType)
    {

        if (_BFViewAnimType == BFViewAnimType.Normal && curType == BFViewAnimType.Normal)
        {
            Sequence s = DOTween.Sequence();
            //default
            NoneSwitchViewAnim[] animScript = this.gameObject.GetComponents<NoneSwitchViewAnim>();

            CanvasGroup group = this.gameObject.GetComponent<CanvasGroup>();
            if (group != null)
            {
                // The CanvasGroup is made fully opaque at once rather than faded.
                group.alpha = 1;
            }

            if (animScript != null && animScript.Length > 0)
            {
                // GetComponents includes this component. If several components carry BringBack,
                // the last one found wins; if none do, the inspector fromScale is kept.
                for (int i = 0; i < animScript.Length; i++)
                {
                    if (animScript[i]._BFViewAnimType == BFViewAnimType.BringBack)
                    {
                        fromScale = animScript[i].fromScale;
                    }
                }
                //默认是BringBack类型的一个 getCompent 这个类， 如果有多个模式情况下，需要单独指定Component
            }
            Tweener t1 = this.transform.DOScale(fromScale, Duration).SetEase(Ease.OutSine);
            s.Append(t1).SetAutoKill(false);
            return s;
        }
        else if (_BFViewAnimType == BFViewAnimType.BringBack && curType == BFViewAnimType.BringBack)
        {
            Sequence s = DOTween.Sequence();
            // Tweening to the scale already held adds no motion; the sequence only lasts Duration
            // while the scale is stored for Normal.
            fromScale = this.transform.localScale;
            Tweener t1 = this.transform.DOScale(fromScale, Duration).SetEase(Ease.OutSine);
            s.Append(t1).SetAutoKill(false);
            return s;
        }
        else
        {
            return null;
        }

    }
}
