/*
 * Steps a NormalAlphaViewAnim on a CanvasGroup through the engine loop: a Normal fade from alpha 0
 * must reach 1 and complete once, and a BringBack fade killed partway must keep its alpha.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.PlayerLoop;
using Xunit;

/// <summary>A view's fade runs on the frame loop to its end; a killed one stops where it is.</summary>
public class ViewAnimTests
{
    [Fact]
    public void FadeInReachesItsEndAndAKilledFadeOutStops()
    {
        EngineLoop.Reset();
        GameObject view = new GameObject("view");
        CanvasGroup group = view.AddComponent<CanvasGroup>();
        group.alpha = 0f;
        NormalAlphaViewAnim anim = view.AddComponent<NormalAlphaViewAnim>();
        anim._BFViewAnimType = BFViewAnimType.Normal;
        anim.duration = 0.3f;
        int completed = 0;

        anim.PlayAnim(BFViewAnimType.Normal).OnComplete(() => completed++);
        // 0.15 s is half the 0.3 s duration, so alpha should sit strictly between the ends.
        EngineLoop.Run(0.15f);
        Assert.InRange(group.alpha, 0.05f, 0.95f);
        EngineLoop.Run(0.5f);
        Assert.Equal(1f, group.alpha);
        Assert.Equal(1, completed);

        anim._BFViewAnimType = BFViewAnimType.BringBack;
        Sequence fadeOut = anim.PlayAnim(BFViewAnimType.BringBack);
        EngineLoop.Run(0.1f);
        fadeOut.Kill();
        float stopped = group.alpha;
        // Further time must not move a killed fade.
        EngineLoop.Run(0.5f);
        Assert.InRange(stopped, 0.05f, 0.95f);
        Assert.Equal(stopped, group.alpha);
    }
}
