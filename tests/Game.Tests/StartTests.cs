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

	// A new install (no PlayerPrefs V): the Version file's step comes from the asset server before any table, its
	// changed table and added picture are stored, V is written, and the tables then load, the changed one in use.
	[Fact]
	public void NewInstallRunsTheUpdateBeforeTheTables()
	{
		using Servers s = Servers.Start(Servers.Scenario);
		string data = Directory.CreateTempSubdirectory("new-install-").FullName;
		Drive.Start(s.LoginUrl, s.AssetUrl, data);
		Assert.True(Drive.RunUntil(() => Application.loadedLevelName == "Login", 60));
		Assert.Equal("1.1", PlayerPrefs.GetString("V"));
		string[] fetched = s.Log.Where(l => l.StartsWith("asset <- ")).Select(l => l.Split(' ')[2]).ToArray();
		Assert.Equal(new[] { "/SJHX/AssetBundle/xml/Version", "/SJHX/AssetBundle/xml/language.xml", "/SJHX/AssetBundle/xml/sensitiveWords.xml", "/SJHX/AssetBundle/android/icon/tips3.unity3d" }, fetched.Take(4));
		Assert.True(File.Exists(Path.Combine(data, "icon", "tips3.unity3d")));
		Assert.Contains("GM", XmlData.SensitiveWords);
		Assert.Equal(DownloadData.XmlDown.Length, Directory.GetFiles(Path.Combine(data, "xml")).Length);
	}

	// A new install whose asset server has no Version file: the update waits for the next start and the tables load.
	[Fact]
	public void NewInstallWithoutVersionFileStillReachesLogin()
	{
		string scenario = Path.Combine(Directory.CreateTempSubdirectory("no-version-").FullName, "scenario.json");
		File.WriteAllText(scenario, File.ReadAllText(Servers.Scenario).Replace("\"Version\"", "\"NoVersion\"").Replace("\"../../", "\"" + Path.GetDirectoryName(Resources.Root) + "/"));
		using Servers s = Servers.Start(scenario);
		Drive.Start(s.LoginUrl, s.AssetUrl, Directory.CreateTempSubdirectory("new-install-").FullName);
		Assert.True(Drive.RunUntil(() => Application.loadedLevelName == "Login", 60));
		Assert.Equal("", PlayerPrefs.GetString("V"));
	}
}
