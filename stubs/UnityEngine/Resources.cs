// Stand-in of the Unity engine (Resources, ResourceRequest, AsyncOperation): loads <dataPath>/Resources files; art is a blank placeholder.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public class AsyncOperation : YieldInstruction
	{
		public bool isDone => true;
	}

	// Loaded at once; a coroutine yielding on it goes on next frame.
	public class ResourceRequest : AsyncOperation
	{
		internal ResourceRequest(Object asset) { this.asset = asset; }
		public Object asset { get; }
	}

	public static class Resources
	{
		static readonly string[] s_TextExtensions = { ".txt", ".json", ".bytes", ".csv", ".xml" };
		static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();
		static readonly HashSet<string> s_Warned = new HashSet<string>();

		public static Object Load(string path) => Load(path, typeof(Object));
		public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;

		// .prefab gives a GameObject asset (or the asked component of its root); .txt/.json/.bytes/.csv/.xml a TextAsset;
		// any other asset type a blank placeholder named after the file. Missing GameObject/TextAsset: null and one warning.
		public static Object Load(string path, Type systemTypeInstance)
		{
			Type t = systemTypeInstance ?? typeof(Object);
			bool any = t == typeof(Object);
			if (any || t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t))
			{
				GameObject go = LoadPrefab(path);
				if (go != null) return t == typeof(GameObject) || any ? go : (Object)go.GetComponent(t);
				if (!any) return Missing(path, t);
			}
			if (any || t == typeof(TextAsset))
			{
				foreach (string ext in s_TextExtensions)
				{
					string file = FilePath(path, ext);
					if (File.Exists(file)) return new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileName(path) };
				}
				return Missing(path, t);
			}
			if (t.IsAbstract || !typeof(Object).IsAssignableFrom(t)) return null;
			string key = t.FullName + ":" + path;
			if (!s_Cache.TryGetValue(key, out Object placeholder))
			{
				placeholder = (Object)Activator.CreateInstance(t, true);
				placeholder.name = Path.GetFileName(path);
				s_Cache[key] = placeholder;
			}
			return placeholder;
		}

		public static ResourceRequest LoadAsync(string path, Type type) => new ResourceRequest(Load(path, type));

		// Loaded assets stay cached until ClearCache (nothing here is unloaded).
		public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation();

		// Forgets cached prefabs and placeholders (EngineLoop.Reset calls it).
		public static void ClearCache() { s_Cache.Clear(); s_Warned.Clear(); }

		static string FilePath(string path, string ext) => Path.Combine(Application.dataPath, "Resources", path + ext);

		static GameObject LoadPrefab(string path)
		{
			string key = "prefab:" + path;
			if (s_Cache.TryGetValue(key, out Object cached)) return (GameObject)cached;
			string file = FilePath(path, ".prefab");
			if (!File.Exists(file)) return null;
			return PrefabReader.Read(File.ReadAllText(file), path, go => s_Cache[key] = go);
		}

		static Object Missing(string path, Type t)
		{
			if (s_Warned.Add(t.Name + ":" + path)) Debug.LogWarning("Resources.Load: no file for '" + path + "' (" + t.Name + ")");
			return null;
		}
	}
}
