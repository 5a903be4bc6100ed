using Xunit;

[Collection("Engine")]
public class ItemTests
{
	// The Bag button opens RolePanel's page 2 with the money of 2050 and the bag of 2020; the sword's tips offer
	// Equip, which uses it (1020) and 2020 puts it on part 1.
	[Fact]
	public void BagShowsItemsAndMoneyAndEquipPutsTheSwordOn()
	{
		Drive.InGame(s =>
		{
			Drive.Click("MainPanel/RightUp/Bag");
			Assert.Equal(("100", "50", "20"), (RolePanel.Instance.Attribute2[2].text, RolePanel.Instance.Attribute2[11].text, RolePanel.Instance.Attribute2[4].text));
			Assert.Equal(18001, RolePanel.Instance.BagPage.Find("Grid/2").GetComponent<MyBagItem>().bag.itemid);
			Drive.Click("RolePanel/F2/Bag/Pages/BagPage/Grid/2");
			Assert.Equal("[40FF40]Iron Sword", Drive.Find("TipsPanel/OneTipsObj/TipsInlinePanel/OneItemName").GetComponent<UILabel>().text);
			Drive.Click("TipsPanel/Buttons/Equip");
			Assert.Equal(new[] { "game <- 1020 i:18501 b:1 i:10001" }, Drive.Got(s, 1020));
			Assert.True(Drive.RunUntil(() => RolePanel.Instance.Equip[0].gameObject.activeSelf && RolePanel.Instance.Equip[0].bag.itemid == 18001, 5));
		});
	}

	// Page 1: a level-up (1005) before the experience is there is refused by the server and the notice says so;
	// the battle position's button sends 5007.
	[Fact]
	public void LevelUpIsRefusedWithoutTheExperienceAndTheBattlePositionGoesOut()
	{
		Drive.InGame(s =>
		{
			Drive.Click("MainPanel/RightUp/Role");
			Assert.Equal(("5", "0/1400", "20"), (RolePanel.Instance.Attribute[5].text, RolePanel.Instance.Attribute[1].text, RolePanel.Instance.Attribute[8].text));
			Drive.Click("RolePanel/F1/LevelUp");
			Assert.Single(Drive.Got(s, 1005));
			Assert.True(Drive.RunUntil(() => GameUIShowGetItem.Instance.GetComponentsInChildren<UILabel>().Any(t => t.text == "Not enough experience yet."), 5));
			Drive.Click("RolePanel/F1/BattleSite");
			Assert.Equal(new[] { "game <- 5007 b:0" }, Drive.Got(s, 5007));
		});
	}
}
