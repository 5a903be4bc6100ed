using UnityEngine;
using Xunit;

[Collection("Engine")]
public class StartTests
{
	// The first scene, started by the Player's code, loads the tables, turns to Login and builds the LoginUI panels.
	[Fact]
	public void FirstSceneReachesTheLoginScreen()
	{
		Engine.Reset();
		Player.Start(null, "http://127.0.0.1:9/l.d", "http://127.0.0.1:9/SJHX/");
		for (var clock = System.Diagnostics.Stopwatch.StartNew(); clock.Elapsed.TotalSeconds < 60 && Application.loadedLevelName != "Login";)
		{
			if (Logo.Instance != null && Logo.Instance.Notice.activeSelf)
				Input.PressKey(KeyCode.Return); // the login server's notice (empty here: no server) waits for a key
			Player.Frame(false);
			Thread.Sleep(1);
		}
		Assert.Equal(GControl.gameState.Login, GControl.nowState);
		Assert.Equal("Login", Application.loadedLevelName);
		foreach (string panel in new[] { "LoginPanel", "ServerPanel", "CreatePanel", "SettingPanel", "MessageBoxPanel", "ShowGetItemPanel" })
			Assert.NotNull(UIManager.UIMainCamera.Find(panel));
		Assert.True(UIManager.UIMainCamera.Find("LoginPanel").gameObject.activeSelf);
		Assert.False(UIManager.UIMainCamera.Find("ServerPanel").gameObject.activeSelf);
		Assert.False(UIManager.UIMainCamera.Find("CreatePanel").gameObject.activeSelf);
	}
}
