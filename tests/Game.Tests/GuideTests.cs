using UnityEngine;
using Xunit;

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
}
