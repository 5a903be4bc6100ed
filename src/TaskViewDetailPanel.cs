/*
 * Shows the details of one quest: name, description, gold and experience, target lines and reward
 * item cells. Refresh(id) clears the old content and fills the labels. It then clones a table
 * under the scroll panel, adds one cell per target string and one per reward, and lays the table
 * out. Clear destroys that table and every child of the scroll panel. SetShow acts only when
 * visibility actually changes.
 */
using UnityEngine;
using System.Collections.Generic;

public class TaskViewDetailPanel : MonoBehaviour {

    /// <summary>
    /// Set in Start, not Awake, so it stays null until this object's Start has run.
    /// </summary>
    public static TaskViewDetailPanel Instance;

    public UILabel TaskName;
    public UILabel DetailTitle;
    public UILabel DetailText;

    public UIPanel ScrollPanel;
    public UITable TableCell;
    public UITable Table;           // 插入Prefab

    public GameObject TargetCell;       // 目标Cell
    public GameObject ItemCell;         // 物品Cell

    public GameObject SwitchItemTitle;      // 替代物品标签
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
    /// Filled by reference from UIDataShare.GetQuestRewardInfo; the three lists are read at the
    /// same index for each reward.
    /// </summary>
    public List<int> RewardID;
    public List<int> RewardQuality;
    public List<int> RewardCount;

    public ImageButton But;
    public UILabel ButText;

    public UILabel WalkButText;
    
    public void SetShow(bool bValue)
    {
        // Showing an inactive panel activates it and then runs Init. Hiding an active panel runs
        // Clear first. A call that matches the current visibility does nothing.
        if (bValue && !this.GetShow())
        {
            this.gameObject.SetActive(bValue);
            Init();
        }
        else if (!bValue && this.GetShow())
        {
            Clear();
            this.gameObject.SetActive(bValue);
        }
    }

    public bool GetShow()
    {
        return this.gameObject.activeSelf;
    }

    public void Open()
    {
        this.SetShow(true);
    }

    public void Close()
    {
        this.SetShow(false);
    }

    public void Init()
    {
    }

    void Start()
    {
        Instance = this;
        GoldTitle.text      = LBTool.GetLanguage(-92295);
        ExpTitle.text       = LBTool.GetLanguage(-92296);
        SwitchItemText.text = LBTool.GetLanguage(-92297);
        ButText.text        = LBTool.GetLanguage(-91027);
        WalkButText.text    = LBTool.GetLanguage(-91603);
        this.gameObject.SetActive(false);
        
    }
    
    void Update()
    {

    }

    public void Clear()
    {
        RewardID.Clear();
        RewardQuality.Clear();
        RewardCount.Clear();

        if (Table != null)
        {
            // Destroys the UITable component only. A table cloned by Refresh sits under the scroll
            // panel, so its GameObject is removed with the children below.
            DestroyImmediate(Table);
            Table = null;
        }

        if (ScrollPanel.transform.childCount > 0)
        {
            // Children are collected first because DestroyImmediate removes them at once, which
            // would shift the indices and shrink childCount during the loop.
            List<GameObject> Child = new List<GameObject>();
            for (int i = 0; i < ScrollPanel.transform.childCount; ++i)
            {
                Child.Add(ScrollPanel.transform.GetChild(i).gameObject);
            }
            for (int i = 0; i < Child.Count; ++i)
            {
                DestroyImmediate(Child[i]);
            }
            Child.Clear();
            Child = null;
        }
    }

    public void Refresh(int id)
	{
		Clear();
		TaskID = id;
        
        // If id is missing, the panel closes and returns before the lookups of questTemplate[id]
        // and quest[id] below.
        if (!XmlData.questTemplate.ContainsKey(id) ||
            !NetData.player.quest.ContainsKey(id))
            {
                //关闭
                NewNpcPanel.Instance.Close();
                return;
            }
        
		NewNpcPanel.Instance.ChangeState(NewNpcPanel.eState.TaskDetail , NewNpcPanel.eState.Ignore);
		pTask = XmlData.questTemplate[id];
        
		// Gold and experience are shown as plain numbers from the template.
		GoldNum.text = "" + pTask.money;
		ExpNum.text = "" + pTask.exp;
		DetailText.text = UIDataShare.CheckSpecialString(LBTool.GetLanguage(pTask.about));

        // The switch-item title shows unless the reward type is None or All.
        FinalRewardType = UIDataShare.GetQuestRewardInfo(id,ref RewardID,ref RewardCount,ref RewardQuality);
        if (FinalRewardType == StateData.rewardType.None || FinalRewardType == StateData.rewardType.All)
        {
            SwitchItemTitle.SetActive(false);
        }
        else
        {
            SwitchItemTitle.SetActive(true);
        }

        // A fresh copy of the TableCell template holds this refresh's cells and is placed under
        // the scroll panel.
        GameObject obj1 = Instantiate(TableCell.gameObject) as GameObject;
		if (obj1 != null)
		{
			Table = obj1.GetComponent<UITable>();
			if (Table != null)
			{
				Table.transform.parent = ScrollPanel.transform;
				Table.transform.localPosition = new Vector3(-160f, 175f, -10f);
				Table.transform.localScale = new Vector3(1f, 1f, 1f);
			}
		}

		if (Table == null)
		{
            Debug.Log("Table is null");
            NewNpcPanel.Instance.Close();
            
		}

        //目标
        List<string> list =  UIDataShare.GetQuestTarget(TaskID);
        for (int i = 0; i < list.Count;++i)
        {
            GameObject obj2 = Instantiate(TargetCell) as GameObject;
            if (obj2 != null)
            {
                // Names use 20+i for targets and 50+i for rewards; e.g. the first target becomes
                // "Q20_TargetName" and the first reward "Q50_TargetName".
                int renderq = 20 + i;
                obj2.name = "Q" + renderq + "_TargetName";
                UILabel label = obj2.GetComponentInChildren<UILabel>();
                if (label != null)
                {
                    label.text = list[i];
                }
                obj2.transform.parent = Table.transform;
                obj2.transform.localScale = Vector3.one;
                obj2.transform.localPosition = Vector3.zero;
            }

        }

		if (RewardID.Count >= 1)
		{
		    for (int i = 0; i < RewardID.Count; ++i)
			{
				GameObject obj3 = Instantiate(ItemCell) as GameObject;
				if (obj3 != null)
				{
					int renderq = 50 + i;
					obj3.name = "Q" + renderq + "_TargetName";
					if (obj3 != null)
					{
                        TaskView_ItemCell cell = obj3.GetComponent<TaskView_ItemCell>();
                        if (cell!=null)
                        {
                            // RewardCount and RewardQuality are read at index i, so they need at
                            // least as many entries as RewardID.
                            cell.Refresh(RewardID[i], RewardCount[i], RewardQuality[i]);
                        }
						obj3.transform.parent = Table.transform;
						obj3.transform.localScale = Vector3.one;
						obj3.transform.localPosition = Vector3.zero;
					}
				}
			}
		}

		TaskTitle.text = LBTool.GetLanguage(pTask.name);

		ScrollPanel.transform.localPosition = new Vector3(81f, 164f, -10f);
		// The NGUI clip range here is a 443 by 348 window centred at (225, -194).
		ScrollPanel.clipRange = new Vector4(225f, -194f, 443f, 348f);
		if (Table != null)
		{
			Table.transform.localPosition = new Vector3(13f, -25f, -10f);
			// repositionNow makes the table lay out its newly added cells again.
			Table.repositionNow = true;
		}

        // CANDO disables the button, COMPLETE or NONE enables it, and any other state leaves it as
        // it was.
        if (NetData.player.quest[id] == StateData.questState.CANDO)
        {
            But.isEnabled = false;
        }
        else if (NetData.player.quest[id] == StateData.questState.COMPLETE || NetData.player.quest[id] == StateData.questState.NONE)
        {
            But.isEnabled = true;
        }
	}
}
