using UnityEngine;
using Xunit;

// Fights with others with stubs/Servers/duel.json (stubs/Player/duel.txt runs the same).
[Collection("Engine")]
public class DuelTests
{
	// Rook's spar request (6006) is answered from its box (5004); his target bar has Try (5003) and, on a map not of
	// type Under, no PK.
	[Fact]
	public void SparIsAnsweredAndPkIsOnlyOnUnderMaps() => Drive.Play("duel.json", s =>
	{
		Assert.True(Drive.RunUntil(() => GameObject.Find("Normal_PVP_Room") != null, 10));
		Assert.True(UICamera.Click(GameObject.Find("Normal_PVP_Room").transform.Find("Yes").gameObject));
		Assert.True(Drive.RunUntil(() => s.Log.Contains("game <- 5004 i:10002 b:1"), 5));
		Drive.Press(18f, 32f);
		Drive.Click("MainPanel/Up/TargetToggle/OpenTarget");
		Assert.False(MainPanel.Instance.TargetButtons[3].activeSelf);
		Drive.Click("MainPanel/Up/TargetGird/Try");
		Assert.True(Drive.RunUntil(() => s.Log.Contains("game <- 5003 i:10002"), 5));
	});

	// Warden Ilse's endless challenge (5009), stopped (5008): its end (6009) shows the reward; with none left it is
	// refused.
	[Fact]
	public void EndlessChallengeEndsWithItsRewardAndIsRefusedWithNoneLeft() => Drive.Play("duel.json", s =>
	{
		Drive.Press(15f, 25f);
		Assert.True(Drive.RunUntil(() => NewNpcPanel.Instance.gameObject.activeSelf, 10));
		Drive.Click("NewNpcPanel/Function");
		Assert.True(Drive.RunUntil(() => NewBattlePanel.Instance != null && NewBattlePanel.Instance.StopInfinityBut.activeInHierarchy, 10));
		Drive.Click("NewBattlePanel/StopInfinity");
		Assert.True(Drive.RunUntil(() => NewBattleRewardPanel.Instance != null && NewBattleRewardPanel.Instance.gameObject.activeInHierarchy, 10));
		Assert.Contains("90", NewBattleRewardPanel.Instance.GetComponentsInChildren<UILabel>().Select(l => l.text));
		Assert.True(Drive.RunUntil(() => MainPanel.Instance != null && MainPanel.Instance.gameObject.activeInHierarchy, 15));
		Drive.Press(15f, 25f);
		Assert.True(Drive.RunUntil(() => NewNpcPanel.Instance.gameObject.activeSelf, 10));
		Drive.Click("NewNpcPanel/Function");
		Assert.True(Drive.Shows("No endless challenges left today.", 5));
		Assert.Single(s.Log, "game <- 5009 ");
		Assert.Contains("game <- 5008 ", s.Log);
	});

	// In Stonebridge (by the Ferryman, 1015), the Bandit Chief, an enemy NPC whose killBoss quest is under way: his
	// screen's Fight asks for the fight (5005), which starts.
	[Fact]
	public void EnemyNpcWithItsQuestUnderWayIsFought() => Drive.Play("duel.json", s =>
	{
		TravelTests.ByFerrymanToStonebridge();
		// The walk goes on to the Ferryman, whose screen opens on arrival.
		Assert.True(Drive.RunUntil(() => NewNpcPanel.Instance != null && NewNpcPanel.Instance.gameObject.activeSelf && InputControl.focusID == 2004, 10));
		Drive.Click("NewNpcPanel/Exit");
		Drive.Press(25f, 28f);
		Assert.True(Drive.RunUntil(() => NewNpcPanel.Instance != null && NewNpcPanel.Instance.gameObject.activeSelf && InputControl.focusID == 2005, 10));
		Drive.Click("NewNpcPanel/KillNpc");
		Assert.True(Drive.RunUntil(() => NewBattlePanel.Instance != null && NewBattlePanel.Instance.gameObject.activeInHierarchy, 10));
		Assert.Contains("game <- 5005 i:0 i:2005", s.Log);
	});
	// After a challenge (5010: 700 s) and its fight, the arena page made anew on another map counts on from the challenge.
	[Fact]
	public void ArenaCountdownGoesOnAfterAMapChange() => Drive.Play("duel.json", s =>
	{
		Drive.Click("MainPanel/RightUp/Arena");
		Assert.True(Drive.RunUntil(() => ArenaPanel.Instance.Honor.text == "荣誉值：40", 5));
		Drive.Click("ArenaPanel/Arena/StartChallenge");
		Assert.True(Drive.RunUntil(() => NewBattlePanel.Instance != null && NewBattlePanel.Instance.gameObject.activeInHierarchy, 10));
		Assert.True(Drive.RunUntil(() => Battle.battleData.state == StateData.fState.ROLEPART, 10));
		NewBattlePanel_RoleMenuGroup.Instance.AtkBut.gameObject.SendMessage("OnClick");
		UIEventListener.Get(Battle.We[12].gameObject).onClick(Battle.We[12].gameObject);
		Assert.True(Drive.RunUntil(() => MainPanel.Instance != null && MainPanel.Instance.gameObject.activeInHierarchy, 30));
		TravelTests.ByFerrymanToStonebridge();
		Assert.True(Drive.RunUntil(() => NewNpcPanel.Instance != null && NewNpcPanel.Instance.gameObject.activeSelf, 10));
		Drive.Click("NewNpcPanel/Exit");
		Drive.Click("MainPanel/RightUp/Arena");
		Assert.NotEqual("00:11:40", ArenaPanel.Instance.LastTime.text);
	});

	// The main screen's Arena: one's own page (1102 b:0, 2150), the honour taken (1104); the ranking (1102 b:1, 2151)
	// with Rook first and JumpMyRank to Wren's page; Rook's team (1103, 2152), then Wren's own pets; a challenge (5010)
	// starts the arena fight.
	[Fact]
	public void ArenaShowsTheRankingAndATeamAndStartsAChallenge() => Drive.Play("duel.json", s =>
	{
		Drive.Click("MainPanel/RightUp/Arena");
		Assert.True(Drive.RunUntil(() => ArenaPanel.Instance.Honor.text == "荣誉值：40" && ArenaPanel.Instance.Title.text == "Contender", 5));
		Drive.Click("ArenaPanel/Arena/GetHonor");
		Assert.True(Drive.RunUntil(() => ArenaPanel.Instance.Honor.text == "荣誉值：60", 5));
		Drive.Click("ArenaPanel/Arena/OpenRank");
		Assert.True(Drive.RunUntil(() => Drive.Text("ArenaPanel/Hero/List/1/Name") == "Rook", 5));
		Drive.Click("ArenaPanel/Hero/List/1/HeroSelect");
		Drive.Click("ArenaPanel/Hero/ShowInfo");
		Assert.True(Drive.RunUntil(() => Drive.Text("ArenaPanel/Info/2/Name") == "Bandit Chief", 5));
		Drive.Click("ArenaPanel/Close");
		Drive.Click("ArenaPanel/Hero/JumpMyRank");
		Assert.Equal(("4/10", "Wren"), (ArenaPanel.Instance.Page.text, Drive.Text("ArenaPanel/Hero/List/35/Name")));
		Drive.Click("ArenaPanel/Hero/List/35/HeroSelect");
		Drive.Click("ArenaPanel/Hero/ShowInfo");
		Assert.Equal(("Ember Fox", "Stone Turtle"), (Drive.Text("ArenaPanel/Info/1/Name"), Drive.Text("ArenaPanel/Info/2/Name")));
		Drive.Click("ArenaPanel/Close");
		Drive.Click("ArenaPanel/Close");
		Drive.Click("ArenaPanel/Arena/StartChallenge");
		Assert.True(Drive.RunUntil(() => NewBattlePanel.Instance != null && NewBattlePanel.Instance.gameObject.activeInHierarchy, 10));
		Assert.Equal(Battle.battleType.Arena, Battle.battleData.type);
		Assert.Equal(new[] { "game <- 1102 b:0", "game <- 1104 ", "game <- 1102 b:1", "game <- 1103 i:10002", "game <- 5010 " },
			s.Log.Where(t => t.StartsWith("game <- 110") || t.StartsWith("game <- 5010")));
	});
}
