/*
 * Normal squashes the transform to scale (0, 0.8, 1) and expands it to (1, 1, 1) over 1 second.
 * BringBack shrinks it to zero over 1 second. Both use OutExpo and are kept alive after they
 * finish, and mismatched types return null.
 */
using UnityEngine;
using DG.Tweening;

public class QuickUseViewAnim : BaseSwitchViewAnim
{
    public float Duration;
    //动画缩放
    public Vector3 fromScale = Vector3.one;

    public override Sequence PlayAnim(BFViewAnimType curType)
    {

        if (_BFViewAnimType == BFViewAnimType.Normal && curType == BFViewAnimType.Normal)
        {
           
            Sequence s = DOTween.Sequence();

            transform.transform.localScale = new Vector3(0, 0.8f, 1);
            Tweener t1 = transform.DOScale(new Vector3(1, 1, 1), 1f).SetEase(Ease.OutExpo).SetAutoKill(false); ;
            s.Append(t1);

            return s;
        }
        else if (_BFViewAnimType == BFViewAnimType.BringBack && curType == BFViewAnimType.BringBack)
        {

            Sequence s = DOTween.Sequence();
            var tmp = this.transform.GetComponent<RectTransform>();
            Tweener t1 = this.transform.DOScale(new Vector3(0, 0, 0), 1f).SetEase(Ease.OutExpo).SetAutoKill(false);
            s.Append(t1);

            return s;
        }
        else
        {
            return null;
        }

    }
}
