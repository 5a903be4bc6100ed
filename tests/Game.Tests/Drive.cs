using System.Diagnostics;
using UnityEngine;
using Xunit;

// Runs the game through the Player's own frames and NGUI's clicks, for the tests against the stand-in servers.
static class Drive
{
	public static string Notice;

	// Starts the game against s, closes the notice, logs in and waits for the server panel.
	public static bool SignIn(Servers s)
	{
		Notice = null;
		Engine.Reset();
		Player.Start(null, s.LoginUrl, s.AssetUrl);
		if (!RunUntil(() => LoginPanel.Instance != null && LoginPanel.Instance.gameObject.activeInHierarchy, 60)) return false;
		Click("LoginPanel/Login");
		return RunUntil(() => ServerPanel.Instance.gameObject.activeSelf, 20);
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

	public static GameObject Find(string path) { return UIManager.UIMainCamera.Find(path).gameObject; }

	public static void Click(string path)
	{
		Assert.True(UICamera.Click(Find(path)));
		Player.Frame(false);
	}
}
