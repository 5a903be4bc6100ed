using UnityEngine;
using Xunit;

// The guide, and the tutorial scenes of a role below level 4 (story.json).
[Collection("Engine")]
public class GuideTests
{
	// Quest 101 taken at Elder Rowan: the 2060 that puts it under way starts guideTemplate's guide for it; its Hint
	// step (label, frame, blocker) goes on at a key, its Button step (the hand) when the Elder's screen opens again.
	[Fact]
	public void GuideFollowsTheTakenQuest() => Drive.InGame(s =>
	{
		Transform g = GuidePanel.Instance.transform;
		Drive.Press(25, 35);
		Assert.True(Drive.RunUntil(() => NewNpcPanel.Instance.GetShow(), 10));
		Drive.Click("NewNpcPanel/TaskList/ScrollPanel/Grid/101/But");
		Drive.Click("NewNpcPanel/Dialog/Continue");
		Drive.Click("NewNpcPanel/GetOrFinish");
		Assert.True(Drive.RunUntil(() => g.gameObject.activeSelf, 5));
		Assert.Equal("Quest taken: it is in the trace. Press any key.", g.Find("Label(Clone)/Label").GetComponent<UILabel>().text);
		Assert.NotNull(g.Find(GuidePanel.GuideResist));
		Input.PressKey(KeyCode.Return);
		Assert.True(Drive.RunUntil(() => g.Find("Hand(Clone)") != null && g.Find(GuidePanel.GuideResist) == null, 2));
		Drive.Press(25, 35);
		Assert.True(Drive.RunUntil(() => !g.gameObject.activeSelf, 10));
		Assert.True(NewNpcPanel.Instance.GetShow());
	});

	// A new role of level 1 (story.json): the map loads Story1 over it: its lines, the first fight (an order each
	// round), Story3; Story4 (the game, the level-1 guide) until quest 110's hand-in brings level 4: the transfer (1015),
	// Story5's camera path and lines, map 5001 with Story6 (lines, its fight played by the script), then map 4 with
	// the Game scene.
	[Fact]
	public void StoryScenesLeadANewRoleIntoTheGame()
	{
		using Servers s = Drive.Servers("story.json");
		List<string> said = new List<string>();
		try
		{
			Assert.True(Drive.SignIn(s));
			Drive.Click("ServerPanel/Normal/ServerList/ServerPrefab(Clone)/1|0");
			Drive.Click("ServerPanel/Normal/ServerList/ServerPrefab(Clone)/1|0");
			Assert.True(Drive.RunUntil(() => CreatePanel.Instance.GetShow(), 20));
			Assert.True(UICamera.Type(Drive.Find("CreatePanel/NameInput"), "Wren"));
			Drive.Click("CreatePanel/Create");
			Assert.True(Story(said, () => Story4.S4 != null && GuidePanel.Instance.gameObject.activeSelf, 300));
			Input.PressKey(KeyCode.Return);
			Drive.Press(25, 35);
			Assert.True(Drive.RunUntil(() => NewNpcPanel.Instance.GetShow(), 20));
			Drive.Click("NewNpcPanel/TaskList/ScrollPanel/Grid/110/But");
			Drive.Click("NewNpcPanel/Dialog/Continue");
			Drive.Click("NewNpcPanel/GetOrFinish");
			Assert.True(Story(said, () => MainPanel.Instance != null && MainPanel.Instance.gameObject.activeInHierarchy && MainPanel.Instance.MapName.text == "Haven", 300));
			string[] lines = { "The gate will not hold long.", "He comes! Strike together!", "I will.", "The door is open again!", "So you came to me.",
				"The Flame Lord flees. The way home is open." };
			Assert.Equal(lines, said.Where(lines.Contains));
			Assert.Equal(new[] { "game <- 1061 b:1 i:110 i:0", "game <- 1015 b:0 i:4 i:6" }, s.Log.Where(t => t.StartsWith("game <- 1061") || t.StartsWith("game <- 1015")));
			Assert.Equal(3, s.Log.Count(t => t == "game <- 1013 "));
		}
		finally
		{
			NetWorkManager.Instance?.DisConnect();
		}
	}

	// Runs the story until done: a click ends each line; in a fight, the role's order: Atk on the boss (seat 17).
	static bool Story(List<string> said, Func<bool> done, double seconds) => Drive.RunUntil(() =>
	{
		GameObject talk = GameObject.Find("Story/Talk");
		if (talk != null)
		{
			string t = talk.GetComponentInChildren<UILabel>().text;
			if (said.LastOrDefault() != t) said.Add(t);
			Input.PressKey(KeyCode.Mouse0);
		}
		Transform atk = UIManager.UIMainCamera != null ? UIManager.UIMainCamera.Find("NewBattlePanel/RoleMenu/Atk") : null;
		if (atk != null && atk.gameObject.activeInHierarchy && Battle.isShow && Battle.battleData.state == StateData.fState.ROLEPART)
		{
			UICamera.Click(atk.gameObject);
			UICamera.Click(Battle.We[17].gameObject);
		}
		return done();
	}, seconds);
}
