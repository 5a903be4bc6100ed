/*
 * Drives a pet collection screen with two views: a paged list of pets filtered by element and
 * rarity, and a detail view for one chosen pet. The detail view shows the pet's fragment count, a
 * base info panel and the maps where the pet appears. Init switches to the list view and calls
 * RefreshPetList, which builds or reuses item objects in pages of six but fills only the first
 * page. ScrollFinish later fills the page the scroll view centres on, plus its neighbours.
 * PetMapItem.ButtonChoose calls back through the singleton to open the detail view, and
 * ButtonExitShow returns to the list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GameUIPetMap : MonoBehaviour {
    /// <summary>
    /// A page holds three rows of two items, six in all, which matches the i / 6 and i % 6
    /// arithmetic in RefreshPetList.
    /// </summary>
    private const int pageHangNum = 3;
    private const int pageLieNum = 2;
    /// <summary>
    /// Row and column spacing in local units; three rows of 180 give the 540 height used to stack
    /// pages one below another.
    /// </summary>
    private const int PageHangLength = 180;
    private const int PageLieLength = 495;
    /// <summary>
    /// Set in Awake, so Instance is null until this component has woken.
    /// </summary>
    private static GameUIPetMap mInstance;
    /// <summary>
    /// Pool of list items indexed like showList; entries past showList.Count are kept but hidden so
    /// later refreshes can reuse them.
    /// </summary>
    private List<GameObject> objList = new List<GameObject>();

    /// <summary>
    /// Pooled map-location entries for the detail view, reused and extended by RefreshPlace.
    /// </summary>
    [HideInInspector]
    public List<GameObject> place_ObjList = new List<GameObject>();
    /// <summary>
    /// One inner holder per page; its parent is the page container, which is the object that gets
    /// moved and is named with the page number.
    /// </summary>
    private List<GameObject> rootObjList = new List<GameObject>();
    /// <summary>
    /// Ids that passed the current filters, in the enumeration order of petbookTemplate's values.
    /// </summary>
    private List<int> showList = new List<int>();
    public GameObject rootList;
    public GameObject rootShow;
    public GameObject baseRoot;

    public UILabel partsNum;

    //选中项目编号.
    [HideInInspector]
    public int targetItemID;

    //选择地图.
    public GameObject place_One;
    public GameObject place_Grid;

    public UICheckbox[] attrsChoose;
    public UICheckbox[] choose;

    public GameObject one;
    public GameObject grid;

    public static GameUIPetMap Instance
    {
        get { return mInstance; }
    }

    void Awake()
    {
        mInstance = this;

        // Subscribes to fragment updates; the handler ignores events while the screen is hidden.
        UIManager.AddEvent(UIManager.UIEvent.Pet_PartsRefresh, Pet_PartsRefresh_Event);
    }

    void Start()
    {
        // Starts hidden; only SetShow(true) runs Init.
        SetShow(false);
    }

    public UICenterOnChild scrollChild;

    public void SetShow(bool bValue)
    {
        gameObject.SetActive(bValue);

        if (bValue == true)
        {
            Init();
        }
    }

    public bool GetShow()
    {
        return gameObject.activeSelf;
    }

    public void Init()
    {
        // 0 means no pet is chosen, and ButtonChange sends nothing for it.
        targetItemID = 0;
        rootList.SetActive(true);
        rootShow.SetActive(false);

        // Lets pages beyond the first be filled lazily once scrolling settles.
        scrollChild.onFinished = ScrollFinish;

        RefreshPetList();
    }

    #region list

    /// <summary>
    /// Switches to the detail view for itemID, shows owned over required fragments, prepares the
    /// base info panel and lists the maps where the pet appears.
    /// </summary>
    public void ButtonChoose(int itemID)
    {
        targetItemID = itemID;
        rootList.SetActive(false);
        rootShow.SetActive(true);

        XmlData.s_monsterTemplate temp = XmlData.monsterTemplate[itemID];

        int parts = 0;
        if (NetData.player.petPartsList.ContainsKey(temp.petFragment))
        {
            parts = NetData.player.petPartsList[temp.petFragment];
        }

        // An absent fragment key counts as 0; for example, 3 owned of 10 needed shows "3/10".
        partsNum.text = parts + "/" + temp.fraExc;

        // The panel is loaded from the Panel/BaseInline resource only when no child of that name
        // exists, so it is created once and found by name afterwards.
        Transform trans = baseRoot.transform.FindChild("BaseInline");

        if (trans == null)
        {
            GameObject pgbj = Resources.Load("Panel/BaseInline") as GameObject;
            GameObject go = GameObject.Instantiate(pgbj) as GameObject;
            go.name = "BaseInline";
            go.transform.parent = baseRoot.transform;
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = new Vector3(0, 0, -10);
            go.transform.localEulerAngles = Vector3.zero;
            trans = go.transform;
        }

        trans.GetComponent<GameUIBaseInline>().Init(itemID);

        RefreshPlace();
    }

    /// <summary>
    /// Compares owned fragments with fraExc before asking the server for the exchange; a short
    /// count shows a head message and sends nothing.
    /// </summary>
    public void ButtonChange()
    {
        XmlData.s_monsterTemplate temp = XmlData.monsterTemplate[targetItemID];

        int parts = 0;
        if (NetData.player.petPartsList.ContainsKey(temp.petFragment))
        {
            parts = NetData.player.petPartsList[temp.petFragment];
        }

        if (parts < temp.fraExc)
        {
            LBTool.ShowHeadInfo("碎片数量不足", false);
            return;
        }

        if (targetItemID != 0)
        {
            NetWorkManager.Send_PetMap_Change(targetItemID);
        }
    }

    /// <summary>
    /// Hides every pooled entry, then activates one per map whose monsterId list contains the
    /// chosen pet, creating entries when the pool is too short.
    /// </summary>
    public void RefreshPlace()
    {
        foreach (GameObject obj in place_ObjList)
        {
            obj.SetActive(false);
        }

        List<int> list = new List<int>();

        // Collects the keys of matching maps in dictionary order, which becomes the display order.
        foreach (KeyValuePair<int, XmlData.s_mapTemplate> pair in XmlData.mapTemplate)
        {
            if (pair.Value.monsterId.Contains(targetItemID))
            {
                list.Add(pair.Key);
            }
        }

        for (int i = 0; i < list.Count; i++)
        {
            GameObject temp = null;
            if (i < place_ObjList.Count)
            {
                temp = place_ObjList[i];
            }
            else
            {
                GameObject obj = GameObject.Instantiate(place_One) as GameObject;
                obj.name = i.ToString();
                obj.transform.parent = place_Grid.transform;
                obj.transform.localPosition = Vector3.zero;
                obj.transform.localScale = Vector3.one;

                temp = obj;

                place_ObjList.Add(obj);
            }

            temp.SetActive(true);
            temp.GetComponent<BaseInline_Place_Item>().Init(list[i]);
        }

        // Asks UIGrid to lay the entries out again now that their active states have changed.
        place_Grid.GetComponent<UIGrid>().repositionNow = true;
    }

    public void ButtonExit()
    {
        SetShow(false);
    }

    /// <summary>
    /// Returns to the list without rebuilding it, so the list keeps its earlier filter and scroll
    /// state.
    /// </summary>
    public void ButtonExitShow()
    {
        targetItemID = 0;
        rootList.SetActive(true);
        rootShow.SetActive(false);
    }

    /// <summary>
    /// Turning on an element filter also resets the rarity filter to its first option; the off
    /// event of the box being unchecked is ignored.
    /// </summary>
    void OnAttrsChoose(bool value)
    {
        if (value)
        {
            choose[0].isChecked = true;
            RefreshPetList();
        }
    }

    void OnChoose(bool value)
    {
        if (value)
        {
            RefreshPetList();
        }
    }

    /// <summary>
    /// Rebuilds showList from the filters, then lays items out in pages of six, reusing pooled
    /// objects first and creating pages and items only when the pool runs out.
    /// </summary>
    public void RefreshPetList()
    {
        showList.Clear();
        foreach (int id in XmlData.petbookTemplate.Values)
        {
            if (CheckBig(id))
            {
                showList.Add(id);
            }
        }

        foreach (GameObject obj in rootObjList)
        {
            // Returns every page container to the origin before the loop moves the pages in use
            // back into their slots.
            obj.transform.parent.localPosition = Vector3.zero;
        }

        foreach (GameObject obj in objList)
        {
            obj.SetActive(false);
        }
        for (int i = 0; i < showList.Count; i++)
        {
            // Page number: items 0 to 5 are page 0, and item 7 is on page 1.
            int row = i / 6;

            if (i < objList.Count)
            {
                // Only page 0 is filled here; items on other pages stay hidden until ScrollFinish
                // reaches them.
                if (row == 0)
                {
                    objList[i].GetComponent<PetMapItem>().Init(showList[i]);
                    objList[i].SetActive(true);
                }
                else
                {
                    objList[i].SetActive(false);
                }

                rootObjList[row].transform.parent.localPosition = new Vector3(0, row * -540, 0);
            }
            else
            {
                GameObject go = null;

                if (row < rootObjList.Count)
                {
                    go = rootObjList[row];
                }
                else
                {
                    // New page container, named with its page number so ScrollFinish can parse it
                    // back.
                    GameObject temp = new GameObject();
                    temp.name = row.ToString();
                    temp.transform.parent = grid.transform;
                    temp.transform.localPosition = new Vector3(0, row * -540, 0);
                    temp.transform.localScale = Vector3.one;

                    GameObject tmp = new GameObject();
                    tmp.transform.parent = temp.transform;
                    // The inner holder sits 180 above its container, and items are placed inside
                    // it.
                    tmp.transform.localPosition = new Vector3(0, 180, 0);
                    tmp.transform.localScale = Vector3.one;

                    rootObjList.Add(tmp);
                    go = tmp;
                }

                GameObject obj = GameObject.Instantiate(one) as GameObject;
                obj.name = i.ToString();
                obj.transform.parent = go.transform;
                // Two columns and three rows per page: item 10 has 10 % 2 = 0, so x = 0, and (10 %
                // 6) / 2 = 2, so y = -360.
                obj.transform.localPosition = new Vector3(PageLieLength * (i % 2), -PageHangLength * ((i % 6) / 2), 0);
                obj.transform.localScale = Vector3.one;

                if (row == 0)
                {
                    obj.GetComponent<PetMapItem>().Init(showList[i]);
                    obj.gameObject.SetActive(true);
                }

                objList.Add(obj);
            }
        }


        // Resets the scroll bar after the content size has changed.
        grid.transform.parent.GetComponent<ResetScrollBar>().InitScrollBar();
    }

    /// <summary>
    /// Runs when the centring scroll stops: fills and shows the centred page and the pages next to
    /// it, and hides every other item.
    /// </summary>
    private void ScrollFinish()
    {
        // The centred child's name is the page number given at creation, so it must stay a plain
        // integer.
        int crow = int.Parse(scrollChild.centeredObject.name);
        for (int i = 0; i < objList.Count; i++)
        {
            int row = i / 6;
            if (i < showList.Count)
            {
                // For example, with crow = 2, pages 1, 2 and 3 are filled, and page 0 is hidden.
                if (row == crow || row == (crow - 1) || row == (crow + 1))
                {
                    objList[i].GetComponent<PetMapItem>().Init(showList[i]);
                    objList[i].SetActive(true);

                    rootObjList[row].transform.parent.localPosition = new Vector3(0, row * -540, 0);
                }
                else
                {
                    objList[i].SetActive(false);
                }
            }
            else
            {
                objList[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// 属性筛选.
    /// </summary>
    /// <param name="itemID"></param>
    /// <returns></returns>
    private bool CheckBig(int itemID)
    {
        // The first checked element box decides: index 0 accepts every element, and indexes 1 to 4
        // require fire, water, wind or land; with no box checked, nothing passes.
        if (attrsChoose[0].isChecked)
        {
            return CheckSmall(itemID);
        }
        else if (attrsChoose[1].isChecked)
        {
            if (LBTool.GetMonsterElement(itemID) == StateData.PetElement.Fire)
            {
                return CheckSmall(itemID);
            }
        }
        else if (attrsChoose[2].isChecked)
        {
            if (LBTool.GetMonsterElement(itemID) == StateData.PetElement.Water)
            {
                return CheckSmall(itemID);
            }
        }
        else if (attrsChoose[3].isChecked)
        {
            if (LBTool.GetMonsterElement(itemID) == StateData.PetElement.Wind)
            {
                return CheckSmall(itemID);
            }
        }
        else if (attrsChoose[4].isChecked)
        {
            if (LBTool.GetMonsterElement(itemID) == StateData.PetElement.Land)
            {
                return CheckSmall(itemID);
            }
        }
        return false;
    }

    private bool CheckSmall(int itemID)
    {
        // Reads the template before checking the filter, so the id must exist in monsterTemplate
        // even when every rarity is accepted.
        XmlData.s_monsterTemplate temp = XmlData.monsterTemplate[itemID];
        // Index 0 accepts any rarity, and index n from 1 to 5 requires rareRank n; with no box
        // checked, nothing passes.
        if (choose[0].isChecked)
        {
            return true;
        }
        else if (choose[1].isChecked)
        {
            if (temp.rareRank == 1)
            {
                return true;
            }
        }
        else if (choose[2].isChecked)
        {
            if (temp.rareRank == 2)
            {
                return true;
            }
        }
        else if (choose[3].isChecked)
        {
            if (temp.rareRank == 3)
            {
                return true;
            }
        }
        else if (choose[4].isChecked)
        {
            if (temp.rareRank == 4)
            {
                return true;
            }
        }
        else if (choose[5].isChecked)
        {
            if (temp.rareRank == 5)
            {
                return true;
            }
        }
        return false;
    }
    #endregion
    void Pet_PartsRefresh_Event(Message msg)
    {
        // Rebuilds only while the screen is shown and the list view is active; the detail view's
        // fragment label is not updated here.
        if (Instance == null || GetShow() == false)
        {
            return;
        }

        //列表.
        if (rootList.activeSelf == true)
        {
            RefreshPetList();
        }
    }
}
