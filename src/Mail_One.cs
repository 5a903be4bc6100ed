/*
 * Draws one mail-list row and mirrors its state into GameUIMail.Instance. Init paints the tick,
 * focus, read sprite, remaining time and title from a MailData and from the window's chooseList
 * and mailID. OnClick makes the row the focused mail and shows its content, or requests it when
 * none is cached. Choose toggles the id in chooseList and then focuses the row. ShowItem opens
 * tips for one attachment.
 */
using UnityEngine;

/// <summary>
/// 邮件列表项
/// </summary>
public class Mail_One : MonoBehaviour {
	public UISprite choose;
	public UISprite focus;
	public UISprite ifRead;
	public UILabel time;
	public UILabel title;
	public MailData data;
	/// <summary>
	/// 初始化列表
	/// </summary>
	public void Init(MailData data)
	{
		this.data = data;
		if (GameUIMail.Instance.chooseList.Contains(data.id)) {
			choose.gameObject.SetActive(true);
		} else {
			choose.gameObject.SetActive(false);
		}
		if (GameUIMail.Instance.mailID == data.id) {
			focus.gameObject.SetActive(true);
		} else {
			focus.gameObject.SetActive(false);
		}
		if (data.state == StateData.MailState.NEW) {
			ifRead.spriteName = "WeiDu";
		}
		else {
			ifRead.spriteName = "YiDu";
		}
		// Treated as milliseconds remaining. 90,000,000 gives 1 day by integer division. 7,200,000
		// gives 0 days, so the text shows 2 hours. Under an hour it shows 0 hours.
		long dTime = data.commitTime - LBTool.GetMilliseconds (System.DateTime.Now);
		if (dTime > 0) {
			time.text = "剩余时间:";
			long days = dTime / 1000 / 60 / 60 / 24;
			if(days > 0)
			{
				time.text += days + "天";
			}
			else
			{
				long hours = dTime / 1000 / 60 / 60;
				time.text += hours + "小时";
			}
		} else {
			// Non-positive time is shown with a red NGUI colour prefix.
			time.text = "[FF0000]已删除";
		}
		title.text = data.title;
	}
	/// <summary>
	/// 选中邮件
	/// </summary>
	public void OnClick()
	{
		if (GameUIMail.Instance.mailList_focus != null) {
			GameUIMail.Instance.mailList_focus.gameObject.SetActive(false);
		}
		GameUIMail.Instance.mailList_focus = focus;
		GameUIMail.Instance.mailID = data.id;
		focus.gameObject.SetActive(true);
		// Content that is null or empty triggers a view request. Otherwise the pane is drawn from
		// the cached data.
		if(data.content == null || data.content.Equals(string.Empty))
		{
			NetWorkManager.Request_Mail_View(data.id);
		}
		else
		{
			GameUIMail.Instance.MailListChoose(data);
		}
		// Runs after mailID is set, since RefreshUpDown locates the row by that id.
		GameUIMail.Instance.RefreshUpDown ();
	}
	/// <summary>
	/// 选中所需
	/// </summary>
	public void Choose()
	{
		// Toggles by the tick's visibility. The Contains checks keep chooseList free of
		// duplicates. The row is then focused too.
		if (choose.gameObject.activeSelf) {
			choose.gameObject.SetActive(false);
			if(GameUIMail.Instance.chooseList.Contains(data.id))
			{
				GameUIMail.Instance.chooseList.Remove(data.id);
			}
		} else {
			choose.gameObject.SetActive(true);
			if(!GameUIMail.Instance.chooseList.Contains(data.id))
			{
				GameUIMail.Instance.chooseList.Add(data.id);
			}
		}
		OnClick ();
	}
	/// <summary>
	/// 显示详情
	/// </summary>
	/// <param name="index">Index.</param>
	public void ShowItem(int index)
	{
		// Indices past the attachment list are ignored. The attachment's objId is matched against
		// fid in NetData.player.mail, and nothing is shown when no entry matches.
		if (index < data.attachmentList.Count) {
			StateData.sMailAttachment one = data.attachmentList[index];
			int itemId = one.objId;
			for (int i = 0; i < NetData.player.mail.Count; i++){
				StateData.pBag target = NetData.player.mail[i];
				if(target.fid == itemId)
				{
					//物品详情
					GameUITips.Instance.ShowTips(NetData.player.mail[i], new System.Collections.Generic.List<StateData.TipsButtonType>()
					                             {StateData.TipsButtonType.View});
					break;
				}
			}
		}
	}
}
