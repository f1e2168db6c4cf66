/*
 * Gives a 0.3-second wait for Normal or BringBack. The tween runs from 0 to 1 into a setter that
 * does nothing, so the sequence only delays whoever waits on it. Mismatched types return null.
 */
using UnityEngine;
using DG.Tweening;
using DG.Tweening.Core;

public class NormalSwitchViewAnim : BaseSwitchViewAnim
{

    public override Sequence PlayAnim(BFViewAnimType curType)
    {

        if (_BFViewAnimType == BFViewAnimType.Normal && curType == BFViewAnimType.Normal)
        {
            Sequence s = DOTween.Sequence();
            s.Append(DOTween.To(t => {

            }, 0f, 1f, 0.3f));
            return s;
        }
        else if (_BFViewAnimType == BFViewAnimType.BringBack && curType == BFViewAnimType.BringBack)
        {
            Sequence s = DOTween.Sequence();
            s.Append(DOTween.To(t => {

            }, 0f, 1f, 0.3f));
            return s;
        }
        else
        {
            return null;
        }
    }
}
