using System;
using System.Diagnostics;
using System.IO;
using System.Text.Json;

/// <summary>
/// Plays the game as host/ does, in its own process (the game keeps static state), with the
/// player's lines on standard input and PlayerPrefs in a fresh temp folder.
/// </summary>
public class HostRun
{
    /// <summary>The player's lines from the splash to the main screen.</summary>
    public static readonly string[] ToMainScreen = { "wait 3", "click EnterView/okBtn", "wait 6" };

    public readonly string PrefsDir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

    public string Play(params string[][] parts)
    {
        return Play(System.Linq.Enumerable.ToArray(System.Linq.Enumerable.SelectMany(parts, p => p)));
    }

    public string Play(params string[] lines)
    {
        Directory.CreateDirectory(PrefsDir);
        ProcessStartInfo psi = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "host.dll"))
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
            WorkingDirectory = TestSetup.RepoRoot,
        };
        psi.Environment["PLAYERPREFS_DIR"] = PrefsDir;
        using (Process process = Process.Start(psi))
        {
            System.Threading.Tasks.Task<string> err = process.StandardError.ReadToEndAsync();
            System.Threading.Tasks.Task<string> output = process.StandardOutput.ReadToEndAsync();
            process.StandardInput.Write(string.Join("\n", lines) + "\nquit\n");
            process.StandardInput.Close();
            if (!process.WaitForExit(180000))
            {
                process.Kill();
            }
            return output.Result + err.Result;
        }
    }

    /// <summary>An int the game saved in PlayerPrefs (-1 when absent).</summary>
    public int Int(string key)
    {
        JsonElement ints = JsonDocument.Parse(File.ReadAllText(Path.Combine(PrefsDir, "playerprefs.json"))).RootElement.GetProperty("ints");
        JsonElement value;
        return ints.TryGetProperty(key, out value) ? value.GetInt32() : -1;
    }

    /// <summary>A save past the enter story and every tutorial, holding these ints too.</summary>
    public static HostRun PastIntro(params (string key, int value)[] more)
    {
        var ints = new System.Collections.Generic.List<(string, int)> { ("story_Enter", 1) };
        for (int i = 0; i <= 11; i++)
        {
            ints.Add(("newTeach_" + i, 1));
        }
        ints.AddRange(more);
        return new HostRun().Seed(ints.ToArray());
    }

    /// <summary>What each `show` printed, in order.</summary>
    public static string[] Shows(string output)
    {
        string[] parts = output.Split("> show");
        var shows = new System.Collections.Generic.List<string>();
        for (int i = 1; i < parts.Length; i++)
        {
            int end = parts[i].IndexOf("\n> ");
            shows.Add(end < 0 ? parts[i] : parts[i].Substring(0, end));
        }
        return shows.ToArray();
    }

    /// <summary>The number a shown text holds, e.g. Number(show, "coinText") for "WinView/coinText: 5".</summary>
    public static int Number(string show, string text)
    {
        return int.Parse(System.Text.RegularExpressions.Regex.Match(show, "/" + text + ": (\\d+)").Groups[1].Value);
    }

    /// <summary>Starts from a save holding these ints (e.g. passed tutorials, coins).</summary>
    public HostRun Seed(params (string key, int value)[] ints)
    {
        Directory.CreateDirectory(PrefsDir);
        var map = new System.Collections.Generic.Dictionary<string, int>();
        foreach (var pair in ints)
        {
            map[pair.key] = pair.value;
        }
        File.WriteAllText(Path.Combine(PrefsDir, "playerprefs.json"), JsonSerializer.Serialize(new { ints = map }));
        return this;
    }
}
