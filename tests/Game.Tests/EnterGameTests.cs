using System.Diagnostics;
using UnityEngine;
using Xunit;

[Collection("Engine")]
public class EnterGameTests
{
	// From the server list into the map, with the shipped scenario: no role yet, so the role creation, where a name
	// too short is refused; the typed name and class go out in 1003, the new role list enters the game (1004), the
	// map loads with the Game scene over it, the Game state sends 1013 and the main screen shows the role of 2004.
	[Fact]
	public void NewRoleEntersTheMapAndTheMainScreen()
	{
		using Servers s = Drive.Servers();
		try
		{
			Assert.True(Drive.SignIn(s));
			Drive.Click("ServerPanel/Normal/ServerList/ServerPrefab(Clone)/1|0");
			Drive.Click("ServerPanel/Normal/ServerList/ServerPrefab(Clone)/1|0");
			Assert.True(Drive.RunUntil(() => CreatePanel.Instance.GetShow(), 20));
			Drive.Click("CreatePanel/MS");
			Assert.True(UICamera.Type(Drive.Find("CreatePanel/NameInput"), "W"));
			Drive.Click("CreatePanel/Create");
			Assert.True(Drive.Shows("请输入2-7个字符，不能含有非法字符。", 5));
			Assert.True(UICamera.Type(Drive.Find("CreatePanel/NameInput"), "Wren"));
			Drive.Click("CreatePanel/Create");
			Assert.True(Drive.RunUntil(() => GControl.nowState == GControl.gameState.Game && DownloadManager.downList.Count == 0 && TexturePanel.Instance == null, 60));
			Assert.True(Drive.RunUntil(() => s.Log.Contains("game <- 1013 "), 10));
			Assert.Equal(new[] { "game <- 1003 s:\"Wren\" b:0 b:24 b:0" }, s.Log.Where(t => t.StartsWith("game <- 1003")));
			Assert.Contains("game <- 1004 i:10001", s.Log);
			Assert.Equal("Wren", Avatar.Instance.PlayerName.text);
			Assert.Equal("5", MainPanel.Instance.LV.text);
			Assert.Equal("Greenvale", MainPanel.Instance.MapName.text);
			Assert.Same(NetData.player.frame, NetData.player.mod.parent);
		}
		finally
		{
			NetWorkManager.Instance?.DisConnect(); // its receiving thread stops (the Player parks it) rather than spin once the servers are gone
		}
	}
}
