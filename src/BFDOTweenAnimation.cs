using UnityEngine;
using DG.Tweening;

/// <summary>
/// 界面打开/关闭时播放的一段补间动画. SQUIPanel collects the ones on a view's object and plays
/// tween inside its BringIn or BringBack sequence, as _BFViewAnimType says; tween must be set
/// (kept alive, not auto-killed) by whoever adds the component.
/// </summary>
public class BFDOTweenAnimation : MonoBehaviour
{
    public BFViewAnimType _BFViewAnimType;

    public Tween tween;
}
