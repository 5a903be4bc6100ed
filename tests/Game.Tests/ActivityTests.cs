using UnityEngine;
using Xunit;

// The activities with stubs/Servers/trials.json: Ash at level 10; wanted quest 2601 complete and 2602 to take;
// mercenary quests 2651 and 2652 to take, 1 of 5 turns done.
[Collection("Engine")]
public class ActivityTests
{
	static void Run(Action<Servers> job)
	{
		Drive.Play("trials.json", s =>
		{
			Drive.Click("MainPanel/RightUp/Activity");
			job(s);
		});
	}

	// A mercenary quest's button, when its cell is there (the list is built anew on each 2060).
	static bool Shown(string button)
	{
		Transform t = MercenaryQuestPanel.Instance.Grid.transform.Find(button);
		return t != null && t.gameObject.activeInHierarchy;
	}


	// The Events button asks for the list (29001) and 30001 fills it with the counts; the courier run wants level 30.
	[Fact]
	public void ActivityListShowsTheCountsAndRefusesTooHighALevel()
	{
		Run(s =>
		{
			Assert.Single(Drive.Got(s, 29001));
			Assert.True(Drive.RunUntil(() => RewardPanel_ActivityGroup.Instance.Grid.transform.childCount == 5, 5));
			Assert.Equal(("Mercenary Quests", "1/5"), (Drive.Text("ActivityPanel/ScrollPanel/Grid/1/Name"), Drive.Text("ActivityPanel/ScrollPanel/Grid/1/Limit")));
			Drive.Click("ActivityPanel/ScrollPanel/Grid/4/EnterBut");
			Assert.True(Drive.Shows("30级开启。", 2));
		});
	}

	// Wanted: 2601 handed in (1061) gives its badge; then 2602 taken (1060) is under way.
	[Fact]
	public void WantedQuestsAreHandedInAndTaken()
	{
		Run(s =>
		{
			Assert.True(Drive.RunUntil(() => RewardPanel_ActivityGroup.Instance.Grid.transform.childCount == 5, 5));
			Drive.Click("ActivityPanel/ScrollPanel/Grid/2/EnterBut");
			Assert.Single(Drive.Got(s, 1090));
			Assert.False(Drive.Find("WantedTaskPanel/ScrollPanel/Grid/2602/But").GetComponent<ImageButton>().isEnabled);
			Drive.Click("WantedTaskPanel/ScrollPanel/Grid/2601/But");
			Assert.Equal(new[] { "game <- 1061 b:1 i:2601 i:0" }, Drive.Got(s, 1061));
			Assert.True(Drive.RunUntil(() => NetData.player.bag.Count == 1 && NetData.player.bag[0].itemid == 26001, 5));
			Assert.True(Drive.RunUntil(() => Drive.Text("WantedTaskPanel/ScrollPanel/Grid/2602/But/Text") == "Accept", 5));
			Drive.Click("WantedTaskPanel/ScrollPanel/Grid/2602/But");
			Assert.StartsWith("game <- 1060 b:1 i:2602 i:", Assert.Single(Drive.Got(s, 1060))); // with the NPC in focus, if any
			Assert.True(Drive.RunUntil(() => Drive.Text("WantedTaskPanel/ScrollPanel/Grid/2602/But/Text") == "Hunting", 5));
		});
	}

	// Mercenary: 2651 taken (1060; the wanted 2602 too, as the scenario answers) and given up (1062); 2652 left to finish by itself, finished at once after the
	// question (1094) and handed in (1061); a new list asked for with no scroll (1092); the step's reward (1091).
	[Fact]
	public void MercenaryQuestsRunTheirCourse()
	{
		Run(s =>
		{
			Assert.True(Drive.RunUntil(() => RewardPanel_ActivityGroup.Instance.Grid.transform.childCount == 5, 5));
			Drive.Click("ActivityPanel/ScrollPanel/Grid/1/EnterBut");
			Drive.Click("MercenaryQuestPanel/ScrollPanel/Grid/2651/Recive");
			Assert.True(Drive.RunUntil(() => Shown("2651/Giveup"), 5));
			Drive.Click("MercenaryQuestPanel/ScrollPanel/Grid/2651/Giveup");
			Assert.Equal(new[] { "game <- 1062 i:2651" }, Drive.Got(s, 1062));
			Assert.True(Drive.RunUntil(() => MercenaryQuestPanel.Instance.Grid.transform.Find("2651") == null, 5));
			Drive.Click("MercenaryQuestPanel/ScrollPanel/Grid/2652/AutoFinish");
			Assert.True(Drive.RunUntil(() => Shown("2652/QuickFinish"), 5));
			Drive.Click("MercenaryQuestPanel/ScrollPanel/Grid/2652/QuickFinish");
			Drive.Click("MessageBoxPanel/QuickFinishHDL/Yes");
			Assert.Equal(new[] { "game <- 1094 i:2652 b:1" }, Drive.Got(s, 1094));
			Assert.True(Drive.RunUntil(() => Shown("2652/Finish"), 5));
			Drive.Click("MercenaryQuestPanel/ScrollPanel/Grid/2652/Finish");
			Assert.Equal(new[] { "game <- 1061 b:1 i:2652 i:-1" }, Drive.Got(s, 1061));
			Drive.Click("MercenaryQuestPanel/RefreshQuestList");
			Assert.Empty(Drive.Got(s, 1092));
			Drive.Click("MessageBoxPanel/RefreshQuestListResult/Yes");
			Assert.Single(Drive.Got(s, 1092));
			Assert.True(Drive.RunUntil(() => MercenaryQuestPanel.Instance.Grid.transform.Find("2653") != null, 5));
			Drive.Click("MercenaryQuestPanel/GetReward");
			Assert.Single(Drive.Got(s, 1091));
			Assert.True(Drive.RunUntil(() => !MercenaryQuestPanel.Instance.GetRewardBut.isEnabled, 5));
		});
	}

	// The trial road: level 2's rank (21004, 22004); Enter (21001) takes Ash to the trial map and the fight; won, its
	// cards (22002): one turned (21002, 22003), then the level's rewards, whose Next enters level 3 (21001 b:3) and its
	// map, where the trial group's title names the level; the main screen's Leave there (21003) goes back to Greenvale.
	[Fact]
	public void TrialRoadLevelIsFoughtAndItsCardTurned()
	{
		Run(s =>
		{
			Assert.True(Drive.RunUntil(() => RewardPanel_ActivityGroup.Instance.Grid.transform.childCount == 5, 5));
			Drive.Click("ActivityPanel/ScrollPanel/Grid/3/EnterBut");
			Drive.Click("InstancePanel/NodeRoot/Grid/2");
			Assert.Equal(new[] { "game <- 21004 b:2" }, Drive.Got(s, 21004));
			Assert.True(Drive.RunUntil(() => Instance_RankGroup.Instance.Grid.transform.childCount == 2, 5));
			Assert.Equal("Rook", Drive.Text("InstancePanel/RankGroup/Grid/0/Name"));
			Drive.Click("InstancePanel/Enter");
			Assert.True(Drive.RunUntil(() => NewBattlePanel.Instance != null && NewBattlePanel.Instance.GetShow(), 30));
			Drive.Wait(1);
			Drive.Click("NewBattlePanel/RoleMenu/Atk");
			Assert.True(UICamera.Click(Battle.We[12].gameObject));
			Assert.True(Drive.RunUntil(() => LotteryPanel.Instance.GetShow(), 20));
			// The cards turn and shuffle before they take a click; the tests' frames run faster than the clock.
			Assert.True(Drive.RunUntil(() => LotteryPanel.Instance.CellRoot.GetComponentsInChildren<Lottery_Cell>().All(c => c.collider.enabled), 10));
			Drive.Click("LotteryPanel/CellRoot/0");
			Assert.Equal(new[] { "game <- 21002 b:1" }, Drive.Got(s, 21002));
			Assert.True(Drive.RunUntil(() => LotteryPanel.Instance.OpenCount == 1, 5));
			Drive.Click("LotteryPanel");
			Assert.True(Drive.RunUntil(() => InstanceRewardPanel.Instance.GetShow(), 5));
			Assert.Equal("26001", Drive.Find("InstanceRewardPanel/ItemRoot").transform.GetChild(3).name); // card 0's badge
			Drive.Click("InstanceRewardPanel/Next");
			Assert.True(Drive.RunUntil(() => Drive.Got(s, 21001).Length == 2, 5));
			Assert.Equal(new[] { "game <- 21001 b:2", "game <- 21001 b:3" }, Drive.Got(s, 21001));
			Assert.True(Drive.RunUntil(() => Drive.Got(s, 1013).Length == 3 && NetData.player.sceneID == 1092, 10));
			Assert.True(Drive.RunUntil(() => Drive.Text("MainPanel/MainViewPanel/InstanceGroup/Title") == "Level 3", 5));
			Drive.Click("MainPanel/Right/BraveArea/ShowPart/Leave");
			Assert.Single(Drive.Got(s, 21003));
			Assert.True(Drive.RunUntil(() => NetData.player.sceneID == 1001, 10));
		});
	}
}
