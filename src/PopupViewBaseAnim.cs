/*
 * Normal snaps the scale to (0, 0.8, 1) and then expands it to (1, 1, 1) over 1 second with
 * OutExpo. BringBack shrinks the scale to zero over 0.5 seconds with OutSine. The method returns
 * null when the inspector type and curType differ or are neither of these.
 */
using UnityEngine;
using DG.Tweening;

public class PopupViewBaseAnim : BaseSwitchViewAnim
{
    public override Sequence PlayAnim(BFViewAnimType curType)
    {

        if (_BFViewAnimType == BFViewAnimType.Normal && curType == BFViewAnimType.Normal)
        {
            Sequence s = DOTween.Sequence();
            //default
            transform.transform.localScale = new Vector3(0, 0.8f, 1);
            Tweener t1 = transform.DOScale(new Vector3(1, 1, 1), 1).SetEase(Ease.OutExpo).SetAutoKill(false);
            s.Append(t1);

            return s;
        }
        else if (_BFViewAnimType == BFViewAnimType.BringBack && curType == BFViewAnimType.BringBack)
        {
            Sequence s = DOTween.Sequence();
            Tweener t1 = transform.DOScale(new Vector3(0, 0, 0), 0.5f).SetEase(Ease.OutSine);
            s.Append(t1).SetAutoKill(false);

            return s;
        }
        else
        {
            return null;
        }

    }
}
