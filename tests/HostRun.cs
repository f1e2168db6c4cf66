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

    public string Play(params string[] lines)
    {
        Directory.CreateDirectory(PrefsDir);
        ProcessStartInfo psi = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "host.dll"))
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
            WorkingDirectory = AppContext.BaseDirectory,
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

    public JsonElement Prefs
    {
        get { return JsonDocument.Parse(File.ReadAllText(Path.Combine(PrefsDir, "playerprefs.json"))).RootElement; }
    }
}
