// Stand-in of the Unity engine (Application, Debug): data folder lookup, recorded URLs, log to the console.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		static string s_DataPath;
		// <folder>/Assets of the first folder (from the current directory up, then from the program's folder up) that has Assets/Resources.
		public static string dataPath
		{
			get => s_DataPath ??= FindDataPath();
			set => s_DataPath = value;
		}
		public static bool isPlaying => true;
		public static bool isMobilePlatform => false;
		// Every URL asked for by OpenURL, in order; nothing is opened.
		public static readonly List<string> openedURLs = new List<string>();

		public static void OpenURL(string url)
		{
			openedURLs.Add(url);
			Debug.Log("OpenURL: " + url);
		}

		static string FindDataPath()
		{
			foreach (var start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
				for (var d = new DirectoryInfo(start); d != null; d = d.Parent)
					if (Directory.Exists(Path.Combine(d.FullName, "Assets", "Resources")))
						return Path.Combine(d.FullName, "Assets");
			return Path.Combine(Directory.GetCurrentDirectory(), "Assets");
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("[Warning] " + message); }
		public static void LogError(object message) { Console.WriteLine("[Error] " + message); }
		public static void LogError(object message, Object context) { LogError(message); }
	}
}
