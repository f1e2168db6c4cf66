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
