using Xunit;

[Collection("Engine")]
public class HangTests
{
	// The Hang button: a Double Charm (1020) gives the hour that 10601 shows, Freeze sends 10503 b:1; Stand walks
	// Greenvale's way (1011) and the Hang button again stops it.
	[Fact]
	public void OnlineHangWalksTheWayUntilStopped() => Drive.InGame(s =>
	{
		Drive.Click("MainPanel/RightUp/Hang");
		Drive.Click("HangPanel/onLine/Double/Use");
		Assert.Equal(new[] { "game <- 1020 i:33501 b:1 i:10001" }, Drive.Got(s, 1020));
		Assert.True(Drive.RunUntil(() => HangPanel.Instance.doubleLastTime.text == "60", 5));
		Drive.Click("HangPanel/onLine/Double/Freeze");
		Assert.Equal(new[] { "game <- 10503 b:1" }, Drive.Got(s, 10503));
		Drive.Click("HangPanel/onLine/Stand");
		Assert.NotEmpty(Drive.Got(s, 1011));
		Assert.True(HangPanel.isHang);
		Drive.Click("MainPanel/RightUp/Hang");
		Assert.False(HangPanel.isHang);
		Assert.Equal("ZhuJieMianKaiShiGuangJI", MainPanel.Instance.HangIcon.spriteName);
	});

	// The offline hang from the Auto button: the limit start is off until a Limit Charm (1020) gives its minutes;
	// Begin sends 10501 b:1, the panel will not close while hanging, End sends 10502.
	[Fact]
	public void OfflineLimitHangStartsAfterTheCharmAndEnds() => Drive.InGame(s =>
	{
		Drive.Click("MainPanel/MainViewPanel/FunctionBtn/Auto");
		Drive.Click("HangPanel/onLine/OffLine");
		Assert.False(UICamera.Click(Drive.Find("HangPanel/offLine/offLine_Start/offLine_CutLimit/Begin")));
		Drive.Click("HangPanel/offLine/offLine_Start/offLine_CutLimit/Use");
		Assert.True(Drive.RunUntil(() => HangPanel.Instance.offLine_Limit.isEnabled, 5));
		Drive.Click("HangPanel/offLine/offLine_Start/offLine_CutLimit/Begin");
		Assert.Equal(new[] { "game <- 10501 b:1" }, Drive.Got(s, 10501));
		Drive.Click("HangPanel/offLine/Close");
		Assert.True(Drive.RunUntil(() => PetTests.Refusal() == "离线挂机中，无法退出！", 5));
		Drive.Click("HangPanel/offLine/offLine_End");
		Assert.Single(Drive.Got(s, 10502));
	});
}
