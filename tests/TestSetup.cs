using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using Xunit;

// The engine stand-in keeps one scene and PlayerPrefs per process: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class TestSetup
{
    /// <summary>The checkout: its Assets are the game's data, and the host runs from there.</summary>
    public static readonly string RepoRoot = Path.GetFullPath(System.Linq.Enumerable.First(
        typeof(TestSetup).Assembly.GetCustomAttributes(typeof(System.Reflection.AssemblyMetadataAttribute), false)
            .Cast<System.Reflection.AssemblyMetadataAttribute>(), a => a.Key == "RepoRoot").Value);

    [ModuleInitializer]
    internal static void Init()
    {
        UnityEngine.Application.dataPath = Path.Combine(RepoRoot, "Assets");
        UnityEngine.PlayerPrefs.Folder = Path.Combine(Path.GetTempPath(), "game-test-prefs-" + System.Guid.NewGuid().ToString("N"));
    }
}
