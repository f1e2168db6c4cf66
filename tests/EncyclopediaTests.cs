/*
 * Writes a click script for the encyclopedia and plays it with HostRun. The script opens every
 * character listed in the character config, then one special skill, the enemy pages, the strategy
 * tips, and finally goes back. The output is split at each "> show", and each piece is checked
 * against what that snapshot should show.
 */
using System.IO;
using System.Linq;
using Xunit;

/// <summary>The encyclopedia: characters and their skills, enemies by scene, strategy tips, back to the main screen.</summary>
public class EncyclopediaTests
{
    [Fact]
    public void CharactersEnemiesAndTipsThenBack()
    {
        // The first two lines and any blank lines are skipped; column 1 of each row is the
        // character name. Item i of the list is expected to show the i-th name.
        string[] names = File.ReadAllLines(Path.Combine(TestSetup.RepoRoot, "Assets/Resources/config/character_info.txt"))
            .Skip(2).Where(l => l.Length > 0).Select(l => l.Split('\t')[1]).ToArray();
        var lines = new System.Collections.Generic.List<string> {
            "wait 3", "click EnterView/okBtn", "wait 6", "click baikeBtn", "wait 1", "click BaikeView/characterBtn", "wait 1" };
        for (int i = 1; i <= names.Length; i++)
        {
            lines.AddRange(new[] { "click CharacterBaikeView/item" + i, "show" });
        }
        lines.AddRange(new[] {
            "click CharacterBaikeView/item1", "click CharacterBaikeView/specialSkillIcon", "show",
            "click CharacterBaikeView/okBtn", "wait 1", "click BaikeView/enemyBtn", "wait 1", "show",
            "click EnemyBaikeView/enemy4", "show",
            "click EnemyBaikeView/page2", "click EnemyBaikeView/enemy4", "show",
            "click EnemyBaikeView/nextPageBtn", "click EnemyBaikeView/nextPageBtn", "click EnemyBaikeView/nextPageBtn",
            "click EnemyBaikeView/nextPageBtn", "click EnemyBaikeView/enemy4", "show",
            "click EnemyBaikeView/okBtn", "wait 1", "click BaikeView/tipBtn", "wait 1", "click StrategyTipsView/lastBtn", "show",
            "click StrategyTipsView/nextBtn", "click StrategyTipsView/nextBtn", "click StrategyTipsView/nextBtn",
            "click StrategyTipsView/nextBtn", "click StrategyTipsView/nextBtn", "show",
            "click StrategyTipsView/lastBtn", "show",
            "click StrategyTipsView/okBtn", "wait 1", "click BaikeView/okBtn", "wait 1", "show" });

        HostRun run = new HostRun().Seed(("story_Enter", 1), ("newTeach_0", 1));
        string output = run.Play(lines.ToArray());
        // shows[0] is the text before the first "> show", so the k-th show is shows[k]. That is
        // why the checks below use shows[i + 1].
        string[] shows = output.Split("> show");

        Assert.DoesNotContain("Exception", output);
        for (int i = 0; i < names.Length; i++)
        {
            Assert.Contains("CharacterBaikeView/nameText: " + names[i] + "\n", shows[i + 1]);
        }
        // The detail panel shows the hero's description under its name.
        Assert.Contains("CharacterBaikeView/discText: A hero: the Swordsman.", shows[1]);
        // The show after the special skill comes right after the names. With 3 names, shows 1 to 3
        // are characters, show 4 is the skill, and show 5 is the first enemy page.
        int s = names.Length + 1;
        Assert.Contains("CharacterBaikeView/skillDisc: Casts Hero Strike.", shows[s]);
        Assert.Contains("EnemyBaikeView/nameText: slime", shows[s + 1]);
        Assert.Contains("EnemyBaikeView/lastPageBtn/lock/lockText: end", shows[s + 1]);
        Assert.Contains("EnemyBaikeView/nameText: fengmo", shows[s + 2]);
        Assert.Contains("EnemyBaikeView/nameText: huomo", shows[s + 3]);
        Assert.Contains("EnemyBaikeView/nextPageBtn/lock/lockText: end", shows[s + 4]);
        Assert.DoesNotContain("lastPageBtn/lock", shows[s + 4]);
        // The last page has three enemies: its fourth slot is hidden, not left holding page 4's enemy.
        Assert.Contains("no active object: EnemyBaikeView/enemy4", output);
        // Pressing lastBtn on tip 1 does not wrap around. Five nextBtn presses stop at 5/5, and
        // one lastBtn press then gives 4/5.
        Assert.Contains("StrategyTipsView/numberText: 1/5", shows[s + 5]);
        Assert.Contains("StrategyTipsView/numberText: 5/5", shows[s + 6]);
        Assert.Contains("StrategyTipsView/numberText: 4/5", shows[s + 7]);
        // Once both encyclopedia views are closed, only GameView is left open.
        Assert.Contains("views: GameView", shows[s + 8]);
        Assert.DoesNotContain("Baike", shows[s + 8]);
    }
}
