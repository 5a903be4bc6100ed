/*
 * Runs the stub servers through the dotnet host, passing the scenario file, the three ports and
 * any extra arguments, and counts them as up once their output shows a line starting with "game
 * server". Output lines arrive on the reader's thread and are stored under a lock, so Log hands
 * back a copy.
 */
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using UnityEngine;

// The stand-in servers (stubs/Servers, built beside the tests) as a child process: Start waits until they
// listen, Log holds the lines that they printed, Dispose stops them. A port given as 0 is a free one.
public sealed class Servers : IDisposable
{
	readonly Process process;
	readonly List<string> log = new List<string>();
	public readonly int LoginPort, AssetPort, GamePort;

	// The shipped scenario (a new user from the login into the game).
	public static string Scenario { get { return Path.Combine(Path.GetDirectoryName(Resources.Root), "stubs", "Servers", "scenario.json"); } }
	public string LoginUrl { get { return "http://127.0.0.1:" + LoginPort + "/loginServer/l.d"; } }
	public string AssetUrl { get { return "http://127.0.0.1:" + AssetPort + "/SJHX/"; } }
	public string[] Log { get { lock (log) return log.ToArray(); } }

	public static Servers Start(string scenario, int loginPort = 0, int assetPort = 0, int gamePort = 0, params string[] extraArgs)
	{
		return new Servers(scenario, loginPort, assetPort, gamePort, extraArgs);
	}

	Servers(string scenario, int loginPort, int assetPort, int gamePort, string[] extraArgs)
	{
		// A port of 0 becomes one the OS assigned to a loopback listener, which is closed again so
		// the child can bind it.
		LoginPort = loginPort != 0 ? loginPort : FreePort();
		AssetPort = assetPort != 0 ? assetPort : FreePort();
		GamePort = gamePort != 0 ? gamePort : FreePort();
		var info = new ProcessStartInfo(Environment.GetEnvironmentVariable("DOTNET_HOST_PATH") ?? "dotnet") { RedirectStandardOutput = true, RedirectStandardError = true };
		foreach (string a in new[] { Path.Combine(AppContext.BaseDirectory, "Servers.dll"), scenario, "--login", LoginPort.ToString(), "--assets", AssetPort.ToString(), "--game", GamePort.ToString() }.Concat(extraArgs))
			info.ArgumentList.Add(a);
		process = Process.Start(info);
		bool started = false;
		var ready = new ManualResetEventSlim();
		process.OutputDataReceived += (sender, e) =>
		{
			if (e.Data != null) lock (log) log.Add(e.Data);
			// ready is set either by the first "game server" line or by the end of output (null
			// Data); started tells the two cases apart.
			started |= e.Data != null && e.Data.StartsWith("game server");
			if (e.Data == null || started) ready.Set();
		};
		process.BeginOutputReadLine();
		// Standard error is read in the background so that its text can go into the start
		// failure's message.
		var error = process.StandardError.ReadToEndAsync();
		// The start fails on a 30 second timeout, or when output ended before the ready line.
		if (!ready.Wait(TimeSpan.FromSeconds(30)) || !started)
		{
			Dispose();
			throw new InvalidOperationException("the servers did not start: " + error.Result);
		}
	}

	static int FreePort()
	{
		var l = new TcpListener(IPAddress.Loopback, 0);
		l.Start();
		int port = ((IPEndPoint)l.LocalEndpoint).Port;
		l.Stop();
		return port;
	}

	public void Dispose()
	{
		// Kill(true) ends the whole process tree, and WaitForExit runs before Dispose releases the
		// handle.
		if (!process.HasExited) process.Kill(true);
		process.WaitForExit();
		process.Dispose();
	}
}
