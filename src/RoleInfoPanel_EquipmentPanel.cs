/*
 * Shows the player's worn equipment, combat stats, currencies, a bag grid filtered by tab and a 3D
 * role model, all read from NetData.player and XmlData templates. Open and Close go through
 * SetShow, which acts only when visibility changes. Showing runs Init, which checks the first tab
 * box and rebuilds everything for the All tab. Hiding destroys the bag cells and the model before
 * deactivating. Start subscribes NetRefresh to package updates, and each update rebuilds the same
 * three parts while the panel is visible, keeping the last chosen tab.
 */
using System.Collections.Generic;
using UnityEngine;
using StateData;
using System;

public class RoleInfoPanel_EquipmentPanel : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake and read by RoleInfoPanel_EquipmentPanelControl to rebuild the bag after
    /// tidying.
    /// </summary>
    public static RoleInfoPanel_EquipmentPanel Instance;

    /// <summary>
    /// Indexed in step with EquipType as rebuilt by RefreshEquipment: slot i shows the icon and
    /// quality frame of the item worn in EquipType[i], so both arrays need at least eight entries.
    /// </summary>
    public UISprite[] EquipIcon;
    public UISprite[] EquipQuality;

    /// <summary>
    /// Seven title labels filled in Start, paired by index with the seven DataText values written
    /// by RefreshData.
    /// </summary>
    public UILabel[] DataTitle;
    public UILabel[] DataText;

    public UILabel CapacityTitle;
    public UILabel Capacity;

    public GameObject ItemCell;

    /// <summary>
    /// Tab check boxes; Init only checks CB[0], which starts the panel on the All tab.
    /// </summary>
    public UICheckbox[] CB;
    /// <summary>
    /// Overwritten by each visible RefreshEquipment call with a fixed eight-slot order, so any
    /// value set in the inspector is replaced.
    /// </summary>
    public StateData.equipType[] EquipType;

    public UIPanel ScrollPanel;
    public UIGrid Grid;
    /// <summary>
    /// Created lazily by Clear, which RefreshBag calls first, so it is never null when RefreshBag
    /// adds cells.
    /// </summary>
    List<GameObject> NodeList;

    /// <summary>
    /// Selects which bag view RefreshBag builds; Ignore matches no case there, so it produces an
    /// empty grid.
    /// </summary>
    public enum eItemType
    {
        Ignore = 0,  //省略
        All,         //全部
        Item,        //物品
        Equip,       //装备
        Task,        //任务
    }

    /// <summary>
    /// Last tab passed to RefreshBag, reused by NetRefresh and by the Arrange button so refreshes
    /// stay on the current tab.
    /// </summary>
    public eItemType ItemType;
    
    public UILabel Money1;
    public UILabel Money2;
    public UILabel Money3;
    public UILabel Money4;

    public UILabel But1Text;
    public UILabel But2Text;

    //3d模型
    public GameObject ModelPanel;
    public RoleInfo_ModelRoleControl ModelRoleContorl;

    /// <summary>
    /// Acts only on a real change: calling it with true while already shown does not run Init
    /// again, and calling it with false while hidden does nothing.
    /// </summary>
    public void SetShow(bool bValue)
    {
        if (bValue && GetShow() == false)
        {
            gameObject.SetActive(bValue);
            Init();
        }
        else if (bValue == false && GetShow())
        {
            // Cells and model are destroyed before deactivating, so a later show rebuilds them
            // from scratch.
            Clear();
            ClearModel();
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


    /// <summary>
    /// Runs after the object is active, which matters because RefreshEquipment returns early while
    /// the panel is hidden.
    /// </summary>
    public void Init()
    {
        CB[0].isChecked = true;

        Refresh(eItemType.All);
    }

    /// <summary>
    /// Removes bag cells in two passes: first the cells tracked in NodeList, then whatever children
    /// remain under the grid, so untracked children go too. DestroyImmediate takes them out of the
    /// hierarchy at once, so the cells RefreshBag adds next are the grid's only children when it
    /// repositions.
    /// </summary>
    public void Clear()
    {
        if (NodeList == null)
        {
            NodeList = new List<GameObject>();
        }

        for (int i = 0; i < NodeList.Count; i++)
        {
            DestroyImmediate(NodeList[i]);
            NodeList[i] = null;
        }
        NodeList.Clear();


        // After the first pass the list is reused as scratch storage for the remaining grid
        // children, and it is emptied again at the end.
        for(int i = 0;i < Grid.transform.childCount;i++)
        {
            NodeList.Add(Grid.transform.GetChild(i).gameObject);
        }

        for (int i = 0; i < NodeList.Count; i++)
        {
            DestroyImmediate(NodeList[i]);
            NodeList[i] = null;
        }
        NodeList.Clear();
    }

    //删除模型
    void ClearModel()
    {
        // Children are copied into a list before being destroyed, because DestroyImmediate
        // detaches each child at once and would shift the indices of a loop running over
        // childCount.
        if (ModelPanel.transform.childCount > 0)
        {
            List<Transform> TempList = new List<Transform>();

            for (int i = 0; i < ModelPanel.transform.childCount; i++)
            {
                Transform trans = ModelPanel.transform.GetChild(i);
                if (trans != null)
                {
                    TempList.Add(trans);
                }
            }

            for (int i = 0; i < TempList.Count; i++)
            {
                DestroyImmediate(TempList[i].gameObject);
            }

            TempList.Clear();
            TempList = null;
        }
    }

    void Awake()
    {
        Instance = this;
    }

    // Use this for initialization
    void Start()
    {
        // NetRefresh receives Refresh_PackageInfo events for the panel's lifetime, but it returns
        // early while the panel is hidden.
        UIManager.AddEvent(UIManager.UIEvent.Refresh_PackageInfo, NetRefresh);

        // Title i gets language id -92119 - i, so the seven labels take ids -92119 down to -92125,
        // the same ids RoleInfo_BasicInfoPanel uses for its second attribute group.
        for (int i = 0; i < 7; i++)
        {
            DataTitle[i].text = LBTool.GetLanguage((-92119 - i));
        }

        But1Text.text = LBTool.GetLanguage(-92255);
        But2Text.text = LBTool.GetLanguage(-92256);
        CapacityTitle.text = LBTool.GetLanguage(-92250);
    }

    // Update is called once per frame
    void Update()
    {

    }
    void LateUpdate()
    {
    
    }

    /// <summary>
    /// Unlike Refresh, this keeps the current ItemType and passes false, so InitScrollBar is not
    /// called and the scroll bar is left as it is.
    /// </summary>
    public void NetRefresh(Message msg = null)
    {
        if (GetShow() == false)
        {
            return;
        }

        RefreshEquipment();
        RefreshData();
        RefreshBag(ItemType, false);
    }

    /// <summary>
    /// With no argument Type is Ignore, so the bag grid ends up empty and ItemType becomes Ignore;
    /// callers that want a bag view pass a tab.
    /// </summary>
    public void Refresh(eItemType Type = eItemType.Ignore)
    {
        RefreshEquipment();
        RefreshData();
        RefreshBag(Type);
    }

    /// <summary>
    /// Returns while hidden, so neither the slots nor the model are touched until the panel is
    /// shown.
    /// </summary>
    public void RefreshEquipment()
    {
        if (GetShow() == false)
        {
            return;
        }


        // Slot index i of EquipIcon and EquipQuality shows the item worn in EquipType[i].
        EquipType = new equipType[8];
        EquipType[0] = equipType.HELMET;     //头盔
        EquipType[1] = equipType.COAT;       //衣服
        EquipType[2] = equipType.RING;       //戒指
        EquipType[3] = equipType.SHOE;       //鞋子
        EquipType[4] = equipType.WEAPON;     //武器
        EquipType[5] = equipType.NECKLACE;   //项链
        EquipType[6] = equipType.WAISTBAND;  //腰带
        EquipType[7] = equipType.CRYSTAL;    //宝石

        for (int i = 0; i < 8; i++)
        {
            // A slot counts as empty both when nothing is worn there and when the worn item id has
            // no template; both cases hide the icon and frame and name the slot's parent "0".
            if (NetData.player.equip.ContainsKey(EquipType[i]))
            {
                StateData.pBag equip = NetData.player.equip[EquipType[i]];

                if (XmlData.itemTemplate.ContainsKey(equip.itemid))
                {
                    EquipIcon[i].gameObject.SetActive(true);
                    LBTool.SetIcon(EquipIcon[i], XmlData.itemTemplate[equip.itemid].icon);
                    EquipIcon[i].MakePixelPerfect();
                    // Scale and position are set after MakePixelPerfect, so every icon ends up 60
                    // by 60 whatever the sprite's own size.
                    EquipIcon[i].transform.localScale = new Vector3(60, 60, 1);
                    EquipIcon[i].transform.localPosition = new Vector3(0, 0, -10);

                    SetQuality(EquipQuality[i], equip.quality);

                    // The slot's parent object carries the worn item's fid as its name.
                    EquipIcon[i].transform.parent.gameObject.name = "" + equip.fid;

                }
                else
                {
                    EquipIcon[i].gameObject.SetActive(false);
                    EquipQuality[i].gameObject.SetActive(false);
                    EquipIcon[i].transform.parent.gameObject.name = "0";
                }
            }
            else
            {
                EquipIcon[i].gameObject.SetActive(false);
                EquipQuality[i].gameObject.SetActive(false);
                EquipIcon[i].transform.parent.gameObject.name = "0";
            }

        }

        // The previous model is destroyed first, so ModelPanel holds only the new one.
        ClearModel();

        //显示3d模型
        Transform model = InstanceManager.InstanceTemp(NetData.player.roleID, gameType.ROLE, ModelPanel.transform);

        // Handing the model to ModelRoleContorl lets drags on the panel rotate it.
        ModelRoleContorl.Model = model;

        model.localPosition = new Vector3(0, 0, -50);
        model.localScale = new Vector3(240, 240, 240);

        // Turned 180 degrees about Y on top of the rotation InstanceTemp gave it.
        model.Rotate(new Vector3(0, 180, 0));

        ModelPanel.transform.localPosition = new Vector3(-475, -40, 1);

    }

    public void RefreshData()
    {
        // HP and MP are read straight from the dictionary and the label keeps its old
        // text if missing; the rest go through GetAttr, which gives 0 instead.
        if (NetData.player.basicAttribute.ContainsKey(pAttribute.HP))
        {
            DataText[0].text = "" + (int)(NetData.player.basicAttribute[pAttribute.HP]);
        }

        if (NetData.player.basicAttribute.ContainsKey(pAttribute.MP))
        {
            DataText[1].text = "" + (int)(NetData.player.basicAttribute[pAttribute.MP]);
        }

        // GetAttr is reached through RoleInfo_BasicInfoPanel.Instance, so that panel must have run
        // Awake before these lines execute, or they throw.
        DataText[2].text = "" + (int)RoleInfo_BasicInfoPanel.Instance.GetAttr(pAttribute.ATTACK);
        DataText[3].text = "" + (int)RoleInfo_BasicInfoPanel.Instance.GetAttr(pAttribute.MAG_ATT);
        DataText[4].text = "" + (int)RoleInfo_BasicInfoPanel.Instance.GetAttr(pAttribute.DEF);
        DataText[5].text = "" + (int)RoleInfo_BasicInfoPanel.Instance.GetAttr(pAttribute.MAG_DEF);
        DataText[6].text = "" + (int)RoleInfo_BasicInfoPanel.Instance.GetAttr(pAttribute.SPEED);



        Money1.text = NetData.player.gold.ToString();
        Money2.text = NetData.player.money.ToString();
        Money3.text = NetData.player.bindGlod.ToString();
        Money4.text = NetData.player.bindMoney.ToString();
    }




    /// <summary>
    /// Always starts with Clear, which also guarantees that NodeList exists, then builds cells for
    /// the chosen tab.
    /// </summary>
    public void RefreshBag(eItemType Type, bool bReposition = true)
    {
        Clear();

        ItemType = Type;

        int nTemp = 0;
        int nCount = 0;

        switch (ItemType)
        {
            // The All tab creates baglimit + 5 cells named by index without looking at the bag
            // contents; with baglimit 40 that is 45 cells named 0 to 44.
            case eItemType.All:
                {
                    for (short i = 0; i < NetData.player.baglimit + 5; i++)
                    {
                        GameObject go = Instantiate(ItemCell) as GameObject;

                        go.name = "" + i;

                        RoleInfoPanel_BagCell script = go.GetComponent<RoleInfoPanel_BagCell>();
                        if (script != null)
                        {
                            script.SetData(Type);
                        }

                        go.transform.parent = Grid.transform;
                        go.transform.localScale = Vector3.one;
                        go.transform.localPosition = new Vector3(0, 0, -10);
                        NodeList.Add(go);
                    }

                    break;
                }

            // Finds the highest slot in 0..baglimit-1 holding an equip item to size the grid.
            case eItemType.Equip:
                {
                    nTemp = 0;
                    for (short i = 0; i < NetData.player.baglimit; i++)
                    {
                        if (NetData.player.bag.ContainsKey(i))
                        {
                            if (XmlData.itemTemplate.ContainsKey(NetData.player.bag[i].itemid))
                            {
                                if (XmlData.itemTemplate[NetData.player.bag[i].itemid].typeB == StateData.Item_Btype.Equip)
                                {
                                    // Keeps the last match, so nTemp ends one past the highest
                                    // equip slot; with equip items in slots 3 and 12 it ends at
                                    // 13, which gives the minimum of 20 cells.
                                    nTemp = i + 1;
                                }
                            }

                        }
                    }


                    nCount = 0;
                    // At least 20 cells; above 20 the count is padded to a multiple of 5. For 23:
                    // 5 - 23%5 = 2, giving 25. An exact multiple still gets a full extra
                    // row: 25 gives 30.
                    if (nTemp > 20)
                    {
                        nCount = (5 - nTemp % 5) + nTemp;
                    }
                    else
                    {
                        nCount = 20;
                    }

                    // Cells are matched by slot index i, not by position among equip items, so
                    // nCount reaches past the highest equip slot, while non-equip slots below
                    // nCount show as Empty.
                    for (short i = 0; i < nCount; i++)
                    {
                        bool bEmpty = true;

                        GameObject go = Instantiate(ItemCell) as GameObject;

                        if (NetData.player.bag.ContainsKey(i))
                        {
                            if (XmlData.itemTemplate.ContainsKey(NetData.player.bag[i].itemid))
                            {
                                if (XmlData.itemTemplate[NetData.player.bag[i].itemid].typeB == StateData.Item_Btype.Equip)
                                {
                                    go.name = "" + i;
                                    bEmpty = false;
                                }
                            }
                        }

                        if (bEmpty)
                        {
                            go.name = "Empty";
                        }

                        RoleInfoPanel_BagCell script = go.GetComponent<RoleInfoPanel_BagCell>();
                        if (script != null)
                        {
                            script.SetData(Type);
                        }

                        go.transform.parent = Grid.transform;
                        go.transform.localScale = Vector3.one;
                        go.transform.localPosition = new Vector3(0, 0, -10);
                        NodeList.Add(go);
                    }
                    break;
                }

            // Same sizing and naming as the Equip tab, but it matches items whose template typeB
            // is Medicine.
            case eItemType.Item:
                {
                    nTemp = 0;
                    for (short i = 0; i < NetData.player.baglimit; i++)
                    {
                        if (NetData.player.bag.ContainsKey(i))
                        {
                            if (XmlData.itemTemplate.ContainsKey(NetData.player.bag[i].itemid))
                            {
                                if (XmlData.itemTemplate[NetData.player.bag[i].itemid].typeB == StateData.Item_Btype.Medicine)
                                {
                                    nTemp = i + 1;
                                }
                            }

                        }
                    }

                    nCount = 0;
                    if (nTemp > 20)
                    {
                        nCount = (5 - nTemp % 5) + nTemp;
                    }
                    else
                    {
                        nCount = 20;
                    }

                    for (short i = 0; i < nCount; i++)
                    {
                        bool bEmpty = true;

                        GameObject go = Instantiate(ItemCell) as GameObject;

                        if (NetData.player.bag.ContainsKey(i))
                        {
                            if (XmlData.itemTemplate.ContainsKey(NetData.player.bag[i].itemid))
                            {
                                if (XmlData.itemTemplate[NetData.player.bag[i].itemid].typeB == StateData.Item_Btype.Medicine)
                                {
                                    go.name = "" + i;
                                    bEmpty = false;
                                }
                            }
                        }

                        if (bEmpty)
                        {
                            go.name = "Empty";
                        }

                        RoleInfoPanel_BagCell script = go.GetComponent<RoleInfoPanel_BagCell>();
                        if (script != null)
                        {
                            script.SetData(Type);
                        }

                        go.transform.parent = Grid.transform;
                        go.transform.localScale = Vector3.one;
                        go.transform.localPosition = new Vector3(0, 0, -10);
                        NodeList.Add(go);
                    }
                    break;
                }
            // Reads bagTask instead of bag and counts any slot whose item has a template, with no
            // typeB filter; the scan still stops at baglimit.
            case eItemType.Task:
                {
                    nTemp = 0;
                    for (short i = 0; i < NetData.player.baglimit; i++)
                    {
                        if (NetData.player.bagTask.ContainsKey(i))
                        {
                            if (XmlData.itemTemplate.ContainsKey(NetData.player.bagTask[i].itemid))
                            {
                                nTemp = i + 1;
                            }
                        }
                    }

                    nCount = 0;
                    if (nTemp > 20)
                    {
                        nCount = (5 - nTemp % 5) + nTemp;
                    }
                    else
                    {
                        nCount = 20;
                    }

                    for (short i = 0; i < nCount; i++)
                    {
                        bool bEmpty = true;

                        GameObject go = Instantiate(ItemCell) as GameObject;

                        if (NetData.player.bagTask.ContainsKey(i))
                        {
                            if (XmlData.itemTemplate.ContainsKey(NetData.player.bagTask[i].itemid))
                            {
                                go.name = "" + i;
                                bEmpty = false;
                            }
                        }

                        if (bEmpty)
                        {
                            go.name = "Empty";
                        }

                        RoleInfoPanel_BagCell script = go.GetComponent<RoleInfoPanel_BagCell>();
                        if (script != null)
                        {
                            script.SetData(Type);
                        }

                        go.transform.parent = Grid.transform;
                        go.transform.localScale = Vector3.one;
                        go.transform.localPosition = new Vector3(0, 0, -10);
                        NodeList.Add(go);
                    }
                    break;
                }
        }

        // NetRefresh passes false here, so a package update does not reset the scroll bar.
        if (bReposition)
        {
            ScrollPanel.GetComponent<ResetScrollBar>().InitScrollBar();
        }

        // Setting repositionNow makes NGUI's UIGrid lay out its children again.
        Grid.repositionNow = true;
        // Counts entries in the main bag on every tab, including the Task tab, whose cells come
        // from bagTask.
        Capacity.text = NetData.player.bag.Count + "/" + NetData.player.baglimit;
    }

    /// <summary>
    /// WHITE hides the frame, and each other listed quality shows its own frame sprite at 80 by 80,
    /// shifted 2 units left. A quality not in the switch leaves the frame as the previous refresh
    /// left it.
    /// </summary>
    void SetQuality(UISprite spr, StateData.Quality qua)
    {
        if (spr == null)
        {
            return;
        }

        switch (qua)
        {
            case Quality.WHITE:
                {
                    spr.gameObject.SetActive(false);
                    break;
                }
            case Quality.GREEN:
                {
                    spr.gameObject.SetActive(true);
                    LBTool.SetIcon(spr, "icondi_zhuangbeilv");
                    spr.transform.localScale = new Vector3(80, 80, 1);
                    spr.transform.localPosition = new Vector3(-2, 0, 0);

                    break;
                }
            case Quality.BLUE:
                {
                    spr.gameObject.SetActive(true);
                    LBTool.SetIcon(spr, "icondi_zhuangbeilan");
                    spr.transform.localScale = new Vector3(80, 80, 1);
                    spr.transform.localPosition = new Vector3(-2, 0, 0);
                    break;
                }
            case Quality.PURPLE:
                {
                    spr.gameObject.SetActive(true);
                    LBTool.SetIcon(spr, "icondi_zhuangbeizi");
                    spr.transform.localScale = new Vector3(80, 80, 1);
                    spr.transform.localPosition = new Vector3(-2, 0, 0);
                    break;
                }
            case Quality.ORANGE:
                {
                    spr.gameObject.SetActive(true);
                    LBTool.SetIcon(spr, "icondi_zhuangbeicheng");
                    spr.transform.localScale = new Vector3(80, 80, 1);
                    spr.transform.localPosition = new Vector3(-2, 0, 0);

                    break;
                }
        }
    }

}
