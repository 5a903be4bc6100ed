using UnityEngine;
using Xunit;

[Collection("Engine")]
public class HintBoxTests
{
	// The free bar's Up (pets.json): the hints list what can be done first (a skill to learn, the pet's quality up),
	// the rest dimmed; a hint opens its screen.
	[Fact]
	public void HintsListWhatCanBeDoneAndOpenItsScreen() => PetTests.Play("MainPanel/RightUp/Up", s =>
	{
		Assert.Equal(new[] { "技能可学习", "宠物可培养", "装备可强化", "宠物可训练" },
			GameUICanDoMsg.Instance.objList.Select(o => o.transform.Find("Label").GetComponent<UILabel>().text));
		Assert.Equal(0.6f, GameUICanDoMsg.Instance.objList[2].transform.Find("Label").GetComponent<UILabel>().alpha);
		Drive.Click("CanDoMsgPanel/Grid/1");
		Assert.False(GameUICanDoMsg.Instance.GetShow());
		Assert.True(GameUIPetPanel.Instance.GetShow());
	});

	// boxes.json: the level-up (2003) shows the surprise; the heartbeat's 404 forces Fern off line: the OK box,
	// then the login screen.
	[Fact]
	public void LevelUpSurprisesAndTheForcedOffLineGoBackToLogin() => Drive.Play("boxes.json", s =>
	{
		Drive.Click("MainPanel/RightUp/Role");
		Drive.Click("RolePanel/F1/LevelUp");
		Assert.True(Drive.RunUntil(() => s.Log.Contains("game -> 2001 h:1014"), 5));
		Drive.Click("RolePanel/F1/LevelUp");
		Assert.True(Drive.RunUntil(() => SurprisePanel.Instance.GetShow(), 5));
		Assert.Equal(10, NetData.player.level);
		for (int frame = 0; frame < 1800; frame++) Player.Frame(false); // a minute of game time: the heartbeat
		Assert.True(Drive.RunUntil(() => GameUIMessageBox.Instance.IsMessageBoxShow("Account_Replace_Result") != null, 10));
		Assert.Contains("game <- 1014 ", s.Log);
		Drive.Click("MessageBoxPanel/Account_Replace_Result/OK");
		Assert.True(Drive.RunUntil(() => LoginPanel.Instance != null && LoginPanel.Instance.gameObject.activeInHierarchy, 20));
	});
}
