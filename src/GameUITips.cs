/*
 * Shows an item tooltip with a set of action buttons that the caller chooses. For equipment, a
 * second panel shows the item worn in the same slot for comparison. Callers either call one of the
 * ShowTips overloads, or raise the UIManager Tips event with a button list and a bag entry. Both
 * overloads hide every button, enable only the listed ones, and ask the grid to relayout. The
 * action buttons work on targetBag through its fid; only the bag overload and the event set it.
 * Most actions hide the panel and send a network request, some only after a yes/no box is
 * confirmed.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 欲要显示的Tips信息
/// </summary>
public class GameUITips : MonoBehaviour
{
    /// <summary>
    /// Singleton reference assigned in Awake; the action methods reach shared state through it.
    /// </summary>
    private static GameUITips mInstance;
    public static GameUITips Instance
    {
        get
        {
            return mInstance;
        }
    }

    /// <summary>
    /// 左边背包物品信息
    /// </summary>
    public GameObject OneRoot;
    public UILabel OneTitle;
    public GameObject OneTipsObj;

    /// <summary>
    /// 右边身体物品信息
    /// </summary>
    public GameObject TwoRoot;
    public UILabel TwoTitle;
    public GameObject TwoTipsObj;

    public GameObject m_ButtonBack;
    public GameObject m_ButtonAdd;
    public GameObject m_ButttonSplit;
    public GameObject m_ButtonEquip;
    public GameObject m_ButtonUse;
    public GameObject m_ButtonDrop;
    public GameObject m_ButtonLook;
    public GameObject m_ButtonUnEquip;
    public GameObject m_ButtonDecompose;
    public GameObject m_ButtonStore;
    public GameObject m_ButtonGet;
    /// <summary>
    /// The bag entry the action buttons operate on. Its fid selects the item for use, drop, move,
    /// repair and decompose requests.
    /// </summary>
    public StateData.pBag targetBag;
    [HideInInspector]
    public int itemID;
    [HideInInspector]
    public List<StateData.TipsButtonType> tipsButtonList;

    public UIGrid m_ButtonGrid;

    void Awake()
    {
        mInstance = this;
        // The handler is registered in Awake, before Start hides the panel, so Tips events can
        // open it later.
        UIManager.AddEvent(UIManager.UIEvent.Tips, TipsEvent);
    }
    // Use this for initialization
    void Start()
    {
        SetShow(false);
    }
    public void SetShow(bool bValue)
    {
        if (bValue)
        {
        }
        gameObject.SetActive(bValue);
    }
    public bool GetShow()
    {
        return gameObject.activeSelf;
    }
    /// <summary>
    /// 初始化
    /// </summary>
    void Init()
    {
        // Hides all eleven buttons so none stay visible from an earlier call; ShowButton then
        // turns the requested ones back on.
        m_ButtonBack.SetActive(false);
        m_ButtonAdd.SetActive(false);
        m_ButttonSplit.SetActive(false);
        m_ButtonEquip.SetActive(false);
        m_ButtonUse.SetActive(false);
        m_ButtonDrop.SetActive(false);
        m_ButtonLook.SetActive(false);
        m_ButtonUnEquip.SetActive(false);
        m_ButtonDecompose.SetActive(false);
        m_ButtonStore.SetActive(false);
        m_ButtonGet.SetActive(false);
    }

    /// <summary>
    /// 身体某个部位是否有装备
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    private bool IsBodyHaveEquip(StateData.equipType type)
    {
        // The player's equipment is a dictionary keyed by equipment slot, so a present key means
        // that slot is filled.
        if (NetData.player.equip.ContainsKey(type))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 获取身体中某个部件上的物品
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    private StateData.pBag GetBodyEquipByType(StateData.equipType type)
    {
        if (NetData.player.equip.ContainsKey(type))
        {
            return NetData.player.equip[type];
        }
        // An empty slot gives a default pBag. The callers here only call this after
        // IsBodyHaveEquip has returned true.
        return new StateData.pBag();
    }

    /// <summary>
    /// 显示各种按钮，两个Tips依据的按钮是一样的
    /// </summary>
    /// <param name="ButtonList"></param>
    void ShowButton(List<StateData.TipsButtonType> ButtonList)
    {
        // Each listed type turns on one button; duplicate entries are harmless, and unknown values
        // change nothing.
        foreach (StateData.TipsButtonType e in ButtonList)
        {
            switch (e)
            {
                case StateData.TipsButtonType.Back:
                    m_ButtonBack.SetActive(true);
                    break;
                case StateData.TipsButtonType.Add:
                    m_ButtonAdd.SetActive(true);
                    break;
                case StateData.TipsButtonType.Split:
                    m_ButttonSplit.SetActive(true);
                    break;
                case StateData.TipsButtonType.Equip:
                    m_ButtonEquip.SetActive(true);
                    break;
                case StateData.TipsButtonType.Use:
                    m_ButtonUse.SetActive(true);
                    break;
                case StateData.TipsButtonType.Drop:
                    m_ButtonDrop.SetActive(true);
                    break;
                case StateData.TipsButtonType.Look:
                    m_ButtonLook.SetActive(true);
                    break;
                case StateData.TipsButtonType.UnEquip:
                    m_ButtonUnEquip.SetActive(true);
                    break;
                case StateData.TipsButtonType.Decompose:
                    m_ButtonDecompose.SetActive(true);
                    break;
                case StateData.TipsButtonType.Store:
                    m_ButtonStore.SetActive(true);
                    break;
                case StateData.TipsButtonType.Get:
                    m_ButtonGet.SetActive(true);
                    break;
                default:
                    break;
            }
        }
        // Tells the NGUI grid to relayout, so hidden buttons leave no gaps between the visible
        // ones.
        m_ButtonGrid.repositionNow = true;
    }

    /// <summary>
    /// 显示Tips，一个参数为通过道具编号显示
    /// </summary>
    /// <param name="nItemId">道具编号</param>
    public void ShowTips(int nItemId, List<StateData.TipsButtonType> TipsButtonList)
    {
        gameObject.SetActive(true);
        Init();
        itemID = nItemId;
        tipsButtonList = TipsButtonList;
        XmlData.s_itemTemplate ItemInfo = UIData.GetItemByItemId(nItemId);
        StateData.pBag mEquipInfo = new StateData.pBag();
        bool bHaveEquip = false;
        // Only equipment is compared. Its typeS is cast straight to equipType, so sub-type values
        // must match slot keys.
        if (ItemInfo.typeB == StateData.Item_Btype.Equip)
        {
            bHaveEquip = IsBodyHaveEquip((StateData.equipType)ItemInfo.typeS);
            if (bHaveEquip)
            {
                mEquipInfo = GetBodyEquipByType((StateData.equipType)ItemInfo.typeS);
            }
        }
        OneRoot.SetActive(true);
        OneTitle.text = LBTool.GetLanguage(-131001);
        LBTool.ShowInlineTips(nItemId, OneTipsObj, true, true);
        ShowButton(TipsButtonList);
        // When a comparison is shown, OneRoot is mirrored to the other side: a TwoRoot x of 200
        // puts OneRoot at x -200. Otherwise OneRoot is centred at zero.
        if (ItemInfo.typeB == StateData.Item_Btype.Equip && bHaveEquip)
        {
            TwoRoot.SetActive(true);
            OneRoot.transform.localPosition = new Vector3(-TwoRoot.transform.localPosition.x,0f,0f);
            TwoTitle.text = "[00FF00]" + LBTool.GetLanguage(-131003);
            // This overload passes false for the third flag, while the bag overload passes true
            // for the worn item.
            LBTool.ShowInlineTips(mEquipInfo, TwoTipsObj, false, false);
        }
        else
        {
            TwoRoot.SetActive(false);
            OneRoot.transform.localPosition = Vector3.zero;
        }
    }
    /// <summary>
    /// 显示Tips，一个参数为通过道具数据显示
    /// </summary>
    /// <param name="item">道具数据</param>
    public void ShowTips(StateData.pBag item, List<StateData.TipsButtonType> TipsButtonList)
    {
        gameObject.SetActive(true);
        Init();
        targetBag = item;
        tipsButtonList = TipsButtonList;
        XmlData.s_itemTemplate ItemInfo = UIData.GetItemByItemId(item.itemid);
        StateData.pBag mEquipInfo = new StateData.pBag();
        bool bHaveEquip = false;
        if (ItemInfo.typeB == StateData.Item_Btype.Equip)
        {
            bHaveEquip = IsBodyHaveEquip((StateData.equipType)ItemInfo.typeS);
            if (bHaveEquip)
            {
                mEquipInfo = GetBodyEquipByType((StateData.equipType)ItemInfo.typeS);
                // If the worn item has the same fid, the inspected item is the one being worn, so
                // it is not compared with itself.
                if (mEquipInfo.fid == item.fid)
                {
                    bHaveEquip = false;
                }
            }
        }
        OneRoot.SetActive(true);
        OneTitle.text = LBTool.GetLanguage(-131001);
        LBTool.ShowInlineTips(item, OneTipsObj, true, true);
        ShowButton(TipsButtonList);
        if (ItemInfo.typeB == StateData.Item_Btype.Equip && bHaveEquip)
        {
            TwoRoot.SetActive(true);
            OneRoot.transform.localPosition = new Vector3(-TwoRoot.transform.localPosition.x,0f,0f);
            TwoTitle.text = "[00FF00]" + LBTool.GetLanguage(-131003);
            LBTool.ShowInlineTips(mEquipInfo, TwoTipsObj, true, false);
        }
        else
        {
            TwoRoot.SetActive(false);
            OneRoot.transform.localPosition = Vector3.zero;
        }
    }

    /// <summary>
    /// 显示Tips事件
    /// </summary>
    /// <param name="msg"></param>
    void TipsEvent(Message msg)
    {
        // msg.obj must be an object array holding the button list at index 0 and a pBag at index
        // 1, or the casts throw.
        object[] e = (object[])msg.obj;
        tipsButtonList = (List<StateData.TipsButtonType>)e[0];
        targetBag = (StateData.pBag)e[1];
        // A fid of 0 is treated as no item and shows nothing, but both fields have already been
        // overwritten.
        if (targetBag.fid != 0)
            ShowTips(targetBag, tipsButtonList);
    }
    public void ButtonExit()
    {
        SetShow(false);
    }
    public void ButtonLook()
    {
        SetShow(false);
        // Pastes the selected item's fid into the chat panel.
        GameUIChatPanel.Instance.PasteGoods(GameUITips.Instance.targetBag.fid);
    }
    public void ButtonUse()
    {
        GameUITips.Instance.SetShow(false);
        // The tip always closes, but the item is used only when the pet panel is closed, and then
        // only on the player's own role.
        if (GameUIPetPanel.Instance.GetShow())
        {
            return;
        }
        NetWorkManager.Item_Use(targetBag.fid, StateData.fighterType.PLAYER, NetData.player.roleID);
    }
    public void ButtonAdd()
    {

    }
    public void ButtonDrop()
    {
        GameUITips.Instance.SetShow(false);
        // Nothing is sent until the box is confirmed; DropResult then removes a count of 1 of the
        // item.
        GameUIMessageBox.Instance.ShowYesNoBox( "是否确认销毁？", DropResult);
    }
    void DropResult(GameUIYesNoBox box, bool value)
    {
        if (value)
        {
            NetWorkManager.Item_Remove(targetBag.fid, 1);
        }
    }
    /// <summary>
    /// A yes/no callback; on confirmation it sends a repair request with the item's fid and zero
    /// for the other three arguments.
    /// </summary>
    public void Fix(GameUIYesNoBox box, bool bValue)
    {
        if (bValue)
        {
            NetWorkManager.Send_RepairEquipment(targetBag.fid, 0, 0, 0);
        }
    }

    public void PFix()
    {
        GameUITips.Instance.SetShow(false);
        // Opens the repair panel without an item, while ButtonFix passes the selected item's fid.
        NewFixPanel.Instance.Open();
    }
    public void ButtonFix()
    {
        SetShow(false);
        NewFixPanel.Instance.Open(targetBag.fid);
    }
    /// <summary>
    /// 存储
    /// </summary>
    public void ButtonStore()
    {
        // Finds the bag slot holding the same fid and moves the first match to storage. If no slot
        // matches, nothing is sent, and the tip closes either way.
        foreach (short item in NetData.player.bag.Keys)
        {
            if (GameUITips.Instance.targetBag.fid == NetData.player.bag[item].fid)
            {
                NetWorkManager.Item_Move(StateData.spaceType.BAG, item, StateData.spaceType.STORAGE);
                break;
            }
        }
        GameUITips.Instance.SetShow(false);
    }
    /// <summary>
    /// 取出
    /// </summary>
    public void ButtonGet()
    {
        // The same search as in ButtonStore, but it moves the item from storage back to the bag.
        foreach (short item in NetData.player.storage.Keys)
        {
            if (GameUITips.Instance.targetBag.fid == NetData.player.storage[item].fid)
            {
                NetWorkManager.Item_Move(StateData.spaceType.STORAGE, item, StateData.spaceType.BAG);
                break;
            }
        }
        GameUITips.Instance.SetShow(false);
    }
    /// <summary>
    /// 分解
    /// </summary>
    public void ButtonDecompose()
    {
        SetShow(false);
        string sDecompose = string.Empty;
        // Uses the first template whose level, quality and type match the item. If none matches,
        // sDecompose stays empty and the confirm text has an empty substitution.
        foreach (XmlData.s_decomposeTemplate item in XmlData.decomposeTemplate)
        {
            XmlData.s_itemTemplate itemTemp = XmlData.itemTemplate[targetBag.itemid];
            if (item.equipLevel == itemTemp.uselevel && item.quality == targetBag.quality && (byte)item.type == itemTemp.typeS)
            {
                XmlData.s_itemTemplate curItem = XmlData.itemTemplate[item.baseItem];
                // Builds coloured NGUI text: a colour tag, the base item name, "[-]" to end the
                // colour, then "x" and a count.
                sDecompose = UIData.ColorToString(UIDataShare.GetQualityColor(curItem.quality)) + LBTool.GetLanguage(curItem.name) + "[-]" + "x" + item.baseSize + ",";
                curItem = XmlData.itemTemplate[item.extItem];
                // extRatio is shown as a percentage through the "{0}" placeholder; for example,
                // 0.25 becomes "25".
                sDecompose += UIData.ColorToString(UIDataShare.GetQualityColor(curItem.quality)) + LBTool.GetLanguage(curItem.name) + "[-]" + "x" + item.baseSize
                    + "[EEEE00](" + LBTool.GetLanguage(-135048).Replace("{0}", (item.extRatio * 100f).ToString()) + ")[-]";

                break;
            }
        }
        // The whole result text replaces "{0}" in the confirmation message, and Decompose runs
        // after the user answers.
        string sKey = LBTool.GetLanguage(-135049).Replace("{0}", sDecompose);
        GameUIMessageBox.Instance.ShowYesNoBox(sKey, Decompose);
    }
    void Decompose(GameUIYesNoBox box, bool bValue)
    {
        if (bValue)
        {
            // The decompose request takes a list of fids; here it holds only the selected item.
            List<int> temp = new List<int>();
            temp.Add(targetBag.fid);
            NetWorkManager.Send_Equip_Decompose(temp);
        }
    }
}
