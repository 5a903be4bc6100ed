/*
 * Runs the chat window. It shows the stored messages of the channel picked by a checkbox, lets the
 * player pick a sending channel, sends typed text and keeps a short history of it. Almost all
 * state lives on NetData.player.chatBarManager: m_CheckChannel is the channel being viewed and
 * m_ShowChannel the channel being sent to. The panel writes both and rebuilds its text list from
 * the manager. Awake publishes the instance and subscribes to chat-bar events. Start then restores
 * the saved checkbox, send channel and private-name popup before hiding the panel.
 */
using UnityEngine;
using GameLibrary;
using StateData;
using System.Collections.Generic;

public class GameUIChatPanel : MonoBehaviour {

	/// <summary>
	/// Set in Awake, so Instance is null until this panel has woken.
	/// </summary>
	private static GameUIChatPanel mInstance = null;
    public static GameUIChatPanel Instance
    {
		get { return mInstance; }
	}

	public UILabel m_CheckAllLabel;
	public UILabel m_CheckWorldLabel,m_CheckSocietyLabel,m_CheckTeamLabel,m_CheckOneselfLabel;
	public UILabel m_CheckSystemLabel;
	public UILabel m_CheckLocateLabel;
	public UILabel m_RecordLabel;//查看记录
	/// <summary>
	/// Channel checkboxes in the order init relies on: 0 All, 1 World, 2 Locate, 3 Team, 4 Guild, 5
	/// Private, 6 System, 7 Record.
	/// </summary>
	public UICheckbox[] m_CheckList;
	public UITextList m_lblShowText;
	public GameObject Panel_1;
	/// <summary>
	/// ShowInput activates one of these two roots and deactivates the other; send, recall and paste
	/// look at inputRoot first, then privateInputRoot.
	/// </summary>
	public GameObject inputRoot;
	public GameObject privateInputRoot;
	public UIPopupList m_PrivateName;
	/// <summary>
	/// False until the popup has reported one change after a reset; OnOneselfChange uses it to skip
	/// that first change, so only a later pick of the switch entry opens the name prompt.
	/// </summary>
	bool isPopupChoose = false;
	public GameObject m_ChannelRoot;
	public UILabel m_ChannelLabel;

	public UILabel m_TeamLabel,m_SocietyLabel,m_OneselfLabel,m_WorldLabel;
	public UILabel m_LocateLabel;

	/// <summary>
	/// Index into chatBarManager.inputList of the line ButtonBackChat recalls next; it is -1 when
	/// that list is empty.
	/// </summary>
	int backChatIndex = -1;

	void Awake()
    {
        mInstance = this;
        // Messages from the ChatBar event are appended directly to the text list, without the
        // channel filter that ShowText applies.
        UIManager.AddEvent(UIManager.UIEvent.ChatBar, ChatBarEvent);
	}
	void Start () 
    {
        // init runs once, and the panel then starts hidden; later SetShow(true) calls reuse the
        // state init set up.
        init();
        SetShow(false);
    }

    public void SetShow(bool bValue)
    {
		if (bValue) {
			bool isCheck = false;
			for(int i=0; i<m_CheckList.Length; i++){
				if(m_CheckList[i].isChecked){
					isCheck = true;
					break;
				}
			}
			// With no box checked, the All box is checked so that some channel is selected.
			if(!isCheck){
				m_CheckList[0].isChecked = true;//全部 固定被选中
			}
			// Recall restarts at the newest sent line each time the panel opens.
			backChatIndex = NetData.player.chatBarManager.inputList.Count-1;
		}
        gameObject.SetActive(bValue);
    }
    public bool GetShow()
    {
        return gameObject.activeSelf;
    }
    void init()
    {
		// Each label wraps a localized name in the manager's color code for that channel and
		// closes it with the NGUI [-] tag.
		m_CheckTeamLabel.text = NetData.player.chatBarManager.GetChannelColor (StateData.ChannelType.Team) + LBTool.GetLanguage (-130010) + "[-]";
		m_CheckSocietyLabel.text = NetData.player.chatBarManager.GetChannelColor (StateData.ChannelType.Guild) + LBTool.GetLanguage (-130009) + "[-]";
		m_CheckOneselfLabel.text = NetData.player.chatBarManager.GetChannelColor (StateData.ChannelType.Private) + LBTool.GetLanguage (-130011) + "[-]";
	
		m_CheckWorldLabel.text = NetData.player.chatBarManager.GetChannelColor (StateData.ChannelType.World) + LBTool.GetLanguage (-130008) + "[-]";
		m_CheckAllLabel.text = NetData.player.chatBarManager.GetChannelColor (StateData.ChannelType.All) + LBTool.GetLanguage (-130007) + "[-]";
		m_CheckSystemLabel.text = NetData.player.chatBarManager.GetChannelColor (StateData.ChannelType.System) + LBTool.GetLanguage (-130012) + "[-]";
		m_CheckLocateLabel.text = NetData.player.chatBarManager.GetChannelColor (StateData.ChannelType.Locate) + LBTool.GetLanguage (-130024) + "[-]";
		m_RecordLabel.text = NetData.player.chatBarManager.GetChannelColor (StateData.ChannelType.Record) + LBTool.GetLanguage (-130025) + "[-]";

        // Restores the checkbox for the saved viewed channel; any other channel value leaves every
        // box unchanged.
        switch (NetData.player.chatBarManager.m_CheckChannel)
        {
            case ChannelType.All:       m_CheckList[0].isChecked = true;break;
            case ChannelType.World:     m_CheckList[1].isChecked = true;break;
			case ChannelType.Locate:    m_CheckList[2].isChecked = true;break;
			case ChannelType.Team:      m_CheckList[3].isChecked = true;break;
			case ChannelType.Guild:     m_CheckList[4].isChecked = true;break;
			case ChannelType.Private:   m_CheckList[5].isChecked = true;break;
			case ChannelType.System:    m_CheckList[6].isChecked = true;break;
			case ChannelType.Record:	m_CheckList[7].isChecked = true;break;
        }
        SetShowHideText(NetData.player.chatBarManager.m_CheckChannel);
		// Restores the sending channel. Guild and Team are skipped when the player has no guild or
		// team, and All, System or Record leave the inputs untouched. Each ButtonChannel call also
		// toggles the channel menu, which is forced hidden just after.
		switch(NetData.player.chatBarManager.m_ShowChannel)
		{
		case ChannelType.World:
			ButtonChannelWorld();
			break;
		case ChannelType.Guild:
			ButtonChannelSociety();
			break;
		case ChannelType.Locate:
			ButtonChannelLocate();
			break;
		case ChannelType.Private:
			ButtonChannelOneself();
			break;
		case ChannelType.Team:
			ButtonChannelTeam();
			break;
		}
        m_ChannelRoot.SetActive(false);
        m_PrivateName.textLabel.color = UIData.StringToColor("[00A0EE]");
        m_PrivateName.textColor = m_PrivateName.textLabel.color;
        isPopupChoose = false;
        // Popup item 0 is the localized switch entry and saved names follow it, so popup item i+1
        // mirrors oneselfNameList[i].
        m_PrivateName.items.Clear();
        m_PrivateName.items.Add(LBTool.GetLanguage(-130013));//切换
        for (int i = 0; i < NetData.player.chatBarManager.oneselfNameList.Count; i++)
        {
            m_PrivateName.items.Add(NetData.player.chatBarManager.oneselfNameList[i]);
        }
		// With no saved target, the switch entry itself becomes the selection, and ButtonSend
		// treats that selection as no target.
		if(NetData.player.chatBarManager.lastOneselfName.Equals(string.Empty)){
			m_PrivateName.selection = m_PrivateName.items[0];
			NetData.player.chatBarManager.lastOneselfName = m_PrivateName.items[0];
		}else{
			m_PrivateName.selection = NetData.player.chatBarManager.lastOneselfName;
		}
    }

    /// <summary>
    /// Builds a local chat record with zero ids and formats it through ChangeSaveString. The line
    /// is appended only if its channel is the viewed one, it is System or Private, or All is viewed
    /// and it is not Record. Example: a World line while Team is viewed is dropped, and the same
    /// line while All is viewed is shown. Empty input, or an empty formatted string, adds nothing.
    /// </summary>
    public void ShowText(ChannelType style, string str, string senderName = null, string receiveName = null)
    {
        if (str == null || str.Equals(string.Empty))
        {
            return;
        }
        pChat chat = new pChat();
        chat.type = style;
        chat.sContents = str;
        chat.sSenderName = senderName;
        chat.sReceiveName = receiveName;
        chat.nSenderId = 0;
        chat.nReceiveId = 0;

        string str2 = NetData.player.chatBarManager.ChangeSaveString(chat);
        if (str2 == null || str2.Equals(string.Empty))
        {
            return;
        }

		bool bAdd = false;

		if(chat.type == NetData.player.chatBarManager.m_CheckChannel){
			bAdd = true;
		}else{
			if(chat.type == ChannelType.System || chat.type == ChannelType.Private){
				if( chat.type != ChannelType.Record ){
					bAdd = true;
				}
			}
			if(NetData.player.chatBarManager.m_CheckChannel == ChannelType.All){
				if(chat.type != ChannelType.Record){
					bAdd = true;
				}
			}
		}

		if (bAdd) {
			m_lblShowText.Add (str2);
		}
    }
    public void ScrollToEnd()
    {
		// Assumes the parent of Panel_1 carries a ResetScrollBar component.
		Panel_1.transform.parent.GetComponent<ResetScrollBar>().InitScrollBar();
    }

    #region ButtonSend
    /// <summary>
    /// Sends the active input's text on m_ShowChannel. Any non-empty text first goes into the
    /// recall history, and is then stripped of NGUI symbols and passed through EncryptText. If
    /// encryption yields nothing, the text stays in the box. A private send needs a popup selection
    /// that is not the player's own name, not empty and not the switch entry; otherwise a hint is
    /// shown and the text is kept.
    /// </summary>
    public void ButtonSend()
    {
		UIInput input = null;
		if(inputRoot.activeSelf){
			input = inputRoot.GetComponent<UIInput>();
		}else if(privateInputRoot.activeSelf){
			input = privateInputRoot.GetComponent<UIInput>();
		}
		if(input != null){
			if( !input.text.Equals(string.Empty)){
				// History is capped at five lines. Example: with five stored, the oldest (index 0)
				// is removed before the new line is added, and backChatIndex becomes 4.
				if(NetData.player.chatBarManager.inputList.Count >= 5){
					NetData.player.chatBarManager.inputList.RemoveAt(0);
				}
				NetData.player.chatBarManager.inputList.Add(input.text);
				backChatIndex = NetData.player.chatBarManager.inputList.Count-1;
			}
		
        string str = NGUITools.StripSymbols(input.text);
        if(!string.IsNullOrEmpty(str))
        {
            string sostr = NetData.player.chatBarManager.EncryptText(str);
            if (string.IsNullOrEmpty(sostr))
            {
                return;
            }
            if (NetData.player.chatBarManager.m_ShowChannel == ChannelType.Private)
            {
				if(m_PrivateName.selection.Equals(NetData.player.name) || 
					m_PrivateName.selection.Equals(string.Empty)||
					m_PrivateName.selection.Equals(m_PrivateName.items[0])){
                    LBTool.ShowHeadInfo(LBTool.GetLanguage(-130019), false);//请选择对话对象
                }
                else 
                {
                    NetWorkManager.Send_ChatMessage_P(m_PrivateName.selection, sostr);
					input.text = string.Empty;
				}
            }
            else
            {
                NetWorkManager.Send_ChatMessage(NetData.player.chatBarManager.m_ShowChannel, sostr);
				input.text = string.Empty;
            }
            }
            else
            {
				// Text that stripping reduces to nothing is cleared without sending.
				input.text = string.Empty;
            }
        }
    }
    #endregion

    #region 频道
	/// <summary>
	/// 0 shows the public input; any other value shows the private input with the name popup.
	/// </summary>
	void ShowInput(int type){
		if(type == 0){
			privateInputRoot.SetActive(false);
			inputRoot.SetActive(true);
		}else{
			inputRoot.SetActive(false);
			privateInputRoot.SetActive(true);
		}
	}
    /// <summary>
    /// Checkbox callbacks change the viewed channel. Private, World and Locate also change the
    /// sending channel, Guild and Team do so only when the player has a guild or team, and All,
    /// System and Record leave it alone.
    /// </summary>
    void OnAllChannelActive(bool bSelected)
    {
        if (bSelected)
        {
            SetShowHideText(ChannelType.All);
        }
    }

    void OnOneselfChannelActive(bool bSelected)
    {
        if (bSelected)
        {
            SetShowHideText(ChannelType.Private);
            ChooseOneself();
        }
    }
    void OnSocietyChannelActive(bool bSelected)
    {
        if (bSelected)
        {
            SetShowHideText(ChannelType.Guild);
            if (NetData.player.guild.id != 0)
            {
                ChooseSociety();
            }
        }
    }
    void OnSystemChannelActive(bool bSelected)
    {
        if (bSelected)
        {
            SetShowHideText(ChannelType.System);
        }
    }
    void OnTeamChannelActive(bool bSelected)
    {
        if (bSelected)
        {
            SetShowHideText(ChannelType.Team);
            if (NetData.player.teamID != 0)
            {
                ChooseTeam();
            }
        }
    }
    void OnWorldChannelActive(bool bSelected)
    {
        if (bSelected)
        {
            SetShowHideText(ChannelType.World);
            ChooseWorld();
        }
    }

	void OnLocateChannelActive(bool bSelected)
	{
		if (bSelected)
		{
			SetShowHideText(ChannelType.Locate);
			ChooseLocate();
		}
	}

	void OnRecordChannelActive(bool bSelected)
	{
		if (bSelected)
		{
			SetShowHideText(ChannelType.Record);
		}
	}

    /// <summary>
    /// Stores the viewed channel, then replaces the text list with the manager's current channel
    /// list and scrolls to the end; a null list leaves the old text on screen.
    /// </summary>
    void SetShowHideText(ChannelType channel)
    {
        NetData.player.chatBarManager.m_CheckChannel = channel;
        List<string> chatList = NetData.player.chatBarManager.GetCurChannelList();
        if (chatList == null)
        {
            return;
        }
		m_lblShowText.Clear();
        int count = chatList.Count;
        for (int i = 0; i < count; ++i)
        {
			m_lblShowText.Add(chatList[i]);
        }
        ScrollToEnd();
    }

	/// <summary>
	/// Each Choose method sets the sending channel and the matching input, and copies the checkbox
	/// label as the channel button's caption.
	/// </summary>
	void ChooseLocate(){
		ShowInput (0);
		NetData.player.chatBarManager.m_ShowChannel = ChannelType.Locate;
		m_ChannelLabel.text = m_CheckLocateLabel.text;
	}

    void ChooseWorld()
    {
		ShowInput (0);
        NetData.player.chatBarManager.m_ShowChannel = ChannelType.World;
        m_ChannelLabel.text = m_CheckWorldLabel.text;
    }

    void ChooseSociety()
    {
		ShowInput (0);
        NetData.player.chatBarManager.m_ShowChannel = ChannelType.Guild;
        m_ChannelLabel.text = m_CheckSocietyLabel.text;
    }
    void ChooseTeam()
    {
		ShowInput (0);
        NetData.player.chatBarManager.m_ShowChannel = ChannelType.Team;
        m_ChannelLabel.text = m_CheckTeamLabel.text;
    }
    void ChooseOneself()
    {
		// Reset so the popup's next change event is not treated as a user pick.
		isPopupChoose = false;
		ShowInput (1);
        NetData.player.chatBarManager.m_ShowChannel = ChannelType.Private;
        m_ChannelLabel.text = m_CheckOneselfLabel.text;
    }

	/// <summary>
	/// Menu buttons pick a channel and then toggle the menu; Guild and Team do nothing unless the
	/// player belongs to one.
	/// </summary>
	public void ButtonChannelWorld(){
		ChooseWorld ();
		ButtonShowHideChannel ();
	}

	public void ButtonChannelSociety(){
		if(NetData.player.guild.id != 0){
			ChooseSociety();
			ButtonShowHideChannel();
		}
	}

	public void ButtonChannelTeam(){
		if(NetData.player.teamID != 0){
			ChooseTeam();
			ButtonShowHideChannel();
		}
	}

	public void ButtonChannelOneself(){
		ChooseOneself();
		ButtonShowHideChannel();
	}

	public void ButtonChannelLocate(){
		ChooseLocate();
		ButtonShowHideChannel();
	}

	/// <summary>
	/// Before opening, captions are rebuilt so that Team and Guild show grey with their collider
	/// disabled when the player has no team or guild; closing only hides the menu.
	/// </summary>
	public void ButtonShowHideChannel(){
		if(!m_ChannelRoot.activeSelf){
			if(NetData.player.teamID == 0){
				m_TeamLabel.text = "[888888]"+ LBTool.GetLanguage (-130010) +"[-]";
				m_TeamLabel.transform.parent.GetComponent<BoxCollider>().enabled = false;
			}else{
				m_TeamLabel.text = NetData.player.chatBarManager.GetChannelColor (StateData.ChannelType.Team) + LBTool.GetLanguage (-130010) +"[-]";
				m_TeamLabel.transform.parent.GetComponent<BoxCollider>().enabled = true;
			}
			if(NetData.player.guild.id == 0){
				m_SocietyLabel.text = "[888888]"+ LBTool.GetLanguage (-130009) +"[-]";
				m_SocietyLabel.transform.parent.GetComponent<BoxCollider>().enabled = false;
			}else{
				m_SocietyLabel.text = NetData.player.chatBarManager.GetChannelColor (StateData.ChannelType.Guild) + LBTool.GetLanguage (-130009) +"[-]";
				m_SocietyLabel.transform.parent.GetComponent<BoxCollider>().enabled = true;
			}

			m_OneselfLabel.text = NetData.player.chatBarManager.GetChannelColor (StateData.ChannelType.Private) + LBTool.GetLanguage (-130011) +"[-]";
			m_WorldLabel.text = NetData.player.chatBarManager.GetChannelColor (StateData.ChannelType.World) + LBTool.GetLanguage (-130008) +"[-]";

			m_LocateLabel.text = NetData.player.chatBarManager.GetChannelColor (StateData.ChannelType.Locate) + LBTool.GetLanguage (-130024) +"[-]";
		}
		m_ChannelRoot.SetActive(!m_ChannelRoot.activeSelf);
	}

	#endregion

	#region
	public void ButtonBackChat(){
		string content = null;
		if(NetData.player.chatBarManager.inputList.Count > 0){
			if(backChatIndex >=0 && backChatIndex < NetData.player.chatBarManager.inputList.Count){
				content = NetData.player.chatBarManager.inputList[backChatIndex];
				backChatIndex --;
				if(backChatIndex < 0){
					backChatIndex = NetData.player.chatBarManager.inputList.Count-1;
				}
			}else{
				content = NetData.player.chatBarManager.inputList[0];
			}
		}
		if(content != null){
			UIInput input = null;
			if(inputRoot.activeSelf){
				input = inputRoot.GetComponent<UIInput>();
			}else if(privateInputRoot.activeSelf){
				input = privateInputRoot.GetComponent<UIInput>();
			}
			if(input != null){
				input.text = content;
			}
		}
	}
    #endregion

    #region ButtonExit
    /// <summary>
    /// Hides the panel and tells MainPanel the chat was closed.
    /// </summary>
    public void ButtonExit()
    {
        SetShow(false);
        MainPanel.Instance.CloseChat();
    }
    #endregion
    #region OneselfInput
    /// <summary>
    /// Picking the switch entry opens an input box for a new private target; the first change after
    /// a reset only sets isPopupChoose.
    /// </summary>
    void OnOneselfChange(string str)
    {
        if (isPopupChoose && str.Equals(LBTool.GetLanguage(-130013)))//切换
        {
            GameUIMessageBox.Instance.ShowInputBox(string.Empty, LBTool.GetLanguage(-130018),//打个招呼
                OneselfInputResult, string.Empty, UIInput.KeyboardType.Default, 6);
        }
        else
        {
            isPopupChoose = true;
        }
    }

    /// <summary>
    /// Does not read box, which lets OpenPrivate pass null. The name is added, selected and saved
    /// as the last target.
    /// </summary>
    void OneselfInputResult(GameUIInputBox box, string str)
    {
        OneselfAddPrivateName(str);
        m_PrivateName.selection = str;
        NetData.player.chatBarManager.lastOneselfName = str;
    }

    /// <summary>
    /// Keeps at most 5 names after the "switch" entry: when the popup holds 6 items, the oldest name
    /// (popup index 1, saved index 0) is dropped from both lists, which must stay in step.
    /// </summary>
    void OneselfAddPrivateName(string name)
    {
        // Duplicate or empty names leave both lists unchanged.
        if (m_PrivateName.items.Contains(name) || name.Equals(string.Empty))
        {
            return;
        }
        if (m_PrivateName.items.Count > 5)
        {
            NetData.player.chatBarManager.oneselfNameList.RemoveAt(0);
            m_PrivateName.items.RemoveAt(1);
        }
        NetData.player.chatBarManager.oneselfNameList.Add(name);
        m_PrivateName.items.Add(name);
    }
    #endregion
    #region
    /// <summary>
    /// Stores the bag item's item id and quality in pasteList under goodsID, replacing any earlier
    /// entry, then appends a &lt;goodsID&gt; token to the active input. Example: goodsID 42 appends
    /// &lt;42&gt;. An item whose fid is 0 is treated as absent and nothing changes.
    /// </summary>
    public void PasteGoods(int goodsID)
    {
        pBag item = LBTool.GetBagGoodsByID(goodsID);
        if (item.fid == 0)
        {
            return;
        }

        KeyValuePair<int, Quality> kvp = new KeyValuePair<int, Quality>(item.itemid, item.quality);
        if (NetData.player.chatBarManager.pasteList.ContainsKey(goodsID))
        {
            NetData.player.chatBarManager.pasteList[goodsID] = kvp;
        }
        else
        {
            NetData.player.chatBarManager.pasteList.Add(goodsID, kvp);
        }

		UIInput input = null;
		if(inputRoot.activeSelf){
			input = inputRoot.GetComponent<UIInput>();
		}else if(privateInputRoot.activeSelf){
			input = privateInputRoot.GetComponent<UIInput>();
		}
		if(input!=null)
			input.text += '<' + goodsID.ToString() + '>';
    }
    #endregion
    
    #region 数据事件，
    void ChatBarEvent(Message msg)
    {
        // The message payload is cast to string and shown without filtering.
        m_lblShowText.Add((string)msg.obj);
    }
    #endregion

	/// <summary>
	/// Sets the name first, then switches sending to Private, and shows the panel last, so
	/// SetShow's history reset still applies.
	/// </summary>
	public void OpenPrivate(string privateName){
		OneselfInputResult(null, privateName);
		ChooseOneself ();
		SetShow (true);
	}
}
