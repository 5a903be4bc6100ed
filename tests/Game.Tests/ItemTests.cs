using Xunit;

[Collection("Engine")]
public class ItemTests
{
	// The Bag button opens RolePanel's page 2 with the money of 2050 and the bag of 2020; the Rubies' tips name their
	// type; the sword's tips offer Equip, which uses it (1020) and 2020 puts it on part 1.
	[Fact]
	public void BagShowsItemsAndMoneyAndEquipPutsTheSwordOn()
	{
		Drive.InGame(s =>
		{
			Drive.Click("MainPanel/RightUp/Bag");
			Assert.Equal(("100", "50", "20"), (RolePanel.Instance.Attribute2[2].text, RolePanel.Instance.Attribute2[11].text, RolePanel.Instance.Attribute2[4].text));
			Assert.Equal(18001, RolePanel.Instance.BagPage.Find("Grid/2").GetComponent<MyBagItem>().bag.itemid);
			Drive.Click("RolePanel/F2/Bag/Pages/BagPage/Grid/10");
			Assert.Equal("Ruby", Drive.Text("TipsPanel/OneTipsObj/TipsInlinePanel/OneItemType"));
			Drive.Click("TipsPanel/Bg");
			Drive.Click("RolePanel/F2/Bag/Pages/BagPage/Grid/2");
			Assert.Equal("[40FF40]Iron Sword", Drive.Text("TipsPanel/OneTipsObj/TipsInlinePanel/OneItemName"));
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
			Assert.True(Drive.Shows("Not enough experience yet.", 5));
			Drive.Click("RolePanel/F1/BattleSite");
			Assert.Equal(new[] { "game <- 5007 b:0" }, Drive.Got(s, 5007));
		});
	}

	// Page 3 lists the class's skills; Learn sends 5501 and 6501's level shows on the skill; the upgrade is refused
	// for want of gold, as the code checks, and nothing more goes out.
	[Fact]
	public void SkillIsLearnedAndItsUpgradeRefusedForWantOfGold()
	{
		Drive.InGame(s =>
		{
			Drive.Click("MainPanel/RightUp/Role");
			Drive.Click("RolePanel/Tabs/T3");
			Assert.Equal("Cleave", Drive.Text("RolePanel/F3/Learn/Name"));
			Drive.Click("RolePanel/F3/Learn/Up");
			Assert.Equal(new[] { "game <- 5501 i:18101 b:1" }, Drive.Got(s, 5501));
			Assert.True(Drive.RunUntil(() => Drive.Text("RolePanel/F3/7/S1/LV") == "1", 5));
			Drive.Click("RolePanel/F3/Upgrade/Up");
			Assert.True(Drive.Shows("金钱不足！", 5));
			Assert.Single(Drive.Got(s, 5501));
		});
	}

	// The main screen's avatar opens RoleInfoPanel on its basic info: the role's name, class, level and experience; its
	// tabs show the equipment page (the money), the skill page (the class's line) and the basic info again.
	[Fact]
	public void AvatarOpensTheRoleInfoWithTheBasicInfo()
	{
		Drive.InGame(s =>
		{
			Drive.Click("MainPanel/MainViewPanel/Avatar/Ava");
			Assert.Equal(215, NetData.player.BattlePower); // the worn coat's hit rate (attribute 18) counts
			RoleInfo_BasicInfoPanel b = RoleInfo_BasicInfoPanel.Instance;
			Assert.True(b.GetShow());
			Assert.Equal(("Wren", "Warrior", "5", "0 / 1400", "Strength"), (b.NameLb.text, b.CareerLb.text, b.LvLb.text, b.ExpLb.text, b.AttrTitleGroup1Lb[0].text));
			Drive.Click("RoleInfoPanel/Tabs/1");
			Assert.Equal((false, "100"), (b.GetShow(), Drive.Text("RoleInfoPanel/Equipment/Money1")));
			Drive.Click("RoleInfoPanel/Tabs/2");
			Assert.True(Drive.Find("RoleInfoPanel/Skill/ListGroup/ScrollPanel/Grid/0/Grid/0").activeInHierarchy && !RoleInfoPanel_EquipmentPanel.Instance.GetShow());
			Drive.Click("RoleInfoPanel/Tabs/0");
			Assert.True(b.GetShow() && !RoleInfo_SkillGroup.Instance.GetShow());
		});
	}

	// The main menu's Package opens RoleInfoPanel's equipment page: the worn coat in its slot and the bag; the sword's
	// tips offer Equip, which uses it (1020) and 2020 puts it into the weapon's slot.
	[Fact]
	public void PackageShowsTheEquipmentPageAndEquipPutsTheSwordOn() => Drive.InGame(s =>
	{
		Drive.Click("MainPanel/MainViewPanel/MenuBut");
		Drive.Wait(0.5);
		Drive.Click("MainPanel/MainViewPanel/MainMenuPanel/Package");
		RoleInfoPanel_EquipmentPanel e = RoleInfoPanel_EquipmentPanel.Instance;
		Assert.Equal(("18504", "10/30", "100"), (e.EquipIcon[1].transform.parent.name, e.Capacity.text, e.Money1.text));
		Drive.Click("RoleInfoPanel/Equipment/Bag/Grid/2/Bg");
		Drive.Click("TipsPanel/Buttons/Equip");
		Assert.Equal(new[] { "game <- 1020 i:18501 b:1 i:10001" }, Drive.Got(s, 1020));
		Assert.True(Drive.RunUntil(() => e.EquipIcon[4].transform.parent.name == "18501", 5));
	});

	// At level 10 the skill button opens RoleInfoPanel's skill page on Cleave: Learn sends 5501 and 6501 gives it
	// level 1; the next level's gold shows red and the server's refusal (2001) shows in the notice.
	[Fact]
	public void SkillPageLearnsCleaveAndShowsTheRefusalForWantOfGold() => Drive.Play("trials.json", s =>
	{
		Drive.Click("MainPanel/RightDown/1_Skill");
		Assert.Equal("[0FFF0F]50[-]", RoleInfo_SkillGroup.Instance.RequireGold.text);
		Drive.Click("RoleInfoPanel/Skill/Learn");
		Assert.Equal(new[] { "game <- 5501 i:18101 b:1" }, Drive.Got(s, 5501));
		Assert.True(Drive.RunUntil(() => NetData.player.skill.ContainsKey(18101), 5));
		Drive.Click("RoleInfoPanel/Skill/ListGroup/ScrollPanel/Grid/0/Grid/0");
		Assert.Equal(("1", "[FF0f0f]500[-]"), (RoleInfo_SkillGroup.Instance.SkillLv.text, RoleInfo_SkillGroup.Instance.RequireGold.text));
		Drive.Click("RoleInfoPanel/Skill/Learn");
		Assert.True(Drive.Shows("Not enough gold.", 5));
	});

	// The storekeeper's Storage button opens StoragePanel; with quick store ticked a bag item's click moves it
	// (1030) and 2020 puts it in the storage, whose count shows it.
	[Fact]
	public void StorageTakesABagItemByMove()
	{
		Drive.InGame(s =>
		{
			Drive.Press(33, 20);
			Assert.True(Drive.RunUntil(() => NewNpcPanel.Instance.GetShow(), 10));
			Drive.Click("NewNpcPanel/Function");
			Assert.True(Drive.RunUntil(() => StoragePanel.Instance.GetShow(), 5));
			Assert.Equal(("10/30", "0/30"), (StoragePanel.Instance.PackageCountNum.text, StoragePanel.Instance.StorageCountNum.text));
			Drive.Click("StoragePanel/QuickStoreCB");
			Drive.Click("StoragePanel/PackagePanel(Clone)/ItemGrid/4");
			Assert.Equal(new[] { "game <- 1030 b:2 h:4 b:4" }, Drive.Got(s, 1030));
			Assert.True(Drive.RunUntil(() => StoragePanel.Instance.StorageCountNum.text == "1/30" && NetData.player.storage[0].itemid == 18012, 5));
		});
	}

	// The Intensify button opens the strengthen page; the weapon chosen, Strengthen sends 1401 and 2402's level
	// shows on its part; the coat's next level costs more gold than there is: refused, nothing more goes out.
	[Fact]
	public void StrengthenRaisesTheWeaponAndIsRefusedForWantOfGold()
	{
		Drive.InGame(s =>
		{
			Drive.Click("MainPanel/RightDown/5_Intensify");
			Assert.True(GameUIStrengthen.Instance.GetShow());
			Drive.Click("IntensifyPanel/Strengthen/grid/0");
			Assert.Equal(("[00FF00]2[-]/1", "[00FF00]100[-]/30"), (GameUIStrengthen.Instance.strengthenItemNum.text, GameUIStrengthen.Instance.strengthenItemGold.text));
			Drive.Click("IntensifyPanel/Strengthen/Strengthen");
			Assert.Equal(new[] { "game <- 1401 b:1 h:1 h:1" }, Drive.Got(s, 1401));
			Assert.True(Drive.RunUntil(() => GameUIStrengthen.Instance.leftLevel.text == "[FFFFFF]+1", 5));
			Drive.Click("IntensifyPanel/Strengthen/grid/1");
			Drive.Click("IntensifyPanel/Strengthen/Strengthen");
			Assert.True(Drive.Shows("Not enough gold.", 5));
			Assert.Single(Drive.Got(s, 1401));
		});
	}

	// The decompose page lists the bag's equipment; the sword ticked shows the Hone Stones it gives, Make sends 1402
	// with its fid and 2020 takes it off the list.
	[Fact]
	public void DecomposeBreaksTheTickedSword() => Drive.InGame(s =>
	{
		Drive.Click("MainPanel/RightDown/5_Intensify");
		Drive.Click("IntensifyPanel/Tabs/T2");
		Drive.Click("IntensifyPanel/Decompose/Equip/Scroll/grid/0/Check");
		Assert.Equal("Hone Stone", GameUIDecompose_Gem.Instance.objList[0].GetComponent<Equip_Contents>().name.text);
		Drive.Click("IntensifyPanel/Decompose/Make");
		Assert.Equal(new[] { "game <- 1402 b:1 i:18501" }, Drive.Got(s, 1402));
		Assert.True(Drive.RunUntil(() => GameUIDecompose_Equip.Instance.objList.Count == 2, 5));
	});

	// The gem page: the sword chosen, Make with no gem is refused; socket 1 and a Ruby chosen, Make sends 1404 and 2020
	// shows the Ruby there; Make again sends 1405 (socket 1) and the socket is empty.
	[Fact]
	public void GemIsInlaidAndRemoved() => Drive.InGame(s =>
	{
		Drive.Click("MainPanel/RightDown/5_Intensify");
		Drive.Click("IntensifyPanel/Tabs/T1");
		Drive.Click("IntensifyPanel/Gems/Equip/Scroll/grid/0");
		Drive.Click("IntensifyPanel/Gems/Fun/Make");
		Assert.True(Drive.Shows("Choose a gem first.", 5));
		Drive.Click("IntensifyPanel/Gems/Gem/Slots/0");
		Drive.Click("IntensifyPanel/Gems/Item/Scroll/grid/0");
		Drive.Click("IntensifyPanel/Gems/Fun/Make");
		Assert.Equal(new[] { "game <- 1404 i:18501 i:24501" }, Drive.Got(s, 1404));
		Assert.True(Drive.RunUntil(() => GameUIIntensify_Gem.Instance.iconNameList[0].text.Contains("Ruby"), 5));
		Drive.Click("IntensifyPanel/Gems/Fun/Make");
		Assert.Equal(new[] { "game <- 1405 i:18501 b:1" }, Drive.Got(s, 1405));
		Assert.True(Drive.RunUntil(() => GameUIIntensify_Gem.Instance.iconNameList[0].text == "Empty socket", 5));
	});
	// The menu's Package opens the equipment page, whose Fix opens the repair window on the worn coat: chosen, its
	// cost and durability show; the perfect repair of all shows the missing stone in red and Confirm sends 1407
	// (perfect, buying it), which mends the coat; the bag's sword chosen, Fix sends 1406.
	[Fact]
	public void RepairMendsAllWornPerfectlyAndTheSwordAlone() => Drive.InGame(s =>
	{
		Drive.Click("MainPanel/MainViewPanel/MenuBut");
		Drive.Wait(0.5);
		Drive.Click("MainPanel/MainViewPanel/MainMenuPanel/Menu");
		Drive.Wait(0.5);
		Drive.Click("MainPanel/MainViewPanel/MainMenuPanel/Package");
		Drive.Click("RoleInfoPanel/Equipment/Fix");
		Drive.Click("NewFixPanel/BagGroup/Grid/2/Cell");
		Assert.Equal(("Gold:  [20ff20]50[-]", "[FFFF00]50[-] / 100"), (NewFixPanel.Instance.GoldTitle.text,
			Drive.Text("NewFixPanel/Info/Group/Info(Clone)/OneDurableRoot/OneDurable")));
		Drive.Click("NewFixPanel/Perfect");
		Drive.Click("NewFixPanel/FixAll");
		Assert.Equal("Mending Stones: [ff0f0f]1 / 0[-]", NewFixAllPanel.Instance.StoneCount.text);
		Drive.Click("NewFixAllPanel/Confirm");
		Assert.Equal(new[] { "game <- 1407 b:0 b:1 b:1" }, Drive.Got(s, 1407));
		Assert.True(Drive.RunUntil(() => NewFixPanel_BagGroup.Instance.DataList.Count == 0, 5));
		Drive.Click("NewFixPanel/Perfect");
		Drive.Click("NewFixPanel/Tabs/2");
		Drive.Click("NewFixPanel/BagGroup/Grid/2/Cell");
		Drive.Click("NewFixPanel/Fix");
		Assert.Equal(new[] { "game <- 1406 i:18501 b:0" }, Drive.Got(s, 1406));
	});
}
