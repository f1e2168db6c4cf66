using Xunit;

/// <summary>Characters: each one's stats and skills, an upgrade paid with coins and medals, and its refusals.</summary>
public class CharacterTests
{
    // The item buttons are clones of one template: the name finds the first (Swordsman, 100), the path the last (Dragon Mage, 501).
    const string FirstItem = "click cItemBtn(Clone)";
    const string LastItem = "click CharView/charList/cItemBtn(Clone)";

    [Fact]
    public void SelectShowsStatsAndUpgradeSpendsCoinsAndMedalsUntilCoinsRunShort()
    {
        HostRun run = HostRun.PastIntro(("Level_Number0", 12), ("jinbi", 150), ("Xunzhang_100", 6));
        string output = run.Play(HostRun.ToMainScreen, new[]
        {
            "click GameView/characterBtn", "wait 1", "show",
            LastItem, "show",
            FirstItem, "click CharView/skills/skill1Btn", "show",
            "click CharView/discription/containerBtn", "click CharView/upgradeBtn", "wait 1.2", "show",
            "click CharView/upgradeBtn", "wait 0.3", "show",
        });

        string[] shows = HostRun.Shows(output);
        Assert.Contains("views: CharView", shows[0]);
        Assert.Contains("CharView/nameText: Swordsman", shows[0]);
        Assert.Contains("CharView/levelText: 1", shows[0]);
        Assert.Contains("CharView/hpRow/hpText: 1000", shows[0]);
        Assert.Contains("CharView/physicRow/physicText: 60", shows[0]);
        Assert.Contains("CharView/xunzhang/xunzhangText: 6/2", shows[0]);
        Assert.Contains("CharView/needJinbiText: 100 / 150", shows[0]);
        // a magic character shows magic attack in place of physical attack
        Assert.Contains("CharView/nameText: Dragon Mage", shows[1]);
        Assert.Contains("CharView/magicRow/magicText: 40", shows[1]);
        Assert.DoesNotContain("physicRow", shows[1]);
        Assert.Contains("CharView/nameText: Swordsman", shows[2]);
        Assert.Contains("CharView/discription/skillNameText: Whirlwind", shows[2]);
        // level 2: stats rise, 2 medals and 100 coins spent
        Assert.Contains("CharView/levelText: 2", shows[3]);
        Assert.Contains("CharView/hpRow/hpText: 1250", shows[3]);
        Assert.Contains("CharView/physicRow/physicText: 75", shows[3]);
        Assert.Contains("CharView/xunzhang/xunzhangText: 4/4", shows[3]);
        Assert.Contains("CharView/needJinbiText: 200 / 50", shows[3]);
        // 50 coins are too few for the next 200
        Assert.Contains("CharView/tip/tipName: Not enough coins", shows[4]);
        Assert.Contains("CharView/levelText: 2", shows[4]);

        Assert.Equal(2, run.Int("100level"));
        Assert.Equal(50, run.Int("jinbi"));
        Assert.Equal(4, run.Int("Xunzhang_100"));
    }

    [Fact]
    public void APremiumCharacterIsBoughtWithGemsAfterALockedOneWasShown()
    {
        // No level cleared: the first character shows locked; the premium character 102 (third item) costs 50 gems.
        HostRun run = HostRun.PastIntro(("Level_Number0", 0), ("zuanshi", 100));
        run.Play(HostRun.ToMainScreen, new[] { "click GameView/characterBtn", "wait 1", "click CharView/charList/cItemBtn(Clone)#3", "click CharView/upgradeBtn", "wait 0.3" });
        Assert.Equal(1, run.Int("102buy"));
        Assert.Equal(50, run.Int("zuanshi"));
    }

    [Fact]
    public void UpgradeResultsDoneTooFewCoinsMaxLevelAndTooFewMedals()
    {
        // 0 done, then 1 too few coins (Swordsman); 3 too few medals (Dragon Mage)
        HostRun run = HostRun.PastIntro(("Level_Number0", 60), ("jinbi", 150), ("Xunzhang_100", 6));
        string output = run.Play(HostRun.ToMainScreen, new[]
        {
            "click GameView/characterBtn", "wait 1",
            "click CharView/upgradeBtn", "wait 1.2", "show",
            "click CharView/upgradeBtn", "wait 0.3", "show",
            "click CharView/tip/okTipBtn", LastItem, "click CharView/upgradeBtn", "wait 0.3", "show",
        });
        string[] shows = HostRun.Shows(output);
        Assert.Contains("CharView/levelText: 2", shows[0]);
        Assert.DoesNotContain("tipName", shows[0]);
        Assert.Contains("CharView/tip/tipName: Not enough coins", shows[1]);
        Assert.Contains("CharView/nameText: Dragon Mage", shows[2]);
        Assert.Contains("CharView/tip/tipName: Not enough medals", shows[2]);
        Assert.Equal(2, run.Int("100level"));
        Assert.Equal(1, run.Int("501level"));
        Assert.Equal(50, run.Int("jinbi"));
        Assert.Equal(4, run.Int("Xunzhang_100"));

        // 2 max level: the hint, nothing spent
        HostRun max = HostRun.PastIntro(("Level_Number0", 12), ("jinbi", 1000), ("Xunzhang_100", 20), ("100level", 5));
        string atMax = max.Play(HostRun.ToMainScreen, new[] { "click GameView/characterBtn", "wait 1", "click CharView/upgradeBtn", "wait 0.3", "show" });
        Assert.Contains("LableHint/Text: Max level", atMax);
        Assert.Equal(5, max.Int("100level"));
        Assert.Equal(1000, max.Int("jinbi"));
        Assert.Equal(20, max.Int("Xunzhang_100"));
    }
}
