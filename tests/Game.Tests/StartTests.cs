using UnityEngine;
using Xunit;

[Collection("Engine")]
public class StartTests
{
	// The first scene, started by the Player's code, loads the tables, turns to Login and builds the LoginUI panels.
	[Fact]
	public void FirstSceneReachesTheLoginScreen()
	{
		Drive.Start("http://127.0.0.1:9/l.d", "http://127.0.0.1:9/SJHX/");
		Drive.RunUntil(() => Application.loadedLevelName == "Login", 60); // the notice (empty here: no server) gets a key
		Assert.Equal(GControl.gameState.Login, GControl.nowState);
		Assert.Equal("Login", Application.loadedLevelName);
		foreach (string panel in new[] { "LoginPanel", "ServerPanel", "CreatePanel", "SettingPanel", "MessageBoxPanel", "ShowGetItemPanel" })
			Assert.NotNull(UIManager.UIMainCamera.Find(panel));
		Assert.True(UIManager.UIMainCamera.Find("LoginPanel").gameObject.activeSelf);
		Assert.False(UIManager.UIMainCamera.Find("ServerPanel").gameObject.activeSelf);
		Assert.False(UIManager.UIMainCamera.Find("CreatePanel").gameObject.activeSelf);
	}
}
