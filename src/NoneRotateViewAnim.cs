/*
 * For a matching animation type, builds a DOTween sequence that rotates the transform to local
 * Euler angles (1, 1, 1) over 0.5 seconds with OutSine. The Normal and BringBack branches build
 * the same tween.
 */
using UnityEngine;
using DG.Tweening;

public class NoneRotateViewAnim : BaseSwitchViewAnim
{
    public override Sequence PlayAnim(BFViewAnimType curType)
    {

        // Returns null unless the inspector type and curType are both Normal or both BringBack.
        if (_BFViewAnimType == BFViewAnimType.Normal && curType == BFViewAnimType.Normal)
        {
            Sequence s = DOTween.Sequence();
            //default
            NoneSwitchViewAnim[] animScript = this.gameObject.GetComponents<NoneSwitchViewAnim>();
            Tweener t1 = this.transform.DOLocalRotate(Vector3.one, 0.5f).SetEase(Ease.OutSine);
            // Append returns the sequence, so SetAutoKill(false) keeps the sequence alive after it
            // finishes so it can be replayed.
            s.Append(t1).SetAutoKill(false);

            return s;
        }
        else if (_BFViewAnimType == BFViewAnimType.BringBack && curType == BFViewAnimType.BringBack)
        {
            Sequence s = DOTween.Sequence();
            Tweener t1 = this.transform.DOLocalRotate(Vector3.one, 0.5f).SetEase(Ease.OutSine);
            s.Append(t1).SetAutoKill(false);

            return s;
        }
        else
        {
            return null;
        }

    }
}
