using UnityEngine;
using Xunit;

[Collection("Engine")]
public class ChatTests
{
	static string Text(string path) { return Drive.Find(path).GetComponent<UILabel>().text; }

	// From the main screen's small chat bar: an empty line sends nothing, a line goes out on World (1100); the
	// lines that come back show in the chat and the small chat, the other's sensitive word masked, and the
	// notices as a system line and the marquee.
	[Fact]
	public void LineGoesOutOnWorldAndTheServersLinesShow()
	{
		using Servers s = Drive.Servers();
		try
		{
			Assert.True(Drive.EnterGame(s));
			Drive.Click("MainPanel/MainViewPanel/SmallChatBar/m_showObj/Open");
			Drive.Click("ChatPanel/Send");
			Assert.True(UICamera.Type(Drive.Find("ChatPanel/inputRoot"), "Hello all"));
			Drive.Click("ChatPanel/Send");
			const string rook = "[FF9000](World) [-][00A0EE][g00000]Rook[-][FF9000]: Hi Wren! Ask the *****, not me.[-]";
			Assert.True(Drive.RunUntil(() => Text("ChatPanel/Scroll/Panel_1/Text").Contains("The arena opens at eight."), 10));
			Assert.Equal(new[] { "game <- 1100 b:1 s:\"Hello all\"" }, s.Log.Where(t => t.StartsWith("game <- 110")));
			Assert.Contains(rook, Text("ChatPanel/Scroll/Panel_1/Text"));
			Assert.Contains(rook, Text("MainPanel/Left/SmallChat/Text"));
			Assert.True(Drive.RunUntil(() => Text("MainPanel/SystemNotice/label") == "[00A0EE]Rook[-] reached level 10!", 5));
		}
		finally
		{
			NetWorkManager.Instance?.DisConnect();
		}
	}
}
