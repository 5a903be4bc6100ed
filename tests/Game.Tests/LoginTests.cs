using System.Diagnostics;
using UnityEngine;
using Xunit;

[Collection("Engine")]
public class LoginTests
{
	// From the start to the server list against the stand-in servers: the notice of cmd 7, the login button,
	// cmd 6 and the areas and servers of its reply.
	[Fact]
	public void LoginShowsTheServersOfEachArea()
	{
		using Servers s = Servers.Start(Servers.Scenario);
		Assert.True(Drive.SignIn(s));
		Assert.Equal("Notice: Welcome! The new servers are open.", Drive.Notice);
		Assert.True(ServerPanel.Instance.Normal.activeSelf);
		Assert.Equal(new[] { "1", "2" }, ServerPanel.Instance.AreaListPanel.GetComponentsInChildren<UICheckbox>().Select(c => c.name));
		Assert.Equal(new[] { "Dawn", "Ember", "Frost", "Gale", "Haze", "Iris", "Jade", "Kite" }, ServerNames());
		Assert.True(ServerPanel.Instance.SD.activeSelf); // a second page of servers
		Drive.Click("ServerPanel/Normal/AreaList/AreaPrefab(Clone)/2");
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
		Assert.True(Drive.SignIn(s));
		Assert.True(ServerPanel.Instance.Active.activeSelf);
		Assert.False(ServerPanel.Instance.Normal.activeSelf);
		Assert.True(UICamera.Type(Drive.Find("ServerPanel/Active/Code"), "12345678"));
		Drive.Click("ServerPanel/Active/OK");
		Assert.True(Drive.RunUntil(() => Shown().Contains("激活码输入错误!"), 10));
		Assert.Contains("login <- cmd=9 accountId=1001 activation=12345678", s.Log);
		Assert.Contains("login -> {\"result\":0}", s.Log);
		Assert.True(ServerPanel.Instance.Active.activeSelf);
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
