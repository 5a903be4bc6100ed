/*
 * Checks small UI rules on their own: a disabled ImageButton takes no click and shows the disabled
 * colour, a quest label reads its language text and colour, and colour tags convert both ways.
 */
using UnityEngine;
using Xunit;

[Collection("Engine")]
public class WidgetRulesTests
{
	/// <summary>
	/// Counts the OnClick messages that UICamera.Click delivers to its object.
	/// </summary>
	public class Clicks : MonoBehaviour
	{
		public int count;
		void OnClick() { count++; }
	}

	[Fact]
	public void DisabledImageButtonTakesNoClickAndShowsDisabledColor()
	{
		Engine.Reset();
		GameObject go = new GameObject("But");
		ImageButton but = go.AddComponent<ImageButton>();
		but.target = go.AddComponent<UISprite>();
		Clicks clicks = go.AddComponent<Clicks>();
		but.isEnabled = false;
		// While disabled, Click returns false and no OnClick reaches Clicks; only the red channel
		// is compared with the two colours.
		Assert.False(UICamera.Click(go));
		Assert.Equal((0, ImageButton.disabledColor.r), (clicks.count, but.target.color.r));
		but.isEnabled = true;
		Assert.True(UICamera.Click(go));
		Assert.Equal((1, ImageButton.normalColor.r), (clicks.count, but.target.color.r));
	}

	[Fact]
	public void TaskLabelIsItsLanguageTextInItsColour()
	{
		// The main label reads language row -91101 in its colour, and a daily label then gives
		// white.
		XmlData.language[-91101] = "[主线]";
		string text = string.Empty;
		Color c = Color.red;
		TaskLabelTool.GetTaskLable(StateData.questLabel.main, ref text, ref c);
		Assert.Equal(("[主线]", "[FFCF00]"), (text, UIData.ColorToString(c)));
		TaskLabelTool.GetTaskLable(StateData.questLabel.daily, ref text, ref c);
		Assert.Equal("[FFFFFF]", UIData.ColorToString(c));
		XmlData.language.Remove(-91101); // the language table adds its rows when it loads
	}

	[Fact]
	public void ColourTagsReadBackToTheirColour()
	{
		Assert.Equal("[00A0EE]", UIData.ColorToString(UIData.StringToColor("[00A0EE]")));
		Assert.Equal("[FF8C3C]", UIData.ColorToString(UIDataShare.GetQualityColor(StateData.Quality.ORANGE)));
	}
}
