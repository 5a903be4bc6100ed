/*
 * Builds the on-screen quest tracker from the player's quest states (NetData.player.quest) and the
 * quest templates (XmlData.questTemplate). ReLoadTaskInfo destroys the old cells, sorts quest ids
 * into completed, in-progress and can-start groups, each split into main and other, and passes
 * each group to AddTask. AddTask creates one TaskCell per quest, with a TargetNameCell label for
 * the next target, start NPC or end NPC. RestoreTaskTracePanel saves scroll position and the
 * checked quest into static fields, which RecoverTaskTracePanel and SetTaskTraceVisable read back.
 * Panels are hidden by moving them far off-screen, not by deactivating them.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class TaskTracePanel : MonoBehaviour
{
	/// <summary>
	/// Per-quest record that AddTask fills in; slot 0 of TargetId and SceneId holds the target
	/// shown on the cell (the target's index for in-progress quests, the start NPC id for can-start
	/// ones).
	/// </summary>
	public struct TaskInfo
	{
		public int id;
		public StateData.questState state;
		public XmlData.s_questTemplate pTask;
		public int nTargetCount;
		public bool bCount;
		public int[] TargetId;
		public int[] SceneId;
	}
		
	/// <summary>
	/// Set in both Awake and Start, so the most recently loaded panel is the one other scripts
	/// reach.
	/// </summary>
	public static TaskTracePanel Instance;
	public GameObject ScrollPanel;
	public UIGrid Table;
	/// <summary>
	/// True while the list and title sit on screen; SetTaskTraceVisable changes it and returns
	/// early when asked for the value it already holds.
	/// </summary>
	public bool bShowTaskTrace;
	public UIPanel ListPanel;
	public GameObject TitlePanel;
	/// <summary>
	/// Whole-panel visibility set by SetVisable; HideSelf reads it to decide whether a later
	/// ResumeSelf should show the list.
	/// </summary>
	public bool bVisable;
	public bool bResetPos;
	public UISprite SwitchBut;

	public GameObject TaskCell;
	public GameObject TargetNameCell;
	public UIRotateTarget RT;
	public GameObject ShineObj;

	/// <summary>
	/// Info and Node grow together: every AddTask call that finds a template appends one entry to
	/// each, at the same index.
	/// </summary>
	public List<TaskTracePanel.TaskInfo> Info;
	public List<GameObject> Node;
	
	/// <summary>
	/// Filled in ReLoadTaskInfo and read there in a fixed order: completed, in progress, then
	/// can-start, with main-labelled quests before the rest in each pair.
	/// </summary>
	List<int> completeMainList = new List<int>();
	List<int> completeOtherList = new List<int>();
	List<int> doingMainList = new List<int>();
	List<int> doingOtherList = new List<int>();
	List<int> candoMainList = new List<int>();
	List<int> candoOtherList = new List<int>();
	
	/// <summary>
	/// Set only when HideSelf actually hid a shown list, so ResumeSelf does not reopen a list the
	/// player had closed.
	/// </summary>
	bool bNeedResume;
	
	/// <summary>
	/// Static so the saved layout and focus outlive a rebuild of the cells; RestoreTaskTracePanel
	/// writes them.
	/// </summary>
	public static int NodeCount;
	public static int FocusID;
	public static Vector3 Pos;
	public static Vector4 Clip;
	
	/// <summary>
	/// bShowTaskTrace is set to true first, so the SetTaskTraceVisable(true) call returns at once
	/// without moving anything.
	/// </summary>
	void Start()
	{
		Instance = this;
		Info = null;
		bShowTaskTrace = true;
		bVisable = true;
		SetTaskTraceVisable(true);
	}
	
	void Update ()
	{
	}
	
	void Awake ()
	{
		bResetPos = false;
		Instance = this;
	}
	
	/// <summary>
	/// Destroys the tracked cells and empties Info; the static saved layout and any untracked
	/// children of Table are left as they are.
	/// </summary>
	public void Close()
	{
		if(Node != null)
		{
			for(int i=0;i<Node.Count;i++)
			{
				DestroyImmediate(Node[i]);	
			}
			Node.Clear();
		}
		
		if(Info != null)
		{
			Info.Clear();	
		}
	}
	
	/// <summary>
	/// Clears every old cell, rebuilds from current quest data, then reapplies the saved layout
	/// through RecoverTaskTracePanel.
	/// </summary>
	public void ReLoadTaskInfo()
	{
		ShineObj.gameObject.SetActive(false);
		
		if(Info == null)
		{
			Info = new List<TaskInfo>();	
		}
		Info.Clear();
		if(Node == null)
		{
			Node = new List<GameObject>();	
		}
		
		if(Node.Count > 0)
		{
			for(int i=0;i<Node.Count;i++)
			{
				DestroyImmediate(Node[i]);	
			}
		}
		Node.Clear();
		
		ShineObj.gameObject.SetActive(false);
		
		// Node is empty here, so this branch runs only when a UILabel remains under ScrollPanel;
		// in that case every child of ScrollPanel is destroyed.
		UILabel lab = ScrollPanel.GetComponentInChildren<UILabel>();
		if(Node.Count>0 || lab != null )
		{
			for(int i=0;i<ScrollPanel.transform.childCount;i++)
			{
				Node.Add(ScrollPanel.transform.GetChild(i).gameObject);	
			}
			for(int i=0;i<Node.Count;i++)
			{
				DestroyImmediate(Node[i]);	
			}
			Node.Clear();
		}
		if(Table.gameObject.transform.childCount>0)
		{
			// Children are copied to a separate list before destruction because DestroyImmediate
			// removes them from the transform, which would shift the indices during the loop.
			List<GameObject> nn = new List<GameObject>();
			for(int i=0;i<Table.gameObject.transform.childCount;i++)
			{
				nn.Add(Table.gameObject.transform.GetChild(i).gameObject);
			}
			for(int i=0;i<nn.Count;i++)
			{
				DestroyImmediate(nn[i]);	
			}
			nn.Clear();
			nn = null;
		}
		
		completeMainList.Clear();
		completeOtherList.Clear();
		doingMainList.Clear();
		doingOtherList.Clear();
		candoMainList.Clear();
		candoOtherList.Clear();
		
		// Quests with no template go to the "other" groups, and AddTask later skips them. States
		// other than the three tested here are not collected, so a reload does not show them.
		foreach(int ty in NetData.player.quest.Keys)
		{
			if(NetData.player.quest[ty] == StateData.questState.COMPLETE)
			{
				if(XmlData.questTemplate.ContainsKey(ty))
				{
					if(XmlData.questTemplate[ty].label == StateData.questLabel.main)
					{
						completeMainList.Add(ty);
					}
					else
					{
						completeOtherList.Add(ty);
					}
				}
				else
				{
					completeOtherList.Add(ty);
				}
			}
			
			else if(NetData.player.quest[ty] == StateData.questState.DOING)
			{
				if(XmlData.questTemplate.ContainsKey(ty))
				{
					if(XmlData.questTemplate[ty].label == StateData.questLabel.main)
					{
						doingMainList.Add(ty);
					}
					else
					{
						doingOtherList.Add(ty);
					}
				}
				else
				{
					doingOtherList.Add(ty);	
				}
			}
			else if(NetData.player.quest[ty] == StateData.questState.CANDO)
			{
				if(XmlData.questTemplate.ContainsKey(ty))
				{
					if(XmlData.questTemplate[ty].label == StateData.questLabel.main)
					{
						candoMainList.Add(ty);
					}
					else
					{
						candoOtherList.Add(ty);
					}
				}
				else
				{
					candoOtherList.Add(ty);
				}
			}
		}
		
		addAllTask(completeMainList,false);
		addAllTask(completeOtherList,false);
		addAllTask(doingMainList,false);
		addAllTask(doingOtherList,false);
		addAllTask(candoMainList,true);
		addAllTask(candoOtherList,true);
		// Default layout; RecoverTaskTracePanel overrides it when the saved cell count matches.
		Table.gameObject.transform.localPosition = new Vector3(0,20,0);
		ListPanel.gameObject.transform.localPosition = new Vector3(-61f,0,0);
		ListPanel.clipRange = new Vector4(-54f,0,270,174);
		Table.repositionNow = true;
		
		RecoverTaskTracePanel();
		// A hidden list stays at x 2000 even after the layout is restored.
		if(!bShowTaskTrace)
		{
			ListPanel.gameObject.transform.localPosition = new Vector3(2000,0,0);
		}
	}
	
	void addAllTask(List<int> list,bool bCando)
	{
		for(int i=0;i<list.Count;i++)
		{
			AddTask(list[i],bCando);
		}
	}
	
	/// <summary>
	/// The state comes from the player's quest map. If the id is missing there, the debug line is
	/// logged and the state keeps its default value.
	/// </summary>
	public void AddTask(int id,bool bCando = false)
	{
		TaskInfo ti = new TaskInfo();
		ti.id = id;
		ti.bCount = false;
		
		if(NetData.player.quest.ContainsKey(id))
		{
			ti.state = NetData.player.quest[id];
		}
		else
		{
			Debug.Log("could not find task id " + id + " in player quest list");
		}
		if(XmlData.questTemplate.ContainsKey(id))
		{
			ti.pTask = XmlData.questTemplate[id];
		}
		else
		{
			// Returns before any cell is created, so a quest without a template gets no Info or
			// Node entry.
			return;
		}
		
		string Prefix = string.Empty;
		Color col = Color.red;
		
		TaskLabelTool.GetTaskLable(ti.pTask.label, ref Prefix, ref col);
		
		string taskname = LBTool.GetLanguage(ti.pTask.name);
		
		GameObject cell = Instantiate(TaskCell) as GameObject;
		
		UILabel title = cell.GetComponentInChildren<UILabel>();
		
		if(title != null)
		{
			// Long names are shortened. For example, a name with a true length of 12 becomes its
			// first 6 units followed by ".....".
			if(LBTool.trueLength(taskname) > 10)
			{
				taskname = LBTool.cutTrueLength(taskname,6);
				taskname += ".....";
			}
			title.text = Prefix + taskname;
			title.color = col;
		}
		
		// The cell's name is the quest id as text; RestoreTaskTracePanel parses it back to an int
		// to save focus.
		cell.name = "" + id;
		cell.transform.parent = ScrollPanel.transform;
		cell.transform.localPosition = new Vector3(0, 0, 0);
		cell.transform.localScale = Vector3.one;
		UICheckbox cb = cell.GetComponentInChildren<UICheckbox>();
		if(cb != null)
		{
			// Under NGUI's radio-button behaviour, checking one checkbox under this root unchecks
			// the others.
			cb.radioButtonRoot = Table.gameObject.transform;
		}
		
		UILabel label = null;
		
		if(ti.state == StateData.questState.DOING)
		{
			// Counted types show only the first target whose count is not full, as "name
			// (now/max)". For example, 3 of 10 kills shows "(3/10)". The break stops after one
			// label.
			if(ti.pTask.type == StateData.questType.kill || ti.pTask.type == StateData.questType.killCollect || 
			ti.pTask.type == StateData.questType.itemCollect || ti.pTask.type == StateData.questType.questCollect || 
			ti.pTask.type == StateData.questType.item)
			{
				ti.bCount = true;
				
				int tCount = ti.pTask.target.Count;
				
				ti.nTargetCount = tCount;
				ti.TargetId = new int[tCount];
				ti.SceneId = new int[tCount];
				
				for(int j=0;j<tCount;j++)
				{
					int max = ti.pTask.target[j].max;
					int now = ti.pTask.target[j].now;
					
					if(now != max)
					{
						ti.SceneId[0] = ti.pTask.target[j].scene;
						ti.TargetId[0] = j;
						string name;
						switch(ti.pTask.type)
						{
						case StateData.questType.kill:
							name = LBTool.GetLanguage(XmlData.monsterTemplate[ti.pTask.target[j].id].name);
							break;
						case StateData.questType.itemCollect:
						case StateData.questType.killCollect:
							name = LBTool.GetLanguage(XmlData.itemTemplate[ti.pTask.target[j].id].name);
							break;
						case StateData.questType.questCollect:
							name = LBTool.GetLanguage(XmlData.itemTemplate[ti.pTask.target[j].id].name);
							break;
						case StateData.questType.item:
							name = LBTool.GetLanguage(-92030) + LBTool.GetLanguage(XmlData.itemTemplate[ti.pTask.target[j].id].name);
							break;
						default:	
							name = "Unknown Target Name";
							break;
						}
						float h = 34f;
						GameObject name_cell = Instantiate(TargetNameCell) as GameObject;	
						label = name_cell.GetComponent<UILabel>();
						if(label != null)
						{
							label.name = "" + ti.pTask.target[j].id;
							label.transform.parent = cell.transform;
							label.text = name + " (" + now  +"/" + max + ")";
						}
						break;
					}
				}
			}
			else if(ti.pTask.type == StateData.questType.npcTalk)
			{
				ti.bCount = true;
				
				int tCount = ti.pTask.target.Count;
				
				ti.nTargetCount = tCount;
				ti.TargetId = new int[tCount];
				ti.SceneId = new int[tCount];
				
				for(int j=0;j<tCount;j++)
				{
					int max = ti.pTask.target[j].max;
					int now = ti.pTask.target[j].now;
					
					if(now == 0)
					{
						ti.SceneId[0] = ti.pTask.target[j].scene;
						ti.TargetId[0] = j;
						string name;
						name = LBTool.GetLanguage(XmlData.npcTemplate[ti.pTask.target[j].id].name);
						float h = 34f;
						GameObject name_cell = Instantiate(TargetNameCell) as GameObject;	
						label = name_cell.GetComponent<UILabel>();
						if(label != null)
						{
							label.name = "" + ti.pTask.target[j].id;
							label.transform.parent = cell.transform;
							label.text = LBTool.GetLanguage(-92028) + name + LBTool.GetLanguage(-92029);
						}
						break;
					}
				}
			}
			else if(ti.pTask.type == StateData.questType.trigger)
			{
				ti.bCount = true;
				
				int tCount = ti.pTask.target.Count;
				
				ti.nTargetCount = tCount;
				ti.TargetId = new int[tCount];
				ti.SceneId = new int[tCount];
				
				for(int j=0;j<tCount;j++)
				{
					int max = ti.pTask.target[j].max;
					int now = ti.pTask.target[j].now;
					
					if(now == 0)
					{
						ti.SceneId[0] = ti.pTask.target[j].scene;
						ti.TargetId[0] = j;
						string name;
						name = LBTool.GetLanguage(XmlData.npcTemplate[ti.pTask.target[j].id].name);
						float h = 34f;
						GameObject name_cell = Instantiate(TargetNameCell) as GameObject;	
						label = name_cell.GetComponent<UILabel>();
						if(label != null)
						{
							label.name = "" + ti.pTask.target[j].id;
							label.transform.parent = cell.transform;
							label.text = name;
						}
						break;
					}
				}
			}
		}
		
		// Can-start quests point at the start NPC; a startNpc of zero or less gives an empty
		// label.
		if(ti.state == StateData.questState.CANDO)
		{
			ti.nTargetCount = 1;
			ti.TargetId = new int[1];
			ti.SceneId = new int[1];
			ti.TargetId[0] = ti.pTask.startNpc;
			ti.SceneId[0] = ti.pTask.startNpcScene;
			
			float h = 34f;
			GameObject name_cell = Instantiate(TargetNameCell) as GameObject;	
			label = name_cell.GetComponent<UILabel>();
			if(label != null)
			{
				label.name = "" + ti.pTask.startNpc;
				if(ti.pTask.startNpc > 0)
				{
					label.text = LBTool.GetLanguage(XmlData.npcTemplate[ti.pTask.startNpc].name);
				}
				else
				{
					label.text = string.Empty;	
				}
				label.transform.parent = cell.transform;
			}
		}
		else if(!ti.bCount)
		{
			if(ti.state != StateData.questState.DOING)
			{
				if(NetData.player.quest.ContainsKey(ti.id))
				{
					// For auto-finish quests, the label starts empty and is handed to
					// TaskTraceControl.SetMercenartQuest.
					if(NetData.player.quest[ti.id] == StateData.questState.AUTOFINISH)
					{
						GameObject name_cell = Instantiate(TargetNameCell) as GameObject;	
						label = name_cell.GetComponent<UILabel>();
						if(label != null)
						{
							label.name = "Complete";
							label.text = string.Empty;
							label.transform.parent = cell.transform;
						}
						
						TaskTraceControl task = cell.GetComponent<TaskTraceControl>();
						if(task != null)
						{
							task.SetMercenartQuest(label);	
						}
					}
					else if(NetData.player.quest[ti.id] == StateData.questState.COMPLETE)
					{
						GameObject name_cell = Instantiate(TargetNameCell) as GameObject;	
						label = name_cell.GetComponent<UILabel>();
						if(label != null)
						{
							label.name = "Complete";
							label.text = LBTool.GetLanguage(-50076);
							label.transform.parent = cell.transform;
						}
					}
				}
			}
			else
			{
				// In-progress quests without counted targets point at the end NPC.
				ti.nTargetCount = 1;
				ti.TargetId = new int[1];
				ti.SceneId = new int[1];
				ti.TargetId[0] = ti.pTask.endNpc;
				ti.SceneId[0] = ti.pTask.endNpcScene;
				
				float h = 34f;
				GameObject name_cell = Instantiate(TargetNameCell) as GameObject;	
				label = name_cell.GetComponent<UILabel>();
				if(label != null)
				{
					label.name = "" + ti.pTask.endNpc;
					if(ti.pTask.endNpc > 0)
					{
						label.text = LBTool.GetLanguage(XmlData.npcTemplate[ti.pTask.endNpc].name);
					}
					else
					{
						label.text = string.Empty;	
					}
					label.transform.parent = cell.transform;
				}
			}
		}
		
		// Every kind of label gets the same scale and offset inside its cell.
		if(label!=null)
		{
			label.transform.localScale = new Vector3(24,24,1);
			label.transform.localPosition = new Vector3(-64,30,-10);
		}
		
		Info.Add(ti);
		Node.Add(cell);	
		
		// When the first cell is added (ScrollPanel has one child), ShineObj is placed and RT is
		// given half the grid cell width minus 5 by the full cell height.
		if(ScrollPanel.transform.childCount == 1)
		{
			ShineObj.gameObject.transform.localPosition = new Vector3(-125,-350,-40);
			ShineObj.gameObject.SetActive(true);
			RT.wh = new Vector2(Table.cellWidth/2-5f,Table.cellHeight);
			RT.CheckPosition();
		}
	}
	
	/// <summary>
	/// Hides the list only if the whole panel is visible and the list is shown, and records whether
	/// ResumeSelf should undo it.
	/// </summary>
	public void HideSelf()
	{
		if(bVisable)
		{
			if(bShowTaskTrace)
			{
				bNeedResume = true;
				SetTaskTraceVisable(false);
			}
			else
			{
				bNeedResume = false;	
			}
		}
		else
		{
			bNeedResume = false;	
		}
	}
	
	public void ResumeSelf()
	{
		if(bNeedResume)
		{
			SetTaskTraceVisable(true);
		}
	}
	
	/// <summary>
	/// Showing the list restores the saved position and clip if any state was saved (NodeCount or
	/// FocusID above zero); otherwise it uses the default layout. The negative x scale mirrors the
	/// switch button sprite while the list is hidden.
	/// </summary>
	public void SetTaskTraceVisable(bool b)
	{
		if(b == bShowTaskTrace)
		{
			return;
		}
		bShowTaskTrace = b;
		if(bShowTaskTrace)
		{
			if(NodeCount>0 || FocusID>0)
			{
				ListPanel.gameObject.transform.localPosition = new Vector3(Pos.x,Pos.y,Pos.z);
				ListPanel.clipRange = new Vector4(Clip.x,Clip.y,Clip.z,Clip.w);
			}
			else
			{
				ListPanel.gameObject.transform.localPosition = new Vector3(-61f,0,0);
				ListPanel.clipRange = new Vector4(-54f,0,270,174);
			}
			
			TitlePanel.transform.localPosition = new Vector3(-640,3,0);
			SwitchBut.gameObject.transform.localScale = new Vector3(28,26,1);
		}
		else
		{
			ListPanel.gameObject.transform.localPosition = new Vector3(2000,0,0);
			TitlePanel.transform.localPosition = new Vector3(2000,0,0);
			SwitchBut.gameObject.transform.localScale = new Vector3(-28,26,1);
		}
	}
	
	/// <summary>
	/// Moves the whole panel between the origin and x 5000.
	/// </summary>
	public void SetVisable(bool b)
	{
		bVisable = b;
		if(bVisable)
		{
			this.gameObject.transform.localPosition = new Vector3(0,0,0);
		}
		else
		{
			this.gameObject.transform.localPosition = new Vector3(5000,0,0);
		}
	}
	
	/// <summary>
	/// Unchecks the checkbox in every cell.
	/// </summary>
	public void ClearFocus()
	{
		if(Node == null)
		return;
		
		for(int i=0;i<Node.Count;i++)
		{
			if(Node[i] != null)
			{
				UICheckbox cb = Node[i].gameObject.GetComponentInChildren<UICheckbox>();
				if(cb != null)
				{
					cb.isChecked = false;	
				}
			}
		}
	}
	
	/// <summary>
	/// Saves the cell count, the list position, the clip range and the id of the first checked
	/// cell. FocusID is -1 when no cell is checked.
	/// </summary>
	public void RestoreTaskTracePanel()
	{
		if(Node == null)
		return;
		
		NodeCount = Node.Count;
		
		FocusID = -1;
		for(int i=0;i<Node.Count;i++)
		{
			if(Node[i] != null)
			{
				UICheckbox cb = Node[i].gameObject.GetComponentInChildren<UICheckbox>();
				if(cb != null)
				{
					if(cb.isChecked)
					{
						// Parses the name of the checkbox's parent, which is the quest cell named
						// by id in AddTask.
						FocusID = int.Parse(cb.transform.parent.gameObject.name);
						break;
					}
				}
			}
		}
		
		Pos = new Vector3(ListPanel.gameObject.transform.localPosition.x,ListPanel.gameObject.transform.localPosition.y,ListPanel.gameObject.transform.localPosition.z);
		Clip = new Vector4(ListPanel.clipRange.x,ListPanel.clipRange.y,ListPanel.clipRange.z,ListPanel.clipRange.w);
	}
	
	/// <summary>
	/// Reuses the saved position only when the rebuild produced the same number of cells, because a
	/// different count would leave the saved scroll offset pointing at different rows.
	/// </summary>
	public void RecoverTaskTracePanel()
	{
		if(Node == null)
		return;
		
		if(Node.Count == NodeCount)
		{
			ListPanel.gameObject.transform.localPosition = new Vector3(Pos.x,Pos.y,Pos.z);
			ListPanel.clipRange = new Vector4(Clip.x,Clip.y,Clip.z,Clip.w);
		}
		else
		{
			ListPanel.gameObject.transform.localPosition = new Vector3(-61f,0,0);
			ListPanel.clipRange = new Vector4(-54f,0,270,174);
		}
		
		if(FocusID > 0)
		{
			for(int i=0;i<Node.Count;i++)
			{
				if(Node[i] != null)
				{
					UICheckbox cb = Node[i].gameObject.GetComponentInChildren<UICheckbox>();
					// Cells whose name contains "a" are skipped before int.Parse reads the name.
					if(cb != null && !Node[i].gameObject.name.Contains("a"))
					{
						if(int.Parse(Node[i].gameObject.name) == FocusID)
						{
							cb.isChecked = true;
							break;	
						}
					}
				}
			}
		}
	}
	
	public void ButtonOpenTask()
	{
		TaskViewPanel.Instance.ChangeState(TaskViewPanel.eState.ListFadeIn);
	}
}
