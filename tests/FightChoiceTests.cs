using Xunit;

/// <summary>
/// In-fight choices paid in jingshi: a guard slot's two careers, the hero's switch panel and a move
/// order, the crystal's skill steps. Jingshi comes only from kills, so each run plays a fight long
/// enough for them (a level-5 hero holds the crystal meanwhile).
/// </summary>
public class FightChoiceTests
{
    static HostRun Save(int levelNumber)
    {
        return HostRun.PastIntro(("Level_Number0", levelNumber), ("100level", 5));
    }

    static string[] Start(int level)
    {
        return new[] { "wait 3", "click EnterView/okBtn", "wait 6", "click GameView/chapter1Btn", "wait 1",
            "click GameView/LevelContainer/levelItem" + level, "wait 2", "click CharShowView/okBtn", "wait 1" };
    }

    static int Jingshi(string show)
    {
        return HostRun.Number(show, "jingshi/valueText");
    }

    [Fact]
    public void SlotCrystalAndHeroChoicesSpendJingshi()
    {
        const string slot = "tap -4.5 2.8", item1 = "click SwitchCareerView/container/item1/btn";
        string a = Save(11).Play(Start(11), new[] {
            "drag -1.5 1.2 -1.5 0.4", "wait 0.5", "show",
            "click SwitchZhujueView/container/item3/btn", "wait 1", "click pc_tianlong",
            "tap 0.5 -3", "wait 2", "show",
            "tap 0.5 -2.2", "wait 0.5", "show",
            slot, "wait 0.5", "show",
            item1, "wait 1.5", "show",
            slot, "wait 0.5", "show",
            "wait 60", slot, "wait 0.5", "show",
            item1, "show",
            "wait 1.5", slot, "wait 0.5", "show" });
        string[] s = HostRun.Shows(a);

        // The hero dragged on its slot offers the three heroes; a terrain tap sends it there.
        Assert.Contains("SwitchZhujueView/container/item3/cantUseJingshiText", s[0]);
        // That locked hero can't be picked.
        Assert.Contains("no active object: pc_tianlong", a);
        Assert.DoesNotContain("SwitchZhujueView", s[1]);
        Assert.Contains("SwitchZhujueView", s[2]);

        // A slot shows its two careers with their costs; with no jingshi: the hint and no guard.
        Assert.Contains("item1/cantUseJingshiText: 60", s[3]);
        Assert.Contains("item2/cantUseJingshiText: 70", s[3]);
        Assert.Contains("Not enough crystals", s[4]);
        Assert.Equal(0, Jingshi(s[4]));
        Assert.Contains("item1/cantUseJingshiText: 60", s[5]);

        // After kills: buying the first career costs 60 and makes it the slot's current guard.
        int before = Jingshi(s[6]);
        Assert.True(before >= 60, s[6]);
        Assert.Contains("item1/jingshiText: 60", s[6]);
        Assert.Equal(before - 60, Jingshi(s[7]));
        Assert.Contains("item1/jingshiText: 60", s[8]);
        Assert.True(Jingshi(s[8]) < 60, s[8]);

        string b = Save(12).Play(Start(12), new[] {
            "tap -6.5 1", "wait 0.5", "show",
            "click ShuijingSkillView/container/track2/talentBtn", "wait 0.5", "show",
            "wait 60", "click StoryView/nextBtn", "click StoryView/nextBtn", "click StoryView/nextBtn",
            "wait 10", "click StoryView/nextBtn", "click StoryView/nextBtn", "click StoryView/nextBtn",
            "wait 50", "tap -6.5 1", "wait 0.5", "show",
            "click ShuijingSkillView/container/track2/talentBtn", "show",
            "wait 0.5", "tap -6.5 1", "wait 0.5", "show" });
        s = HostRun.Shows(b);

        // The crystal's two tracks start at 120; with no jingshi: the hint and nothing bought.
        Assert.Contains("track1/cost: 120", s[0]);
        Assert.Contains("track2/cost: 120", s[0]);
        Assert.Contains("Not enough crystals", s[1]);
        Assert.Equal(0, Jingshi(s[1]));

        // After kills: a step plays the crystal's skill, costs 120, and the track's next step costs 150.
        before = Jingshi(s[2]);
        Assert.True(before >= 120, s[2]);
        Assert.Equal(before - 120, Jingshi(s[3]));
        string bought = b.Substring(b.IndexOf("> click ShuijingSkillView/container/track2/talentBtn", b.IndexOf("> wait 50")) + 2).Split("\n> ")[0];
        Assert.DoesNotContain("未解锁", bought);
        Assert.DoesNotContain("Exception", bought);
        Assert.Contains("track2/cost: 150", s[4]);
        Assert.Contains("track1/cost: 120", s[4]);
    }
}
