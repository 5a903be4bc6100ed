/*
 * Builds the scrollable grid of items that need repair and the lists NewFixPanel reads for costs.
 * RefreshBag clears old cells, then for type 1 (worn equipment) or type 2 (bag equipment) creates
 * one NodeCell per item whose durability is more than 2 below its current maximum. Each cell is
 * named after its id and recorded in IDList and DataList. Empty padding cells follow, then layout,
 * NewFixPanel's tip and cost, and the money and stone counters are reset. A Refresh_PackageInfo
 * event rebuilds the grid while it is visible.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
public class NewFixPanel_BagGroup : MonoBehaviour
{
    public static NewFixPanel_BagGroup Instance;

    public UIPanel ScrollPanel;
    public UIGrid Grid;

    public GameObject NodeCell;
    public List<GameObject> NodeList;

    public Transform FixBut;
    public Transform FixAllBut;

    public UILabel Money;


    /// <summary>
    /// IDList and DataList run in parallel: index i in each refers to the same repairable item.
    /// Padding cells are added to neither list.
    /// </summary>
    public List<System.Int16> IDList;
    public List<StateData.pBag> DataList;

    /// <summary>
    /// The minimum number of cells in the grid. Missing ones are filled with Empty cells.
    /// </summary>
    const int EQUIP_NUM = 20;

    /// <summary>
    /// The last type passed to RefreshBag, reused when a network refresh rebuilds the grid.
    /// </summary>
    int BagType;

    #region Operate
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
    /// <summary>
    /// The id is an item fid, used to pre-select the matching equipment cell.
    /// </summary>
    public void Open(int id)
    {
        gameObject.SetActive(true);
        RefreshBag(1, id);
    }
    public void Close()
    {
        // Clear runs here and again inside SetShow(false) when the group is visible. The second
        // pass finds nothing left to destroy.
        Clear();
        SetShow(false);
    }
    public void Init()
    {
        RefreshBag(1, -1);
    }
    /// <summary>
    /// Creates the lists if they are null, destroys the tracked cells, then destroys any remaining
    /// Grid children. Children are collected before destroying, because DestroyImmediate changes
    /// childCount during the loop.
    /// </summary>
    public void Clear()
    {
        if (NodeList == null)
        {
            NodeList = new List<GameObject>();
        }
        for (int i = 0; i < NodeList.Count; ++i)
        {

            DestroyImmediate(NodeList[i]);
            NodeList[i] = null;
        }

        NodeList.Clear();

        for (int i = 0; i < Grid.transform.childCount; ++i)
        {
            NodeList.Add(Grid.transform.GetChild(i).gameObject);
        }
        for (int i = 0; i < NodeList.Count; ++i)
        {
            DestroyImmediate(NodeList[i]);
            NodeList[i] = null;
        }
        NodeList.Clear();
        if (IDList == null)
        {
            IDList = new List<short>();
        }
        IDList.Clear();
        if (DataList == null)
        {
            DataList = new List<StateData.pBag>();
        }
        DataList.Clear();
    }
    #endregion

    #region MonoBehavior
    void Awake()
    {
        Instance = this;

    }
    void Start()
    {
        // The handler ignores events while the group is hidden.
        UIManager.AddEvent(UIManager.UIEvent.Refresh_PackageInfo, NetRefreshBag);


    }
    void Update()
    {
    }

    void LateUpdate()
    {
    }
    #endregion
    public void NetRefreshBag(Message msg = null)
    {
        if (!GetShow())
        {
            return;
        }
        // The rebuild uses the default focus of -1, so any pre-selected cell is not re-selected.
        RefreshBag(BagType);
    }
    public void RefreshBag(int Type, int FocusEquipmentId = -1)
    {
        int nID = -1;
        Clear();
        BagType = Type;


        // A Type other than 1 or 2 only clears the grid and refreshes the counters.
        if (Type == 1)
        {
            NewFixPanel.Instance.FixItemType = NewFixPanel.eFixItemType.Equip;
            int Count = 0;
            foreach (StateData.equipType iID in NetData.player.equip.Keys)
            {
                StateData.pBag bag = NetData.player.equip[iID];

                int id = bag.itemid;

                if (XmlData.itemTemplate.ContainsKey(id))
                {
                    int FixMax = UIDataShare.GetNowDurable(bag);
                    // Listed only when at least 3 durability points are missing. With a maximum of
                    // 100, durability 97 is listed (97 < 98) and 98 is not.
                    if (bag.nDurableValue < FixMax - 2)
                    {
                        GameObject obj;
                        obj = Instantiate(NodeCell) as GameObject;
                        if (obj != null)

                        {
                            Count++;
                            // The cell name is the equipType's byte value. BagCell and SetTip
                            // parse it back.
                            obj.name = string.Empty + (byte)iID;
                            NewFixPanel_BagCell temp = obj.gameObject.GetComponentInChildren<NewFixPanel_BagCell>();
                            if (temp != null)
                            {
                                // Focus is matched by fid. nID becomes that item's equipType, so
                                // ResetCost shows its single cost; without a match, nID stays -1
                                // and the summary is shown.
                                if (FocusEquipmentId == bag.fid)
                                {
                                    nID = (int)(byte)iID;
                                    temp.ResetData(true);
                                }
                                else
                                {
                                    temp.ResetData(); ;
                                }
                            }

                            obj.transform.parent = Grid.transform;
                            obj.transform.localScale = Vector3.one;
                            obj.transform.localPosition = new Vector3(0, 0, -10);

                            NodeList.Add(obj);
                            IDList.Add((short)(byte)iID);
                            DataList.Add(bag);
                        }

                    }
                }


            }
            // Pads the grid to 20 cells. With 20 or more items, empty is zero or negative and no
            // padding is added.
            int empty = EQUIP_NUM - Count;
            for (int i = 0; i < empty; ++i)
            {
                GameObject obj;
                obj = Instantiate(NodeCell) as GameObject;
                if (obj != null)
                {
                    obj.name = "Empty";
                    NewFixPanel_BagCell temp = obj.gameObject.GetComponentInChildren<NewFixPanel_BagCell>();
                    if (temp != null)
                    {
                        temp.ResetData();
                    }
                    obj.transform.parent = Grid.transform;
                    obj.transform.localScale = Vector3.one;
                    obj.transform.localPosition = new Vector3(0, 0, -10);

                    NodeList.Add(obj);

                }
            }

            ScrollPanel.transform.localPosition = new Vector3(190, 50, 0);
            ScrollPanel.clipRange = new Vector4(0, 0, 425, 340);
            Grid.repositionNow = true;
            NewFixPanel.Instance.ResetFixRule();
            FixBut.localPosition = new Vector3(302, -136, 0);
            FixAllBut.gameObject.SetActive(true);

            FixAllBut.localPosition = new Vector3(302, -209, 0);
			// Runs after ResetFixRule, so the cost view matches the focused item or the summary.
			NewFixPanel.Instance.ResetCost(nID);
        }
        else if (Type == 2)
        {
            NewFixPanel.Instance.FixItemType = NewFixPanel.eFixItemType.Bag;
            int Count = 0;
            foreach (short iID in NetData.player.bag.Keys)
            {
                StateData.pBag bag = NetData.player.bag[iID];

                int id = bag.itemid;

                if (XmlData.itemTemplate.ContainsKey(id))
                {
                    // Only bag items whose template type is Equip can be repaired here.
                    if (XmlData.itemTemplate[id].typeB == StateData.Item_Btype.Equip)
                    {
                        int FixMax = UIDataShare.GetNowDurable(bag);
                        if (bag.nDurableValue < FixMax - 2)
                        {
                            GameObject obj;
                            obj = Instantiate(NodeCell) as GameObject;
                            if (obj != null)
                            {
                                Count++;
                                obj.name = string.Empty + iID;
                                NewFixPanel_BagCell temp = obj.gameObject.GetComponentInChildren<NewFixPanel_BagCell>();
                                if (temp != null)
                                {
                                    temp.ResetData(false);
                                }
                                obj.transform.parent = Grid.transform;
                                obj.transform.localScale = Vector3.one;
                                obj.transform.localPosition = new Vector3(0, 0, -10);
                                NodeList.Add(obj);
                                IDList.Add(iID);
                                DataList.Add(bag);
                            }

                        }

                    }
                }
            }

            // Below 20 items the grid is padded to 20. Otherwise it is padded up to a multiple of
            // 5: 23 items give (5-3)%5 = 2 Empty cells for 25 in total, and 25 items give 0.
            int empty = 0;
            if (Count < EQUIP_NUM)
                empty = EQUIP_NUM - Count;
            else
                empty = (5 - Count % 5) % 5;
            for (int i = 0; i < empty; ++i)
            {
                GameObject obj;
                obj = Instantiate(NodeCell) as GameObject;
                if (obj != null)
                {
                    obj.name = "Empty";
                    NewFixPanel_BagCell temp = obj.gameObject.GetComponentInChildren<NewFixPanel_BagCell>();
                    if (temp != null)
                    {
                        temp.ResetData(false);
                    }
                    obj.transform.parent = Grid.transform;
                    obj.transform.localScale = Vector3.one;
                    obj.transform.localPosition = new Vector3(0, 0, -10);
                    NodeList.Add(obj);

                }
            }

            ScrollPanel.transform.localPosition = new Vector3(190, 50, 0);
            ScrollPanel.clipRange = new Vector4(0, 0, 425, 340);
            Grid.repositionNow = true;
            NewFixPanel.Instance.ResetFixRule();
            FixBut.localPosition = new Vector3(302, -166, 0);
            // Bag mode has no repair-all button. ResetCost(-1) shows only the bare titles until a
            // cell is chosen.
            FixAllBut.gameObject.SetActive(false);

            NewFixPanel.Instance.ResetCost(-1);
        }
        RefreshData();
    }

    /// <summary>
    /// Updates the gold label and the repair-stone count, showing "x0" when the player has no
    /// stone.
    /// </summary>
    public void RefreshData()
    {
        Money.text = string.Empty + NetData.player.gold;
        StateData.pBag temp = UIDataShare.GetItemWithTemplateID(NewFixPanel.StoneID);
        if (temp.itemid != NewFixPanel.StoneID)
        {
            NewFixPanel.Instance.StoneIconCount.text = "x0";
        }
        else
        {
            NewFixPanel.Instance.StoneIconCount.text = "x" + temp.count;
        }

    }
}
