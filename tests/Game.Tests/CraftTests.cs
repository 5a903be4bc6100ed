using Xunit;

// Crafting against pets.json (Wren at level 20 with ore, wood and Ruby I): the crafter Tobin and the production screen.
[Collection("Engine")]
public class CraftTests
{
	// Tobin's Crafts button opens the crafts to learn; Forging is learnt (1300), after Alchemy (level 30) is refused.
	static void LearnForging(Servers s, bool alchemyFirst)
	{
		Drive.Press(28, 26);
		Assert.True(Drive.RunUntil(() => NewNpcPanel.Instance.GetShow(), 10));
		Drive.Click("NewNpcPanel/Function");
		Drive.Click("LiveSkillLearn/root/Grid/1/ButtonStudy");
		if (alchemyFirst)
		{
			Drive.Click("LiveSkillLearn/pInfoRoot/Choose/Grid/1");
			Drive.Click("LiveSkillLearn/pInfoRoot/Learn");
			Assert.True(Drive.RunUntil(() => PetTests.Refusal() == "Your level is too low to learn it.", 5));
			Drive.Click("LiveSkillLearn/pInfoRoot/Choose/Grid/0");
		}
		Drive.Click("LiveSkillLearn/pInfoRoot/Learn");
		PetTests.Sent(s, "1300 i:4 i:22");
	}

	// A craft above the player's level is refused; Forging is learnt (1300) and shown, then forgotten after the
	// question (1306).
	[Fact]
	public void CrafterTeachesAndForgetsACraft() => PetTests.Play(null, s =>
	{
		LearnForging(s, true);
		Assert.Equal(("Forging", "Novice"), (Drive.Text("LiveSkillLearn/root/Grid/1/Name/Name"), Drive.Text("LiveSkillLearn/root/Grid/1/Name/Lv")));
		Drive.Click("LiveSkillLearn/root/Grid/1/ButtonForget");
		Drive.Click("MessageBoxPanel/pForgetResult/Yes");
		PetTests.Sent(s, "1306 i:4 i:22");
		Assert.Equal(0, NetData.player.produceSkill.level);
	});

	// Herbalism learnt (1300) and gathered twice at point 2101 (1304): 2300 takes it to level 2. With Forging learnt,
	// a recipe without its materials is refused; two rings go out as two 1303 a bar apart and come into the bag; two
	// gems stopped after the first send one 1305; the Collect tab shows Herbalism at level 2.
	[Fact]
	public void ProductionMakesTheCountOneABarAndStopEndsIt() => PetTests.Play(null, s =>
	{
		Drive.Press(28, 26);
		Assert.True(Drive.RunUntil(() => NewNpcPanel.Instance.GetShow(), 10));
		Drive.Click("NewNpcPanel/Function");
		Drive.Click("LiveSkillLearn/root/Grid/2/ButtonStudy");
		Drive.Click("LiveSkillLearn/cInfoRoot/Learn");
		PetTests.Sent(s, "1300 i:1 i:22");
		Drive.Press(20, 20);
		Assert.True(Drive.RunUntil(() => GameUICollectPanel.Instance.startRoot.activeInHierarchy, 10));
		Drive.Click("MainPanel/Collect/startRoot");
		Assert.True(Drive.RunUntil(() => NetData.player.collectSkill.level == 2, 10));
		Drive.Click("MainPanel/Collect/ingRoot/Stop");
		LearnForging(s, false);
		Drive.Click("LiveSkillLearn/root/Grid/1/ButtonMake");
		Drive.Click("ProductionPanel/Forge/Left/Table/0/Open");
		Drive.Click("ProductionPanel/Forge/Left/Table/0/grid/8203");
		Drive.Click("ProductionPanel/Forge/Root/Make");
		Assert.True(Drive.RunUntil(() => PetTests.Refusal() == "Not enough gold or materials.", 5));
		Drive.Click("ProductionPanel/Forge/Left/Table/0/grid/8202");
		Drive.Click("ProductionPanel/Forge/Root/PageDown");
		Assert.Equal("[00FF00]4[-]/4", Drive.Text("ProductionPanel/Forge/Root/Mat0/Num"));
		Drive.Click("ProductionPanel/Forge/Root/Make");
		Assert.True(Drive.RunUntil(() => Drive.Got(s, 1303).Length == 2 && NetData.player.bag[6].count == 2, 10));
		Drive.Click("ProductionPanel/Tabs/Compound");
		Drive.Click("ProductionPanel/Compound/Left/Table/0/Open");
		Drive.Click("ProductionPanel/Compound/Left/Table/0/grid/8201");
		Drive.Click("ProductionPanel/Compound/Root/PageDown");
		Drive.Click("ProductionPanel/Compound/Root/Make");
		PetTests.Sent(s, "1305 i:8201 i:1");
		Drive.Click("ProductionPanel/Ing/Stop");
		Drive.Wait(3.5);
		Assert.Single(Drive.Got(s, 1305));
		Assert.Equal(8211, NetData.player.bag[7].itemid);
		Drive.Click("ProductionPanel/Tabs/Collect");
		Assert.Equal(("Journeyman", "20 / 200"), (Drive.Text("ProductionPanel/Collection/Skill/WordLv"), Drive.Text("ProductionPanel/Collection/Skill/NumLv")));
	});
}
