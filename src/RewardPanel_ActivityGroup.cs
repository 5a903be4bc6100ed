/*
 * Builds the activity list: one row for each ActivityInfo entry that also exists in the
 * cycle-quest table, stacked 99 units apart, plus a detail popup filled by ShowDetail. Refresh
 * draws from whatever ActivityInfo holds now, then asks the server for the list. The
 * Activity_List_Refresh event calls NetRefresh again to rebuild. Awake registers that handler,
 * sets Instance and hides the panel.
 */
using UnityEngine;
using System.Collections.Generic;

public class RewardPanel_ActivityGroup : MonoBehaviour 
{
	public static RewardPanel_ActivityGroup Instance;
	public UIPanel ScrollPanel;
	public GameObject Grid;
	public GameObject Cell;
	public GameObject DetailGroup;
	public UILabel DName;
	public UILabel DTime;
	public UILabel DMode;
	public UILabel DLv;
	public UILabel DDescribe;
	
	/// <summary>
	/// Rows made by the last NetRefresh; they are destroyed at the start of the next one.
	/// </summary>
	List<GameObject> objList = new List<GameObject>();

	/// <summary>
	/// Keyed by activity id; rows read NowTurn for the count and bOpen to choose the enter button.
	/// </summary>
	public static Dictionary<int,sActivityInfo> ActivityInfo = new Dictionary<int, sActivityInfo>();
	public struct sActivityInfo
	{
		public int id;
		public int NowTurn;
		public bool bOpen;
	}

	public void SetShow(bool bValue)
	{
		if(bValue)
		{
			Init();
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

	public void Init()
	{
		Refresh();
	}
	
	void Awake()
	{
		UIManager.AddEvent(UIManager.UIEvent.Activity_List_Refresh, NetRefresh);
		Instance = this;
		Close();
	}

	void Start () 
	{
	}
	
	public void NetRefresh(Message msg = null)
	{
		foreach(GameObject mm in objList)
		{
			Destroy(mm);
		}
		objList.Clear();

		int count = 0;

		foreach(int key in ActivityInfo.Keys)
		{
			if(!XmlData.cycleQuestTemplate.ContainsKey(key)) continue;

			XmlData.s_cycleQuestTemplate Data = XmlData.cycleQuestTemplate[key];
			GameObject obj = Instantiate(Cell) as GameObject;
			if(obj != null)
			{
				obj.name = Data.id + string.Empty;
				RewardPanel_ActivityCell comp = obj.GetComponent<RewardPanel_ActivityCell>();
				if(comp != null)
				{
					comp.Reset(key);
					comp.NetRefresh();
				}
				obj.transform.parent = Grid.transform;
				obj.transform.localScale = Vector3.one;
				// Rows are placed by hand rather than by a grid, and count rises only for created
				// rows, so the third row gets y = -198.
				obj.transform.localPosition = new Vector3(0.0f,-99 * count,0.0f);
				count++;
			}
			objList.Add(obj);
		}
	}

	public void Refresh()
	{
		CloseDetail();

		NetRefresh();
		// The request goes out after drawing, so the panel shows the cached list at once and
		// rebuilds when the reply event fires.
		NetWorkManager.Request_ActivityList();
	}

	public void ShowDetail(string name, string time, string mode, string level, string describe)
	{
		DetailGroup.gameObject.SetActive(true);

		// Each line is a localized heading followed by the value in green colour markup.
		DName.text = LBTool.GetLanguage(-60051) + "   [0fff0f]" + name + "[-]";
		DTime.text = LBTool.GetLanguage(-60052) + "   [0fff0f]" + time + "[-]";
		DMode.text = LBTool.GetLanguage(-60053) + "   [0fff0f]" + mode + "[-]";
		DLv.text = LBTool.GetLanguage(-60054) + "   [0fff0f]" + level + "[-]";
		DDescribe.text = LBTool.GetLanguage(-60055) + "   [0fff0f]" + describe + "[-]";
	}

	public void CloseDetail()
	{
		DetailGroup.gameObject.SetActive(false);
	}
}
