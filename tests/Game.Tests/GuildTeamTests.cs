using UnityEngine;
using Xunit;

[Collection("Engine")]
public class GuildTeamTests
{
	// The main screen's guild button: without a guild, the list of 16003; an empty name is refused at Creat, then
	// "Hearth" goes out in 15001 and the guild's view shows it.
	[Fact]
	public void GuildListThenANewGuild() => Drive.InGame(s =>
	{
		Drive.Click("MainPanel/RightDown/11_Union");
		Assert.True(Drive.RunUntil(() => Drive.Find("GuildPanel/List/Grid").transform.childCount == 2, 10));
		Assert.Equal("Riverguard", Drive.Text("GuildPanel/List/Grid/1/guildName"));
		Drive.Click("MessageBoxPanel/Guild_InviteBoxResult/No");
		foreach (string name in new[] { "", "Hearth" })
		{
			Drive.Click("GuildPanel/List/Creat");
			Assert.True(UICamera.Type(Drive.Find("MessageBoxPanel/CreatGuild_Result/inputBox"), name));
			Drive.Click("MessageBoxPanel/CreatGuild_Result/OK");
		}
		Assert.True(Drive.RunUntil(() => GameUIGuild.Instance.guildName.text == "公会名称:Hearth", 10));
		Assert.Equal(new[] { "game <- 15001 s:\"Hearth\"" }, s.Log.Where(t => t.StartsWith("game <- 15001")));
	});

	// The main screen's team button: the list of 2204 for the first target of teamKey; Creat sends 1208 with it and
	// the team of 2202 shows its leader; No to the applicant Tamsin (2203) answers her with 1201 b:0.
	[Fact]
	public void TeamListThenANewTeam() => Drive.InGame(s =>
	{
		Drive.Click("MainPanel/RightDown/14_Team");
		Assert.True(Drive.RunUntil(() => Drive.Find("TeamPanel/TeamList/Scroll/grid").transform.childCount == 2, 10));
		Assert.Equal("[ff0000]5/5", Drive.Text("TeamPanel/TeamList/Scroll/grid/1/TeamNum"));
		Drive.Click("TeamPanel/TeamList/Creat");
		Assert.True(Drive.RunUntil(() => GameUITeam_Team.Instance.GetShow(), 10));
		Assert.Equal("Wren", Drive.Text("TeamPanel/Own/Team/grid/0/Name"));
		Assert.Contains("game <- 1208 i:0 i:0", s.Log);
		Drive.Click("TeamPanel/Own/chooseBox");
		Drive.Click("TeamPanel/Own/ChooseList/Scroll/grid/1");
		Drive.Click("TeamPanel/Own/ChooseList/No");
		Assert.True(Drive.RunUntil(() => s.Log.Contains("game <- 1201 i:10003 b:0"), 5));
	});
}
