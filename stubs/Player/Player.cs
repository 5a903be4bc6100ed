// Stands in for the Unity player: starts the first scene, runs the frames and takes the input, one command a line
// from a file or standard input (click, drag, type, key, mouse, frames, wait, until, show, quit).
using System;
using System.Globalization;
using System.IO;
using System.Threading;
using UnityEngine;

public static class Player
{
	const string Usage = "options: --data DIR --channel ID --account ID --login URL --assets URL --commands FILE --fps N";
	const string Commands = "commands: click PATH [X Y] | drag PATH X Y | type PATH TEXT | key KEYCODE | mouse X Z | frames N | wait SECONDS | until PATH [SECONDS] | show [PATH] | quit";
	public static float deltaTime = 1f / 30f;
	static string lastScreen;
	static Thread main;

	public static int Main(string[] args)
	{
		string data = null, login = "http://127.0.0.1:18080/loginServer/l.d", assets = "http://127.0.0.1:18081/SJHX/", file = null;
		for (int i = 0; i < args.Length; i += 2)
		{
			string v = i + 1 < args.Length ? args[i + 1] : null;
			switch (v == null ? "" : args[i])
			{
				case "--data": data = v; break;
				case "--channel": AndroidJavaObject.ChannelId = v; break;
				case "--account": AndroidJavaObject.AccountId = v; break;
				case "--login": login = v; break;
				case "--assets": assets = v; break;
				case "--commands": file = v; break;
				case "--fps": deltaTime = 1f / float.Parse(v, CultureInfo.InvariantCulture); break;
				default: Console.WriteLine(Usage); return 2;
			}
		}
		Console.WriteLine("persistentDataPath: " + Start(data, login, assets));
		TextReader input = file != null ? new StreamReader(file) : Console.In;
		string line;
		while (!Engine.QuitRequested && (line = input.ReadLine()) != null)
		{
			line = line.Trim();
			if (line.Length == 0 || line[0] == '#') continue;
			Console.WriteLine("> " + line);
			try { if (!Command(line)) break; }
			catch (Exception e) { Console.WriteLine("! " + e.Message); }
		}
		foreach (GameObject g in TextScreen.Roots()) g.BroadcastMessage("OnApplicationQuit", null, SendMessageOptions.DontRequireReceiver);
		Console.WriteLine("quit");
		Environment.Exit(0);
		return 0;
	}

	// Points the game at its data folder (by default a copy of the repository's Data/ in a new temporary folder)
	// and at the servers, then builds the first scene. Returns the data folder.
	public static string Start(string data, string login, string assets)
	{
		// As in the Unity player, an exception that ends a script's own thread (the game server's receiver, when
		// the socket closes) is printed and the game goes on: that thread stays parked instead of ending the process.
		if (main == null)
		{
			main = Thread.CurrentThread;
			AppDomain.CurrentDomain.UnhandledException += (sender, e) =>
			{
				Debug.LogError(e.ExceptionObject);
				if (Thread.CurrentThread != main) Thread.Sleep(Timeout.Infinite);
			};
		}
		if (data == null)
		{
			data = Directory.CreateTempSubdirectory("game-data-").FullName;
			Copy(Path.Combine(Path.GetDirectoryName(Resources.Root), "Data"), data);
		}
		Application.persistentDataPath = data;
		PlayerPrefs.SetString("LoginHost", login);
		PlayerPrefs.SetString("AssetServer", assets);
		lastScreen = null;
		Scenes.Register();
		Scenes.BuildLogo();
		return data;
	}

	static void Copy(string from, string to)
	{
		if (!Directory.Exists(from)) return;
		foreach (string d in Directory.GetDirectories(from, "*", SearchOption.AllDirectories)) Directory.CreateDirectory(Path.Combine(to, Path.GetRelativePath(from, d)));
		foreach (string f in Directory.GetFiles(from, "*", SearchOption.AllDirectories)) File.Copy(f, Path.Combine(to, Path.GetRelativePath(from, f)), true);
	}

	// One frame; realTime also lets the frame's time pass on the clock, so that network answers arrive.
	public static void Frame(bool realTime)
	{
		Engine.Step(deltaTime);
		string s = "scene " + (Application.loadedLevelName ?? "Logo");
		if (Logo.Instance != null && Logo.Instance.XmlName.text != "") s += ": " + Logo.Instance.XmlName.text + " " + Logo.Instance.Ratio.text;
		if (Logo.Instance != null && Logo.Instance.Notice.activeSelf) s += " | notice \"" + Logo.Instance.Title.text + "\" \"" + Logo.Instance.Content.text + "\" (any key closes it)";
		if (s != lastScreen) Console.WriteLine(lastScreen = s);
		if (realTime) Thread.Sleep((int)(deltaTime * 1000f));
	}

	// Runs frames for seconds of game time, or until the object at path is active (and one frame more, in which
	// the new objects' Start runs, as before the player draws them); true if it is.
	static bool Run(float seconds, string path)
	{
		for (float t = 0f; !Engine.QuitRequested; t += deltaTime)
		{
			GameObject g = path != null ? TextScreen.Find(path) : null;
			if (g != null && g.activeInHierarchy)
			{
				Frame(true);
				return true;
			}
			if (t >= seconds) return false;
			Frame(true);
		}
		return false;
	}

	static bool Command(string line)
	{
		string[] w = line.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
		string arg = w.Length > 1 ? w[1] : null;
		GameObject g;
		switch (w[0])
		{
			case "click":
				float[] at = w.Length > 2 ? Numbers(w[2]) : new float[2];
				if ((g = Need(arg)) != null && !UICamera.Click(g, at[0], at[1])) Console.WriteLine(arg + " takes no click now");
				Frame(false);
				break;
			case "drag":
				float[] by = Numbers(w.Length > 2 ? w[2] : "");
				if ((g = Need(arg)) != null && !UICamera.Drag(g, by[0], by[1])) Console.WriteLine(arg + " takes no drag now");
				Frame(false);
				break;
			case "type":
				if ((g = Need(arg)) != null && !UICamera.Type(g, w.Length > 2 ? w[2] : "")) Console.WriteLine(arg + " takes no text");
				Frame(false);
				break;
			case "key":
				Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), arg, true));
				Frame(false);
				break;
			case "mouse": // the pointer over the ground's point (X, Z): the camera stand-in's screen point is the world point
				Input.mousePosition = new Vector3(float.Parse(arg, CultureInfo.InvariantCulture), 0f, float.Parse(w[2], CultureInfo.InvariantCulture));
				break;
			case "frames":
				for (int n = int.Parse(arg); n > 0 && !Engine.QuitRequested; n--) Frame(false);
				break;
			case "wait":
				Run(float.Parse(arg, CultureInfo.InvariantCulture), null);
				break;
			case "until":
				float limit = w.Length > 2 ? float.Parse(w[2], CultureInfo.InvariantCulture) : 30f;
				Console.WriteLine(Run(limit, arg) ? arg + " is active" : "timed out: " + arg + " not active after " + limit + " s");
				break;
			case "show":
				TextScreen.Show(arg);
				break;
			case "quit":
				return false;
			default:
				Console.WriteLine(Commands);
				break;
		}
		return true;
	}

	static float[] Numbers(string text) { return Array.ConvertAll(text.Split(' '), v => float.Parse(v, CultureInfo.InvariantCulture)); }

	static GameObject Need(string path)
	{
		GameObject g = path != null ? TextScreen.Find(path) : null;
		if (g == null) Console.WriteLine("not found: " + path);
		return g;
	}
}
