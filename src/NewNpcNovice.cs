/*
 * Builds the quest part of an NPC dialog panel from NGUI widgets. NewNpc_TaskList.Refresh gathers
 * the quests this NPC can start or take in, plus the player's running quests that end here. It
 * adds one cell per quest and names each cell by its quest id. Each list cell reads that name back
 * to show the quest, and clicking a row passes the id to the dialog. NewNpc_TaskDetail.Refresh
 * fills one quest's targets and rewards into a freshly cloned table, reward cells write the
 * checked item into FocusRewardID, and AcceptOrFinish sends a receive or finish message before
 * hiding the NPC panel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public class NewNpc_TaskDetail : MonoBehaviour
{
	/// <summary>
	/// Set in Awake, so the last awakened detail panel wins; reward cells reach FocusRewardID
	/// through it.
	/// </summary>
	public static NewNpc_TaskDetail Instance;
	
	public UIPanel ScrollPanel;
    public UITable TableCell;
 	public GameObject TargetCell;
 	public GameObject ItemCell;
	public UITable Table;
	 
  	public GameObject SwitchItemTitle;
	public UILabel SwitchItemText;

 	public UILabel GoldTitle;
	public UILabel ExpTitle;

	public UILabel GoldNum;
	public UILabel ExpNum;

    public UILabel TaskTitle;
	public UILabel TargetTitle;
	public UILabel RewardTitle;

    public int TaskID;
    public StateData.rewardType FinalRewardType;
    public XmlData.s_questTemplate pTask;

    /// <summary>
    /// RewardID, RewardQuality and RewardCount are parallel lists filled together by
    /// UIDataShare.GetQuestRewardInfo, so index i in each describes the same reward.
    /// </summary>
    public List<int> RewardID;
    public List<int> RewardQuality;
    public List<int> RewardCount;

    public ImageButton But;
    public UILabel ButText;
	
	/// <summary>
	/// -1 means no reward has been picked. Refresh resets it, a reward cell's OnActivate sets it,
	/// and AcceptOrFinish refuses a One-type finish while it is negative.
	/// </summary>
	public int FocusRewardID = -1;
	
		
	// Interface
	public void SetShow(bool bValue)
	{
		// Acts only on a change of state, so opening an open panel does not re-run Init and
		// closing a closed one does not Clear.
		if(bValue && !GetShow())
		{
			gameObject.SetActive(bValue);
			Init();
		}
		else if(!bValue && GetShow())
		{
			// Cleared while still active, then hidden.
			Clear();
			gameObject.SetActive(bValue);
		}	
	}
	
	public bool GetShow()
	{
		return gameObject.activeSelf;
	}
	
	public void Open()
	{
		SetShow(true);
	}
	
	public void Close()
	{
		SetShow(false);
	}
		
	public void Init()
	{

	}
	
	public void Clear()
	{
		// Emptied so that GetQuestRewardInfo refills the lists from nothing rather than appending
		// to the previous quest's rewards.
		RewardID.Clear();
		RewardQuality.Clear();
		RewardCount.Clear();
		
		if(null!=Table)
		{
			// This destroys only the UITable component. Its cloned GameObject sits under
			// ScrollPanel and is removed by the child sweep below.
			GameObject.DestroyImmediate(Table);
			Table = null;
		}
		
		if(ScrollPanel.transform.childCount>0)
		{
			// Children are copied out first because destroying them immediately while indexing
			// would shift the indices and skip every other child.
			List<GameObject> pList = new List<GameObject>();
			for(int i=0;i<ScrollPanel.transform.childCount;i++)
			{
				pList.Add(ScrollPanel.transform.GetChild(i).gameObject);
			}
			for(int i=0;i<pList.Count;i++)
			{
				GameObject.DestroyImmediate(pList[i]);
			}
			pList.Clear();
			pList = null;
		}
	}
	
	void ClearModel()
	{
		
	}
	
	// system---------------------------
	void Awake()
	{
		Instance = this;
	}
	void Start()
	{
	}
	void Update()
	{
	}
    void LateUpdate()
	{
		
	}
	
	// CallBack---------------------------
	public void Refresh(int id)
	{		
		// clear
		Clear();

		// fill
		TaskID = id;
		
		// These captions are set before the check below, so they are filled even when the quest is
		// rejected.
		GoldTitle.text = LBTool.GetLanguage(-92295);
		ExpTitle.text = LBTool.GetLanguage(-92296);
		SwitchItemText.text = LBTool.GetLanguage(-92297);
		// Param Check
		if( (!XmlData.questTemplate.ContainsKey(id))
			||  (!NetData.player.quest.ContainsKey(id)) )
		{
			// When the quest is unknown or not held by the player, the panel is closed and
			// nothing below runs.
			NewNpcPanel.Instance.Close();
			return;
		}
		FocusRewardID = -1;
		NewNpcPanel.Instance.ChangeState(NewNpcPanel.eState.TaskDetail, NewNpcPanel.eState.Ignore);
		pTask = XmlData.questTemplate[id];
		
		GoldNum.text = "" + pTask.money;
		ExpNum.text = "" + pTask.exp;

		// item Reward
        FinalRewardType = UIDataShare.GetQuestRewardInfo(id, ref RewardID, ref RewardCount, ref RewardQuality);
		// The pick-one title is hidden for None and All and shown for any other reward type, such
		// as One.
		if (FinalRewardType == StateData.rewardType.None ||
            FinalRewardType== StateData.rewardType.All)
		{
            SwitchItemTitle.SetActive(false);
		}
		else
		{
            SwitchItemTitle.SetActive(true);
		}

		// new node
		GameObject pNode = GameObject.Instantiate(TableCell.gameObject) as GameObject;
		if( null!=pNode )
		{
			Table = pNode.GetComponent<UITable>();
			if( null!=Table )
			{
				Table.transform.parent = ScrollPanel.transform;
                Table.transform.localPosition = new Vector3(-160, 175, -10);
                Table.transform.localScale = new Vector3(1, 1, 1);
			}
		}
		
		if(null==Table)
		{
			Debug.Log("Table is null");
			// error - this node is null.
			NewNpcPanel.Instance.Close();
		}
		
		// target
		List<string> TargetLable = UIDataShare.GetQuestTarget(TaskID);
		for(int i=0;i<TargetLable.Count;i++)
		{
			GameObject pTargetNode = GameObject.Instantiate(TargetCell) as GameObject;
			if(null!=pTargetNode)
			{
				// Target rows are named from Q20 upward and reward rows from Q50 upward; for
				// example, the second target becomes Q21_TargetName.
				int index = 20 + i;
				pTargetNode.name = ("Q" + index + "_TargetName");
				
				UILabel pLable = pTargetNode.GetComponentInChildren<UILabel>();
				if(null!=pLable)
				{
					pLable.text = TargetLable[i];
				}
				
				pTargetNode.transform.parent = Table.transform;
				pTargetNode.transform.localScale = Vector3.one;
				pTargetNode.transform.localPosition = Vector3.zero;
			}
		}
		
		// item
		if(RewardID.Count>=1)
		{
			for(int i=0;i<RewardID.Count;i++)
			{
				GameObject pNode1 = GameObject.Instantiate(ItemCell) as GameObject;
				if( null!=pNode1 )
				{
					int index = 50 + i;
					pNode1.name = ("Q" + index + "_TargetName");
					if( null!=pNode1 )
					{
						NewNpc_TaskItemCell pNodeControl = pNode1.GetComponent<NewNpc_TaskItemCell>();
						if( null!=pNodeControl )
						{
							// pNode, the cloned table's GameObject, becomes the checkbox radio
							// root, so the reward checkboxes in one table act as a single group.
							pNodeControl.Refresh(pNode, RewardID[i], RewardCount[i], RewardQuality[i],FinalRewardType);
						}
						pNode1.transform.parent = Table.transform;
						pNode1.transform.localScale = Vector3.one;
						pNode1.transform.localPosition = Vector3.zero;
					}
				}
			}
		}
		
		// fill var
		TaskTitle.text = LBTool.GetLanguage(pTask.name);

		// The panel position and clip window are reset on every refresh.
		ScrollPanel.transform.localPosition = new Vector3(414, 49.3f, -10);
		ScrollPanel.clipRange = new Vector4(0, 4.500015f, 338, 345);
		
		if( null!=Table )
		{
			// Asks UITable to lay out the children added above.
			Table.repositionNow = true;			
		}
		
		// and But
		if(NetData.player.quest[id]==StateData.questState.CANDO)
		{
			But.gameObject.SetActive(true);
			ButText.text = LBTool.GetLanguage(-91036);
		}
		else if(NetData.player.quest[id]==StateData.questState.COMPLETE )
		{
			But.gameObject.SetActive(true);
			ButText.text = LBTool.GetLanguage(-91040);
		}
		else if(NetData.player.quest[id]==StateData.questState.DOING )
		{
			But.gameObject.SetActive(false);
		}
	}
	

	
	// Button CallBack
	public void AcceptOrFinish()
	{
		// If the player does not hold the quest, only the final SetShow(false) runs.
		if(NetData.player.quest.ContainsKey(TaskID))
		{
			//发送消息
			List<int> newQuestList = new List<int>();
			newQuestList.Add(TaskID);
			List<int> SelectToNpcList = new List<int>();
			// The NPC list carries the currently focused NPC id.
			SelectToNpcList.Add(InputControl.focusID);
			List<int> SelectToGoodsList = new List<int>();

			if(NetData.player.quest[TaskID]==StateData.questState.CANDO)
			{
				// Accepting sends no goods list.
				NetWorkManager.Send_Quest_Receive(newQuestList,SelectToNpcList,null);
				NewNpcPanel.Instance.SetShow(false);
			}
			else if(NetData.player.quest[TaskID]==StateData.questState.COMPLETE)
			{
				if(FinalRewardType == StateData.rewardType.All)
				{
					// With All, only the first reward id is sent; for rewards {101,102}, the list
					// becomes {101}.
					SelectToGoodsList.Add(RewardID[0]);
				}
				else if(FinalRewardType == StateData.rewardType.One)
				{
					// last check
					if(FocusRewardID<0)
					{
						LBTool.ShowHeadInfo(LBTool.GetLanguage(-92027),false);
						return;
					}
					SelectToGoodsList.Add(FocusRewardID);
				}
				else if(FinalRewardType == StateData.rewardType.None)
				{
					// try to add a errorinfo to let server know this information is error
					SelectToGoodsList.Add(0);
				}
				// send
				if(XmlData.questTemplate[TaskID].label==StateData.questLabel.transfer)
				{
					NetWorkManager.Send_Quest_Finish(newQuestList, SelectToGoodsList);
					NewNpcPanel.Instance.SetShow(false);
				}
				else if(Instance.FinalRewardType == StateData.rewardType.One)
				{
					NetWorkManager.Send_Quest_Finish(newQuestList, SelectToGoodsList);
					NewNpcPanel.Instance.SetShow(false);
				}
				else
				{
					NetWorkManager.Send_Quest_Finish(newQuestList, SelectToGoodsList);
					NewNpcPanel.Instance.SetShow(false);
				}
			}
			else if(NetData.player.quest[TaskID]==StateData.questState.DOING)
			{
				NewNpcPanel.Instance.SetShow(false);
				return;
			}
		}
		// Reached when the quest isn't held, when its state is none of the three handled, and
		// after the accept and finish sends.
		NewNpcPanel.Instance.SetShow(false);
	}
}
/// <summary>
/// One reward entry in the detail table; it shows an item or a role and reports its id when
/// checked.
/// </summary>
public class NewNpc_TaskItemCell : MonoBehaviour
{
	public UICheckbox CheckBox;
	public UISprite Icon1;
    public UISprite Icon2;
    public UISprite QualityFrame;
	public UILabel Count;
	public UILabel name;
    public BoxCollider BC;

	private int ItemID;
	private StateData.Quality Quality;
	private int ItemCount;
	/// <summary>
	/// True for item rewards, which show tips on click. False for role rewards, marked by a
	/// negative quality.
	/// </summary>
	private bool bItemReward = false;
	
	// fill item by data
	public void Refresh(GameObject Table, int id, int c, int q, StateData.rewardType rt)
	{
		ItemID = id;
		ItemCount = c;
		Quality = (StateData.Quality)q;
		bItemReward = true;
		
		// Checkboxes that share this root behave as radio buttons, so only one reward in the table
		// can be checked.
		CheckBox.radioButtonRoot = Table.transform;
		
		// A count of 1 hides the label; c=3 shows "x3".
		if(c == 1){
			Count.gameObject.SetActive(false);
		}else{
			Count.gameObject.SetActive(true);
			Count.text = "x" + c;
		}
		
		// A negative quality marks a role reward. The id is cast through byte to a role type, the
		// role icon goes in Icon2, and the quality frame is hidden.
		if(q<0)
		{
			bItemReward = false;
			QualityFrame.gameObject.SetActive(false);
            Icon1.gameObject.SetActive(false);
            Icon2.gameObject.SetActive(true);
            LBTool.SetIcon(Icon2, XmlData.roleTemplate[(StateData.ocType)(byte)id].ocIcon);
            name.text = LBTool.GetLanguage(XmlData.roleTemplate[(StateData.ocType)(byte)id].name);
		}
		else
		{
            Icon1.gameObject.SetActive(true);
            Icon2.gameObject.SetActive(false);
			name.text = LBTool.GetLanguage(XmlData.itemTemplate[ItemID].name);
			LBTool.SetIcon(Icon1, XmlData.itemTemplate[ItemID].icon);
			UIDataShare.SetQuality(QualityFrame, Quality);
		}
        // The collider is enabled only when one reward must be picked. With All it is disabled,
        // and other types leave it unchanged.
        if (rt == StateData.rewardType.One)
        {
            BC.enabled = true;
        }
        else if (rt == StateData.rewardType.All)
        {
		    BC.enabled = false;
        }
	}
	
	// click to show tips
	void OnClick()
	{
		if(bItemReward)
		{
			// Opens the tips with an empty button list.
			GameUITips.Instance.ShowTips(ItemID, new List<StateData.TipsButtonType>());
		}
	}

	void OnActivate(bool b)
	{
		// Only checking writes the id. Unchecking does not reset it, so FocusRewardID keeps the
		// last item checked.
		if(b)
		{
			NewNpc_TaskDetail.Instance.FocusRewardID = ItemID;
		}
	}

}

public class NewNpc_TaskList : MonoBehaviour
{
	public static NewNpc_TaskList Instance;
	
	public UIPanel ScrollPanel;
	public UIGrid Grid;
	public GameObject Cell;
	/// <summary>
	/// Tracks cells added by AddNode and is created lazily in Clear. Refresh calls Clear before any
	/// AddNode, so the list exists by then.
	/// </summary>
	private List<GameObject> NodeList;
	
	public ImageButton ReciveAllBut;
	public ImageButton FinishAllBut;
    public ImageButton mShopBtn;
    public ImageButton mKillNpc;

	// Interface
	public void SetShow(bool bValue)
	{
		// On show, the shop button is visible only for ENEMY NPCs. On hide, Clear runs before
		// deactivation. Unlike the detail panel, this applies even when the state does not change.
		if (bValue)
		{
			if (null != NewNpc_FunctionButton.Instance)
			{
                if (NewNpc_FunctionButton.Instance.NpcType == StateData.NpcType.ENEMY)
                {
                    mShopBtn.gameObject.SetActive(true);
                }
                else
                {
                    mShopBtn.gameObject.SetActive(false);
                }
			}
			else
			{
				Debug.LogError("NewNpc_FunctionButton.Instance Object is null.");
			}
		}
		else
		{
			Clear();
		}
		gameObject.SetActive(bValue);
	}
	
	public bool GetShow()
	{
		return gameObject.activeSelf;
	}
	
	public void Open()
	{
		SetShow(true);
	}
	
	public void Close()
	{
		SetShow(false);
	}
	
	// system---------------------------
	void Awake()
	{
		Instance = this;
	}
	void Start()
	{

	}
	void Update()
	{

	}
    void LateUpdate()
	{
		
	}
	
	public void Init()
	{

	}
	
	public void Clear()
	{
		if(null==NodeList)
		{
			NodeList = new List<GameObject>();
		}
		
		for(int i=0;i<NodeList.Count;i++)
		{
			GameObject.DestroyImmediate(NodeList[i]);
		}
		NodeList.Clear();
		
		// list的记录总会比实际少几个
		if(Grid.transform.childCount>0)
		{
			for(int i=0;i<Grid.transform.childCount;i++)
			{
				NodeList.Add(Grid.transform.GetChild(i).gameObject);
			}
		}
		for(int i=0;i<NodeList.Count;i++)
		{
			GameObject.DestroyImmediate(NodeList[i]);
		}
		NodeList.Clear();
	}
	
	void ClearModel()
	{
		
	}
	

	
	// CallBack---------------------------
	public void Refresh()
	{
		XmlData.s_npcTemplate pNpc = NewNpcPanel.Instance.NpcXmlData;
		NpcData pNpcData = NewNpcPanel.Instance.NpcData;
        //	clear
		int ReciveNum = 0;
		int FinishNum = 0;
		// Shown before Clear, so the shop button state is applied on every refresh.
		SetShow(true);
		Clear();
		
		int CellNum = 0;

		// first check the quest you got
		// 第一步，如果服务器发回来的是任务NPC，那么查看已接任务中是否到本NPC做任务
		if(null!=pNpcData.questList)
		{
			// NPC-side quests: a CANDO quest counts toward ReciveNum when the player is in its
			// start scene, and a COMPLETE quest counts toward FinishNum when the player is in its
			// end scene.
			foreach(int key in pNpcData.questList.Keys)
			{
				XmlData.s_questTemplate pTemplate = XmlData.questTemplate[key];
				bool bValue = false;
				if( pNpcData.questList[key]==StateData.questState.CANDO &&
					pTemplate.startNpcScene == NetData.player.sceneID)
				{
					bValue = true;
					ReciveNum++;
				}
				else if( pNpcData.questList[key]==StateData.questState.COMPLETE &&
					pTemplate.endNpcScene == NetData.player.sceneID)
				{
					bValue = true;
					FinishNum++;
				}
				
				if(bValue)
				{
					// If the player came here for this exact quest, its dialog opens directly and
					// the method returns before any button is set up.
					if(key == InputControl.focusTask)
					{
						NewNpc_Dialog.Instance.StartTaskDialog(key);
						return;
					}
					CellNum++;
					// Only the first cell added is created focused.
					if(CellNum==1)
					{
						AddNode(key, true);
					}
					else
					{
						AddNode(key, false);
					}
				}
			}
		}
		
		bool bNoSetUI = true;
		bool bIsTransfer = false;
		// then check the quest player have but npc don't deliver.
		// 查看玩家已接任务中的未交任务(可接任务在服务器回包中计算)
		foreach(int key in NetData.player.quest.Keys)
		{
			// Running quests add cells without touching ReciveNum or FinishNum. An npcTalk quest
			// adds one cell for each target that matches this NPC and has a now value of 0. Any
			// other type adds a cell when its end NPC is this NPC.
			if(NetData.player.quest[key]==StateData.questState.DOING && XmlData.questTemplate.ContainsKey(key) )
			{
				// 如果玩家已接任务是到NPC杀boss就会找显示问题。
				// 如果找到的任务类型是杀死NPC的话，则在任务中查看是否击杀此NPC
				if(XmlData.questTemplate[key].type==StateData.questType.npcTalk)
				{
					for(int i=0;i<XmlData.questTemplate[key].target.Count;i++)
					{
						// 此NPC是否是任务目标NPC
						if(XmlData.questTemplate[key].target[i].id == InputControl.focusID)
						{
							// 此NPC是否还有未杀死个数
							if(XmlData.questTemplate[key].target[i].now == 0)
							{
								// 杀死了.
								// 任务状态显示为可领取状态
								
								// do
								if(key==InputControl.focusTask)
								{
									NewNpc_Dialog.Instance.StartTaskDialog(key);
									return;
								}
								CellNum++;
								if(CellNum==1)
								{
									AddNode(key, true);
								}
								else
								{
									AddNode(key, false);
								}
							}
						}
					}
				}
				else
				// 不是杀死NPC，就是接任务NPC到交任务NPC
				if(XmlData.questTemplate[key].endNpc == InputControl.focusID)
				{
					// 防错误
					// 有关转职系统的流程，完成的时候没有交任务NPC.就添加为接任务NPC
					if(key==InputControl.focusTask)
					{
						NewNpc_Dialog.Instance.StartTaskDialog(key);
						return;
					}
					CellNum++;
					if(CellNum==1)
					{
						AddNode(key, true);
					}
					else
					{
						AddNode(key, false);
					}
				}
			}
			
			// A completed transfer-labelled quest ending in this scene later hides the finish-all
			// button.
			if(NetData.player.quest[key]==StateData.questState.COMPLETE && XmlData.questTemplate.ContainsKey(key))
			{
				// 在NPCData里面有检查排除无效任务NPC
				// 这里显示转职提示： 任务类型 和 交任务NPC
				if(XmlData.questTemplate[key].endNpcScene == NetData.player.sceneID)
				{
					if(XmlData.questTemplate[key].label==StateData.questLabel.transfer)
					{
						bIsTransfer = true;
					}
				}
			}
		}
		
		// last setui

        Grid.repositionNow = true;

        // The kill button appears only for ENEMY NPCs whose function button has mbShow set.
        if (NewNpc_FunctionButton.Instance.NpcType == StateData.NpcType.ENEMY)
        {
            if (NewNpc_FunctionButton.Instance.mbShow)
            {
                mKillNpc.gameObject.SetActive(true);
            }
            else
            {
                mKillNpc.gameObject.SetActive(false);
            }
        }
        else
        {
            mKillNpc.gameObject.SetActive(false);
        }

		ReciveAllBut.gameObject.SetActive(true);
		FinishAllBut.gameObject.SetActive(true);
		// Finish-all takes priority over receive-all: with FinishNum=1 and ReciveNum=2, only
		// finish-all is shown and enabled.
		if(FinishNum>0)
		{
			FinishAllBut.isEnabled = true;
			FinishAllBut.gameObject.SetActive(true);
		}
		else
		{
			FinishAllBut.isEnabled = false;
			FinishAllBut.gameObject.SetActive(false);
		}
		
		if(ReciveNum>0 && !FinishAllBut.isEnabled)
		{
			ReciveAllBut.isEnabled = true;
			ReciveAllBut.gameObject.SetActive(true);
		}
		else
		{
			ReciveAllBut.isEnabled = false;
			ReciveAllBut.gameObject.SetActive(false);
		}
		
		// With no cells, the list closes, which clears it, and both bulk buttons are hidden.
		if(CellNum==0)
		{
			Close();
			ReciveAllBut.isEnabled = false;
			FinishAllBut.isEnabled = false;
			ReciveAllBut.gameObject.SetActive(false);
			FinishAllBut.gameObject.SetActive(false);
		}
		
		if(bIsTransfer)
		{
			FinishAllBut.gameObject.SetActive(false);
		}
		ScrollPanel.transform.localPosition = new Vector3(414, 57f, -10);
		ScrollPanel.clipRange = new Vector4(0, 0, 338, 337);
	}
	
	public void AddNode(int i, bool bFocus)
	{
		GameObject pTaskNode = GameObject.Instantiate(Cell) as GameObject;
		// The name must stay a bare quest id, because NewNpc_TaskListCell and
		// NewNpc_TaskListCellControl parse it back with int.Parse.
		pTaskNode.name = "" + i;
		NewNpc_TaskListCell pControl = pTaskNode.GetComponent<NewNpc_TaskListCell>();
		if( null!=pControl )
		{
			pControl.Refresh(bFocus);
		}
		pTaskNode.transform.parent = Grid.transform;
		pTaskNode.transform.localScale = Vector3.one;
		pTaskNode.transform.localPosition = Vector3.zero;
		
		NodeList.Add(pTaskNode);
	}
}

public class NewNpc_TaskListCell : MonoBehaviour
{
	public UILabel TaskName;
	public UILabel TaskState;
	
	public void Refresh(bool bFocus)
	{
		// The quest id comes from this cell's own name, which AddNode sets.
		int id = int.Parse(this.gameObject.name);
		XmlData.s_questTemplate pTask = XmlData.questTemplate[id];

		string t = "";
		Color c = Color.gray;
		// TaskLabelTool supplies the label prefix and colour, with gray as the starting colour.
		TaskLabelTool.GetTaskLable(pTask.label,ref t,ref c);

		t = t +" "+ LBTool.GetLanguage(pTask.name);
		TaskName.text = t;
		TaskName.color = c;
		
		switch(NetData.player.quest[id])
		{
		case StateData.questState.CANDO:
			t=LBTool.GetLanguage(-92064);
			break;
		case StateData.questState.DOING:
			t=LBTool.GetLanguage(-92065);
			break;
		case StateData.questState.COMPLETE:
			t=LBTool.GetLanguage(-92066);
			break;
		default:
			break;
		}
		
		TaskState.text = t;
	}

}


public class NewNpc_TaskListCellControl : MonoBehaviour
{
	void OnClick()
	{
		// Reads its parent's name, so this control must sit on a direct child of a list cell.
		int id = int.Parse(this.transform.parent.gameObject.name);
		NewNpc_Dialog.Instance.StartTaskDialog(id);
	}
}
