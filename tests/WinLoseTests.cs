using Xunit;

/// <summary>The end of a level: won (stars, coins, the next level) or lost, then back to the main screen.</summary>
public class WinLoseTests
{
    [Fact]
    public void AWonLevelGivesStarsAndCoinsAndOpensTheNextLevel()
    {
        HostRun run = LevelStartTests.SavedRun();
        string[] shows = HostRun.Shows(run.Play(LevelStartTests.ToChapter1, new[]
        {
            "click GameView/LevelContainer/levelItem2", "wait 110", "show",
            "click WinView/okBtn", "wait 2", "show",
            "click GameView/chapter1Btn", "wait 1", "click GameView/LevelContainer/levelItem3", "wait 8", "show",
            "wait 110", "click WinView/okBtn", "wait 2", "show",
        }));

        Assert.Contains("WinView", shows[0]);
        int coins = HostRun.Number(shows[0], "coinText");
        int gems = HostRun.Number(shows[0], "gemText");
        // Back on the main screen with the dropped coins and gems credited.
        Assert.Contains("views: GameView, NewHintTipsView", shows[1]);
        Assert.Contains("GameView/coinBtn/coinCountText: " + (100 + coins), shows[1]);
        Assert.Contains("GameView/gemBtn/gemCountText: " + (100 + gems), shows[1]);
        // Level 3 is open now and starts; its win also ends back on the main screen.
        Assert.Contains("JingshiView/boValueText: 1/2 waves", shows[2]);
        Assert.Contains("views: GameView, NewHintTipsView", shows[3]);

        Assert.Equal(HostRun.Number(shows[3], "coinCountText"), run.Int("jinbi"));
        Assert.Equal(1, run.Int("passLevel2"));
        Assert.Equal(1, run.Int("passLevel3"));
        Assert.Equal(3, run.Int("Level_Number0"));
        int stars = run.Int("0_levelStar_2");
        Assert.InRange(stars, 1, 3);
        Assert.Equal(stars + run.Int("0_levelStar_3"), run.Int("totalstar"));
    }

    [Fact]
    public void ALostLevelShowsLoseViewThenTheMainScreen()
    {
        // Level 12 on the hardest difficulty overruns the crystal.
        HostRun run = LevelStartTests.SavedRun(("difficulty", 4), ("Level_Number0", 12), ("Level_Number1", 12),
            ("Level_Number2", 12), ("Level_Number3", 12), ("Level_Number4", 12));
        string[] shows = HostRun.Shows(run.Play(LevelStartTests.ToChapter1, new[]
        {
            "click GameView/LevelContainer/levelItem12", "wait 130", "show",
            "click LoseView/okBtn", "wait 2", "show",
        }));

        Assert.Contains("LoseView", shows[0]);
        Assert.DoesNotContain("WinView", shows[0]);
        int coins = HostRun.Number(shows[0], "coinText");
        Assert.Contains("views: GameView, NewHintTipsView", shows[1]);
        Assert.Contains("GameView/coinBtn/coinCountText: " + (100 + coins), shows[1]);

        Assert.Equal(100 + coins, run.Int("jinbi"));
        Assert.Equal(-1, run.Int("passLevel12"));
        Assert.Equal(0, run.Int("4_levelStar_12"));
    }
}
