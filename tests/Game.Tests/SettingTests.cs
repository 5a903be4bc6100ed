using UnityEngine;
using Xunit;

[Collection("Engine")]
public class SettingTests
{
	// The main screen's Setting button: the quality and the music's volume go to PlayerPrefs; Back returns to the
	// login screen; the next start's settings screen reads them back.
	[Fact]
	public void SettingsAreKeptAndBackLogsOut() => Drive.InGame(s =>
	{
		Drive.Click("MainPanel/RightDown/18_Setting");
		Drive.Click("SettingPanel/Root_Face/HuaZhi/2");
		Drive.Click("SettingPanel/Tabs/Music");
		Assert.True(UICamera.Type(Drive.Find("SettingPanel/Root_Music/musicBox"), "0.8"));
		Drive.Click("SettingPanel/Tabs/System");
		Drive.Click("SettingPanel/Root_System/Back");
		Assert.True(Drive.RunUntil(() => LoginPanel.Instance != null && LoginPanel.Instance.gameObject.activeInHierarchy, 20));
		Assert.Equal(0, NetData.player.roleID);
		Drive.Start(s.LoginUrl, s.AssetUrl, Application.persistentDataPath);
		Assert.True(Drive.RunUntil(() => LoginPanel.Instance != null && LoginPanel.Instance.gameObject.activeInHierarchy, 60));
		Assert.True(GameUISetting.Instance.HuaZhi[2].isChecked);
		Assert.Equal(0.8f, GameUISetting.Instance.musicBox.GetComponent<UISlider>().sliderValue, 3);
	});

	// The activity list's quiz (trials.json): 10301 asks, 10401's question shows from questionsTemplate; an answer
	// goes out in 10302 and the next question follows the wrong one of 10402.
	[Fact]
	public void QuizShowsTheQuestionAndSendsTheAnswer() => Drive.Play("trials.json", s =>
	{
		Drive.Click("MainPanel/RightUp/Activity");
		Assert.True(Drive.RunUntil(() => RewardPanel_ActivityGroup.Instance.Grid.transform.Find("5") != null, 5));
		Drive.Click("ActivityPanel/ScrollPanel/Grid/5/EnterBut");
		Assert.True(Drive.RunUntil(() => GameUIQuestion.Instance.Content.text == "Which river runs by Greenvale?", 10));
		Assert.Equal("The Ash", GameUIQuestion.Instance.Answers[1].text);
		Drive.Click("QuestionPanel/2");
		Assert.True(Drive.RunUntil(() => GameUIQuestion.Instance.Title.text == "2/2", 10));
		Assert.Equal("[FF0000]回答错误[-]", GameUIQuestion.Instance.Result.text);
		Assert.Contains("game <- 10302 b:0 b:2", s.Log);
	});
}
