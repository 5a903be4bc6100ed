using UnityEngine;
using Xunit;

[Collection("Engine")]
public class MailTests
{
	// The main screen's Mail button: the list (9002); Rook's mail read (9003), Down to the next one; the arena's prize read, an
	// attachment's tips closed by their backdrop, its attachments taken (9005): the mail is marked taken and its items are
	// in the bag. Then a letter to Rook by ReBack: refused without a title, sent (9001) with one.
	[Fact]
	public void MailIsReadItsAttachmentTakenAndALetterSent()
	{
		Drive.InGame(s =>
		{
			Drive.Click("MainPanel/RightDown/20_Mail");
			Assert.True(Drive.RunUntil(() => GameUIMail.Instance.objList.Count == 2, 5));
			Assert.Equal(-85f, Drive.Find("MailPanel/MailList/Panel/Grid/2").transform.localPosition.y); // the tab's second row
			Drive.Click("MailPanel/MailList/Panel/Grid/0");
			Assert.True(Drive.RunUntil(() => Drive.Text("MailPanel/MailList/Content/Content/Label") == "The sword is yours if you want it.", 5));
			Drive.Click("MailPanel/MailList/ButtonDown");
			Assert.True(Drive.RunUntil(() => Drive.Text("MailPanel/MailList/Content/Content/Label") == "The bridge is open again.", 5));

			Drive.Click("MailPanel/MailList/Choose/Grid/1");
			Drive.Click("MailPanel/MailList/Panel/Grid/1");
			Assert.True(Drive.RunUntil(() => Drive.Text("MailPanel/MailList/Content/ItemGrid/0/Label") == "x3", 5));
			Assert.Equal(new[] { "game <- 9003 i:1", "game <- 9003 i:3", "game <- 9003 i:2" }, Drive.Got(s, 9003));
			Drive.Click("MailPanel/MailList/Content/ItemGrid/0");
			Assert.True(GameUITips.Instance.GetShow());
			Drive.Click("TipsPanel/Bg");
			Assert.False(GameUITips.Instance.GetShow());
			Drive.Click("MailPanel/MailList/Content/ButtonGetItem");
			Assert.Equal(new[] { "game <- 9005 i:2" }, Drive.Got(s, 9005));
			Assert.True(Drive.RunUntil(() => Drive.Text("MailPanel/MailList/Content/ItemGrid/0/Label") == "" && NetData.player.bag.ContainsKey(14), 5));
			Assert.Equal(StateData.MailState.READED_GETED, NetData.player.mailList[1].state);
			Assert.Equal((19003, 3), (NetData.player.bag[8].itemid, NetData.player.bag[8].count));
			Assert.Equal((18002, 18021), (NetData.player.bag[14].itemid, NetData.player.bag[9].itemid));

			Drive.Click("MailPanel/MailList/Choose/Grid/0");
			Drive.Click("MailPanel/MailList/Panel/Grid/0");
			Drive.Click("MailPanel/MailList/Content/ButtonBack");
			Drive.Click("MailPanel/SendMail/Send");
			Assert.True(UICamera.Type(Drive.Find("MailPanel/SendMail/Content/InputTitle"), "Re: the sword"));
			Assert.True(UICamera.Type(Drive.Find("MailPanel/SendMail/Content/InputContent"), "Yes please!"));
			Drive.Click("MailPanel/SendMail/Send");
			Assert.Equal(new[] { "game <- 9001 s:\"Rook\" s:\"Re: the sword\" s:\"Yes please!\" i:0 b:0" }, Drive.Got(s, 9001));
		});
	}
}
