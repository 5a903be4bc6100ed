using System.Diagnostics;
using UnityEngine;
using Xunit;

[Collection("Engine")]
public class LoginTests
{
	static string notice;

	// From the start to the server list against the stand-in servers: the notice of cmd 7, the login button,
	// cmd 6 and the areas and servers of its reply.
	[Fact]
	public void LoginShowsTheServersOfEachArea()
	{
		using Servers s = Servers.Start(Servers.Scenario);
		Assert.True(SignIn(s));
		Assert.Equal("Notice: Welcome! The new servers are open.", notice);
		Assert.True(ServerPanel.Instance.Normal.activeSelf);
		Assert.Equal(new[] { "1", "2" }, ServerPanel.Instance.AreaListPanel.GetComponentsInChildren<UICheckbox>().Select(c => c.name));
		Assert.Equal(new[] { "Dawn", "Ember", "Frost", "Gale", "Haze", "Iris", "Jade", "Kite" }, ServerNames());
		Assert.True(ServerPanel.Instance.SD.activeSelf); // a second page of servers
		Click("ServerPanel/Normal/AreaList/AreaPrefab(Clone)/2");
		Assert.Equal(new[] { "Lark", "Moss", "Nova" }, ServerNames());
		string[] log = s.Log;
		Assert.Contains("login <- cmd=7 channelid=1", log);
		Assert.Single(log, l => l.StartsWith("login <- cmd=5 "));
		Assert.Contains("login <- cmd=6 accountId=10001", log);
	}

	// An account that cmd 6 marks as not activated gets the activation page; the typed code goes out as cmd 9
	// and its refusal is shown.
	[Fact]
	public void NotActivatedAccountHasItsCodeRefused()
	{
		using Servers s = Servers.Start(Servers.Scenario, 0, 0, 0, "--cmd6-result", "2");
		Assert.True(SignIn(s));
		Assert.True(ServerPanel.Instance.Active.activeSelf);
		Assert.False(ServerPanel.Instance.Normal.activeSelf);
		Assert.True(UICamera.Type(Find("ServerPanel/Active/Code"), "12345678"));
		Click("ServerPanel/Active/OK");
		Assert.True(RunUntil(() => Shown().Contains("激活码输入错误!"), 10));
		Assert.Contains("login <- cmd=9 accountId=1001 activation=12345678", s.Log);
		Assert.Contains("login -> {\"result\":0}", s.Log);
		Assert.True(ServerPanel.Instance.Active.activeSelf);
	}

	// Starts the game against s, closes the notice, logs in and waits for the server panel.
	static bool SignIn(Servers s)
	{
		notice = null;
		Engine.Reset();
		Player.Start(null, s.LoginUrl, s.AssetUrl);
		if (!RunUntil(() => LoginPanel.Instance != null && LoginPanel.Instance.gameObject.activeInHierarchy, 60)) return false;
		Click("LoginPanel/Login");
		return RunUntil(() => ServerPanel.Instance.gameObject.activeSelf, 20);
	}

	// Runs frames in real time until done or the time is up; a notice that waits for a key is kept and gets one.
	static bool RunUntil(Func<bool> done, double seconds)
	{
		for (var clock = Stopwatch.StartNew(); !done(); Thread.Sleep(1))
		{
			if (clock.Elapsed.TotalSeconds > seconds) return false;
			if (Logo.Instance != null && Logo.Instance.Notice.activeSelf)
			{
				notice = Logo.Instance.Title.text + ": " + Logo.Instance.Content.text;
				Input.PressKey(KeyCode.Return);
			}
			Player.Frame(false);
		}
		return true;
	}

	static GameObject Find(string path) { return UIManager.UIMainCamera.Find(path).gameObject; }

	static void Click(string path)
	{
		Assert.True(UICamera.Click(Find(path)));
		Player.Frame(false);
	}

	static IEnumerable<string> ServerNames()
	{
		return ServerPanel.Instance.ServerListPanel.GetComponentsInChildren<UILabel>().Where(l => l.name == "Server").Select(l => l.text);
	}

	static IEnumerable<string> Shown()
	{
		return GameUIShowGetItem.Instance.GetComponentsInChildren<UILabel>().Select(l => l.text);
	}
}
