/*
 * NPC shop window opened through the NpcShop_Open UI event. On open it scans the focused NPC's
 * goods and adds one title tab per goods group found, plus a Sell tab that is always present. It
 * then switches to the Buy state, which opens the buy group and closes the sell group. Closing
 * closes both groups and destroys the title tabs, so the next open rebuilds them.
 */
using UnityEngine;
using System.Collections.Generic;

public class StorePanel : MonoBehaviour
{
    public static StorePanel Instance;
    public enum eState
    {
        None,
        Buy,
        Sell,
        Ignore,
    }
    /// <summary>
    /// State holds the current mode. After each ChangeState, BackupState holds the previous mode.
    /// NextState is an optional follow-up that is set only when a value other than Ignore is
    /// passed.
    /// </summary>
    public eState State = eState.None;
    public eState BackupState;
    public eState NextState;

    public enum eSubTitleType
    {
        None,
        Weapon,
        Head,
        Body,
        Waist,
        Foot,
        Finger,
        Neck,
        Material,
        Medicine,
        Other,
        All,
        Equipment,
        Item,
    }

    public enum eTitleLabelType
    {
        Equipment,
        Jewelry,
        Other,
        Sell,
    }
    public GameObject TitleCBCell;
    public GameObject SideCBCell;
    public UIGrid TitleGrid;
    public UIGrid SideGrid;

    public List<eTitleLabelType> TitleType;

    private List<XmlData.s_shopTemplate> Data;

    public void SetShow(bool bValue)
    {
        // Acts only on a real change of visibility, so Init and Clear each run once per open and
        // close.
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
    public void Open(Message msg = null)
    {
        SetShow(true);
    }
    public void Close()
    {
        SetShow(false);
    }

    public void Init()
    {
        CheckTitleCheckbox();
        ChangeState(eState.Buy);
    }
    public void Clear()
    {
        // Both groups close before the tabs are destroyed. Children are collected first, because
        // destroying while indexing by childCount would skip some.
        Store_BuyGroup.Instance.Close();
        Store_SellGroup.Instance.Close();
        if (TitleGrid.transform.childCount > 0)
        {
            List<GameObject> ItemList = new List<GameObject>();
            for (int i = 0; i < TitleGrid.transform.childCount; i++)
            {
                ItemList.Add(TitleGrid.transform.GetChild(i).gameObject);
            }
            for (int i = 0; i < ItemList.Count; i++)
            {
                DestroyImmediate(ItemList[i]);
            }
            ItemList.Clear();
            ItemList = null;
        }
    }

    void Awake()
    {
        Instance = this;
        UIManager.AddEvent(UIManager.UIEvent.NpcShop_Open, Open);
    }  
   
    void Start()
    {
        Close();
    }

    void Update()
    {

    }

    void LateUpdate()
    {

    }

    public void Refresh()
    {
     
    }

    /// <summary>
    /// States other than Buy and Sell only update the stored states and leave both groups as they
    /// are.
    /// </summary>
    public void ChangeState(eState ste, eState Next = eState.Ignore )
    {
        BackupState = State;
        State = ste;
        if (Next != eState.Ignore)
        {
            NextState = Next;
        }
        if (State == eState.Buy)
        {
            Store_SellGroup.Instance.Close();
            Store_BuyGroup.Instance.Open();
        }
        else if (State == eState.Sell)
        {
            Store_BuyGroup.Instance.Close();
            Store_SellGroup.Instance.Open();
        }
    }

    public void CheckTitleCheckbox()
    {
        // The tab list is rebuilt from empty on each call; the tab objects themselves are removed
        // only in Clear.
        TitleType.Clear();

        bool b_equip = false;
        bool b_jewelry = false;
        bool b_other = false;

        // focusID selects the shop; when there is no entry for it, only the Sell tab is added.
        if (XmlData.shop.ContainsKey(InputControl.focusID))
        {
            Data = XmlData.shop[InputControl.focusID];
            if (Data != null)
            {
                for (int i = 0; i < Data.Count; i++)
                {
                    int id = Data[i].nGoodId;
                    if (XmlData.itemTemplate.ContainsKey(id) )
                    {
                        XmlData.s_itemTemplate item = XmlData.itemTemplate[id];
                        // Necklaces and rings count as jewelry, other equipment counts as
                        // equipment, and any non-equip item counts as other. Goods without an item
                        // template are skipped.
                        if (item.typeB == StateData.Item_Btype.Equip)
                        {
                            if (item.typeT == StateData.Item_Ttype.Necklace ||
                                item.typeT == StateData.Item_Ttype.Ring)
                            {
                                b_jewelry = true;
                            }
                            else
                            {
                                b_equip = true;
                            }
                        }
                        else
                        {
                            b_other = true;
                        }
                    }

                    // Stops scanning once all three groups have been found, since later goods
                    // cannot add a tab.
                    if (b_equip && b_jewelry && b_other)
                    {
                        break;
                    }
                }
            }
        }

        // Tabs are added in the fixed order Equipment, Jewelry, Other, Sell, whatever the order of
        // the goods; for example, a shop selling only potions gets Other and Sell.
        if (b_equip)
        {
            TitleType.Add(eTitleLabelType.Equipment);
            AddTitleCell(eTitleLabelType.Equipment);
        }    
        if (b_jewelry)
        {
            TitleType.Add(eTitleLabelType.Jewelry);
            AddTitleCell(eTitleLabelType.Jewelry);
        }    
        if (b_other)
        {
            TitleType.Add(eTitleLabelType.Other);
            AddTitleCell(eTitleLabelType.Other);
        }
        TitleType.Add(eTitleLabelType.Sell);
        AddTitleCell(eTitleLabelType.Sell);
        TitleGrid.repositionNow = true;
    }

    private void AddTitleCell(eTitleLabelType t)
    {
        GameObject obj = Instantiate(TitleCBCell) as GameObject;
        if (obj != null)
        {
            Store_TitleCell script = obj.GetComponent<Store_TitleCell>();
            if (script != null)
            {
                script.Init(t);
            }      
            obj.transform.parent = TitleGrid.transform;
            obj.transform.localScale = Vector3.one;
            obj.transform.localPosition = Vector3.zero;
        }
    }
}
