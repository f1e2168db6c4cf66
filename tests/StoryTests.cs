/*
 * Seeds saves and plays chapter 1 levels through the host to check the boss story and the first
 * fight's tutorials. The boss test looks for each story line after the one before it, and the
 * tutorial test plays one save twice so the second run sees the tutorial flags the first wrote.
 */
using System.Collections.Generic;
using Xunit;

/// <summary>Story and tutorials: the boss story on a boss level's last wave, and the first fight's tutorials passing once.</summary>
public class StoryTests
{
    static readonly string[] ToChapter1 = { "wait 3", "click EnterView/okBtn", "wait 6", "click GameView/chapter1Btn", "wait 1" };

    [Fact]
    public void BossLevelLastWaveShowsTheBossStoryLineByLine()
    {
        // Level_Number0 at 11 opens level 12, and the seeded newTeach flags mark those tutorials
        // as passed.
        HostRun run = new HostRun().Seed(("story_Enter", 1), ("newTeach_0", 1), ("newTeach_1", 1), ("newTeach_2", 1),
            ("newTeach_5", 1), ("newTeach_6", 1), ("newTeach_8", 1), ("newTeach_10", 1), ("Level_Number0", 11));
        List<string> lines = new List<string>(ToChapter1) { "click GameView/LevelContainer/levelItem12", "wait 8" };
        // Fight the waves (calling the next one early), then tap through the story: a tap finishes a line, the next moves on.
        for (int i = 0; i < 150; i++)
        {
            // Each of the 150 rounds (about 120 s of waits) calls the next wave early, taps the
            // story once and prints a show, so a story line is captured whichever round it appears
            // in.
            lines.AddRange(new[] { "wait 0.5", "click JingshiView/nextSpawnBtn", "click StoryView/nextBtn", "wait 0.3", "show" });
        }
        string output = run.Play(lines.ToArray());

        string[] story =
        {
            "StoryView/heroLineText: Lynn：The Wind Demon's lair is ahead.",
            "StoryView/heroLineText: Iris：Careful, its wind blades are sharp.",
            "StoryView/heroLineText: Leon：Together, we take it down!",
            "StoryView/enemyLineText: Wind Demon：Tiny humans, leave my valley!",
        };
        // Lines are searched only after the story view first opens, and the wave text must read
        // 3/3 before the first line appears.
        int at = output.IndexOf("views: ArmsControlView, JingshiView, StoryView");
        Assert.True(at > 0, "the story opens");
        Assert.Contains("JingshiView/boValueText: 3/3 waves", output.Substring(0, output.IndexOf(story[0])));
        foreach (string line in story)
        {
            int next = output.IndexOf(line, at);
            Assert.True(next > at, "in order: " + line);
            at = next;
        }
        // The final show has the story closed while JingshiView stays, so the fight goes on
        // afterwards.
        string end = output.Substring(output.LastIndexOf("> show"));
        Assert.DoesNotContain("StoryView", end);
        Assert.Contains("JingshiView", end);
    }

    [Fact]
    public void FirstFightTutorialsPassOnce()
    {
        HostRun run = new HostRun().Seed(("story_Enter", 1));
        string first = run.Play(ToChapter1, new[]
        {
            "click GameView/LevelContainer/levelItem1", "wait 8", "show",
            "click LoadingView/firstNewTeach/firstNextBtn", "wait 0.5", "click LoadingView/secondNewTeach/secondNextBtn", "wait 2", "show",
            "drag -1.5 0 2.5 0", "wait 2", "show",
            "wait 8", "show",
            "click ArmsControlView/heroBtn", "wait 1", "show",
        });
        string[] shows = first.Split("> show");
        Assert.Contains("LoadingView/firstNewTeach/zhujuecaozuoText: Drag to move the hero", shows[1]);
        Assert.Contains("TeachMoveView/titleText: Tutorial", shows[2]);
        Assert.DoesNotContain("TeachMoveView", shows[3]);
        Assert.Contains("ArmsControlView/zhujueTip/newTeachZhujueSkill: Tap to use the hero's skill", shows[4]);
        Assert.DoesNotContain("zhujueTip", shows[5]);
        // The second run's assertions rely on these flags, which the first run wrote.
        Assert.Equal(1, run.Int("newTeach_2"));
        Assert.Equal(1, run.Int("newTeach_5"));

        string second = run.Play(ToChapter1, new[]
        {
            "click GameView/LevelContainer/levelItem1", "wait 8", "click CharShowView/okBtn", "wait 12", "show",
        });
        Assert.DoesNotContain("firstNewTeach", second);
        Assert.DoesNotContain("TeachMoveView", second);
        Assert.DoesNotContain("zhujueTip", second);
        Assert.Contains("JingshiView/boValueText: 1/2 waves", second);
    }
}
