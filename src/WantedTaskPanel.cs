/*
 * A singleton panel that lists every wanted-label quest template as a task cell in a scrolling
 * grid. Awake registers the rank-refresh handler and hides the panel. Showing the panel runs
 * Reset, which destroys the old cells, asks the server for ranks, records the wanted quest the
 * player has accepted or completed, and builds one cell per wanted quest keyed by quest ID.
 * Rank_Refresh later copies ranks from the static Rank table onto the matching cells.
 */
using System.Collections.Generic;
using UnityEngine;

public class WantedTaskPanel : MonoBehaviour 
{
	public static WantedTaskPanel Instance = null;

	/// <summary>
	/// TaskCell
	/// </summary>
	public WantedTask_TaskCell TaskCell = null;
	public UIPanel ScrollPanel = null;
	public UIGrid Grid = null;

	/// <summary>
	/// Holds a rank per quest ID and is read on each rank refresh; only IDs that also have a cell
	/// are applied.
	/// </summary>
	public static Dictionary<int, byte> Rank = null;
	Dictionary<int, GameObject> Node = null;

	public int NowTaskId = -1;

	/// <summary>
	/// Acts only on a real change of visibility, so repeated opens do not rebuild the list, and
	/// closing destroys the cells before deactivating.
	/// </summary>
	public void SetShow(bool bValue)
	{
		if (bValue && !GetShow())
		{
			gameObject.SetActive(bValue);
			Init();
		}
		else if (!bValue && GetShow())
		{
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
		Reset();

	}

	public void Clear()
	{
		foreach(int Id in Node.Keys)
		{
			if (Node[Id] != null)
				DestroyImmediate(Node[Id]);
		}
		if (Grid.transform.childCount>0)
		{
			// Children are collected first, because destroying them while indexing would shift
			// childCount and the child indices.
			List<Transform> TS = new List<Transform>();
			for (int p = 0; p < Grid.transform.childCount; p++)
			{
				TS.Add(Grid.transform.GetChild(p));
			}
			for (int q = 0; q < TS.Count; q++)
			{
				DestroyImmediate(TS[q].gameObject);
			}
			TS.Clear();
			TS = null;
		}
		Node.Clear();
	}

	
	void Awake()
	{
		Instance = this;
		Node = new Dictionary<int, GameObject>();


		UIManager.AddEvent(UIManager.UIEvent.WantedTask_Rank_Refresh, Rank_Refresh);


		gameObject.SetActive(false);
	}

	// Use this for initialization
	void Start() 
	{

	}

	// Update is called once per frame
	void Update() 
	{

	}

	void LateUpdate()
	{
		
	}

	public void Reset()
	{
		Clear();

		NowTaskId = -1;
		NetWorkManager.Send_Require_WantedQuest_Rand();


		foreach (int Id in XmlData.questTemplate.Keys)
		{
			XmlData.s_questTemplate Data = XmlData.questTemplate[Id];
			if (Data.label == StateData.questLabel.wanted)
			{
				if (NetData.player.quest.ContainsKey(Id))
				{
					// If several wanted quests qualify, the last one iterated wins; NowTaskId
					// stays -1 when none do.
					if (NetData.player.quest[Id] == StateData.questState.ACCEPT || NetData.player.quest[Id] == StateData.questState.COMPLETE)
					{
						NowTaskId = Id;
					}
				}
			}
		}

		foreach (int Id in XmlData.questTemplate.Keys)
		{
			XmlData.s_questTemplate Data = XmlData.questTemplate[Id];
			if (Data.label == StateData.questLabel.wanted)
			{
				GameObject go = Instantiate(TaskCell.gameObject) as GameObject;
				if (go != null && !Node.ContainsKey(Id))
				{
					go.name = Id + string.Empty;
					var cell = go.GetComponent<WantedTask_TaskCell>();
					if (cell != null) { cell.Reset(Id); }
					go.transform.parent = Grid.transform;
					go.transform.localScale = Vector3.one;
					go.transform.localPosition = Vector3.zero;
					Node.Add(Id, go);
				}
			}
		}

		ScrollPanel.transform.localPosition = new Vector3(0, 0, 0);
		ScrollPanel.clipRange = new Vector4(0, -29, 972, 550);
		Grid.repositionNow = true;

	}

	void Rank_Refresh(Message msg)
	{
		if (Instance == null && !GetShow())
			return;

		foreach (int Id in Rank.Keys)
		{
			if (Node.ContainsKey(Id))
			{
				GameObject go = Node[Id];
				var cell = go.GetComponent<WantedTask_TaskCell>();
				if (cell != null)
					cell.SetRank(Rank[Id]);
			}
		}
	}
}
