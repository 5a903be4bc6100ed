/*
 * Hosts the pet screen: it keeps a static instance, switches between six sub-panels by tab index,
 * and shows a scrollable list of the player's pets built from pooled item objects. Opening through
 * SetShow or OpenAndChoose checks the level gate, selects a tab, rebuilds the list sorted by pet
 * state and clicks the first item. ChoosePet then stores the pet in petID and targetData and
 * re-initialises the visible sub-panel. UIManager events prune the list in place while the panel
 * is shown. The two Check methods report whether the current pet can afford an upgrade or a
 * training step.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class GameUIPetPanel : MonoBehaviour
{
    /// <summary>
    /// Set in Awake. Sub-panels read petID and targetData through Instance.
    /// </summary>
    private static GameUIPetPanel mInstance;

    public GameObject rootBase;
    public GameObject rootSkill;
    public GameObject rootUpQuality;
    public GameObject rootPlant;
    public GameObject rootTrain;
    public GameObject rootHelpFight;

    public PetChoose[] chooseList;

    [HideInInspector]
    public List<GameObject> objList = new List<GameObject>();
    public GameObject demo;
    public GameObject grid;

    public GameObject rootPetList;

    [HideInInspector]
    public int petID;
    [HideInInspector]
    public MonsterData targetData;

    /// <summary>
    /// Buckets filled by state during a sorted rebuild. sortList holds their concatenation and
    /// keeps the displayed order between refreshes.
    /// </summary>
    private List<int> fightList = new List<int>();
    private List<int> assistList = new List<int>();
    private List<int> readyList = new List<int>();
    private List<int> sleepList = new List<int>();
    private List<int> otherList = new List<int>();

    private List<int> sortList = new List<int>();

    public static GameUIPetPanel Instance
    {
        get { return mInstance; }
    }

    /// <summary>
    /// Registers the four refresh handlers, then activates every sub-panel root.
    /// </summary>
    void Awake()
    {
        mInstance = this;

        UIManager.AddEvent(UIManager.UIEvent.Pet_State, RefreshPetState);
        UIManager.AddEvent(UIManager.UIEvent.Pet, RefreshList);
        UIManager.AddEvent(UIManager.UIEvent.Pet_RefreshPetData, RefreshPetData);
        UIManager.AddEvent(UIManager.UIEvent.Pet_Refresh, Pet_RefreshEvent);
        
        InitRoot();
    }

    void Start ()
    {
        SetShow(false);
    }
    /// <summary>
    /// Showing is refused silently when function 2 is not open; hiding always deactivates. A
    /// successful show selects tab 0, rebuilds the sorted list, resets the scroll bar on the grid's
    /// parent and clicks the first pet item if one exists, so a pet is chosen at once.
    /// </summary>
    public void SetShow(bool bValue)
    {
        if(bValue)
        {
            //等级判断 宠物系统
            if (!LBTool.checkFunctionOpenLevel(2))
                return;
        }
        else
        {
            gameObject.SetActive(false);
        }
        
        if (bValue)
        {
            gameObject.SetActive(bValue);

            chooseList[0].ButtonChoose();
            SetPetList(true);

            grid.transform.parent.GetComponent<ResetScrollBar>().InitScrollBar();

            if (objList.Count > 0)
            {
                objList[0].GetComponent<PetItem>().OnClick();
            }
        }
    }
    public bool GetShow()
    {
        return gameObject.activeSelf;
    }

    /// <summary>
    /// Opens only when the tab at index type accepts ButtonChoose; otherwise visibility is left as
    /// it was. type must be a valid index into chooseList.
    /// </summary>
    public void OpenAndChoose(int type)
    {
        //等级判断 宠物系统
        if (!LBTool.checkFunctionOpenLevel(2))
            return;

        if (chooseList[type].ButtonChoose() == true)
        {
            gameObject.SetActive(true);
            SetPetList(true);
            grid.transform.parent.GetComponent<ResetScrollBar>().InitScrollBar();

            if (objList.Count > 0)
            {
                objList[0].GetComponent<PetItem>().OnClick();
            }
        }
    }

    /// <summary>
    /// Unity runs Awake only on active objects. Activating every root here lets components beneath
    /// them initialise before Start hides this panel.
    /// </summary>
    void InitRoot()
    {
        rootBase.SetActive(true);
        rootSkill.SetActive(true);
        rootUpQuality.SetActive(true);
        rootPlant.SetActive(true);
        rootTrain.SetActive(true);
        rootHelpFight.SetActive(true);

    }

    public void CloseChooseList()
    {
        for (int i = 0; i < chooseList.Length; i++)
        {
            chooseList[i].CloseChoose();
        }
    }

    /// <summary>
    /// Hides all six sub-panels, then shows the one for index: 0 Base, 1 Skill, 2 Train, 3
    /// HelpFight, 4 Plant, 5 UpQuality. Only HelpFight hides the pet list. Any other index leaves
    /// every sub-panel hidden and rootPetList unchanged.
    /// </summary>
    public void ButtonChoose(int index)
    {
        CloseChooseList();

        GameUIPet_Base.Instance.SetShow(false);
        GameUIPet_Skill.Instance.SetShow(false);
        GameUIPet_UpQuality.Instance.SetShow(false);
        GameUIPet_Plant.Instance.SetShow(false);
        GameUIPet_Train.Instance.SetShow(false);
        GameUIPet_HelpFight.Instance.SetShow(false);

        if (index == 0)
        {
            GameUIPet_Base.Instance.SetShow(true);
            rootPetList.SetActive(true);
        }
        else if (index == 1)
        {
            GameUIPet_Skill.Instance.SetShow(true);
            rootPetList.SetActive(true);
        }
        else if (index == 2)
        {
            GameUIPet_Train.Instance.SetShow(true);
            rootPetList.SetActive(true);
        }
        else if (index == 3)
        {
            GameUIPet_HelpFight.Instance.SetShow(true);
            rootPetList.SetActive(false);
        }
        else if (index == 4)
        {
            GameUIPet_Plant.Instance.SetShow(true);
            rootPetList.SetActive(true);
        }
        else if (index == 5)
        {
            GameUIPet_UpQuality.Instance.SetShow(true);
            rootPetList.SetActive(true);
        }
    }

    public void ButtonExit()
    {
        SetShow(false);
    }

    /// <summary>
    /// With isSort, the order is rebuilt from the player's pets by state: FIGHT, ASSIST, READY,
    /// SLEEP, then the rest, keeping the player's order inside each group. For example, pets [7
    /// SLEEP, 3 FIGHT, 9 READY] become [3, 9, 7]. Without isSort, the previous order is kept, ids
    /// missing from NetData.MD are dropped, and pets not already in sortList are not added.
    /// </summary>
    public void SetPetList(bool isSort)
    {
        if (isSort)
        {
            fightList.Clear();
            assistList.Clear();
            readyList.Clear();
            sleepList.Clear();
            otherList.Clear();

            for (int i = 0; i < NetData.player.pet.Count; i++)
            {
                int petid = NetData.player.pet[i];

                StateData.petState petState = LBTool.GetPetData(petid).state;

                if (petState == StateData.petState.FIGHT)
                {
                    fightList.Add(petid);
                }
                else if (petState == StateData.petState.ASSIST)
                {
                    assistList.Add(petid);
                }
                else if (petState == StateData.petState.READY)
                {
                    readyList.Add(petid);
                }
                else if (petState == StateData.petState.SLEEP)
                {
                    sleepList.Add(petid);
                }
                else
                {
                    otherList.Add(petid);
                }
            }

            sortList.Clear();

            addAll(sortList, fightList);
            addAll(sortList, assistList);
            addAll(sortList, readyList);
            addAll(sortList, sleepList);
            addAll(sortList, otherList);
        }
        else
        {
            // Ids to remove are collected first, so sortList is not changed while it is being
            // indexed.
            List<int> delList = new List<int>();

            for (int i = 0; i < sortList.Count; i++)
            {
                int id = sortList[i];

                if (!NetData.MD.ContainsKey(id))
                {
                    delList.Add(id);
                }
            }

            for (int i = 0; i < delList.Count; i++)
            {
                sortList.Remove(delList[i]);
            }
        }

        for (int i = 0; i < sortList.Count; i++)
        {
            GameObject or = null;

            // Pooled objects are reused by position. A new clone is created only when the list
            // outgrows the pool, and it is named by its index and reset under grid.
            if (i < objList.Count)
            {
                or = objList[i];
            }
            else
            {
                GameObject list = Instantiate(demo) as GameObject;
                list.name = i + "";
                list.transform.parent = grid.transform;
                list.transform.localPosition = Vector3.zero;
                list.transform.localScale = Vector3.one;

                or = list;
                objList.Add(list);
            }

            or.GetComponent<PetItem>().Init(sortList[i]);
            or.SetActive(true);
        }

        // Asks UIGrid to lay out its children again after items changed.
        grid.GetComponent<UIGrid>().repositionNow = true;

        // Pooled items beyond sortList's length are hidden.
        for (int i = sortList.Count; i < objList.Count; i++)
        {
            objList[i].SetActive(false);
        }
    }

    /// <summary>
    /// Appends newList's items to oldList in order, changing oldList in place.
    /// </summary>
    void addAll(List<int> oldList, List<int> newList)
    {
        for (int i = 0; i < newList.Count; i++)
        {
            oldList.Add(newList[i]);
        }
    }

    /// <summary>
    /// Clears the focus marker on every pooled item, hidden ones included.
    /// </summary>
    public void ClosePetList()
    {
        foreach (GameObject go in objList)
        {
            go.GetComponent<PetItem>().focus.SetActive(false);
        }
    }

    /// <summary>
    /// Only the first visible sub-panel, checked in the order Base, Plant, Skill, UpQuality, Train,
    /// HelpFight, is re-initialised. After ButtonChoose, at most one of them is visible.
    /// </summary>
    public void ChoosePet(int id)
    {
        petID = id;
        targetData = LBTool.GetPetData(id);

        if (GameUIPet_Base.Instance.GetShow())
        {
            GameUIPet_Base.Instance.Init();
        }
        else if (GameUIPet_Plant.Instance.GetShow())
        {
            GameUIPet_Plant.Instance.Init();
        }
        else if (GameUIPet_Skill.Instance.GetShow())
        {
            GameUIPet_Skill.Instance.Init();
        }
        else if (GameUIPet_UpQuality.Instance.GetShow())
        {
            GameUIPet_UpQuality.Instance.Init();
        }
        else if (GameUIPet_Train.Instance.GetShow())
        {
            GameUIPet_Train.Instance.Init();
        }
        else if (GameUIPet_HelpFight.Instance.GetShow())
        {
            GameUIPet_HelpFight.Instance.Init();
        }
    }

    /// <summary>
    /// The event handlers act only while the panel is shown. They pass false, so items keep their
    /// positions and only vanished pets drop out.
    /// </summary>
    private void RefreshPetState(Message msg)
    {
        if (Instance == null)
        {
            return;
        }

        if (!GetShow())
        {
            return;
        }

        SetPetList(false);
    }

    private void RefreshList(Message msg)
    {
        if (Instance == null)
        {
            return;
        }

        if (!GetShow())
        {
            return;
        }

        SetPetList(false);
    }

    /// <summary>
    /// Besides pruning the list, this re-runs ChoosePet with the same id so targetData and the
    /// visible sub-panel pick up the new pet data.
    /// </summary>
    private void RefreshPetData(Message msg)
    {
        if (Instance == null)
        {
            return;
        }

        if (!GetShow())
        {
            return;
        }

        SetPetList(false);

        ChoosePet(Instance.petID);
    }

    /// <summary>
    /// Returns ConditionError when function 6 is closed, there is no current pet (petID 0), its
    /// data is missing, or rankAddQua has no entry for sublevel + 1. Otherwise two conditions are
    /// scored: enough of the rank item in the bag, and enough gold. Both give Enough, one gives
    /// UseError, none gives ConditionError. For example, enough items but too little gold scores 1
    /// and returns UseError.
    /// </summary>
    public StateData.CanDoMsgState CheckZiZhiUpdate()
    {
        StateData.CanDoMsgState state = StateData.CanDoMsgState.ConditionError;

        if (!LBTool.IsFunctionOpen(6))
        {
            return state;
        }

        if (NetData.player.petID == 0)
        {
            return state;
        }

        MonsterData md = LBTool.GetPetData(NetData.player.petID);

        if (md == null)
        {
            return state;
        }

        if(!XmlData.rankAddQua.ContainsKey(((byte)(md.sublevel + 1))))
        {
            return state;
        }

        int num = 0;

        XmlData.s_rankAddQua ra = XmlData.rankAddQua[md.sublevel];

        int count = LBTool.GetBagGoodsNum(ra.itemID);

        if (count >= ra.itemNum)
        {
            num++;
        }

        if (LBTool.IsGoldEnough(ra.costGold))
        {
            num++;
        }

        if (num == 1)
        {
            return StateData.CanDoMsgState.UseError;
        }

        if (num == 2)
        {
            return StateData.CanDoMsgState.Enough;
        }

        return state;
    }

    /// <summary>
    /// Returns ConditionError when function 3 is closed, there is no current pet, its data is
    /// missing, or its level has reached the player's level.
    /// </summary>
    public StateData.CanDoMsgState CheckXunLianUpdate()
    {
        StateData.CanDoMsgState state = StateData.CanDoMsgState.ConditionError;

        if (!LBTool.IsFunctionOpen(3))
        {
            return state;
        }

        if (NetData.player.petID == 0)
        {
            return state;
        }

        MonsterData md = LBTool.GetPetData(NetData.player.petID);

        if (md == null)
        {
            return state;
        }

        if (md.level >= NetData.player.level)
        {
            return state;
        }

        // can starts true if any training slot is empty. If the pet already sits in a slot, that
        // slot decides instead: true while its Time is below PetTrain.FULLTIME, false once full,
        // even when other slots are empty.
        bool can = false;

        foreach (StateData.pTrainInfo info in NetData.player.trainList.Values)
        {
            if(info.state == StateData.TrainState.Empty)
            {
                can = true;
                break;
            }
        }

        foreach (StateData.pTrainInfo info in NetData.player.trainList.Values)
        {
            if(info.petID == NetData.player.petID)
            {
                if(info.Time < PetTrain.FULLTIME)
                {
                    can = true;
                }
                else
                {
                    can = false;
                }

                break;
            }
        }

        if(!can)
        {
            return state;
        }

        // Costs come from the entry for the pet's level. Gold and money are scored as in
        // CheckZiZhiUpdate: both enough gives Enough, one gives UseError, none gives
        // ConditionError.
        XmlData.s_petTrain pt = XmlData.petTrain[md.level];

        int num = 0;

        if (LBTool.IsGoldEnough(pt.baseCostValue))
        {
            num++;
        }

        if (LBTool.IsMoneyEnough(pt.sthCostValue))
        {
            num++;
        }

        if (num == 1)
        {
            return StateData.CanDoMsgState.UseError;
        }

        if (num == 2)
        {
            return StateData.CanDoMsgState.Enough;
        }

        return state;
    }

    /// <summary>
    /// Same in-place refresh as RefreshPetState, for the Pet_Refresh event.
    /// </summary>
    private void Pet_RefreshEvent(Message msg)
    {
        if (Instance == null || !GetShow())
            return;

        SetPetList(false);
    }
}
