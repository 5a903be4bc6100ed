/*
 * Shows one cell for each online-time award in XmlData.onlineAward, where each key is read as a
 * number of seconds since the game started. The cells are built once, on the first SetShow(true)
 * while an award is unclaimed. Each cell's name is set to its award key, and UpdateRes and the
 * reward button handler parse that name back to find the award. UpdateRes refreshes the countdowns
 * every 15 frames while the panel is active, and also runs on the OnlineTimeReward_Refresh UI
 * event.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class OnlineTimeRewardPanel : MonoBehaviour
{
    public GameObject mObjCellModel;
    public GameObject mObjItemCellModel;

    /// <summary>
    /// Holds the instantiated reward cells in the order the dictionary was enumerated.
    /// </summary>
    List<GameObject> m_ListCell;        // 奖励容器cell
    /// <summary>
    /// Stays true until the first SetShow(true) that builds the cells, so LoadRes runs only once.
    /// </summary>
    bool m_bLoad;                       // 是否第一次加载
    public static OnlineTimeRewardPanel Instance;

	public void Awake()
    {
        // Later instances overwrite this static reference.
        Instance = this;
        m_bLoad = true;
        m_ListCell = new List<GameObject>();

        // add event
        UIManager.AddEvent(UIManager.UIEvent.OnlineTimeReward_Refresh, UpdateRes);
	}

	public void Start()
    {
        // Update is not called on an inactive GameObject, so hiding the panel here stops the timer
        // refresh until SetShow activates it.
        gameObject.SetActive(false);
	}
	
	public void Update()
    {
        // Refreshes only on every 15th frame to throttle the label updates.
        if (Time.frameCount % 15 == 0)
        {
            UpdateRes(null);
        }
	}

    public void SetShow(bool bValue)
    {
        // If every award is already received, the panel stays hidden and a message is shown
        // instead.
        if (CheckOnlineAward())
        {
            if (bValue && m_bLoad)
            {
                // Cells are built on the first show only and are reused on later shows.
                LoadRes();
                m_bLoad = false;
            }

            gameObject.SetActive(bValue);
        }
        else
        {
            gameObject.SetActive(false);
            LBTool.ShowHeadInfo(LBTool.GetLanguage(-100000), false);
        }
    }

    public bool GetShow()
    {
        return gameObject.activeSelf;
    }

    /// <summary>
    /// 清除奖励cell
    /// </summary>
    void ClearData()
    {
        // clear cell
        foreach (GameObject objTmp in m_ListCell)
        {
            // After this the list is empty, so UpdateRes logs an error until cells are added
            // again.
            Destroy(objTmp);
        }
        m_ListCell.Clear();
    }

    public void LoadRes()
    {
        if (XmlData.onlineAward == null)
        {
            Debug.Log("XmlData.onlineAward == null");
            return;
        }

        int index = 0;
        foreach (KeyValuePair<int, XmlData.s_Award> kvp in XmlData.onlineAward)
        {
            XmlData.s_Award ad;
            ad = kvp.Value;

            GameObject obj = Instantiate(mObjCellModel) as GameObject;
            // The key is kept in the name so it can be parsed back later.
            obj.name = kvp.Key.ToString();

            obj.transform.parent = gameObject.transform.FindChild("ScrollPanel/Grid");
            obj.transform.localScale = Vector3.one;
            obj.transform.localPosition = new Vector3(0.0f, 0.0f, -10.0f);

            // 激活
            obj.SetActive(true);

            // 创建Cell
            Transform cell = obj.transform;
            // The title number counts from 1 in enumeration order, not by key.
            cell.FindChild("RewardTitle_Label").GetComponent<UILabel>().text = LBTool.GetLanguage(-92224) + (index + 1).ToString();
            // Integer division turns seconds into minutes, so a key of 90 shows 1.
            cell.FindChild("RewardConditionsTip_Label").GetComponent<UILabel>().text = LBTool.GetLanguage(-92226) + (kvp.Key / 60) + LBTool.GetLanguage(-92227);
            cell.FindChild("TimeCount_Label").GetComponent<UILabel>().text = "00:00:00";
            cell.FindChild("Reward_ImageBtn").GetComponent<ImageButton>().isEnabled = false;
            // Expects itemNum to run parallel to itemId, with at most five slots named 0 to 4.
            for (int i = 0; i < ad.itemId.Count; ++i)
            {
                cell.FindChild("UIGuid_GameObject/RewardItemCell_" + i).GetComponent<MyBagItem>().itemID = ad.itemId[i];
                cell.FindChild("UIGuid_GameObject/RewardItemCell_" + i).GetComponent<MyBagItem>().itemNum = ad.itemNum[i];
                UIEventListener.Get(cell.FindChild("UIGuid_GameObject/RewardItemCell_" + i).gameObject).onClick += OnClickItemBtn;
            }

            // 隐藏没有用到的
            for (int i = ad.itemId.Count; i < 5; ++i)
            {
                cell.FindChild("UIGuid_GameObject/RewardItemCell_" + (i)).gameObject.SetActive(false);
            }
            
            // update info
            cell.FindChild("UIGuid_GameObject").GetComponent<UIGrid>().repositionNow = true;

            // add click event
            UIEventListener.Get(cell.FindChild("Reward_ImageBtn").gameObject).onClick += this.OnClickRewardImgBtn;
            
            m_ListCell.Add(obj);
            index += 1;
        }

        gameObject.transform.FindChild("ScrollPanel/Grid").GetComponent<UIGrid>().repositionNow = true;     // update info
    }

    public void UpdateRes(Message msg)
    {
        // This happens if the refresh event arrives before LoadRes has built any cells.
        if(m_ListCell.Count == 0)
        {
            Debug.LogError("Error: OnlineTimeRewardPanel.cs -> UpdateRes");
            return;
        }

        for (int i = 0;i < m_ListCell.Count;++i)
        {
            GameObject cell = m_ListCell[i];
            // Parses the cell name back to its award key to look up the received flag.
            if(XmlData.onlineAward[Convert.ToInt32(cell.name)].bRecived)
            {
                cell.transform.FindChild("Reward_ImageBtn").GetComponent<ImageButton>().isEnabled = false;
                cell.transform.FindChild("Reward_ImageBtn/Name_Label").GetComponent<UILabel>().text = LBTool.GetLanguage(-100001);
                cell.transform.FindChild("TimeCount_Label").GetComponent<UILabel>().text = LBTool.GetLanguage(-100001);
            }
            else
            {
                // Gives the remaining milliseconds. For example, key 300 at 120.5 s gives 300000 −
                // 120500 = 179500.
                long lRemainTime = Convert.ToInt64(cell.name) * 1000 - Convert.ToInt64(Time.realtimeSinceStartup * 1000);
                // An award that is less than a second away, or already overdue, counts as
                // claimable.
                if (lRemainTime <= 1000)
                {
                    cell.transform.FindChild("TimeCount_Label").GetComponent<UILabel>().text = LBTool.GetLanguage(-100002);
                    cell.transform.FindChild("Reward_ImageBtn").GetComponent<ImageButton>().isEnabled = true;
                }
                else
                {
                    cell.transform.FindChild("TimeCount_Label").GetComponent<UILabel>().text = LBTool.FormatTime(lRemainTime);
                    cell.transform.FindChild("Reward_ImageBtn").GetComponent<ImageButton>().isEnabled = false;
                }

                cell.transform.FindChild("Reward_ImageBtn/Name_Label").GetComponent<UILabel>().text = LBTool.GetLanguage(-92221);
            }
        }
    }

    void OnClickRewardImgBtn(GameObject obj)
    {
        List<int> surpassIds = new List<int>();
        // The button's parent is the cell, and its name is the award key.
        surpassIds.Add(int.Parse(obj.transform.parent.name));       // 保存奖励key
        NetWorkManager.Send_DailyRewardSelect(2, surpassIds, null);

        surpassIds.Clear();
        surpassIds = null;
    }

    void OnClickItemBtn(GameObject obj)
    {
        int itemId = obj.GetComponent<MyBagItem>().itemID;

        // show tips
        GameUITips.Instance.ShowTips(itemId, new List<StateData.TipsButtonType>(){StateData.TipsButtonType.None});
    }

    // close
    public void OnClickClose(GameObject obj)
    {
        // Goes through SetShow, which still checks CheckOnlineAward before hiding the panel.
        SetShow(false);
    }

    /// <summary>
    /// 判断是否有奖励未领取
    /// </summary>
    /// <returns></returns>
    bool CheckOnlineAward()
    {
        // Returns true at the first unclaimed award, and false for an empty dictionary.
        foreach(KeyValuePair<int, XmlData.s_Award> kvp in XmlData.onlineAward)
        {
            XmlData.s_Award ad = kvp.Value;

            if(!ad.bRecived)
            {
                return true;
            }
        }

        return false;
    }
}
