/*
 * Per-view component that tracks whether a view counts as shown and plays its open and close
 * animations as DOTween sequences. PlayBringIn and PlayBringBack set the shown flag at once and
 * kill any running sequence with completion. Each then builds a new sequence from the GameObject's
 * BaseSwitchViewAnim and BFDOTweenAnimation components of the matching type. When the object has
 * neither component, a scale animation is used instead. UIManager passes start and end callbacks,
 * and its close path finishes closing a view from the end callback.
 */
using System;
using System.Linq;
using UnityEngine;
using DG.Tweening;

public class SQUIPanel : MonoBehaviour
{
    [SerializeField]
    bool _isShow;

    /// <summary>
    /// When false, UIManager hides this section view whenever a view with a section container
    /// opens, even if the container lists it.
    /// </summary>
    public bool _IsKeepSectionView = true;
    public bool IsShow { get { return _isShow; } }

    public bool NotDestroyOnLoad = true;
    /// <summary>
    /// Delay in seconds that UIManager passes to PlayBringIn for this view.
    /// </summary>
    public float _ShowViewDelay;

    public string ViewShowName = string.Empty;

    float _endShowingTime;
    public Sequence bringInSequence;
    public Sequence bringBackSequence;

    /// <summary>
    /// Kill() without completion discards both sequences, so the end callback of an interrupted
    /// animation does not run; UIManager calls this each time it creates or reuses the view.
    /// </summary>
    public void Init()
    {
        if (bringInSequence != null)
        {
            bringInSequence.Kill();
        }
        bringInSequence = null;

        if (bringBackSequence != null)
        {
            bringBackSequence.Kill();
        }
        bringBackSequence = null;
    }

    public void SetShowState(bool isShow)
    {
        _isShow = isShow;
    }
     
    /// <summary>
    /// True until Time.time passes _endShowingTime.
    /// </summary>
    public bool IsInShowingAnim
    {
        get
        {
            if (Time.time - _endShowingTime > 0f)
            {
                return false;
            }

            return true;
        }
    }

    /* 共通動畫效果 START */
    public Sequence CommonViewBringinAnim()
    {
        // Scale is zeroed when the sequence is built, not when it starts, so the view stays
        // invisible during any delay before it.
        Sequence sequence = DOTween.Sequence();
        transform.localScale = Vector3.zero;

        sequence.AppendInterval(0.2f);
        // SetAutoKill applies to the whole sequence, which is then kept after completion until
        // killed. Timeline: a 0.2 s wait, then a 0.5 s scale up, 0.7 s in total.
        sequence.Append(transform.DOScale(new Vector3(1, 1, 1), 0.5f).SetEase(Ease.OutSine)).SetAutoKill(false);
        return sequence;
    }

    public Sequence CommonViewBringbackAnim()
    {
        var sequence = DOTween.Sequence();
        // A 0.5 s scale down to zero from the current scale; this sequence is also kept after
        // completion until killed.
        sequence.Append(transform.DOScale(new Vector3(0, 0, 0), 0.5f).SetEase(Ease.OutSine)).SetAutoKill(false);

        return sequence;
    }

    /* 共通動畫效果 END */

    public GameObject PlayBringIn(float delayShow, Action startAction = null, Action endAction = null)
    {
        // Marked shown before animating, so callers that check IsShow see the new state right
        // away.
        _isShow = true;


        // Kill(true) completes a running sequence before killing it, so an interrupted sequence
        // still reaches its end callback.
        if (bringBackSequence != null)
        {
            bringBackSequence.Kill(true);
        }
        if (bringInSequence != null)
        {
            bringInSequence.Kill(true);
        }
        bringInSequence = null;

        if (bringInSequence == null)
        {
            Sequence hitSequence = DOTween.Sequence();

            /*Old*/
            BaseSwitchViewAnim[] baseViewAnims = gameObject.GetComponents<BaseSwitchViewAnim>();
            if (baseViewAnims != null)
            {
                // Components are visited from last to first. Each BringIn component's sequence is
                // inserted at delayShow, so all of them start together after the delay.
                for (int idx = baseViewAnims.Length - 1; idx > -1; --idx)
                {
                    if(baseViewAnims[idx]._BFViewAnimType == BFViewAnimType.BringIn)
                    {
                        /*動畫有寫成玩跑完立刻結束 不管走完true or false*/
                        Sequence viewAnim = baseViewAnims[idx].PlayAnim(BFViewAnimType.BringIn);
                        if(viewAnim != null)
                        {
                            hitSequence.Insert(delayShow, viewAnim);
                        }
                    }
                    
                }
            }
            /*old Over*/

            /*New*/
            BFDOTweenAnimation[] bfdotWeenAnims = gameObject.GetComponents<BFDOTweenAnimation>();
            if (bfdotWeenAnims != null)
            {
                for (int animIdx = bfdotWeenAnims.Length - 1; animIdx > -1; --animIdx)
                {
                    if(bfdotWeenAnims[animIdx]._BFViewAnimType == BFViewAnimType.BringIn)
                    {
                        Tween viewAnim = bfdotWeenAnims[animIdx].tween;
                        // A finished tween is rewound to its start values so it can play again.
                        if (viewAnim != null && viewAnim.IsComplete())
                        {
                            /*把動畫轉到froms */
                            viewAnim.Rewind(true);
                        }

                        if (viewAnim != null)
                        {
							hitSequence.Insert(delayShow, viewAnim).SetAutoKill(true);
                        }
                    }
                }
            }
            /*New Over*/

            if
            (    (baseViewAnims != null && baseViewAnims.Length > 0)
              || (bfdotWeenAnims != null && bfdotWeenAnims.Length > 0)
            )
            {

            }
            else
            {
                // The fallback runs only when the object has no component of either kind;
                // components of the other animation type alone leave the sequence empty. Example:
                // with delayShow 0.3, the fallback's own 0.2 s wait gives a scale up from 0.5 s to
                // 1.0 s.
                hitSequence.Insert(delayShow, CommonViewBringinAnim());
            }

            bringInSequence = hitSequence;
            if (bringInSequence != null)
            {
                // startAction runs when the sequence starts playing, and endAction when it
                // completes, including completion forced by a later Kill(true).
                bringInSequence.OnStart(() =>
                {
                    if (startAction != null)
                    {
                        startAction();
                    }
                })
                .OnComplete(() =>
                {
                    if (endAction != null)
                    {
                        endAction();
                    }
                });
            }

            bringInSequence.Play();

        }
        else
        {
            //如果BringIn 中途又被請求 Rewind 回來播放
            if (bringInSequence != null)
            {
                bringInSequence.OnStart(() =>
                {
                    if (startAction != null)
                    {
                        startAction();
                    }
                })
                .OnComplete(() =>
                {
                    if (endAction != null)
                    {
                        endAction();
                    }
                });
            }
            bringInSequence.Rewind(true);
            bringInSequence.Play();
        }

        // Always returns null.
        return null;
    }

    public GameObject PlayBringBack(Action startAction, Action endAction)
    {
        // Marked hidden at once; UIManager's close path reads this flag when the end callback
        // runs, to decide whether to deactivate the object.
        _isShow = false;

        if (bringInSequence != null)
        {
            bringInSequence.Kill(true);
        }
        if (bringBackSequence != null)
        {
            bringBackSequence.Kill(true);
        }
        bringBackSequence = null;

        if (bringBackSequence == null)
        {
            Sequence hisSequence = DOTween.Sequence();

            /*Old*/
            BaseSwitchViewAnim[] baseViewAnims = gameObject.GetComponents<BaseSwitchViewAnim>();
            if (baseViewAnims != null)
            {
                // Every BringBack component's sequence is joined, so they all play in parallel
                // from time 0, with no delay.
                for (int idx = baseViewAnims.Length - 1; idx > -1; --idx)
                {
                    if (baseViewAnims[idx]._BFViewAnimType == BFViewAnimType.BringBack)
                    {
						/*動畫有寫成玩跑完立刻結束 不管走完true or false*/
						Sequence viewAnim = baseViewAnims[idx].PlayAnim(BFViewAnimType.BringBack);
                        if (viewAnim != null)
                        {
                            hisSequence.Join(viewAnim);
                        }
                    }
                }
            }
            /*Old Over*/


            /*New*/
            BFDOTweenAnimation[] bfdotWeenAnims = gameObject.GetComponents<BFDOTweenAnimation>();
            if (bfdotWeenAnims != null)
            {
                for (int animIdx = bfdotWeenAnims.Length - 1; animIdx > -1; --animIdx)
                {
                    if (bfdotWeenAnims[animIdx]._BFViewAnimType == BFViewAnimType.BringBack)
                    {
                        Tween viewAnim = bfdotWeenAnims[animIdx].tween;
                        if (viewAnim != null && viewAnim.IsComplete())
                        {
                        }

                        if (viewAnim != null)
                        {
							hisSequence.Join(viewAnim).SetAutoKill(true);
						}
                    }
                }
            }
            /*New Over*/
            if
            (
                (baseViewAnims != null && baseViewAnims.Length > 0)
              || (bfdotWeenAnims != null && bfdotWeenAnims.Length > 0)
            )
            {

            }
            else
            {
                // Same fallback rule as PlayBringIn: it is used only when the object has neither
                // component type, and it starts at once.
                hisSequence.Insert(0f, CommonViewBringbackAnim());
            }


            bringBackSequence = hisSequence;
            if (bringBackSequence != null)
            {
                bringBackSequence.OnStart(() =>
                {
                    if (startAction != null)
                    {
                        startAction();
                    }
                })
                .OnComplete(() =>
                {
                    if (endAction != null)
                    {
                        endAction();
                    }
                });
            }

			bringBackSequence.Play();
        }
        else
        {
			if (bringBackSequence != null)
			{
				bringBackSequence.OnStart(() =>
				{
					if (startAction != null)
					{
						startAction();
					}
				})
				.OnComplete(() =>
				{
					if (endAction != null)
					{
						endAction();
					}
				});
			}
			bringInSequence.Rewind(true);
			bringBackSequence.Play();
        }

        return null;
    }


    public void UpdateViewName()
    {
    }

    public void SetViewName(string name)
    {
        // Only stored; OpenStackInternal calls this when a title name is given.
        ViewShowName = name;
    }
}
