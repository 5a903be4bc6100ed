using UnityEngine;
using Xunit;

// Map and travel with the shipped scenario (stubs/Player/travel.txt runs the same).
[Collection("Engine")]
public class TravelTests
{
	static string[] Labels(string path) { return Drive.Find(path).GetComponentsInChildren<UILabel>().Select(l => l.text).ToArray(); }

	// Rook and Ash enter (2010), shown with their names; the player's walk has Rook move (2011) and Ash leave (2012).
	[Fact]
	public void OtherPlayersComeMoveAndGo() => Drive.Play("scenario.json", s =>
	{
		Assert.True(Drive.RunUntil(() => Labels("NamePanel").Contains("[FFFFFF]Ash"), 10));
		Assert.Contains("[FFFFFF]Rook", Labels("NamePanel"));
		Drive.Press(30f, 40f);
		Assert.True(Drive.RunUntil(() => !Labels("NamePanel").Contains("[FFFFFF]Ash"), 10));
		Assert.False(NetData.PD.ContainsKey(10003));
		Assert.Equal((22f, 36f), (NetData.PD[10002].frame.position.x, NetData.PD[10002].frame.position.z));
	});

	// The Map button: the area map lists the map's NPC, the world map both maps; Nav walks to the NPC (1011) and opens
	// his screen.
	[Fact]
	public void MapScreensListTheMapsAndWalkToTheirNpc() => Drive.Play("scenario.json", s =>
	{
		Drive.Click("MainPanel/RightUp/Map");
		Assert.Contains("Elder Rowan", Labels("MapNavPanel/AreaMap/Left_GameObejct"));
		Assert.Equal(new[] { "Greenvale", "(Lv1~Lv10)", "Stonebridge", "(Lv5~Lv20)" }, Labels("MapNavPanel/WorldMap/BG_Panel"));
		Drive.Click("MapNavPanel/AreaMap/Top_GameObejct/Nav_Btn");
		Assert.True(Drive.RunUntil(() => NewNpcPanel.Instance.gameObject.activeSelf, 15));
		Assert.Contains(s.Log, l => l.StartsWith("game <- 1011 "));
	});

	// The map screen's world map, Stonebridge's area map, its Ferryman and Nav: the walk and the load of Stonebridge.
	internal static void ByFerrymanToStonebridge()
	{
		Drive.Click("MainPanel/RightUp/Map");
		Drive.Click("MapNavPanel/OutSideChangeBtn_Btn");
		Drive.Click("MapNavPanel/WorldMap/BG_Panel/1002");
		Drive.Click("MapNavPanel/AreaMap/Left_GameObejct/Widgets_GameObject/Item_Panel/Grid/0|1002|3|2004");
		Drive.Click("MapNavPanel/AreaMap/Top_GameObejct/Nav_Btn");
		Assert.True(Drive.RunUntil(() => MainPanel.Instance != null && MainPanel.Instance.MapName.text == "Stonebridge" && GControl.nowState == GControl.gameState.Game, 30));
	}

	// On Stonebridge's area map one click on the gate's marker makes it Nav's goal: the walk takes that gate (1015).
	[Fact]
	public void OneClickOnAMarkerChoosesItForNav() => Drive.Play("scenario.json", s =>
	{
		ByFerrymanToStonebridge();
		Assert.True(Drive.RunUntil(() => NewNpcPanel.Instance != null && NewNpcPanel.Instance.gameObject.activeSelf && InputControl.focusID == 2004, 10));
		Drive.Click("NewNpcPanel/Exit");
		Drive.Click("MainPanel/MainViewPanel/Avatar/MiniMap");
		Drive.Click("MapNavPanel/AreaMap/Middle_GameObejct/Widgets_GameObject/Item1/2|1002|12|3002");
		Drive.Click("MapNavPanel/AreaMap/Top_GameObejct/Nav_Btn");
		Assert.True(Drive.RunUntil(() => s.Log.Contains("game <- 1015 b:1 i:3002"), 20));
	});

	// The Ferryman of Stonebridge chosen on its area map: no gate leads there, so the NPC transport (1015 b:0) and the
	// new map (2009); there the gate to Deepwood is refused (2001) and the gate to Greenvale carries the player back.
	[Fact]
	public void NpcTransportAndGatesChangeTheMap() => Drive.Play("scenario.json", s =>
	{
		ByFerrymanToStonebridge();
		Assert.Contains("game <- 1015 b:0 i:1002 hex:000007D4", s.Log);
		Drive.Press(50f, 10f);
		Assert.True(Drive.RunUntil(() => Labels("ShowGetItemPanel").Contains("Your level is too low."), 15));
		Assert.Contains("game <- 1015 b:1 i:3003", s.Log);
		Drive.Press(10f, 10f);
		Assert.True(Drive.RunUntil(() => MainPanel.Instance != null && MainPanel.Instance.MapName.text == "Greenvale", 30));
		Assert.Contains("game <- 1015 b:1 i:3002", s.Log);
	});

	// treasure.json: the chests of 26001 stand on Greenvale with their names, Stonebridge's not; a click on the Oak Chest
	// walks up and opens it (25001): the reply's 26001 Kill takes it away, its potions land in the bag; the other stays.
	[Fact]
	public void AClickedChestOpensAndLeavesTheMap() => Drive.Play("treasure.json", s =>
	{
		Assert.True(Drive.RunUntil(() => Labels("NamePanel").Contains("[FF00FF]Iron Chest"), 10));
		Assert.Equal(new[] { "[FF00FF]Oak Chest", "[FF00FF]Iron Chest" }, Labels("NamePanel").Where(l => l.EndsWith("Chest")));
		Drive.Press(23f, 31f);
		Assert.True(Drive.Shows("The Oak Chest held 3 Red Potions.", 10));
		Assert.Contains(s.Log, l => l.StartsWith("game <- 1011 "));
		Assert.Contains("game <- 25001 i:701", s.Log);
		Assert.Equal(new[] { "[FF00FF]Iron Chest" }, Labels("NamePanel").Where(l => l.EndsWith("Chest")));
		Drive.Click("MainPanel/RightUp/Bag");
		Assert.Equal(19001, RolePanel.Instance.BagPage.Find("Grid/0").GetComponent<MyBagItem>().bag.itemid);
	});

	// The avatar's Guai asks for the enemy list.
	[Fact]
	public void GuaiAsksForTheEnemyList() => Drive.Play("scenario.json", s =>
	{
		Drive.Click("MainPanel/MainViewPanel/Avatar/Guai");
		Assert.True(Drive.RunUntil(() => s.Log.Contains("game <- 7003 "), 5));
	});
}
