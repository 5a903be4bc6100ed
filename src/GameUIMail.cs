/*
 * Drives the mail window. It has an inbox that lists one tab's mails (private, system or guild)
 * from NetData.player.mailList, a detail pane for the focused mail, multi-select delete, and a
 * compose view with a friend picker. Awake publishes the instance and subscribes handlers to
 * UIManager events, and each handler returns early while the window is hidden. Shared state is
 * mailID (0 means no focus), mailList_focus, chooseList and the current tab type. Mail_One rows
 * read and write this state through Instance. SetShow(true) passes a level check, then Init resets
 * that state, draws the private tab from cached data and sends Request_Mail_List.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 邮件UI对象
/// </summary>
public class GameUIMail : MonoBehaviour {
	/// <summary>
	/// Set in Awake. Mail_One rows and MainMenuControl reach this window only through Instance.
	/// </summary>
	private static GameUIMail mInstance = null;
	public static GameUIMail Instance{
		get{return mInstance;}
	}
	/// <summary>
	/// Root of the inbox view. The row template "0", the "Panel/Grid" row parent, the "Content"
	/// detail pane, the tab checkboxes and the Up/Down buttons are all found under it by child
	/// name.
	/// </summary>
	public GameObject rootMailList;
	[HideInInspector]
	public List<GameObject> objList = new List<GameObject>();
	[HideInInspector]
	public UISprite mailList_focus;//当前获取焦点的邮件
	[HideInInspector]
	public int mailID;//当前选中的邮件
	[HideInInspector]
	public List<int> chooseList = new List<int>();//当前选中的邮件列表
	private bool isChooseAll = false;//是否全选中
	private MailData targetData;//当前选中的邮件数据
	public GameObject rootSendMail;//邮件写信界面
	/// <summary>
	/// Tab filter used by InitMailList. It is also sent with both kinds of delete request.
	/// </summary>
	private StateData.MailType type = StateData.MailType.PRIVATE;//当前邮件栏类型
	[HideInInspector]
	public List<GameObject> objListFriend = new List<GameObject>();//列表
	[HideInInspector]
	public UISprite lastFocus;
	[HideInInspector]
	public string lastName;
	/// <summary>
	/// Refreshes the main panel's mail tip at once, then again on every MailSmall event. The four
	/// handlers stay registered for the object's lifetime.
	/// </summary>
	void Awake()
	{
		mInstance = this;
		MainPanelRefresh ();
		UIManager.AddEvent (UIManager.UIEvent.MailList_Refresh,RefreshMailList);
		UIManager.AddEvent (UIManager.UIEvent.MailList_Info,RefreshContent);
		UIManager.AddEvent (UIManager.UIEvent.Mail_Full, MailFull);
		UIManager.AddEvent (UIManager.UIEvent.MailSmall, MainPanelRefresh);
	}
	/// <summary>
	/// Hides the window at start. The event handlers check GetShow, so they ignore events until the
	/// window is opened.
	/// </summary>
	void Start () {
		SetShow(false);
	}
	/// <summary>
	/// 设置是否显示
	/// </summary>
	public void SetShow(bool bValue)
	{
		// Only showing is gated, by LBTool.checkFunctionOpenLevel(20). If the check fails, the
		// method returns and the active state is left unchanged. Hiding skips both the check and
		// Init.
		if (bValue) {
			if(!LBTool.checkFunctionOpenLevel(20)){
				return;
			}
			Init ();
		}
		gameObject.SetActive(bValue);
	}
	public bool GetShow()
	{
		return gameObject.activeSelf;
	}
	/// <summary>
	/// 初始化
	/// </summary>
	public void Init()
	{
		// Clears focus and selection. It then ticks the first tab checkbox and calls its handler
		// directly, so the private list is drawn from cached data before the list request is sent.
		targetData = null;
		mailList_focus = null;
		mailID = 0;
		type = StateData.MailType.PRIVATE;
		isChooseAll = false;
		chooseList.Clear ();
		UICheckbox check = rootMailList.transform.FindChild ("Choose").FindChild ("Grid").FindChild ("0").GetComponent<UICheckbox> ();
		check.isChecked = true;
		OnMaillListChoose0 (true);
		NetWorkManager.Request_Mail_List ();
	}
	/// <summary>
	/// 初始化邮件列表
	/// </summary>
	public void InitMailList()
	{
		// Switches back to the list view and destroys the previous clones before any new rows are
		// built.
		rootSendMail.SetActive (false);
		rootMailList.SetActive (true);
		RefreshChooseAll ();
		foreach(GameObject obj in objList)
		{
			Destroy(obj);
		}
		objList.Clear();
		
		// Each row is cloned from this template and then activated explicitly, so the template
		// itself can stay hidden.
		GameObject cloneTarget = rootMailList.transform.FindChild ("0").gameObject;
		GameObject rootGrid = rootMailList.transform.FindChild ("Panel").FindChild ("Grid").gameObject;
		for (int i = 0; i < NetData.player.mailList.Count; i++) {
			MailData data = NetData.player.mailList[i];
			// Mails of other tabs are skipped. Their list indices still advance, so row names can
			// have gaps.
			if(data.type != type)
			{
				continue;
			}
			GameObject one = Instantiate(cloneTarget) as GameObject;
			// The row is named by its index in the full mail list; its height uses the index within
			// the shown tab, so rows of one tab sit 85 units apart with no gaps.
			one.name = i.ToString();
			one.transform.parent = rootGrid.transform;
			// For example, the third shown row has objList.Count 2 before it is added, which gives
			// y = -170.
			one.transform.localPosition = new Vector3(0, -85 * objList.Count, 0);
			one.transform.localScale = Vector3.one;
			one.gameObject.SetActive(true);
			one.transform.GetComponent<Mail_One>().Init(data);
			objList.Add(one);
			// If the focused mail is still present, the detail pane is redrawn from its fresh
			// data. mailID itself is not changed.
			if(mailID == data.id)
			{
				MailListChoose(data);
			}
		}
		// With no focus, the detail pane is blanked and its buttons disabled through the null
		// path.
		if(mailID == 0)
		{
			MailListChoose(null);
		}
	}
	/// <summary>
	/// 选中邮件
	/// </summary>
	public void MailListChoose(MailData data)
	{
		// Fills the detail pane. It sets targetData, which ButtonGetItem reads, but it never
		// changes mailID or the row focus. A null argument blanks every field and disables both
		// buttons.
		Transform panel = rootMailList.transform;
		Transform content = panel.FindChild ("Content");
		UILabel title = content.FindChild ("Title").GetComponent<UILabel> ();
		UILabel senderName = content.FindChild ("Name").GetComponent<UILabel> ();
		UILabel gold = content.FindChild ("Gold").GetComponent<UILabel> ();
		UILabel goldMoneyTitle = content.FindChild ("GoldTitle").GetComponent<UILabel> ();
		UISprite goldMoneyIcon = content.FindChild ("GoldImg").GetComponent<UISprite> ();
		UILabel msgContent = content.FindChild ("Content").FindChild ("Label").GetComponent<UILabel> ();
		ImageButton btnGetAll = content.FindChild ("ButtonGetItem").GetComponent<ImageButton> ();
		ImageButton btnBack = content.FindChild ("ButtonBack").GetComponent<ImageButton> ();
		Transform itemRoot = content.FindChild ("ItemGrid");
		// There are five fixed attachment slots, named "0" to "4". With two attachments, slots 0
		// and 1 are filled and slots 2 to 4 are hidden. Attachments past the fifth are not shown.
		for (int i = 0;i < 5;i++)
		{
			Transform item = itemRoot.FindChild(i.ToString());
			UISprite icon = item.FindChild("Icon").GetComponent<UISprite>();
			UISprite quality = item.FindChild("Quality").GetComponent<UISprite>();
			UILabel num = item.FindChild("Label").GetComponent<UILabel>();
			if(data != null && i < data.attachmentList.Count)
			{
				StateData.sMailAttachment one = data.attachmentList[i];
				XmlData.s_itemTemplate temp = XmlData.itemTemplate[one.templateId];
				icon.spriteName = temp.icon;
				icon.gameObject.SetActive(true);
				LBTool.SetQuality(quality,one.quality);
				// The count appears only for 2 or more: num 1 shows nothing, num 3 shows "x3".
				num.text = one.num < 2 ? string.Empty : "x" + one.num;
			}
			else
			{
				icon.gameObject.SetActive(false);
				quality.gameObject.SetActive(false);
				num.text = string.Empty;
			}
		}
		if(data != null)
		{
			targetData = data;
			title.text = data.title;
			if(data.senderName != null)
			{
				senderName.text = data.senderName;
			}
			else
			{
				senderName.text = string.Empty;
			}
			// Only one currency is shown: the first positive value in the order gold, money,
			// bangGold, bangMoney. For example, gold 0 and money 50 shows "50" with the "YuanBao"
			// sprite.
			if(data.gold > 0)
			{
				gold.text = data.gold.ToString();
				goldMoneyIcon.spriteName = "Gold";
				goldMoneyIcon.gameObject.SetActive(true);
				goldMoneyTitle.text = "金币";
			}
			else if(data.money > 0)
			{
				gold.text = data.money.ToString();
				goldMoneyIcon.spriteName = "YuanBao";
				goldMoneyIcon.gameObject.SetActive(true);
				goldMoneyTitle.text = "钻石";
			}
			else if(data.bangGold > 0)
			{
				gold.text = data.bangGold.ToString();
				goldMoneyIcon.spriteName = "GoldBangDingXiao";
				goldMoneyIcon.gameObject.SetActive(true);
				goldMoneyTitle.text = "金币";
			}
			else if(data.bangMoney > 0)
			{
				gold.text = data.bangMoney.ToString();
				goldMoneyIcon.spriteName = "YuanBaoBangDingXiao";
				goldMoneyIcon.gameObject.SetActive(true);
				goldMoneyTitle.text = "钻石";
			}
			else
			{
				gold.text = string.Empty;
				goldMoneyIcon.gameObject.SetActive(false);
				goldMoneyTitle.text = string.Empty;
			}
			msgContent.text = data.content;
			// The claim button is enabled when any attachment exists or any currency is non-zero.
			// Here the test is != 0, while the display above tests > 0.
			if(data.attachmentList.Count > 0 || data.gold != 0 || data.money != 0 || 
			   data.bangGold != 0 || data.bangMoney != 0)
			{
				btnGetAll.isEnabled = true;
			}
			else
			{
				btnGetAll.isEnabled = false;
			}
			// Replying is offered only for private mail.
			if(data.type == StateData.MailType.PRIVATE)
			{
				btnBack.isEnabled = true;
			}
			else
			{
				btnBack.isEnabled = false;
			}
		}
		else
		{
			targetData = null;
			title.text = string.Empty;
			senderName.text = string.Empty;
			gold.text = string.Empty;
			goldMoneyIcon.gameObject.SetActive(false);
			goldMoneyTitle.text = string.Empty;
			msgContent.text = string.Empty;
			btnGetAll.isEnabled = false;
			btnBack.isEnabled = false;
		}
	}
	/// <summary>
	/// 刷新上下按钮状态
	/// </summary>
	public void RefreshUpDown()
	{
		// Finds the focused row's index in objList. The first row disables Up, the last disables
		// Down, and a single row disables both through the i == 0 branch. For example, with 3 rows
		// and focus at index 1, both buttons are enabled.
		for (int i = 0; i < objList.Count; i++) {
			Mail_One one = objList[i].transform.GetComponent<Mail_One>();
			if(one.data.id == mailID)
			{
				if(i == 0)
				{
					rootMailList.transform.FindChild("ButtonUp").GetComponent<ImageButton>().isEnabled = false;
					if(objList.Count > 1)
					{
						rootMailList.transform.FindChild("ButtonDown").GetComponent<ImageButton>().isEnabled = true;
					}
					else
					{
						rootMailList.transform.FindChild("ButtonDown").GetComponent<ImageButton>().isEnabled = false;
					}
				}
				else if(i == objList.Count - 1)
				{
					rootMailList.transform.FindChild("ButtonDown").GetComponent<ImageButton>().isEnabled = false;
					if(objList.Count > 1)
					{
						rootMailList.transform.FindChild("ButtonUp").GetComponent<ImageButton>().isEnabled = true;
					}
					else
					{
						rootMailList.transform.FindChild("ButtonUp").GetComponent<ImageButton>().isEnabled = false;
					}
				}
				else
				{
					rootMailList.transform.FindChild("ButtonUp").GetComponent<ImageButton>().isEnabled = true;
					rootMailList.transform.FindChild("ButtonDown").GetComponent<ImageButton>().isEnabled = true;
				}
				break;
			}
		}
		if(mailID == 0)
		{
			rootMailList.transform.FindChild("ButtonUp").GetComponent<ImageButton>().isEnabled = false;
			rootMailList.transform.FindChild("ButtonDown").GetComponent<ImageButton>().isEnabled = false;
		}
	}
	/// <summary>
	/// 刷新全选按钮
	/// </summary>
	public void RefreshChooseAll()
	{
		// The "Focus" child of the select-all button mirrors isChooseAll.
		rootMailList.transform.FindChild ("Bg").FindChild ("ButtonChooseAll").FindChild ("Focus").gameObject.SetActive (isChooseAll);
	}
	/// <summary>
	/// 删除按钮
	/// </summary>
	public void ButtonDelete()
	{
		// Does nothing when the selection is empty. Each chosen id is matched against the full
		// mail list, and the scan stops at the first match holding attachments or positive
		// currency; that result picks the warning text. Both prompts route to DeleteResult.
		if (chooseList.Count > 0) {
			bool containAttachMent = false;
			for (int i = 0; i < chooseList.Count; i++){
				int id = chooseList[i];
				for (int j = 0; j < NetData.player.mailList.Count; j++) {
					MailData data = NetData.player.mailList[j];
					if(data.id == id)
					{
						if (data.attachmentList.Count > 0 || data.gold > 0 || data.money > 0 || 
						    data.bangGold > 0 || data.bangMoney > 0) {
							containAttachMent = true;
							break;
						}
					}
				}
				if(containAttachMent)
				{
					break;
				}
			}
			if (containAttachMent) {
				GameUIMessageBox.Instance.ShowYesNoBox ("您删除的邮件中含有未领取的附件，\n是否确定删除？", DeleteResult);
			} else {
				GameUIMessageBox.Instance.ShowYesNoBox ("是否确定删除选中的邮件？", DeleteResult);
			}
		}
	}
	/// <summary>
	/// Runs only on confirmation. chooseList is passed to the request and cleared only afterwards.
	/// Focus is dropped only when the focused mail was among the deleted ids.
	/// </summary>
	private void DeleteResult(GameUIYesNoBox box,bool value)
	{
		if(value)
		{
			//请求删除邮件
			NetWorkManager.Request_Mail_Del(type,chooseList);
			if(mailID != 0 && chooseList.Contains(mailID))
			{
				mailList_focus = null;
				mailID = 0;
			}
			isChooseAll = false;
			chooseList.Clear ();
		}
	}
	/// <summary>
	/// 删除全部按钮
	/// </summary>
	public void ButtonDeleteAll()
	{
		// Runs only when the current tab shows rows. The attachment scan chooses the prompt text,
		// and both prompts route to DeleteAllResult.
		if (objList.Count > 0) {
			bool containAttachMent = false;
			for (int i = 0; i < NetData.player.mailList.Count; i++) {
				MailData data = NetData.player.mailList[i];
				if (data.attachmentList.Count > 0 || data.gold > 0 || data.money > 0 || 
				        data.bangGold > 0 || data.bangMoney > 0) {
					containAttachMent = true;
					break;
				}
			}
			if (containAttachMent) {
				GameUIMessageBox.Instance.ShowYesNoBox ("您删除的邮件中含有未领取的附件，\n是否确定删除？", DeleteAllResult);
			} else {
				GameUIMessageBox.Instance.ShowYesNoBox ("是否确定删除全部邮件？", DeleteAllResult);
			}
		}
	}
	/// <summary>
	/// Sends the tab type with a null id list. Focus and selection are then reset unconditionally.
	/// </summary>
	private void DeleteAllResult(GameUIYesNoBox box,bool value)
	{
		if(value)
		{
			//请求删除邮件
			NetWorkManager.Request_Mail_Del(type,null);
			chooseList.Clear ();
			mailList_focus = null;
			mailID = 0;
			isChooseAll = false;
		}
	}
	/// <summary>
	/// 写信按钮
	/// </summary>
	public void ButtonWrite()
	{
		InitSendInit (string.Empty);
	}
	/// <summary>
	/// 上一封按钮
	/// </summary>
	public void ButtonUp()
	{
		// Moves focus by calling OnClick on the previous row, which reuses its focus switching,
		// content fetch and button refresh. At the top row, nothing happens.
		if (mailID == 0) {
			return;
		}
		for (int i = 0; i < objList.Count; i++) {
			Mail_One one = objList[i].transform.GetComponent<Mail_One>();
			if(one.data.id == mailID)
			{
				if(i != 0)
				{
					Mail_One listOne = objList[i - 1].transform.GetComponent<Mail_One>();
					listOne.OnClick();
				}
				break;
			}
		}
	}
	/// <summary>
	/// 下一封按钮
	/// </summary>
	public void ButtonDown()
	{
		// Same as ButtonUp toward the next row. Nothing happens at the last row.
		if (mailID == 0) {
			return;
		}
		for (int i = 0; i < objList.Count; i++) {
			Mail_One one = objList[i].transform.GetComponent<Mail_One>();
			if(one.data.id == mailID)
			{
				if(i != objList.Count - 1)
				{
					Mail_One listOne = objList[i + 1].transform.GetComponent<Mail_One>();
					listOne.OnClick();
				}
				break;
			}
		}
	}
	/// <summary>
	/// 回复
	/// </summary>
	public void ButtonReBack()
	{
		// Finds the focused row as the parent of the focus sprite and opens compose with that
		// mail's sender as recipient.
		if (mailID == 0) {
			return;
		}
		Mail_One mailOne = mailList_focus.transform.parent.GetComponent<Mail_One>();
		InitSendInit (mailOne.data.senderName);
	}
	/// <summary>
	/// 领取附件
	/// </summary>
	public void ButtonGetItem()
	{
		// Mails with attachments need at least as many empty bag slots as attachments. For
		// example, 3 attachments with 2 free slots are refused with a message. Currency-only mails
		// are requested directly.
		if(targetData.attachmentList.Count > 0)
		{
			if(LBTool.GetBagNullNum() >= targetData.attachmentList.Count)
			{
				NetWorkManager.Request_Mail_Rec(mailID);
			}
			else
			{
				LBTool.ShowHeadInfo ("背包空间不足。",false);
			}
		}
		else
		{
			NetWorkManager.Request_Mail_Rec(mailID);
		}
	}
	/// <summary>
	/// 全选
	/// </summary>
	public void ButtonChooseAll()
	{
		// Toggles the flag, then rebuilds chooseList from the shown rows only. When the flag turns
		// off, the list stays empty and every row's "Choose" tick is hidden.
		isChooseAll = !isChooseAll;
		RefreshChooseAll ();
		chooseList.Clear ();
		for (int i = 0; i < objList.Count; i++) {
			objList[i].transform.FindChild("Choose").gameObject.SetActive(isChooseAll);
			if(isChooseAll)
			{
				chooseList.Add(objList[i].GetComponent<Mail_One>().data.id);
			}
		}
	}
	//私人
	private void OnMaillListChoose0(bool value)
	{
		// This and the next two tab handlers act only on value true, so an unticked tab's false
		// callback changes nothing. Focus and selection are reset because their ids belong to the
		// previous tab.
		if (value) {
			type = StateData.MailType.PRIVATE;
			mailList_focus = null;
			mailID = 0;
			isChooseAll = false;
			chooseList.Clear ();
			InitMailList ();
		}
	}
	//系统
	private void OnMaillListChoose1(bool value)
	{
		if (value) {
			type = StateData.MailType.SYSTEM;
			mailList_focus = null;
			mailID = 0;
			isChooseAll = false;
			chooseList.Clear ();
			InitMailList ();
		}
	}
	//公会
	private void OnMaillListChoose2(bool value)
	{
		if (value) {
			type = StateData.MailType.GUILD;
			mailList_focus = null;
			mailID = 0;
			isChooseAll = false;
			chooseList.Clear ();
			InitMailList ();
		}
	}
	/// <summary>
	/// 刷新邮箱列表
	/// </summary>
	private void RefreshMailList(Message msg)
	{
		// Ignored while hidden, since Init rebuilds the list on the next show.
		if(Instance == null || !GetShow())
		{
			return;
		}
		InitMailList ();
	}
	/// <summary>
	/// 刷新邮箱内容项
	/// </summary>
	/// <param name="msg">Message message.</param>
	private void RefreshContent(Message msg)
	{
		if(Instance == null || !GetShow())
		{
			return;
		}
		// msg.obj must hold a MailData; the cast throws for any other type. The detail pane is
		// updated first, then the matching row is re-initialised so its read state and time
		// change.
		MailData data = (MailData)msg.obj;
		//详细
		MailListChoose (data);
		//列表中
		for (int i = 0; i < objList.Count; i++) {
			Mail_One one = objList[i].transform.GetComponent<Mail_One>();
			if(one.data.id == data.id)
			{
				one.Init(data);
				break;
			}
		}
	}
	/// <summary>
	/// 邮箱已满提示
	/// </summary>
	private void MailFull(Message msg)
	{
		if(Instance == null || !GetShow())
		{
			return;
		}
		// Warns only while the window is open.
		LBTool.ShowHeadInfo ("您的邮箱已满，请及时清理，不然无法接收新邮件。",true);
	}
	#region//------------发件箱------------
	/// <summary>
	/// 初始化信件
	/// </summary>
	/// <param name="receiveName">Receive name.</param>
	public void InitSendInit(string receiveName)
	{
		// Switches to compose, closes the picker, re-centres the content and clears title and
		// body. ButtonWrite passes an empty recipient.
		rootMailList.SetActive (false);
		rootSendMail.SetActive (true);
		GameObject content = rootSendMail.transform.FindChild ("Content").gameObject;
		content.transform.localPosition = Vector3.zero;
		GameObject friend = rootSendMail.transform.FindChild ("Friend").gameObject;
		friend.SetActive (false);
		UILabel title = content.transform.FindChild ("InputTitle").FindChild ("Title").GetComponent<UILabel> ();
		title.text = string.Empty;
		UILabel senderName = content.transform.FindChild ("InputGetPerson").FindChild ("Name").GetComponent<UILabel> ();
		senderName.text = receiveName;
		UILabel msgContent = content.transform.FindChild ("InputContent").FindChild ("Label").GetComponent<UILabel> ();
		msgContent.text = string.Empty;
	}
	/// <summary>
	/// 好友名单
	/// </summary>
	public void ButtonFriend()
	{
		GameObject content = rootSendMail.transform.FindChild ("Content").gameObject;
		GameObject friend = rootSendMail.transform.FindChild ("Friend").gameObject;
		// Toggles the picker. Opening it shifts the content 195.71 units left, ticks the friends
		// tab and builds the list through OnFriend0 and again directly. Each build destroys the
		// earlier clones first.
		if (friend.activeSelf) {
			friend.SetActive (false);
			content.transform.localPosition = Vector3.zero;
		} else {
			//初始化
			friend.SetActive (true);
			content.transform.localPosition = new Vector3(-195.71f,0,0);
			UICheckbox check = friend.transform.FindChild ("Choose").FindChild ("Grid").FindChild ("0").GetComponent<UICheckbox> ();
			check.isChecked = true;
			OnFriend0 (true);
			InitFriendList();
		}
	}
	/// <summary>
	/// 发送
	/// </summary>
	public void ButtonSend()
	{
		GameObject content = rootSendMail.transform.FindChild ("Content").gameObject;
		UILabel senderName = content.transform.FindChild ("InputGetPerson").FindChild ("Name").GetComponent<UILabel> ();
		UILabel title = content.transform.FindChild ("InputTitle").FindChild ("Title").GetComponent<UILabel> ();
		UILabel msgContent = content.transform.FindChild ("InputContent").FindChild ("Label").GetComponent<UILabel> ();
		// Checks recipient, title and content in that order. The first empty field is reported and
		// sending stops. On success, the view returns to the list without redrawing it.
		if (senderName.text.Equals (string.Empty)) {
			LBTool.ShowHeadInfo ("请填写收件人。",false);
			return;
		}
		else if (title.text.Equals (string.Empty)) {
			LBTool.ShowHeadInfo ("请填写邮件主题。",false);
			return;
		}
		else if (msgContent.text.Equals (string.Empty)) {
			LBTool.ShowHeadInfo ("请填写邮件内容。",false);
			return;
		} else {
			NetWorkManager.Send_Mail (senderName.text, title.text, msgContent.text, 0, new List<int> ());
			ButtonBack();
		}
	}
	/// <summary>
	/// 返回
	/// </summary>
	public void ButtonBack()
	{
		rootSendMail.SetActive (false);
		rootMailList.SetActive (true);
	}

	#region //==============================好友名单
	/// <summary>
	/// 初始化好友列表
	/// </summary>
	public void InitFriendList()
	{
		// Clears any pick. Rows follow the enumeration order of the friend dictionary's values,
		// spaced 88 units apart: the fourth friend, i = 3, sits at y = -264.
		lastFocus = null;
		lastName = string.Empty;
		rootSendMail.transform.FindChild ("Friend").FindChild ("Bg").FindChild ("Title").GetComponent<UILabel> ().text = "好友列表";
		foreach(GameObject obj in objListFriend)
		{
			Destroy(obj);
		}
		objListFriend.Clear();
		
		GameObject cloneTarget = rootSendMail.transform.FindChild ("Friend").FindChild ("0").gameObject;
		GameObject rootGrid = rootSendMail.transform.FindChild ("Friend").FindChild ("Panel").FindChild ("Grid").gameObject;
		int i = 0;
		foreach (StateData.pFriend data in NetData.player.friend.Values) {
			GameObject one = Instantiate(cloneTarget) as GameObject;
			one.name = i.ToString();
			one.transform.parent = rootGrid.transform;
			one.transform.localPosition = new Vector3(0, -88 * i, 0);
			one.transform.localScale = Vector3.one;
			one.gameObject.SetActive(true);
			one.transform.GetComponent<Friend_One>().Init(data);
			objListFriend.Add(one);
			i++;
		}
	}
	/// <summary>
	/// 初始化公会列表
	/// </summary>
	public void InitGuildList()
	{
		// Changes the title and clears the rows and the pick. No guild rows are created here.
		lastFocus = null;
		lastName = string.Empty;
		rootSendMail.transform.FindChild ("Friend").FindChild ("Bg").FindChild ("Title").GetComponent<UILabel> ().text = "公会列表";
		foreach(GameObject obj in objListFriend)
		{
			Destroy(obj);
		}
		objListFriend.Clear();
	}
	//好友
	private void OnFriend0(bool value)
	{
		if (value) {
			InitFriendList ();
		}
	}
	//公会
	private void OnFriend1(bool value)
	{
		if (value) {
			InitGuildList ();
		}
	}
	/// <summary>
	/// 好友名单确定按钮
	/// </summary>
	public void ButtonOk()
	{
		// Closes the picker and re-centres the content. The recipient is replaced only when a row
		// was picked.
		GameObject content = rootSendMail.transform.FindChild ("Content").gameObject;
		content.transform.localPosition = Vector3.zero;
		GameObject friend = rootSendMail.transform.FindChild ("Friend").gameObject;
		friend.SetActive (false);
		if (lastFocus != null) {
			UILabel senderName = content.transform.FindChild ("InputGetPerson").FindChild ("Name").GetComponent<UILabel> ();
			senderName.text = lastFocus.transform.parent.GetComponent<Friend_One>().target.sPlayerName;
		}
	}
	/// <summary>
	/// 好友名单返回按钮
	/// </summary>
	public void ButtonFriendBack()
	{
		// Closes the picker without touching the recipient.
		GameObject content = rootSendMail.transform.FindChild ("Content").gameObject;
		content.transform.localPosition = Vector3.zero;
		GameObject friend = rootSendMail.transform.FindChild ("Friend").gameObject;
		friend.SetActive (false);
	}

	#endregion

	#endregion

	/// <summary>
	/// 刷新主面板邮件状态
	/// </summary>
	/// <param name="msg">Message message.</param>
	private void MainPanelRefresh(Message msg = null)
	{
		// The optional parameter lets Awake call this with no argument, and it also fits the
		// MailSmall handler signature. The tip follows haveNewMail.
		MainPanel.Instance.RefreshTip (MainPanel.TipType.Mail, NetData.player.haveNewMail);
	}
}
