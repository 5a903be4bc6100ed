using UnityEngine;
using Xunit;

// The quests of the shipped scenario: Elder Rowan (2001, at 25, 35) gives 101 (talk to him) and 102 (search the Herb
// Bush at 15, 35; a reward to choose); 103 is under way; collect points 2101 (herbalism 1) and 2102 (herbalism 3).
[Collection("Engine")]
public class QuestTests
{
	static void Talk(int x, int z)
	{
		Drive.Press(x, z);
		Assert.True(Drive.RunUntil(() => NewNpcPanel.Instance.GetShow(), 10));
	}

	static string Head()
	{
		return string.Join("|", GameUIShowGetItem.Instance.GetComponentsInChildren<UILabel>().Select(l => l.text));
	}

	// The quest trace names 103's end NPC. The main screen's Quests button opens the log on the quests taken: 103; its
	// detail and Give up send 1062, and the 2060 that follows takes it off the log and the trace; on the Available tab,
	// 101's Walk sends 1065.
	[Fact]
	public void QuestLogGivesUpAQuest()
	{
		Drive.InGame(s =>
		{
			Assert.Equal("Elder Rowan", Drive.Text("MainPanel/MainViewPanel/TaskTracePanel/ListPanel/Table/103/2001"));
			Drive.Click("MainPanel/RightUp/Task");
			Drive.Click("TaskViewPanel/ListPanel/TaskList/ScrollPanel/Grid/0");
			Assert.Equal("A Lost Letter", TaskViewDetailPanel.Instance.TaskTitle.text);
			Drive.Click("TaskViewPanel/DetailPanel/GiveUp");
			Assert.Equal(new[] { "game <- 1062 i:103" }, Drive.Got(s, 1062));
			Assert.True(Drive.RunUntil(() => !NetData.player.quest.ContainsKey(103), 5));
			Drive.Wait(0.5);
			Assert.Equal(0, TaskView_TaskList.Instance.Grid.transform.childCount);
			Assert.Null(MainPanel.Instance.TaskRoot.Find("103"));
			Drive.Click("TaskViewPanel/ListPanel/TaskList/CK2");
			Drive.Click("TaskViewPanel/ListPanel/TaskList/ScrollPanel/Grid/0");
			Drive.Click("TaskViewPanel/DetailPanel/Walk");
			Assert.Equal(new[] { "game <- 1065 i:101 b:0" }, Drive.Got(s, 1065));
			Assert.False(TaskViewPanel.Instance.GetShow());
			Assert.True(Drive.RunUntil(() => NewNpcPanel.Instance.GetShow(), 15)); // the walk ends at the Elder
		});
	}

	// At the Elder: 101's dialogue ends in its detail, without "Choose one:", and Take (1060); Take all takes 102,
	// 101's talk ends in 1063; the Herb Bush's gathering sends 1063 for 102; its detail says "Choose one:", its
	// hand-in is refused until a reward is chosen, then 1061 brings it to the bag.
	[Fact]
	public void ElderGivesQuestsAndTakesThemBack()
	{
		Drive.InGame(s =>
		{
			Talk(25, 35);
			Drive.Click("NewNpcPanel/TaskList/ScrollPanel/Grid/101/But");
			Drive.Click("NewNpcPanel/Dialog/Continue");
			Assert.False(NewNpc_TaskDetail.Instance.SwitchItemText.gameObject.activeInHierarchy); // 101's reward is fixed
			Drive.Click("NewNpcPanel/GetOrFinish");
			Assert.Equal(new[] { "game <- 1060 b:1 i:101 i:2001 b:0" }, Drive.Got(s, 1060));
			Assert.True(Drive.RunUntil(() => NetData.player.quest[101] == StateData.questState.DOING, 5));
			Talk(25, 35);
			Drive.Click("NewNpcPanel/ReciveAll");
			Assert.True(Drive.RunUntil(() => NetData.player.quest[102] == StateData.questState.DOING, 5));
			Talk(25, 35);
			Drive.Click("NewNpcPanel/TaskList/ScrollPanel/Grid/101/But");
			for (int i = 0; i < 3; i++)
				Drive.Click("NewNpcPanel/Dialog/Continue");
			Assert.Equal("game <- 1063 i:101 b:0", Drive.Got(s, 1063)[0]);
			Drive.Press(15, 35);
			Assert.True(Drive.RunUntil(() => Drive.Got(s, 1063).Length == 2, 15));
			Assert.Equal("game <- 1063 i:102 b:0", Drive.Got(s, 1063)[1]);
			Assert.True(Drive.RunUntil(() => NetData.player.quest[102] == StateData.questState.COMPLETE, 5));

			Talk(25, 35);
			Drive.Click("NewNpcPanel/TaskList/ScrollPanel/Grid/102/But");
			Drive.Click("NewNpcPanel/Dialog/Continue");
			Drive.Click("NewNpcPanel/Dialog/Continue");
			Assert.True(NewNpc_TaskDetail.Instance.SwitchItemText.gameObject.activeInHierarchy); // "Choose one:"
			Drive.Click("NewNpcPanel/GetOrFinish");
			Assert.True(Drive.RunUntil(() => Head().Contains("Choose a reward first."), 2));
			Assert.Empty(Drive.Got(s, 1061));
			Drive.Click("NewNpcPanel/TaskDetail/ScrollPanel/TableCell(Clone)/Q51_TargetName");
			Drive.Click("NewNpcPanel/GetOrFinish");
			Assert.Equal(new[] { "game <- 1061 b:1 i:102 i:15003" }, Drive.Got(s, 1061));
			Assert.True(Drive.RunUntil(() => Head().Contains("Got [4040FF]Healing Salve[-] x2"), 5));
			Assert.True(Drive.RunUntil(() => Head().Contains("Exp +80"), 5));
			Assert.False(NetData.player.quest.ContainsKey(102));
			Assert.Equal((15003, 2), (NetData.player.bag[0].itemid, NetData.player.bag[0].count));
		});
	}

	// The Elder's marker follows his quests: Task1 while he has one to give, none once both are taken, Task2 when
	// 101 is complete.
	[Fact]
	public void MarkerOverTheElderFollowsTheQuests()
	{
		Drive.InGame(s =>
		{
			Transform elder = GameObject.Find("Game").transform.Find("2001");
			Assert.NotNull(elder.Find("Task1(Clone)"));
			Talk(25, 35);
			Drive.Click("NewNpcPanel/TaskList/ScrollPanel/Grid/101/But");
			Drive.Click("NewNpcPanel/Dialog/Continue");
			Drive.Click("NewNpcPanel/GetOrFinish");
			Talk(25, 35);
			Drive.Click("NewNpcPanel/ReciveAll");
			Assert.True(Drive.RunUntil(() => elder.Find("Task1(Clone)") == null, 5));
			Talk(25, 35);
			Drive.Click("NewNpcPanel/TaskList/ScrollPanel/Grid/101/But");
			for (int i = 0; i < 3; i++)
				Drive.Click("NewNpcPanel/Dialog/Continue");
			Assert.True(Drive.RunUntil(() => elder.Find("Task2(Clone)") != null, 5));
		});
	}

	// Collect point 2101: Start sends 1301, 2301 runs the bar, its end sends 1304 (the herb floats up, the skill's gain
	// shows no line), Stop sends 1302; point 2102 wants a higher skill: its Start is disabled.
	[Fact]
	public void CollectPointIsGathered()
	{
		Drive.InGame(s =>
		{
			Drive.Press(20, 20);
			Assert.True(Drive.RunUntil(() => GameUICollectPanel.Instance.startRoot.activeInHierarchy, 10));
			Drive.Click("MainPanel/Collect/startRoot");
			Assert.Equal(new[] { "game <- 1301 i:2101" }, Drive.Got(s, 1301));
			Assert.True(Drive.RunUntil(() => Drive.Got(s, 1304).Length == 1, 8));
			Assert.True(Drive.RunUntil(() => Head().Contains("Got [FFFFFF]Herb[-] x1"), 5));
			Drive.Wait(0.4);
			Assert.DoesNotContain("Learnt", Head());
			Drive.Click("MainPanel/Collect/ingRoot/Stop");
			Assert.Single(Drive.Got(s, 1302));
			Drive.Press(25, 20);
			Drive.Wait(3);
			Assert.False(GameUICollectPanel.Instance.startRoot.GetComponent<ImageButton>().isEnabled);
			Assert.Equal("[FF0000]Herbalism\nLv.3", GameUICollectPanel.Instance.startMsgRoot.GetComponentInChildren<UILabel>().text);
		});
	}
}
