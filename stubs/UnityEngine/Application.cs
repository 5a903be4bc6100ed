// Stands in for the Unity engine: Application (levels, paths), PlayerPrefs, Screen, SystemInfo and settings.
//   Application.persistentDataPath   settable: the folder the game keeps its files (and PlayerPrefs.txt) in.
//   Application.streamingAssetsPath  settable; default <persistentDataPath>/StreamingAssets.
//   BuildList                        the build's scene names, by level number (Logo 0, Login 1, Load 2);
//                                    any other scene (from a bundle) is level -1.
//   Application.SceneBuilders[name]  an action run when that scene loads (after the old objects go, before
//                                    OnLevelWasLoaded), to create the scene's objects.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public enum RuntimePlatform { WindowsPlayer, IPhonePlayer, Android }

	public class AsyncOperation { internal bool isDone; }

	public static class Application
	{
		static string dataDir = Path.Combine(Path.GetTempPath(), "GameData"), streaming;
		public static string persistentDataPath { get { return dataDir; } set { dataDir = value; } }
		public static string streamingAssetsPath { get { return streaming ?? Path.Combine(dataDir, "StreamingAssets"); } set { streaming = value; } }
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static int targetFrameRate = 30;
		public static bool runInBackground;
		static List<string> BuildList = new List<string> { "Logo", "Login", "Load" };
		public static Dictionary<string, Action> SceneBuilders = new Dictionary<string, Action>();
		public static string loadedLevelName { get; internal set; }
		static int loadedLevel;

		public static void Quit() { Engine.QuitRequested = true; }

		// The load happens at the end of the current frame, as in the player.
		public static void LoadLevel(string name) { Engine.pendingLoad = () => Load(name, false); }
		public static AsyncOperation LoadLevelAdditiveAsync(string name)
		{
			AsyncOperation op = new AsyncOperation();
			Action before = Engine.pendingLoad;
			Engine.pendingLoad = () => { before?.Invoke(); Load(name, true); op.isDone = true; };
			return op;
		}

		static void Load(string name, bool additive)
		{
			if (!additive)
			{
				foreach (GameObject g in Engine.all.ToArray())
					if (!g.destroyed && g.transform.parent == null && !g.keep) Engine.Kill(g);
				loadedLevelName = name;
				loadedLevel = BuildList.IndexOf(name);
				Time.LevelLoaded();
			}
			if (SceneBuilders.TryGetValue(name, out Action build)) build();
			if (additive) return;
			foreach (MonoBehaviour mb in Engine.behs.ToArray())
				if (!mb.destroyed && mb.go.activeInHierarchy) Engine.Call(mb, "OnLevelWasLoaded", loadedLevel, true);
		}
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;
		static string loadedFrom;
		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }
		static Dictionary<string, string> Values
		{
			get
			{
				if (values == null || loadedFrom != FilePath)
				{
					loadedFrom = FilePath;
					values = File.Exists(loadedFrom) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(loadedFrom)) : new Dictionary<string, string>();
				}
				return values;
			}
		}
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { return Values.TryGetValue(key, out string v) ? v : defaultValue; }
		public static void SetString(string key, string value)
		{
			Values[key] = value;
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(FilePath, JsonSerializer.Serialize(values));
		}
	}

	public static class Screen
	{
		public static int width = 960, height = 640;
	}

	public static class SystemInfo
	{
		public static string deviceModel = "Android device", deviceUniqueIdentifier = "0123456789abcdef", operatingSystem = "Android OS";
	}

	public static class QualitySettings
	{
		public static void SetQualityLevel(int index, bool applyExpensiveChanges) { }
	}

	public static class Security
	{
		public static bool PrefetchSocketPolicy(string ip, int atPort) { return true; }
	}
}
