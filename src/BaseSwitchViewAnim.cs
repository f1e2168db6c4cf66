/*
 * Base for transition components that build a DOTween Sequence for each view animation type.
 */
using UnityEngine;
using DG.Tweening;

public abstract class BaseSwitchViewAnim : MonoBehaviour {

    //首次播放该界面动画的类型
    public BFViewAnimType _BFViewAnimType;

    public abstract Sequence PlayAnim(BFViewAnimType curType);
}
