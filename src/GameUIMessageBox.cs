/*
 * Hosts every in-game popup. Each Show method clones the prefab for one box type and parents it
 * under this object. It adds the clone to the shared static objList, restacks all boxes by depth,
 * fills the clone through the box's own Show method and makes this root visible. Each box removes
 * itself from objList when dismissed and hides the root once the list is empty, so the list and
 * the root's visibility must change together. Awake stores the singleton and subscribes handlers
 * to UIManager events. Those handlers build text from the event's Message and send the player's
 * answer back through NetWorkManager or GControl.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameUIMessageBox : MonoBehaviour
{
	/// <summary>
	/// Set only in Awake and null until this component has woken. Every box class calls
	/// Instance.SetShow when it closes.
	/// </summary>
	private static GameUIMessageBox mInstance;
	/// <summary>
	/// Prefabs cloned by the matching Show method; each clone must carry the box component that
	/// method fetches with GetComponent.
	/// </summary>
	public GameObject inputRoot;
	public GameObject okRoot;
	public GameObject yesNoRoot;
	public GameObject waitRoot;
	public GameObject quickBuyRoot;
	public GameObject choosePayRoot;
	public GameObject waitAskRoot;
	
	/// <summary>
	/// Static and shared by all box types. Open boxes are listed in opening order, and a box's
	/// index sets its depth in RefreshBoxPosition. The list outlives this component, which is why
	/// OnDestroy clears it.
	/// </summary>
	[HideInInspector]
	public static List<GameObject> objList = new List<GameObject>();
	
	public static GameUIMessageBox Instance
	{
		get 
		{
			return mInstance;
		}
	}
	
	/// <summary>
	/// Handlers are plain delegates, so they stay registered and callable after Start deactivates
	/// this object, and an event can still open a box while the root is hidden.
	/// </summary>
	private void Awake()
	{
		mInstance = this;
		UIManager.AddEvent(UIManager.UIEvent.Tip_MessageBox, TipBox);
		UIManager.AddEvent(UIManager.UIEvent.Friend_MessageBox, AddFriendMessageBox);
        UIManager.AddEvent(UIManager.UIEvent.Team_ChangeLeaderInfo, ChangeLeaderInfoBox);		
        UIManager.AddEvent(UIManager.UIEvent.TeamChoose_Result, Choose_ResultBox);		
        UIManager.AddEvent(UIManager.UIEvent.Account_Replace, Account_Replace);		
        UIManager.AddEvent(UIManager.UIEvent.Account_DownLine, Account_DownLine);		
        UIManager.AddEvent(UIManager.UIEvent.Team_WaitAskBox_Open, WaitAskBox_Open);		
        UIManager.AddEvent(UIManager.UIEvent.Team_WaitAskBox_Close, WaitAskBox_Close);		
        UIManager.AddEvent(UIManager.UIEvent.Guild_Invite, Guild_InviteBox);		
        UIManager.AddEvent(UIManager.UIEvent.MainView_TeamInvite, Team_Invite_Add);		
        UIManager.AddEvent(UIManager.UIEvent.MainView_Request_Normal_PVP_Room, Request_Normal_PVP_Room);
	}
	
	private void Start () 
	{
		// Stays hidden until a Show call activates it again.
		SetShow(false);
	}
	
	public void SetShow(bool bValue)
	{
		this.gameObject.SetActive(bValue);
	}
	
	public bool GetShow()
	{
		return this.gameObject.activeSelf;
	}
	
	public void OnDestroy()
	{
		// objList is static, so without this it would keep references to destroyed boxes after
		// this object is gone.
		objList.Clear();
	}
	
	/// <summary>
	/// Gives box i a local z of -i*15, so three open boxes sit at 0, -15 and -30. Depths are
	/// recomputed only when a box opens, not when one closes. Null entries are skipped but still
	/// take up an index.
	/// </summary>
	void RefreshBoxPosition()
	{
		int count = objList.Count;
		for(int i=0; i<count; ++i)
		{
			GameObject obj = objList[i];
			
			if(obj != null)
			{
				obj.transform.localPosition = new Vector3(0, 0, -i*15);
			}
		}
	}
	
	public GameUIInputBox ShowInputBox(string title, string showContent, GameUIInputBox.InputBoxResultHandler handler, string defaultString = "", 
		UIInput.KeyboardType type = UIInput.KeyboardType.Default,  int maxChar = 0)
	{       
        GameObject nextMsgBox = Instantiate(inputRoot) as GameObject;
		// Naming the clone after the handler's method lets IsMessageBoxShow find an open box by
		// that name. Without a handler the clone keeps Unity's default clone name.
		if (handler != null )
		{
			nextMsgBox.name = handler.Method.Name;			
		}
		// Assigning transform.parent keeps the world scale, so the local scale is reset to one
		// under this root.
		nextMsgBox.transform.parent = this.gameObject.transform;
		nextMsgBox.transform.localScale = Vector3.one;
		nextMsgBox.SetActive(true);

        // The box must be listed before RefreshBoxPosition so it gets the next depth step.
        objList.Add(nextMsgBox);
		RefreshBoxPosition();
		
		GameUIInputBox inputBox = nextMsgBox.GetComponent<GameUIInputBox>();
        inputBox.ShowInputBox(title, showContent, handler, defaultString, type, maxChar);  
		// Reactivates the root, which may have been hidden since the last box closed.
		SetShow(true);


        return inputBox;
    }
	
	public GameUIOKBox ShowOKBox(string showContent, GameUIOKBox.OkBoxResultHandler handler = null)
    {
		GameObject nextMsgBox = Instantiate(okRoot) as GameObject;
		if (handler != null)
		{
			nextMsgBox.name = handler.Method.Name;
		}
		
		nextMsgBox.transform.parent = this.gameObject.transform;
		nextMsgBox.transform.localScale = Vector3.one;
		nextMsgBox.SetActive(true);

        objList.Add(nextMsgBox);
		RefreshBoxPosition();
		
		GameUIOKBox okBox = nextMsgBox.GetComponent<GameUIOKBox>();		
		okBox.ShowOKBox(showContent, handler);	
		SetShow(true);

        return okBox;
    }
	
	public GameUIYesNoBox ShowYesNoBox(string showContent, GameUIYesNoBox.MsgBoxResultHandler handler)
	{
		GameObject nextMsgBox = Instantiate(yesNoRoot) as GameObject;
		if (handler != null )
		{
			nextMsgBox.name = handler.Method.Name;			
		}
		
		nextMsgBox.transform.parent = this.gameObject.transform;
		nextMsgBox.transform.localScale = Vector3.one;
		nextMsgBox.SetActive(true);

        objList.Add(nextMsgBox);
		RefreshBoxPosition();
		
		GameUIYesNoBox yesNoBox = nextMsgBox.GetComponent<GameUIYesNoBox>();		
		yesNoBox.ShowYesNoBox(showContent, handler);	
		SetShow(true);

        return yesNoBox;
	}
	
	public GameUIWaitBox ShowWaitBox(string showContent, float waitTime_scond)
	{
		// No handler is passed, so this box keeps its default clone name.
		GameObject nextMsgBox = Instantiate(waitRoot) as GameObject;
		
		nextMsgBox.transform.parent = this.gameObject.transform;
		nextMsgBox.transform.localScale = Vector3.one;
		nextMsgBox.SetActive(true);

        objList.Add(nextMsgBox);
		RefreshBoxPosition();
		
		GameUIWaitBox waitBox = nextMsgBox.GetComponent<GameUIWaitBox>();		
		waitBox.ShowWaitBox(showContent, waitTime_scond);	
		SetShow(true);

        return waitBox;
	}
	
	public GameUIQuickBuyBox ShowQuickBuyBox(int itemID,int num, bool isHonor = false, GameUIQuickBuyBox.MsgBoxResultHandler handler = null)
	{
		GameObject nextMsgBox = Instantiate(quickBuyRoot) as GameObject;
		if (handler != null )
		{
			nextMsgBox.name = handler.Method.Name;			
		}
		
		nextMsgBox.transform.parent = this.gameObject.transform;
		nextMsgBox.transform.localScale = Vector3.one;
		nextMsgBox.SetActive(true);

        objList.Add(nextMsgBox);
		RefreshBoxPosition();
		
		GameUIQuickBuyBox quickBuyBox = nextMsgBox.GetComponent<GameUIQuickBuyBox>();		
		quickBuyBox.ShowQuickBuyBox(itemID, num, isHonor, handler);	
		SetShow(true);

        return quickBuyBox;
	}
	
	public GameUIChoosePayBox ShowChoosePayBox(StateData.OpenGridType type, int id, GameUIChoosePayBox.MsgBoxResultHandler handler = null)
	{
		GameObject nextMsgBox = Instantiate(choosePayRoot) as GameObject;
		if (handler != null )
		{
			nextMsgBox.name = handler.Method.Name;			
		}
		
		nextMsgBox.transform.parent = this.gameObject.transform;
		nextMsgBox.transform.localScale = Vector3.one;
		nextMsgBox.SetActive(true);

        objList.Add(nextMsgBox);
		RefreshBoxPosition();
		
		GameUIChoosePayBox choosePayBox = nextMsgBox.GetComponent<GameUIChoosePayBox>();		
		choosePayBox.ShowChoosePayBox(type, id, handler);	
		SetShow(true);

        return choosePayBox;
	}
	
	public GameUIWaitAskBox ShowWaitAskBox(string showContent, int time, bool isShowButton = false, GameUIWaitAskBox.MsgBoxResultHandler handler = null)
	{        
        GameObject nextMsgBox = Instantiate(waitAskRoot) as GameObject;
        if (handler != null)
        {
            nextMsgBox.name = handler.Method.Name;
        }
        else
        {
            // A fixed name when no handler is given; WaitAskBox_Close looks up this name.
            nextMsgBox.name = "ShowWaitAskBox";
        }		

		nextMsgBox.transform.parent = this.gameObject.transform;
		nextMsgBox.transform.localScale = Vector3.one;
		nextMsgBox.SetActive(true);

        objList.Add(nextMsgBox);
		RefreshBoxPosition();
		
		GameUIWaitAskBox waitAskBox = nextMsgBox.GetComponent<GameUIWaitAskBox>();		
		waitAskBox.ShowWaitAskBox(showContent, time, isShowButton, handler);	
		SetShow(true);

        return waitAskBox;
	}
	
	/// <summary>
	/// Returns the immediate child with that name, or null. Callers pass a handler method name to
	/// test whether such a box is open.
	/// </summary>
	public Transform IsMessageBoxShow(string name)
	{
		return this.transform.FindChild(name);
	}
	
	void AddFriendMessageBox(Message m)
	{
		// Replaces "%s" in the localized text with the sender name from m.obj, wrapped in its name
		// colour and closed with "[-]". m.arg1 is kept in the box's data.
		string temp = LBTool.GetLanguage(-131036);
		temp = temp.Replace("%s", UIData.ColorToString(LBTool.GetNameColor((string)m.obj)) + (string)m.obj + "[-]");
		GameUIYesNoBox go=ShowYesNoBox(temp, FriendRequest);
		go.data=m.arg1;
	}
	
	/// <summary>
	/// Casts box.data back to int, so data must hold the int set by AddFriendMessageBox. Yes maps
	/// to OK and no to CANCEL.
	/// </summary>
	private void FriendRequest(GameUIYesNoBox box, bool bValue)
    {
		if(bValue)
		{
			NetWorkManager.Friend_Response(StateData.requestType.OK,(int)box.data);
		}
		else
		{
			NetWorkManager.Friend_Response(StateData.requestType.CANCEL,(int)box.data);
		}
	}
	
	void TipBox(Message m)
	{
		LBTool.ShowHeadInfo((string)m.obj,false);
	}
	
    /// <summary>
    /// Answers at once with true through ChangeLeaderResult, passing a null box; no popup is shown.
    /// </summary>
    void ChangeLeaderInfoBox(Message msg)
	{
        ChangeLeaderResult(null, true);
	}

    private void ChangeLeaderResult(GameUIYesNoBox box, bool bValue)
    {
        NetWorkManager.Team_ChangeLeaderInfo(bValue);
    }

    /// <summary>
    /// Destroys an open box named ChangeLeaderResult, if there is one.
    /// </summary>
    void ChangeLeaderBox(Message msg)
    {
        Transform tra = IsMessageBoxShow("ChangeLeaderResult");
        if (tra != null)
            Destroy(tra.gameObject);
    }
	
    /// <summary>
    /// arg1 of 1 or 2 picks one of two fixed head messages, and each is skipped while a box with
    /// the matching name is open. Any other value does nothing.
    /// </summary>
    void Choose_ResultBox(Message msg)
    {
        if (msg.arg1 == 1)
        {
            if (IsMessageBoxShow("Choose_ResultBox1") == null)
                LBTool.ShowHeadInfo("对方申请列表已满", false);
        }
        else if (msg.arg1 == 2)
        {
            if (IsMessageBoxShow("Choose_ResultBox2") == null)
                LBTool.ShowHeadInfo("您已在申请列表", false);
        }
    }

    /// <summary>
    /// Both account events show an OK box, and closing it sends the game to the login state through
    /// Account_Replace_Result.
    /// </summary>
    void Account_Replace(Message msg)
    {
        Instance.ShowOKBox("您的账号在其它的地方登录。", Account_Replace_Result);
    }

    void Account_DownLine(Message msg)
    {
        Instance.ShowOKBox("您被强制下线。", Account_Replace_Result);
    }

    void Account_Replace_Result(GameUIOKBox box)
    {
        // Posts a GameState message carrying gameState.Login, with 0.0f as its second argument.
        GControl.AddMessage(GControl.GEvent.GameState, 0.0f, GControl.gameState.Login);
    }

    void WaitAskBox_Open(Message msg)
    {
        // arg1 is the applicant's id kept in the box's data, and obj is the name shown in colour.
        // The box counts down from 10 seconds and shows Yes/No buttons.
        string temp = string.Empty;
        int id = msg.arg1;
        string str = (string)msg.obj;

        temp = string.Format("{0} 申请跟随队伍，\n是否同意？", "[00A0EE]" + str + "[-]");
        GameUIWaitAskBox go = ShowWaitAskBox(temp, 10, true, WaitAskBox_OpenResult);
        go.data = id;
    }

    /// <summary>
    /// Called only from the buttons. A timeout closes the box without calling this, so no reply is
    /// sent in that case.
    /// </summary>
    void WaitAskBox_OpenResult(GameUIWaitAskBox box, bool value)
    {
        if (value)
        {
            NetWorkManager.Team_BackApply(StateData.requestType.OK, (int)box.data);
        }
        else
        {
            NetWorkManager.Team_BackApply(StateData.requestType.CANCEL, (int)box.data);      
        }
    }

    void WaitAskBox_Close(Message msg)
    {
        // Goes through GameUIWaitAskBox.Close, which also removes the box from objList and posts
        // the player-state message.
        Transform msgBox = IsMessageBoxShow("ShowWaitAskBox");
        if (msgBox != null)
        {
            GameUIWaitAskBox box = msgBox.GetComponent<GameUIWaitAskBox>();
            box.Close();
        }
    }

    void Guild_InviteBox(Message msg)
    {
        // Only one invite box at a time: while a box named after the handler is open, a new invite
        // is dropped. data holds arg1 for the reply.
        Transform msgBox = IsMessageBoxShow("Guild_InviteBoxResult");
        if (msgBox == null)
        {
            GameUIYesNoBox go = ShowYesNoBox((string)msg.obj, Guild_InviteBoxResult);
            go.data = msg.arg1;
        }
    }

    void Guild_InviteBoxResult(GameUIYesNoBox box, bool value)
    {
        NetWorkManager.Send_Guild_Invite_Result((int)box.data, value);
    }

    public void Team_Invite_Add(Message m)
    {
        // Appends localized text to the inviter's name from m.obj; arg1 travels in data to
        // Team_Invite.
        string str = (string)m.obj + LBTool.GetLanguage(-120000);
        GameUIYesNoBox go = Instance.ShowYesNoBox(str, Team_Invite);
        go.data = m.arg1;
    }

    public void Team_Invite(GameUIYesNoBox box, bool y)
    {
        if (y)
        {
            NetWorkManager.Team_Invite_Response((int)box.data, StateData.requestType.OK);
        }
        else
        {
            NetWorkManager.Team_Invite_Response((int)box.data, StateData.requestType.CANCEL);
        }
    }

    /// <summary>
    /// msg is unused, so this can be called directly. The prompt names the entry in NetData.PD at
    /// NetData.player.nPKPlayerId.
    /// </summary>
    public void Request_Normal_PVP_Room(Message msg = null)
    {
        string str = NetData.PD[NetData.player.nPKPlayerId].name + LBTool.GetLanguage(-120003);
        ShowYesNoBox(str, Normal_PVP_Room);
    }

    /// <summary>
    /// Reads nPKPlayerId again when the button is clicked, not the value shown when the box opened.
    /// </summary>
    public void Normal_PVP_Room(GameUIYesNoBox box, bool y)
    {
        if (y)
        {
            NetWorkManager.Send_NormalPVPRoom_Response(NetData.player.nPKPlayerId, StateData.requestType.OK);
        }
        else
        {
            NetWorkManager.Send_NormalPVPRoom_Response(NetData.player.nPKPlayerId, StateData.requestType.CANCEL);
        }
    }
}
