/*
 * Plays a save with no seeded prefs through the splash, the start screen and the enter story, then
 * replays the same save to check the story does not come back.
 */
using Xunit;

/// <summary>The start: splash, the start screen, the enter story on a first run, then the main screen.</summary>
public class StartTests
{
    /// <summary>
    /// Eight nextBtn taps, the last followed by a one-second wait before the final show.
    /// </summary>
    static readonly string[] StoryClicks =
    {
        "click StoryView/nextBtn", "wait 0.3", "click StoryView/nextBtn", "wait 0.3",
        "click StoryView/nextBtn", "wait 0.3", "click StoryView/nextBtn", "wait 0.3",
        "click StoryView/nextBtn", "wait 0.3", "click StoryView/nextBtn", "wait 0.3",
        "click StoryView/nextBtn", "wait 0.3", "click StoryView/nextBtn", "wait 1",
    };

    [Fact]
    public void FirstRunShowsTheEnterStoryThenTheMainScreen()
    {
        HostRun run = new HostRun();
        string first = run.Play(new[] { "wait 3", "show", "click EnterView/okBtn", "wait 6", "show" }, StoryClicks, new[] { "show" });

        Assert.Contains("views: GameView, EnterView", first);
        Assert.Contains("views: GameView, StoryView", first);
        // Only the text from the last show on is checked, because earlier shows also list
        // GameView.
        string end = first.Substring(first.LastIndexOf("> show"));
        Assert.Contains("views: GameView", end);
        Assert.DoesNotContain("StoryView", end);
        Assert.Contains("coinCountText: 100", end);
        Assert.Contains("gemCountText: 100", end);
        Assert.Equal(1, run.Int("story_Enter"));

        string second = run.Play("wait 3", "click EnterView/okBtn", "wait 6", "show");
        Assert.DoesNotContain("StoryView", second);
    }
}
