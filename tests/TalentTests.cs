using System.Collections.Generic;
using UnityEngine;
using Valsania.Manager;
using Valsania.Talent;
using Xunit;

/// <summary>Talents: learned and upgraded with gems and talent stones, and acting in a fight.</summary>
public class TalentTests
{
    [Fact]
    public void UpgradeSpendsGemsAndStonesRefusesWithoutStonesAndActsInAFight()
    {
        // cooldown cut at level 3 with the 5 tier-3 stones it needs; self-cure at level 1 without tier-1 stones
        HostRun run = HostRun.PastIntro(("zuanshi", 500), ("talentLevelCDCoolDownTalent", 3), ("Talent_CDCoolDownTalent_3", 5),
            ("talentLevelSelfCureTalent", 1));
        string output = run.Play(HostRun.ToMainScreen, new[]
        {
            "click GameView/talentBtn", "wait 1", "click TalentView/talents/CDCoolDownTalent", "show",
            "click TalentView/upgradeBtn", "wait 0.5", "show",
            "click TalentView/talents/SelfCureTalent", "click TalentView/upgradeBtn", "wait 0.5", "show",
            "click TalentView/tip/tipOKBtn", "click TalentView/okBtn", "wait 1",
            // level 1; the hero's first skill has a 12 s cooldown, cut by a quarter at talent level 4
            "click GameView/chapter1Btn", "wait 1", "click GameView/LevelContainer/levelItem1", "wait 8",
            "click CharShowView/okBtn", "wait 5", "click ArmsControlView/heroBtn", "wait 0.1", "show",
        });

        string[] shows = HostRun.Shows(output);
        Assert.Contains("TalentView/nameText: Cooldown cut", shows[0]);
        Assert.Contains("TalentView/zuanshiText: 80/500", shows[0]);
        Assert.Contains("TalentView/tianfushi/tianfushiText: 5/5", shows[0]);
        // level 4 is the top: no further cost
        Assert.Contains("TalentView/zuanshiText: Max level", shows[1]);
        Assert.Contains("TalentView/nameText: Self-cure", shows[2]);
        Assert.Contains("TalentView/tip/tipName: Not enough talent stones", shows[2]);
        Assert.Contains("TalentView/zuanshiText: 40/420", shows[2]);
        Assert.Contains("ArmsControlView/heroBtn/Text: 9", shows[3]);

        Assert.Equal(4, run.Int("talentLevelCDCoolDownTalent"));
        Assert.Equal(1, run.Int("talentLevelSelfCureTalent"));
        Assert.Equal(420, run.Int("zuanshi"));
        Assert.Equal(0, run.Int("Talent_CDCoolDownTalent_3"));
    }

    [Fact]
    public void BloodThirstGivesEachLevelsOwnBuff()
    {
        UnityEngine.PlayerLoop.EngineLoop.Reset();
        Valsania.Entity.CharacterEntity unit = FightTests.Unit();
        unit.buffController = new Valsania.Components.BuffController { entity = unit };

        new BloodThirstyTalent { talentLevel = 4 }.Deal(new TalentModel { data = new object[] { unit } });
        Assert.Equal(20033, unit.buffController.stateBuffList[0].model.id);
    }

    [Fact]
    public void CanUpgradeReadyTooFewGemsNotOpenMaxAndTooFewStones()
    {
        PlayerPrefs.SetInt("talentLevelRootTalent", 0);
        RootTalent node = new RootTalent();
        node.OnInit();
        node.upgradeMonengList = new List<int> { 20, 40, 60, 80 };
        CoinManager coins = CoinManager.GetInstance();
        void Has(int gems, int level, int stones)
        {
            coins.SetCoin(CoinType.zuanshi, gems);
            coins.SetTalentStone(TalentType.RootTalent, level, stones - coins.GetTalentStone(TalentType.RootTalent, level));
        }

        // level 0 needs no stone, only its gems
        node.talentLevel = 0;
        Has(20, 1, 0);
        Assert.Equal(0, node.CanUpgrade());
        Has(19, 1, 0);
        Assert.Equal(1, node.CanUpgrade());
        // levels 1, 2, 3 need 3, 4, 5 stones of their tier, checked before the gems
        node.talentLevel = 1;
        Has(0, 1, 2);
        Assert.Equal(4, node.CanUpgrade());
        Has(40, 1, 3);
        Assert.Equal(0, node.CanUpgrade());
        node.talentLevel = 3;
        Has(80, 3, 4);
        Assert.Equal(4, node.CanUpgrade());
        Has(80, 3, 5);
        Assert.Equal(0, node.CanUpgrade());
        // no gem cost for the level: not open
        node.upgradeMonengList = new List<int> { 20, 40 };
        node.talentLevel = 2;
        Assert.Equal(2, node.CanUpgrade());
        node.talentLevel = 4;
        Assert.Equal(3, node.CanUpgrade());
    }
}
