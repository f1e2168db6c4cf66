/*
 * Drives the game host through the settings and language views and the gem shop, then checks the
 * printed output and the ints saved in the run's PlayerPrefs file. The first test plays twice on
 * one HostRun, so the second process starts only from the prefs the first one wrote.
 */
using Xunit;

/// <summary>Settings (music, sound, language) and the leaderboard / score reports, played through the host.</summary>
public class SettingsTests
{
    static HostRun Saved()
    {
        // A save that has seen the enter story and passed tutorial 0, and nothing more.
        return new HostRun().Seed(("story_Enter", 1), ("newTeach_0", 1));
    }

    [Fact]
    public void MuteAndLanguageStayAfterARestart()
    {
        HostRun run = Saved();
        // Splitting on "> show" leaves the text before the first show at index 0, so first[1]
        // through first[5] are the five shows in order.
        string[] first = run.Play(HostRun.ToMainScreen, new[] {
            "click settingBtn", "wait 1", "show",
            "click SettingView/musicBtn", "click SettingView/soundBtn", "show",
            "click SettingView/languageBtn", "wait 1", "show",
            "click LanguageView/chineseBtn", "show",
            "click LanguageView/obBtn", "click SettingView/okBtn", "wait 1", "show" }).Split("> show");

        Assert.Contains("musicBtn/musicOn/onText: on", first[1]);
        Assert.Contains("soundBtn/soundOn/onText: on", first[1]);
        Assert.Contains("musicBtn/musicOff/offText: off", first[2]);
        Assert.Contains("soundBtn/soundOff/offText: off", first[2]);
        Assert.Contains("LanguageView/englishBtn/selectMark/markText: selected", first[3]);
        Assert.Contains("LanguageView/obBtn/okText: OK", first[3]);
        Assert.Contains("LanguageView/chineseBtn/selectMark/markText: selected", first[4]);
        Assert.DoesNotContain("englishBtn/selectMark", first[4]);
        Assert.Contains("LanguageView/obBtn/okText: 确定", first[4]);
        Assert.Contains("chapter1NameText: 风之谷", first[5]);
        Assert.Equal(1, run.Int("music_mute"));
        Assert.Equal(1, run.Int("sound_mute"));
        Assert.Equal((int)LanguageType.chinese, run.Int("language"));

        // A second process on the same PrefsDir, so the Chinese chapter name and the muted marks
        // can only come from the saved prefs.
        string[] second = run.Play(HostRun.ToMainScreen, new[] { "show", "click settingBtn", "wait 1", "show" }).Split("> show");
        Assert.Contains("chapter1NameText: 风之谷", second[1]);
        Assert.Contains("musicBtn/musicMuteMark/mutedText: muted", second[2]);
        Assert.Contains("soundBtn/soundMuteMark/mutedText: muted", second[2]);
        Assert.Contains("musicBtn/musicOff/offText: off", second[2]);
    }

    [Fact]
    public void LeaderboardAndGemScoreGoToGameCenter()
    {
        HostRun run = new HostRun().Seed(("story_Enter", 1), ("newTeach_0", 1), ("totalstar", 10));
        string output = run.Play(HostRun.ToMainScreen, new[] { "click gemBtn", "wait 1", "click starsForGems", "wait 2", "click ShopView/okBtn", "wait 1", "click listBtn" });

        Assert.Contains("GameCenter: ReportScore zuanshi_count = 20", output);
        // The board shown holds the reported score.
        Assert.Contains("GameCenter: ShowLeaderboard\nGameCenter: leaderboard zuanshi_count: 20", output);
        // zuanshi_total holds only the 20 gems gained here, while zuanshi also keeps the starting
        // balance, reaching 120.
        Assert.Equal(20, run.Int("zuanshi_total"));
        Assert.Equal(120, run.Int("zuanshi"));
    }
}
