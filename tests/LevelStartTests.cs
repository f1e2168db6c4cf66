using System.Collections.Generic;
using Xunit;

/// <summary>Choosing a chapter and a level starts the fight; a level not yet unlocked, or chapter 5, starts nothing.</summary>
public class LevelStartTests
{
    public static readonly string[] ToChapter1 = { "wait 3", "click EnterView/okBtn", "wait 6", "click GameView/chapter1Btn", "wait 1" };

    /// <summary>A save past the intro with level 1 cleared on normal.</summary>
    public static HostRun SavedRun(params (string key, int value)[] more)
    {
        var ints = new List<(string, int)> { ("Level_Number0", 1) };
        ints.AddRange(more);
        return HostRun.PastIntro(ints.ToArray());
    }

    [Fact]
    public void ALevelOpensTheFightHudAndALockedOneStartsNothing()
    {
        string output = SavedRun().Play(ToChapter1, new[]
        {
            "click GameView/LevelContainer/levelItem3", "wait 5", "show",
            "click GameView/LevelContainer/levelItem2", "wait 5", "show",
            // The hero and the crystal are in the field (a click on a missing object says so).
            "click pc", "click shuijing_feng",
        });
        string[] shows = HostRun.Shows(output);

        Assert.Contains("level : 3", output);
        Assert.Contains("views: GameView, NewHintTipsView", shows[0]);
        Assert.DoesNotContain("JingshiView", shows[0]);

        Assert.Contains("views: ArmsControlView, JingshiView, NewHintTipsView", shows[1]);
        Assert.Contains("JingshiView/jingshi/valueText: 0", shows[1]);
        Assert.Contains("JingshiView/boValueText: 1/2 waves", shows[1]);
        Assert.Contains("ArmsControlView/heroBtn", shows[1]);
        Assert.DoesNotContain("no active object", output);
    }

    [Fact]
    public void AChapter2LevelStartsItsOwnWavesAndChapter5StaysClosed()
    {
        string output = SavedRun(("Level_Number0", 16)).Play(HostRun.ToMainScreen, new[]
        {
            "click GameView/chapter5Btn", "wait 1", "show",
            "click GameView/chapter2Btn", "wait 1", "click GameView/LevelContainer/levelItem5", "wait 8", "show",
        });
        string[] shows = HostRun.Shows(output);

        Assert.DoesNotContain("LevelContainer", shows[0]);
        Assert.Contains("views: ArmsControlView, JingshiView, NewHintTipsView", shows[1]);
        Assert.Contains("JingshiView/boValueText: 1/3 waves", shows[1]);
        Assert.DoesNotContain("Exception", output);
    }
}
