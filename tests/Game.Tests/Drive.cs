using System.Collections;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using UnityEngine;
using Xunit;

// Runs the game through the Player's own frames and NGUI's clicks, for the tests against the stand-in servers.
static class Drive
{
	public static string Notice;

	// Starts the game as a new player process would, though the tests start it more than once in one process:
	// the engine, the game's tables, message queues and download queue empty, the arena's data cleared, the main menu
	// folded.
	public static void Start(string login, string assets, string data = null)
	{
		Engine.Reset();
		ArenaPanel.ClearData();
		MainMenuPanel.openState = 0;
		foreach (Type t in new[] { typeof(XmlData), typeof(GControl), typeof(UIManager), typeof(DownloadManager) })
			foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static))
				if (f.GetValue(null) is IDictionary d) d.Clear();
				else if (f.GetValue(null) is IList l) l.Clear();
				else if (f.FieldType == typeof(bool)) f.SetValue(null, false);
		Player.Start(data, login, assets);
	}

	// Starts the game against s, closes the notice, logs in and waits for the server panel.
	public static bool SignIn(Servers s)
	{
		Notice = null;
		Start(s.LoginUrl, s.AssetUrl);
		if (!RunUntil(() => LoginPanel.Instance != null && LoginPanel.Instance.gameObject.activeInHierarchy, 60)) return false;
		Click("LoginPanel/Login");
		return RunUntil(() => ServerPanel.Instance.gameObject.activeSelf, 20);
	}

	// From the start into the game (servers with the shipped scenario), then the job.
	public static void InGame(Action<Servers> job) { Play("scenario.json", job); }

	// Enters the game on the servers of a scenario of stubs/Servers and runs the job there; the connection closes after.
	public static void Play(string scenario, Action<Servers> job)
	{
		using Servers s = Servers(scenario);
		try
		{
			Assert.True(EnterGame(s));
			job(s);
		}
		finally
		{
			NetWorkManager.Instance?.DisConnect();
		}
	}

	// A press on the map's ground at (x, z), as the Player's mouse command and a click on the main screen make it.
	public static void Press(float x, float z)
	{
		Input.mousePosition = new Vector3(x, 0f, z);
		Click("MainPanel");
		Input.PressKey(KeyCode.Mouse0);
		Player.Frame(false);
	}

	// Runs frames in real time until done or the time is up; a notice that waits for a key is kept and gets one.
	public static bool RunUntil(Func<bool> done, double seconds)
	{
		for (var clock = Stopwatch.StartNew(); !done(); Thread.Sleep(1))
		{
			if (clock.Elapsed.TotalSeconds > seconds) return false;
			if (Logo.Instance != null && Logo.Instance.Notice.activeSelf)
			{
				Notice = Logo.Instance.Title.text + ": " + Logo.Instance.Content.text;
				Input.PressKey(KeyCode.Return);
			}
			Player.Frame(false);
		}
		return true;
	}

	// The stand-in servers with the scenario of stubs/Servers named file, its server list pointing at their game port.
	public static Servers Servers(string file = "scenario.json")
	{
		TcpListener l = new TcpListener(IPAddress.Loopback, 0);
		l.Start();
		int port = ((IPEndPoint)l.LocalEndpoint).Port;
		l.Stop();
		string scenario = Path.Combine(Directory.CreateTempSubdirectory("scenario-").FullName, "scenario.json");
		File.WriteAllText(scenario, File.ReadAllText(Path.Combine(Path.GetDirectoryName(global::Servers.Scenario), file)).Replace("\"sport\": 18090", "\"sport\": " + port)
			.Replace("\"../../", "\"" + Path.GetDirectoryName(Resources.Root) + "/").Replace("\"Version\"", "\"" + Path.GetDirectoryName(global::Servers.Scenario) + "/Version\""));
		return global::Servers.Start(scenario, 0, 0, port);
	}

	// From the start into the map as enter.txt goes (a new role, Wren, where the account has none), until the main
	// screen shows.
	public static bool EnterGame(Servers s)
	{
		if (!SignIn(s)) return false;
		Click("ServerPanel/Normal/ServerList/ServerPrefab(Clone)/1|0");
		Click("ServerPanel/Normal/ServerList/ServerPrefab(Clone)/1|0");
		// An account with no role makes one; one with a role enters at once.
		if (!RunUntil(() => s.Log.Any(t => t.StartsWith("game <- 1004 ")) || CreatePanel.Instance.GetShow(), 20)) return false;
		if (!s.Log.Any(t => t.StartsWith("game <- 1004 ")))
		{
			UICamera.Type(Find("CreatePanel/NameInput"), "Wren");
			Click("CreatePanel/Create");
		}
		bool entered = RunUntil(() => GControl.nowState == GControl.gameState.Game && DownloadManager.downList.Count == 0 && TexturePanel.Instance == null
			&& s.Log.Contains("game <- 1013 "), 60);
		Wait(2);
		return entered && MainPanel.Instance.gameObject.activeInHierarchy;
	}

	public static void Wait(double seconds)
	{
		Stopwatch clock = Stopwatch.StartNew();
		RunUntil(() => clock.Elapsed.TotalSeconds >= seconds, seconds + 1);
	}

	// The lines that the servers logged for a protocol number, once at least one has come.
	public static string[] Got(Servers s, int protocol)
	{
		RunUntil(() => s.Log.Any(t => t.StartsWith("game <- " + protocol + " ")), 5);
		return s.Log.Where(t => t.StartsWith("game <- " + protocol + " ")).ToArray();
	}

	public static GameObject Find(string path) { return UIManager.UIMainCamera.Find(path).gameObject; }

	// Whether the notice over the head (ShowGetItemPanel) shows text within the seconds.
	public static bool Shows(string text, double seconds) { return RunUntil(() => GameUIShowGetItem.Instance.GetComponentsInChildren<UILabel>().Any(l => l.text == text), seconds); }

	// The text of the label at path.
	public static string Text(string path) { return Find(path).GetComponent<UILabel>().text; }

	public static void Click(string path)
	{
		Assert.True(UICamera.Click(Find(path)));
		Player.Frame(false);
	}
}
