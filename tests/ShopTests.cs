using System.Linq;
using UnityEngine.Purchasing;
using Valsania.Manager;
using Xunit;

/// <summary>The shop: chests, coins for gems and gems for stars, paid from the player's gems and stars; gem packs are
/// store purchases; a video gives gems.</summary>
public class ShopTests
{
    [Fact]
    public void ChestsCoinsAndStarsAreBoughtAndTooFewGemsOnlyHint()
    {
        // past the story and tutorials, five levels passed, 150 gems and 30 stars
        HostRun run = HostRun.PastIntro(("Level_Number0", 5), ("zuanshi", 150), ("totalstar", 30));
        string output = run.Play(HostRun.ToMainScreen, new[]
        {
            "click GameView/shopBtn", "wait 1", "show",
            "click medalChest", "wait 1.5", "click ShopView/baoxiang", "wait 0.3",
            "click stoneChest", "wait 1.5", "click ShopView/baoxiang", "wait 0.3",
            "click coins500", "wait 0.5", "show", "wait 2",
            "click starsForGems", "wait 0.5", "show", "wait 2",
            "click medalChest", "wait 0.3", "show",
            "click gems60", "wait 0.3", "show",
        });

        string[] shows = HostRun.Shows(output);
        Assert.Contains("views: ShopView", shows[0]);
        Assert.Contains("ShopView/gemText: 150", shows[0]);
        Assert.Contains("ShopView/articles/medalChest/zuanshiPayText: 50", shows[0]);
        // medal chest 50 and stone chest 80 gems, then 10 gems for 500 coins
        Assert.Contains("ShopView/gemText: 10", shows[1]);
        Assert.Contains("ShopView/coinText: 600", shows[1]);
        Assert.Contains("ShopView/baoxiang/rewardCoinText: + 500", shows[1]);
        // 10 stars for 20 gems
        Assert.Contains("ShopView/gemText: 30", shows[2]);
        Assert.Contains("ShopView/starText: 20", shows[2]);
        Assert.Contains("ShopView/baoxiang/rewardGemText: + 20", shows[2]);
        // 30 gems are too few for the medal chest
        Assert.Contains("LableHint/Text: Not enough gems", shows[3]);
        Assert.Contains("ShopView/gemText: 30", shows[3]);
        // a gem pack is a store purchase, and there is no store
        Assert.Contains("LableHint/Text: OnPurchaseFailed : PurchasingUnavailable", shows[4]);
        Assert.Contains("ShopView/gemText: 30", shows[4]);

        Assert.Equal(30, run.Int("zuanshi"));
        Assert.Equal(600, run.Int("jinbi"));
        Assert.Equal(20, run.Int("totalstar"));
        int medals = new[] { 100, 101, 102, 200, 201, 300, 301, 400, 401, 500, 501 }.Sum(t => run.Int("Xunzhang_" + t));
        Assert.Equal(5, medals);
        int stones = 0;
        for (int type = 0; type < 22; type++)
        {
            for (int level = 1; level <= 3; level++)
            {
                stones += run.Int("Talent_" + (Valsania.Manager.TalentType)type + "_" + level);
            }
        }
        Assert.Equal(5, stones);

        // A paid pack, played in this process, where the test's own call makes the store stand-in pay.
        UnityEngine.PlayerLoop.EngineLoop.Reset();
        UnityEngine.PlayerPrefs.Folder = HostRun.PastIntro().PrefsDir;
        Program.BuildScene();
        foreach (string line in HostRun.ToMainScreen.Concat(new[] { "click GameView/gemBtn", "wait 1" }))
        {
            Program.Run(line);
        }
        int gems = CoinManager.GetInstance().GetCoin(CoinType.zuanshi);
        IAPButton.storePays = true;
        try
        {
            Program.Run("click gems320");
        }
        finally
        {
            IAPButton.storePays = false;
        }

        Assert.Equal(gems + 350, CoinManager.GetInstance().GetCoin(CoinType.zuanshi));
        Assert.Equal(gems + 350, UnityEngine.PlayerPrefs.GetInt("zuanshi"));
    }

    [Fact]
    public void AVideoGivesTenGems()
    {
        HostRun run = HostRun.PastIntro(("zuanshi", 40));
        string output = run.Play(HostRun.ToMainScreen, new[] { "click GameView/videoBtn", "wait 1", "show" });

        Assert.Contains("GameView/gemBtn/gemCountText: 50", HostRun.Shows(output)[0]);
        Assert.Contains("GameCenter: ReportScore zuanshi_count", output);
        Assert.Equal(1, run.Int("watch_movie_count"));
    }
}
