using System.IO;
using System.Runtime.CompilerServices;
using Xunit;

// The engine stand-in keeps one scene and PlayerPrefs per process: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class TestSetup
{
    [ModuleInitializer]
    internal static void Init()
    {
        UnityEngine.PlayerPrefs.Folder = Path.Combine(Path.GetTempPath(), "game-test-prefs-" + System.Guid.NewGuid().ToString("N"));
    }
}
