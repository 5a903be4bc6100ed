using Xunit;

[Collection("Engine")]
public class RewardTests
{
	// The main screen's online reward: the reward of 5 s becomes ready, its button sends 17001 type 2 with its
	// seconds and 18001 shows it taken; the reward of an hour takes no click.
	[Fact]
	public void OnlineRewardIsTakenOnceItsTimeHasCome() => Drive.InGame(s =>
	{
		Drive.Click("MainPanel/RightUp/OnlineReward");
		Assert.False(UICamera.Click(Drive.Find("OnlineTimeRewardPanel/ScrollPanel/Grid/3600/Reward_ImageBtn")));
		Assert.True(Drive.RunUntil(() => UICamera.Click(Drive.Find("OnlineTimeRewardPanel/ScrollPanel/Grid/5/Reward_ImageBtn")), 10));
		Assert.Equal(new[] { "game <- 17001 b:2 hex:0100000005" }, Drive.Got(s, 17001));
		Assert.True(Drive.RunUntil(() => Drive.Text("OnlineTimeRewardPanel/ScrollPanel/Grid/5/TimeCount_Label") == "Taken", 5));
	});

	// The sign-in asks for the week (1601); 1701 makes the 3rd day today: a later day takes no click, today's Get
	// sends 1602 and the day shows signed.
	[Fact]
	public void SignInTakesTodaysReward() => Drive.InGame(s =>
	{
		Drive.Click("MainPanel/RightUp/SignIn");
		Assert.True(Drive.RunUntil(() => Drive.Find("SignInPanel/Days/2/Get").GetComponent<ImageButton>().isEnabled, 5));
		Assert.Single(Drive.Got(s, 1601));
		Assert.False(UICamera.Click(Drive.Find("SignInPanel/Days/4/Get")));
		Drive.Click("SignInPanel/Days/2/Get");
		Assert.Equal(new[] { "game <- 1602 b:1" }, Drive.Got(s, 1602));
		Assert.True(Drive.RunUntil(() => Drive.Find("SignInPanel/Days/2/Signed").activeSelf, 5));
	});

	// The money tree asks for its hammers (10102); a shake plays its effect, then sends 10101 with the wooden hammer
	// and shows 10202's money; with no shake left the next is refused and nothing goes out.
	[Fact]
	public void MoneyTreeShakesOnceAndThenRefuses() => Drive.InGame(s =>
	{
		Drive.Click("MainPanel/RightUp/MoneyTree");
		Assert.True(Drive.RunUntil(() => GameUIMoneyTree.Instance.rootGet_Num.text == "1", 5));
		Drive.Click("MoneyTreePanel/rootGet/Get");
		Assert.Equal(new[] { "game <- 10101 i:1" }, Drive.Got(s, 10101));
		Assert.True(Drive.RunUntil(() => GameUIMoneyTree.Instance.resultMoney.text == "x50" && GameUIMoneyTree.Instance.rootGet_Num.text == "0", 5));
		Drive.Click("MoneyTreePanel/rootEffect/effectResult/Close");
		Drive.Click("MoneyTreePanel/rootGet/Get");
		Drive.Wait(3);
		Assert.Single(Drive.Got(s, 10101));
	});

	// A gift code of 5 characters leaves the button off; one of 8 goes out as 17001 type 3.
	[Fact]
	public void GiftCodeGoesOutFromSixCharacters() => Drive.InGame(s =>
	{
		Drive.Click("MainPanel/RightUp/ActivationCode");
		Assert.True(UICamera.Type(Drive.Find("ActivationCodePanel/mInput"), "ABCDE"));
		Player.Frame(false);
		Assert.False(UICamera.Click(Drive.Find("ActivationCodePanel/mImgActBtn")));
		Assert.True(UICamera.Type(Drive.Find("ActivationCodePanel/mInput"), "GIFT2026"));
		Player.Frame(false);
		Drive.Click("ActivationCodePanel/mImgActBtn");
		Assert.Equal(new[] { "game <- 17001 b:3 hex:00084749465432303236" }, Drive.Got(s, 17001));
	});

	// The welfare button's 7-day login: 18001 counts the 2nd day, so only its button takes a click; it sends
	// 17001 type 1 (rewards.txt shows the day taken, the scenario's third 17001 reply).
	[Fact]
	public void SevenDayLoginTakesTheDayReached() => Drive.InGame(s =>
	{
		Drive.Click("MainPanel/MainViewPanel/FunctionBtn/fuli");
		Assert.False(UICamera.Click(Drive.Find("RewardPanel/ContinuesLogin/ScrollPanel/Grid/1/But")));
		Drive.Click("RewardPanel/ContinuesLogin/ScrollPanel/Grid/2/But");
		Assert.Equal(new[] { "game <- 17001 b:1" }, Drive.Got(s, 17001));
	});

	// The targets of 10801: the one under way takes no Get; the reached one's Get sends 10701 and the taken target
	// leaves the list.
	[Fact]
	public void TargetRewardIsTakenWhenReached() => Drive.InGame(s =>
	{
		Drive.Click("MainPanel/RightUp/Target");
		Assert.Equal("Win 10 fights(3/10)", Drive.Text("TargetSystemPanel/List/Grid/1/title"));
		Assert.False(UICamera.Click(Drive.Find("TargetSystemPanel/List/Grid/1/Get")));
		Drive.Click("TargetSystemPanel/List/Grid/0/Get");
		Assert.Equal(new[] { "game <- 10701 i:2701" }, Drive.Got(s, 10701));
		Assert.True(Drive.RunUntil(() => Drive.Find("TargetSystemPanel/List/Grid").transform.childCount == 1, 5));
	});

	// Sage (veteran.json, level 20) opens the function bar's exchange: 31001, and 32001's two exchanges; the potions'
	// Get is refused (one held, two needed), the ore's sends 31002 and the count left goes down.
	[Fact]
	public void ExchangeHandsInOnlyWhatTheBagHolds() => Drive.Play("veteran.json", s =>
	{
		Drive.Click("MainPanel/RightDown/15_Exchange");
		Assert.True(Drive.RunUntil(() => Drive.Find("ExchangePanel/grid").transform.childCount == 2, 5));
		Assert.Single(Drive.Got(s, 31001));
		Assert.Equal("[FF0000]2", Drive.Text("ExchangePanel/grid/1/num"));
		Drive.Click("ExchangePanel/grid/1/Get");
		Assert.True(Drive.RunUntil(() => PetTests.Refusal() == "道具数量不足。", 5));
		Drive.Click("ExchangePanel/grid/0/Get");
		Assert.Equal(new[] { "game <- 31002 i:3301" }, Drive.Got(s, 31002));
		Assert.True(Drive.RunUntil(() => GameUIExchange.Instance.label.text.EndsWith("69 / 100"), 5));
	});

	// Sage's prize draw: 11001's bronze chest has its free draws; one draw sends 10901 1 1 and 11002's reward shows
	// with Again, which sends the same draw; the gold chest's draw is refused by the server (not enough money).
	[Fact]
	public void PrizeDrawShowsTheRewardAndDrawsAgain() => Drive.Play("veteran.json", s =>
	{
		Drive.Click("MainPanel/RightUp/PrizeDraw");
		Assert.Equal("Free draws 3/3", Drive.Text("PrizeDrawPanel/m_BoxBronzeTipsLabel"));
		Drive.Click("PrizeDrawPanel/positionLeftObj/Buy1");
		Assert.True(Drive.RunUntil(() => Drive.Find("PrizeDrawPanel/m_AgainPrizeDrawBtn").activeSelf, 5));
		Assert.Equal(1, Drive.Find("PrizeDrawPanel/m_RewardItemGrid").transform.childCount);
		Drive.Click("PrizeDrawPanel/m_AgainPrizeDrawBtn");
		Assert.True(Drive.RunUntil(() => Drive.Got(s, 10901).Length == 2, 5));
		Assert.True(Drive.RunUntil(() => Drive.Text("PrizeDrawPanel/m_BoxBronzeTipsLabel") == "Free draws 1/3", 5));
		Drive.Click("PrizeDrawPanel/positionRightObj/Buy1");
		Assert.True(Drive.RunUntil(() => PetTests.Refusal() == "Not enough money.", 5));
		Assert.Equal(new[] { "game <- 10901 b:1 b:1", "game <- 10901 b:1 b:1", "game <- 10901 b:2 b:1" }, Drive.Got(s, 10901));
	});
}
