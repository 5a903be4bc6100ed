/*
 * Drives the guild window, which shows either a browsable list of guilds when the player has none
 * (guild id 0) or the player's own guild with five tabs: activities, members, events, functions
 * and join requests. Opening goes through SetShow, whose Init picks the view, clears the matching
 * cache in NetData.player, redraws it empty and sends a request to the server. Replies arrive as
 * UIManager events registered in Awake; each handler redraws only while the window is shown, and
 * list handlers only while their tab is active. Member actions share GuildMember_Name and
 * GuildMember_TargetID, which InitButton sets and the confirmation callbacks read later.
 */
using UnityEngine;
using System.Collections.Generic;
using StateData;


/// <summary>
/// Other scripts reach the window through the static Instance, which is null until Awake has run.
/// </summary>
public class GameUIGuild : MonoBehaviour
{
	/// <summary>
	/// Assigned in every Awake, so if more than one copy awakens, the last one becomes Instance.
	/// </summary>
	private static GameUIGuild	mInstance = null;
	public static GameUIGuild Instance
	{
		get{return mInstance;}
	}
	/// <summary>
	/// Exactly one of rootGuildList and rootGuild is active after Init, chosen by whether the
	/// player has a guild.
	/// </summary>
	public GameObject rootGuildList;
	public GameObject rootGuild;
	/// <summary>
	/// Member action popup; it is hidden by Init and again by every member action button.
	/// </summary>
	public GameObject rootButton;
	public UILabel guildName;
	public UILabel guildLv;
	public UILabel guildNum;
	public UILabel guildNotice;
	//---------------------
	public UILabel huoDongLv;
	/// <summary>
	/// The fill of this bar and of functionExpFocus is reset to 0 in RefreshInfo.
	/// </summary>
	public UISprite huoDongExpFocus;
	public UILabel huoDongExp;
	// 功能
	public UILabel functionLv;
	public UISprite functionExpFocus;
	public UILabel functionExp;
	//------------公会列表--------------
	public GameObject grid_GuildList;
	public GameObject one_GuildList;
	[HideInInspector]
	public List<GameObject> objList_GuildList = new List<GameObject>();
	//------------公会成员----------
	public GameObject root_MemberList;
	public GameObject root_HuoDong;
	public GameObject root_ShiJian;
	public GameObject root_Function;
	public GameObject root_ShengQin;
	public GameObject grid_GuildMemberList;
	public GameObject one_GuildMemberList;
	public UILabel GuildMember_Name;
	public ImageButton GuildMember_Look;
	public ImageButton GuildMember_Friend;
	public ImageButton GuildMember_Change;
	public ImageButton GuildMember_Drop;
	[HideInInspector]
	public int GuildMember_TargetID;
	[HideInInspector]
	public List<GameObject> objList_GuildMemberList = new List<GameObject>();
	//-------------公会事件--------------
	public GameObject grid_GuildEventList;
	public GameObject one_GuildEventList;
	[HideInInspector]
	public List<GameObject> objList_GuildEventList = new List<GameObject>();
	//--------------申请----------------
	public GameObject grid_GuildAskList;
	public GameObject one_GuildAskList;
	[HideInInspector]
	public List<GameObject> objList_GuildAskList = new List<GameObject>();
	//--------------会长--非会长--------------
	public GameObject GuildFunction_Leader;
	public GameObject GuildFunction_Other;

	
	/// <summary>
	/// Handlers are registered here because Start deactivates the object; each handler returns
	/// early unless the window is showing.
	/// </summary>
	private void Awake()
	{
		mInstance = this;
		UIManager.AddEvent(UIManager.UIEvent.GuildList_Refresh, Event_GuildList);
		UIManager.AddEvent(UIManager.UIEvent.Guild_EventRefresh, Event_GuildEventList);
		UIManager.AddEvent(UIManager.UIEvent.Guild_MemberRefresh, Event_GuildMemberList);
		UIManager.AddEvent(UIManager.UIEvent.Guild_AskRefresh, Event_GuildAskList);
		UIManager.AddEvent(UIManager.UIEvent.Guild_Info, Event_Info);
		UIManager.AddEvent(UIManager.UIEvent.Guild_Message, Event_Message);
	}
	// Use this for initialization
	void Start ()
	{
		// The window stays hidden until SetShow(true) opens it.
		this.gameObject.SetActive(false);
	}
	// 设置是否显示。
	public void SetShow(bool bValue)
	{
		// If the check for 11 fails, the call returns before SetActive, so neither showing nor
		// hiding takes effect.
		if(!LBTool.checkFunctionOpenLevel(11))
		{
			return;
		}
		this.gameObject.SetActive(bValue);
		if(bValue)
		{
			// Init runs on every SetShow(true), including the re-opens from Event_Message, so each
			// re-open queries the server again.
			Init();
		}
	}
	// 获取是否显示状态。
	public bool GetShow()
	{
		return this.gameObject.activeSelf;
	}
	// 初始化。
	private void Init()
	{
		rootButton.SetActive(false);
		// Guild id 0 means the player has no guild, so the browser view is shown.
		if(NetData.player.guild.id == 0)
		{
			rootGuildList.SetActive(true);
			rootGuild.SetActive(false);
			// Clearing the cache and redrawing empties the grid before the request is sent;
			// Event_GuildList redraws it when the reply arrives.
			NetData.player.GuildList.Clear();
			RefreshGuildList();
			NetWorkManager.Send_Guild_Opeation((int)eGuildOpeation.GetGuildList);
			// 自动定时刷新
			StopAutoRefreshGuildList();
			InvokeRepeating("AutoRefreshGuildList", 10.0f, 10.0f);
		}
		else
		{
			rootGuildList.SetActive(false);
			rootGuild.SetActive(true);
			// The checkbox named 4 is enabled only for the HuiZhang job; otherwise it is disabled,
			// with a black sprite and a grey label.
			UICheckbox c = base.transform.FindChild("Guild").FindChild("Choose").FindChild("Gird").FindChild("4").GetComponent<UICheckbox>();
			if(NetData.player.guild.job == GuildJob.HuiZhang)
			{
				c.enabled = true;
				c.transform.FindChild("Sprite").GetComponent<UISprite>().color = Color.white;
				c.transform.FindChild("Label").GetComponent<UILabel>().color = new Color32(245, 245, 172, 255);
			}
			else
			{
				c.enabled = false;
				c.transform.FindChild("Sprite").GetComponent<UISprite>().color = new Color32(0, 0, 0, 255);
				c.transform.FindChild("Label").GetComponent<UILabel>().color = Color.gray;
			}
			// Tab 0 is checked, and OnChoose0 is also called directly to switch the panels to the
			// activity view.
			c = base.transform.FindChild("Guild").FindChild("Choose").FindChild("Gird").FindChild("0").GetComponent<UICheckbox>();
			c.isChecked = true;
			OnChoose0(true);
			// 查看查询公会信息。
			NetWorkManager.Send_Guild_View(NetData.player.guild.id, (int)eGuildViewType.Info);
		}
	}
	// 刷新公会信息。
	private void RefreshInfo()
	{
		guildName.text = "公会名称:" + NetData.player.guild.name;
		guildLv.text = "公会等级:" + NetData.player.guild.level + "级";
		// The member cap comes from the template entry indexed by the guild level; with 12 members
		// and a maxNum of 30, the label ends in 12/30.
		int maxNum = XmlData.guildUpTemplate[(int)NetData.player.guild.level].maxNum;
		guildNum.text = "公会人数:" + NetData.player.guild.num + "/" + maxNum;
		guildNotice.text = NetData.player.guild.notice;
		int exp = NetData.player.guild.exp;
		int maxExp = NetData.player.guild.maxExp;
		if(maxExp == 0) maxExp = 1;
		// The activity and function panels reuse the level text, and their exp labels and bars are
		// blanked.
		huoDongLv.text = guildLv.text;
		huoDongExp.text = string.Empty;
		huoDongExpFocus.fillAmount = 0f;
		functionLv.text = guildLv.text;
		functionExp.text = string.Empty;
		functionExpFocus.fillAmount = 0f;
	}
	// 在线获取公会信息。
	private void Event_Info(Message msg)
	{
		// Replies arriving while the window is hidden are dropped; the next open asks for the info
		// again.
		if(Instance == null || !GetShow())
		{
			return;
		}
		RefreshInfo();
	}
	// 按下退出。
	public void ButtonExit()
	{
		// SetShow does not cancel the poll timer, so exit cancels it first.
		StopAutoRefreshGuildList();
		SetShow(false);
	}
	//---------公会创建-----------
	// 按下创建。
	public void ButtonCreat()
	{
		// Template entry 1 holds the creation rules: the minimum role level and the diamond cost.
		if(NetData.player.level >= XmlData.guildUpTemplate[1].level)
		{
			int value = XmlData.guildUpTemplate[1].cost;
			// The cost is shown in green if affordable and in red otherwise, using NGUI color
			// tags; the input box allows up to 7 characters and returns to CreatGuild_Result.
			string str = string.Format("创建公会将消耗：{0}", (LBTool.IsMoneyEnough(value) ? "[00FF00]" : "[FF0000]") + value + "钻石[-]");
			GameUIMessageBox.Instance.ShowInputBox("请输入公会名字", str, CreatGuild_Result, "公会名称七个字", UIInput.KeyboardType.Default, 7);
		}
		else
		{
			LBTool.ShowHeadInfo(string.Format("角色大于{0}级才能创建。", XmlData.guildUpTemplate[1].level), false);
		}
	}
	// 处理创建结果。
	private void CreatGuild_Result(GameUIInputBox box, string content)
	{
		string str = LBTool.CheckSensitiveWords(content);
		// A name is accepted only if it is non-empty, unchanged by the sensitive-word filter and
		// passes CheckPointWords.
		if(!content.Equals(string.Empty) && str.Equals(content) && LBTool.CheckPointWords(str))
		{
			int value = XmlData.guildUpTemplate[1].cost;
			// The cost is checked again on submit; if the player is short, a language-table
			// message is shown and nothing is sent.
			if(LBTool.IsMoneyEnough(value))
			{
				NetWorkManager.Send_Guild_Creat(content);
			}
			else
			{
				LBTool.ShowHeadInfo(LBTool.GetLanguage(-801700), false);
			}
		}
		else
		{
			LBTool.ShowHeadInfo("请输入7个字符，不能含有非法字符。", false);
		}
	}
	//--------------------
	// 按下公告修改。
	public void ButtonFixNotice()
	{
		// The box is prefilled with the current notice and limited to 100 characters.
		GameUIMessageBox.Instance.ShowInputBox("请输入公告", string.Empty, FixNotice_Result, NetData.player.guild.notice, UIInput.KeyboardType.Default, 100);
	}
	// 访问修改的结果。
	private void FixNotice_Result(GameUIInputBox box, string str)
	{
		// A request is sent only when the text differs, so confirming the same notice sends
		// nothing.
		if(!str.Equals(NetData.player.guild.notice))
		{
			NetWorkManager.Send_Guild_Fix_Notice(str);
		}
	}
	//----------------------
	// 按下解散。
	public void ButtonDeleteGuild()
	{
		GameUIMessageBox.Instance.ShowYesNoBox("是否解散公会？", DeleteGuild_Result);
	}
	// 解散的结果。
	private void DeleteGuild_Result(GameUIYesNoBox box, bool value)
	{
		if(value)
		{
			NetWorkManager.Send_Guild_Opeation((int)eGuildOpeation.DeleteGuild);
		}
	}
	//---------------------
	// 按下离开。
	public void ButtonLeaveGuild()
	{
		GameUIMessageBox.Instance.ShowYesNoBox("是否离开公会？", LeaveGuild_Result);
	}
	// 离开的结果。
	private void LeaveGuild_Result(GameUIYesNoBox box, bool value)
	{
		if(value)
		{
			NetWorkManager.Send_Guild_Opeation((int)eGuildOpeation.LeaveGuild);
		}
	}
	//===============自动定时刷新公会列表===============
	private void AutoRefreshGuildList()
	{
		// Polls only while the browser view is active, so the timer does nothing once the guild
		// view is shown.
		if(rootGuildList.activeSelf)
		{
			NetWorkManager.Send_Guild_Opeation((int)eGuildOpeation.GetGuildList);
		}
	}
	public void StopAutoRefreshGuildList()
	{
		CancelInvoke("AutoRefreshGuildList");
	}
	// 刷新公会列表。
	public void RefreshGuildList()
	{
		// 清除已加载。
		foreach(GameObject go in objList_GuildList)
		{
			Destroy(go);
		}
		objList_GuildList.Clear();
		// Entries are copied into a local list, and the rows are built from that snapshot.
		List<KeyValuePair<int, GuildData>> list = new List<KeyValuePair<int, GuildData>>();
		foreach(KeyValuePair<int, GuildData> pair in NetData.player.GuildList)
		{
			KeyValuePair<int, GuildData> tmp = new KeyValuePair<int, GuildData>(pair.Key, pair.Value);
			list.Add(tmp);
		}
		// 重新加载。
		if(list.Count > 0)
		{
			int num = 0;
			foreach(KeyValuePair<int, GuildData> pair in list)
			{
				GameObject go = Instantiate(one_GuildList) as GameObject;
				// Each row is named after its index and placed 97 units below the previous one;
				// index 2 sits at y -194.
				go.name = num.ToString();
				go.transform.parent = grid_GuildList.transform;
				go.transform.localPosition = new Vector3(0.0f, -num*97.0f, 0.0f);
				// The scale is reset after parenting so that the row keeps the template's size
				// inside the grid.
				go.transform.localScale = Vector3.one;
				go.gameObject.SetActive(true);
				go.transform.GetComponent<GuildList_One>().Init(pair.Value);
				objList_GuildList.Add(go);
				++num;
			}
		}
	}
	// 列表刷新事件。
	private void Event_GuildList(Message msg)
	{
		if(Instance == null || !GetShow())
		{
			return;
		}
		RefreshGuildList();
	}
	//==============公会活动===============
	private void OnChoose0(bool value)
	{
		// Each OnChoose handler ignores the unchecked call (false) and, when checked, shows its
		// own panel and hides the other four.
		if(value)
		{
			root_HuoDong.SetActive(true);
			root_MemberList.SetActive(false);
			root_ShiJian.SetActive(false);
			root_Function.SetActive(false);
			root_ShengQin.SetActive(false);
		}
	}
	// 公会成员。
	private void OnChoose1(bool value)
	{
		if(value)
		{
			root_HuoDong.SetActive(false);
			root_MemberList.SetActive(true);
			root_ShiJian.SetActive(false);
			root_Function.SetActive(false);
			root_ShengQin.SetActive(false);
			// The member cache is cleared and the grid redrawn empty before the request;
			// Event_GuildMemberList fills it only while this panel is active.
			NetData.player.GuildMemberList.Clear();
			RefreshGuildMemberList();
			NetWorkManager.Send_Guild_Opeation((int)eGuildOpeation.GetMemberList);
		}
	}
	// 公会事件。
	private void OnChoose2(bool value)
	{
		if(value)
		{
			root_HuoDong.SetActive(false);
			root_MemberList.SetActive(false);
			root_ShiJian.SetActive(true);
			root_Function.SetActive(false);
			root_ShengQin.SetActive(false);
			// Same clear, redraw and request order as the member tab, for the event list.
			NetData.player.GuildEventList.Clear();
			RefreshGuildEventList();
			NetWorkManager.Send_Guild_Opeation((int)eGuildOpeation.GetEventList);
		}
	}
	// 公会功能。
	private void OnChoose3(bool value)
	{
		if(value)
		{
			root_HuoDong.SetActive(false);
			root_MemberList.SetActive(false);
			root_ShiJian.SetActive(false);
			root_Function.SetActive(true);
			root_ShengQin.SetActive(false);
			// The leader sees GuildFunction_Leader; every other job sees GuildFunction_Other.
			if(NetData.player.guild.job == GuildJob.HuiZhang)
			{
				GuildFunction_Leader.SetActive(true);
				GuildFunction_Other.SetActive(false);
			}
			else
			{
				GuildFunction_Leader.SetActive(false);
				GuildFunction_Other.SetActive(true);
			}
		}
	}
	// 公会申请。
	private void OnChoose4(bool value)
	{
		if(value)
		{
			root_HuoDong.SetActive(false);
			root_MemberList.SetActive(false);
			root_ShiJian.SetActive(false);
			root_Function.SetActive(false);
			root_ShengQin.SetActive(true);
			// The applicant list is requested only for HuiZhang; its rows are drawn by
			// Event_GuildAskList, not here.
			if(NetData.player.guild.job == GuildJob.HuiZhang)
			{
				NetWorkManager.Send_Guild_View(NetData.player.guild.id, (int)eGuildViewType.Request);
			}
		}
	}
	//---------公会成员-----------
	// 刷新公会成员列表。
	public void RefreshGuildMemberList()
	{
		// 清除已加载。
		foreach(GameObject go in objList_GuildMemberList)
		{
			Destroy(go);
		}
		objList_GuildMemberList.Clear();
		// Members are copied out of the dictionary's values, so row order follows the dictionary's
		// enumeration order.
		List<StateData.gGuildMember> list = new List<gGuildMember>();
		foreach(StateData.gGuildMember val in NetData.player.GuildMemberList.Values)
		{
			list.Add(val);
		}
		// 重新加载。
		if(list.Count > 0)
		{
			int num = 0;
			foreach(StateData.gGuildMember val in list)
			{
				GameObject go = Instantiate(one_GuildMemberList) as GameObject;
				go.name = num.ToString();
				go.transform.parent = grid_GuildMemberList.transform;
				// Member rows are spaced 72 units apart; index 3 sits at y -216.
				go.transform.localPosition = new Vector3(0.0f, -num*72.0f, 0.0f);
				go.transform.localScale = Vector3.one;
				go.gameObject.SetActive(true);
				go.transform.GetComponent<GuildMember_One>().Init(val);
				objList_GuildMemberList.Add(go);
				++num;
			}
		}
	}
	// 列表刷新事件。
	private void Event_GuildMemberList(Message msg)
	{
		if(Instance == null || !GetShow())
		{
			return;
		}
		// The redraw is skipped when another tab is open; opening the member tab later clears and
		// requests again.
		if(root_MemberList.activeSelf)
		{
			RefreshGuildMemberList();
		}
	}
	// 初始化按钮。
	public void InitButton(string name, int id)
	{
		GuildMember_Name.text = name;
		GuildMember_TargetID = id;
		// Look is always disabled; Friend is disabled for existing friends; Change and Drop are
		// enabled only for HuiZhang.
		GuildMember_Look.isEnabled = false;
		// 按钮状态
		if(UIData.IsMyFriend(name))
		{
			GuildMember_Friend.isEnabled = false;
		}
		else
		{
			GuildMember_Friend.isEnabled = true;
		}
		if(NetData.player.guild.job == GuildJob.HuiZhang)
		{
			GuildMember_Change.isEnabled = true;
			GuildMember_Drop.isEnabled = true;
		}
		else
		{
			GuildMember_Change.isEnabled = false;
			GuildMember_Drop.isEnabled = false;
		}
	}
	// 查看
	public void ButtonLook()
	{
		// Look only closes the popup.
		rootButton.SetActive(false);
	}
	// 按下加好友。
	public void ButtonFriend()
	{
		// Friend status is checked again at press time, so an existing friend gets no request.
		if(!UIData.IsMyFriend(GuildMember_Name.text))
		{
			NetWorkManager.Send_Friend_Request(GuildMember_Name.text);
		}
		rootButton.SetActive(false);
	}
	// 按下私聊。
	public void ButtonOneself()
	{
		GameUIChatPanel.Instance.OpenPrivate(GuildMember_Name.text);
		rootButton.SetActive(false);
	}
	// 按下转让会长。
	public void ButtonChange()
	{
		// The job is checked again when the button is pressed, and the popup closes whether or not
		// the box opens.
		if(NetData.player.guild.job == GuildJob.HuiZhang)
		{
			string str = string.Format("是否确定将 [FF0000]会长[-] 转让给 {0} ？", "[00A0EE]" + GuildMember_Name.text + "[-]");
			GameUIMessageBox.Instance.ShowYesNoBox(str, Change_Result);
		}	
		rootButton.SetActive(false);
	}
	// 会长职位转让结果。
	private void Change_Result(GameUIYesNoBox box, bool value)
	{
		if(value)
		{
			// The transfer targets the id captured when the popup was built, because the
			// confirmation arrives later.
			NetWorkManager.Send_Guild_UpDown(GuildMember_TargetID, GuildJob.HuiZhang);
		}
	}
	// 按下踢出
	public void ButtonDrop()
	{
		if(NetData.player.guild.job == GuildJob.HuiZhang)
		{
			string str = string.Format("是否确定将 {0} 踢出公会？", "[00A0EE]" + GuildMember_Name.text + "[-]");
			GameUIMessageBox.Instance.ShowYesNoBox(str, Drop_Result);
		}
		rootButton.SetActive(false);
	}
	// 会长踢出结果。
	private void Drop_Result(GameUIYesNoBox box, bool value)
	{
		if(value)
		{
			// The kick uses the same captured GuildMember_TargetID.
			NetWorkManager.Send_Guild_Kick(GuildMember_TargetID);
		}
	}
	// 按下返回。
	public void ButtonBack()
	{
		rootButton.SetActive(false);
	}
	//--------公会事件---------
	// 刷新公会事件列表。
	public void RefreshGuildEventList()
	{
		// 清除已加载。
		foreach(GameObject go in objList_GuildEventList)
		{
			Destroy(go);
		}
		objList_GuildEventList.Clear();
		List<KeyValuePair<long, string>> list = new List<KeyValuePair<long, string>>();
		foreach(KeyValuePair<long, string> val in NetData.player.GuildEventList)
		{
			// Event pairs are copied as long key and string text, and both are passed to the row's
			// Init.
			KeyValuePair<long, string> tmp = new KeyValuePair<long, string>(val.Key, val.Value);
			list.Add(tmp);
		}
		// 重新加载。
		if(list.Count > 0)
		{
			int num = 0;
			foreach(KeyValuePair<long, string> val in list)
			{
				GameObject go = Instantiate(one_GuildEventList) as GameObject;
				go.name = num.ToString();
				go.transform.parent = grid_GuildEventList.transform;
				go.transform.localPosition = new Vector3(0.0f, -num*72.0f, 0.0f);
				go.transform.localScale = Vector3.one;
				go.gameObject.SetActive(true);
				go.transform.GetComponent<GuildEvent_One>().Init(val.Key, val.Value);
				objList_GuildEventList.Add(go);
				++num;
			}
		}
	}
	// 列表刷新事件。
	private void Event_GuildEventList(Message msg)
	{
		if(Instance == null || !GetShow())
		{
			return;
		}
		if(root_ShiJian.activeSelf)
		{
			RefreshGuildEventList();
		}
	}
	//---------公会申请----------
	// 刷新公会申请列表。
	public void RefreshGuildAskList()
	{
		// 清除已加载。
		foreach(GameObject go in objList_GuildAskList)
		{
			Destroy(go);
		}
		objList_GuildAskList.Clear();
		List<StateData.gGuildRequest> list = new List<gGuildRequest>();
		foreach(StateData.gGuildRequest val in NetData.player.GuildAskList.Values)
		{
			list.Add(val);
		}
		// 重新加载。
		if(list.Count > 0)
		{
			int num = 0;
			foreach(StateData.gGuildRequest val in list)
			{
				GameObject go = Instantiate(one_GuildAskList) as GameObject;
				go.name = num.ToString();
				go.transform.parent = grid_GuildAskList.transform;
				// Requests are laid out in two columns: even indexes at x 0, odd at x 370, with
				// rows 216 apart; index 3 lands at x 370, y -216.
				go.transform.localPosition = new Vector3((num%2)*370.0f, -(num/2)*216.0f, 0.0f);
				go.transform.localScale = Vector3.one;
				go.gameObject.SetActive(true);
				go.transform.GetComponent<GuildAsk_One>().Init(val);
				objList_GuildAskList.Add(go);
				++num;
			}
		}
	}
	// 列表刷新事件。
	private void Event_GuildAskList(Message msg)
	{
		if(Instance == null || !GetShow())
		{
			return;
		}
		// Redraws only while the request tab is open.
		if(root_ShengQin.activeSelf)
		{
			RefreshGuildAskList();
		}
	}
	//======================================
	// 外部发生的变化。
	private void Event_Message(Message msg)
	{
		if(Instance == null || !GetShow())
		{
			return;
		}
		// arg1 selects the kind of change; cases 2 and 3 read a role id from arg2.
		int type = msg.arg1;
		switch(type)
		{
		// 加入公会成功。
		case 1:
			// SetShow(true) re-runs Init, which switches to the guild view and asks for the info
			// again.
			SetShow(true);
			break;
		// 其他成员加入或离开。
		case 2:
			int value1 = msg.arg2;
			// 如果自己加入了需要重新刷新。
			if(value1 == NetData.player.roleID)
			{
				SetShow(true);
			}
			else if(root_MemberList.activeSelf)
			{
				RefreshGuildMemberList();
			}
			RefreshInfo();
			break;
		case 3:
			int value2 = msg.arg2;
			// 如果自己换工作了需要重新刷新。
			if(value2 == NetData.player.roleID)
			{
				SetShow(true);
			}
			else
			{
				if(root_MemberList.activeSelf)
				{
					RefreshGuildMemberList();
				}
				// An open popup for the affected member is closed; a popup for anyone else is
				// rebuilt so its buttons follow the current job.
				if(rootButton.activeSelf)
				{
					if(value2 == GuildMember_TargetID)
					{
						rootButton.SetActive(false);
					}
					else
					{
						InitButton(GuildMember_Name.text, GuildMember_TargetID);
					}
				}
			}
			RefreshInfo();
			break;
		// 晋级变化导致导致申请界面变化。
		case 4:
			// Repeats the tab 4 enabling from Init, because the player's job may now differ.
			UICheckbox c = base.transform.FindChild("Guild").FindChild("Choose").FindChild("Gird").FindChild("4").GetComponent<UICheckbox>();
			if(NetData.player.guild.job == GuildJob.HuiZhang)
			{
				c.enabled = true;
				c.transform.FindChild("Sprite").GetComponent<UISprite>().color = Color.white;
				c.transform.FindChild("Label").GetComponent<UILabel>().color = new Color32(245, 245, 172, 255);
			}
			else
			{
				c.enabled = false;
				c.transform.FindChild("Sprite").GetComponent<UISprite>().color = new Color32(0, 0, 0, 255);
				c.transform.FindChild("Label").GetComponent<UILabel>().color = Color.gray;
			}
			// Only one branch runs: the member grid is redrawn, or else the function panel picks
			// its leader or other view.
			if(root_MemberList.activeSelf)
			{
				RefreshGuildMemberList();
			}
			else if(root_Function.activeSelf)
			{
				if(NetData.player.guild.job == GuildJob.HuiZhang)
				{
					GuildFunction_Leader.SetActive(true);
					GuildFunction_Other.SetActive(false);
				}
				else
				{
					GuildFunction_Leader.SetActive(false);
					GuildFunction_Other.SetActive(true);
				}
			}
			// Rebuilds an open popup so that Change and Drop follow the new job.
			if(rootButton.activeSelf)
			{
				InitButton(GuildMember_Name.text, GuildMember_TargetID);
			}
			break;
		// Case 5 only redraws the member grid if it is visible.
		case 5:
			if(root_MemberList.activeSelf)
			{
				RefreshGuildMemberList();
			}
			break;
		// Cases 6 and 7 only refresh the info header.
		case 6:
			RefreshInfo();
			break;
		case 7:
			RefreshInfo();
			break;
		case 8:
			// Case 8 re-opens the window, which runs Init again.
			SetShow(true);
			break;
		}
	}
}
