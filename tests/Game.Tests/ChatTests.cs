using UnityEngine;
using Xunit;

[Collection("Engine")]
public class ChatTests
{
	// From the main screen's small chat bar: an empty line sends nothing, a line goes out on World (1100); the
	// lines that come back show in the chat and the small chat, the other's sensitive word masked, and the
	// notices as a system line and the marquee.
	[Fact]
	public void LineGoesOutOnWorldAndTheServersLinesShow()
	{
		Drive.InGame(s =>
		{
			Drive.Click("MainPanel/MainViewPanel/SmallChatBar/m_showObj/Open");
			Drive.Click("ChatPanel/Send");
			Assert.True(UICamera.Type(Drive.Find("ChatPanel/inputRoot"), "Hello all"));
			Drive.Click("ChatPanel/Send");
			const string rook = "[FF9000](World) [-][00A0EE][g00000]Rook[-][FF9000]: Hi Wren! Ask the ***** about [40FF40][i00001]<Iron Sword>[-].[-]";
			Assert.True(Drive.RunUntil(() => Drive.Text("ChatPanel/Scroll/Panel_1/Text").Contains("The arena opens at eight."), 10));
			Assert.Equal(new[] { "game <- 1100 b:1 s:\"Hello all\"" }, s.Log.Where(t => t.StartsWith("game <- 110")));
			Assert.Contains(rook, Drive.Text("ChatPanel/Scroll/Panel_1/Text"));
			Assert.Contains(rook, Drive.Text("MainPanel/Left/SmallChat/Text"));
			Assert.True(Drive.RunUntil(() => Drive.Text("MainPanel/SystemNotice/label") == "[00A0EE]Rook[-] reached level 10!", 5));
		});
	}

	// A click on the item link in Rook's line asks for the item (1040) and its tips open with the answer (2020), closed
	// by their backdrop; his potions' tips next show no stat line; a click on his name opens the name menu, whose NoSay
	// mutes him: his next line is not shown.
	[Fact]
	public void ItemLinkOpensItsTipsAndTheNameMenuMutes()
	{
		Drive.InGame(s =>
		{
			Drive.Click("MainPanel/Left/SmallChat");
			Assert.True(UICamera.Type(Drive.Find("ChatPanel/inputRoot"), "Hello all"));
			Drive.Click("ChatPanel/Send");
			Assert.True(Drive.RunUntil(() => Drive.Text("ChatPanel/Scroll/Panel_1/Text").Contains("<Iron Sword>"), 10));
			GameObject lines = Drive.Find("ChatPanel/Scroll/Panel_1/Text");
			Assert.True(UICamera.Click(lines, 930, 30)); // line 2, the 47th character
			Assert.Equal(new[] { "game <- 1040 i:10002 i:7" }, Drive.Got(s, 1040));
			Assert.True(Drive.RunUntil(() => GameUITips.Instance.GetShow(), 5));
			Assert.Equal("[40FF40]Iron Sword", Drive.Text("TipsPanel/OneTipsObj/TipsInlinePanel/OneItemName"));
			Drive.Click("TipsPanel/Bg");
			Assert.False(GameUITips.Instance.GetShow());
			Assert.True(UICamera.Click(lines, 450, 50)); // line 3, his potions: the sword's stat line stays hidden
			Assert.True(Drive.RunUntil(() => GameUITips.Instance.GetShow(), 5));
			Assert.True(Drive.RunUntil(() => Drive.Got(s, 1040).Length == 2, 5));
			Assert.Equal("game <- 1040 i:10002 i:8", Drive.Got(s, 1040)[1]);
			Assert.Equal("[FFFFFF]Blue Potion", Drive.Text("TipsPanel/OneTipsObj/TipsInlinePanel/OneItemName"));
			Assert.False(Drive.Find("TipsPanel/OneTipsObj/TipsInlinePanel").GetComponent<GameUITipsInline>().OneBaseInfo.gameObject.activeInHierarchy);
			Drive.Click("TipsPanel/Bg");

			Assert.True(UICamera.Click(lines, 190, 30)); // his name
			Assert.Equal("Rook", GameUINameMenu.Instance.name.text);
			Drive.Click("NameMenuPanel/Root/Grid/4-ButtonNoSay");
			Assert.Equal("Rook", PlayerPrefs.GetString("NoSayList10001"));
			Drive.Click("ChatPanel/Channel");
			Drive.Click("ChatPanel/m_ChannelRoot/Locate");
			Assert.True(UICamera.Type(Drive.Find("ChatPanel/inputRoot"), "Anyone near?"));
			Drive.Click("ChatPanel/Send");
			Assert.True(Drive.RunUntil(() => Drive.Text("ChatPanel/Scroll/Panel_1/Text").Contains("Anyone near?"), 10));
			Drive.Wait(0.5);
			Assert.DoesNotContain("Right behind you.", Drive.Text("ChatPanel/Scroll/Panel_1/Text"));
		});
	}
}
