/*
 * Holds ranking data and rebuilds the rank list from it whenever the Instance_Rank_Refresh UI
 * event fires. Refresh clears the grid, clones one Instance_RankCell per RankInfo entry named by
 * its index, lets each cell read its own row by that index, then flags the grid for layout. Awake
 * does not hide this object and Init does nothing, so an opened group shows whatever the last
 * Refresh built until Close clears it.
 */
using UnityEngine;
using System.Collections.Generic;

public class Instance_RankGroup : MonoBehaviour
{
    /// <summary>
    /// One ranking row: a reward item id (0 or less means none is shown) and the players sharing
    /// the row.
    /// </summary>
    public struct sRank_Info
    {
        public int ItemID;
        public byte ItemCount;
        public List<sRank_PlayerInfo> Player;
    }
    public struct sRank_PlayerInfo
    {
        public string Name;
        public short Lv;
        public short Class;
        public int FightPoint;
    }
    
    //==Logic==//

    public static Instance_RankGroup Instance;
    public UIGrid Grid;
    public Instance_RankCell RankCell;
    /// <summary>
    /// This must be set before Refresh runs, as it is not assigned in this class. Row i is shown by
    /// the cell named i.
    /// </summary>
    public static List<sRank_Info> RankInfo;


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

    }
    public void Clear()
    {
        // Children are collected first because DestroyImmediate removes each one at once and would
        // shift indices.
        if (Grid.transform.childCount > 0)
        {
            List<Transform> tmpList = new List<Transform>();
            for (int i = 0; i < Grid.transform.childCount; ++i)
            {
                tmpList.Add(Grid.transform.GetChild(i));
            }
            for (int i = 0; i < tmpList.Count; ++i)
            {
                GameObject.DestroyImmediate(tmpList[i].gameObject);
            }
            tmpList.Clear();
            tmpList = null;
        }
    }

    void Awake()
    {
        Instance = this;

        UIManager.AddEvent(UIManager.UIEvent.Instance_Rank_Refresh, Refresh);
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



    public void Refresh(Message msg = null)
    {
        Clear();
        for (int i = 0; i < RankInfo.Count; ++i)
        {
            GameObject cloneObj = GameObject.Instantiate(RankCell.gameObject) as GameObject;
            if (cloneObj != null)
            {
                cloneObj.name = "" + i;
                Instance_RankCell tmpCell = cloneObj.GetComponent<Instance_RankCell>();
                if (tmpCell != null)
                {
                    tmpCell.Reset(i);
                }
                cloneObj.transform.parent = Grid.transform;
                cloneObj.transform.localScale = Vector3.one;
                cloneObj.transform.localPosition = Vector3.zero;
            }
        }
        Grid.repositionNow = true;
    }


}
