/*
 * Repair panel for equipment that is either worn (Equip mode) or held in the bag (Bag mode).
 * NewFixPanel_BagGroup builds the cell grid, sets FixItemType and fills IDList/DataList. Selecting
 * a cell calls SetTip to show a copy of the item's tooltip and ResetCost to show gold, stone and
 * durability figures; ResetCost also stores the focused id in nFocusID. SendSingleFix reads
 * nFocusID to repair one item, and FixAll handles the whole list. The perfect-repair CheckBox
 * changes the stone cost, the durability shown and which request FixAll makes.
 */
using UnityEngine;
using System.Collections.Generic;

public class NewFixPanel : MonoBehaviour
{
    public static NewFixPanel Instance;
    /// <summary>
    /// In Equip mode, cell ids are equipType values used as keys into NetData.player.equip. In Bag
    /// mode, they are short slot keys into NetData.player.bag.
    /// </summary>
    public enum eFixItemType
    {
        Equip = 0,
        Bag = 1
    }
    public eFixItemType FixItemType;



    public UILabel TipTitle;
    public UILabel TipContent;
    public GameObject TipGroup;
    public GameObject Tip;

    public UILabel CheckBox1Lb;
    public UILabel CheckBox2Lb;
    public UILabel FixButLb;
    public UILabel FixAllButLb;
    public UILabel IfPerfectFixLb;

    public UICheckbox CheckBox;

    public GameObject FixCostGroup;
    public GameObject FixAllCostGroup;


    public UILabel GoldTitle;
    public UILabel GoldNum;
    public UILabel StoneTitle;
    public UILabel StoneNum;
    public UILabel FailTitle;
    public UILabel FailNum;

    public UILabel AGoldTitle;
    public UILabel AGoldNum;
    public UILabel AStoneTitle;
    public UILabel AStoneNum;

    public UILabel StoneName;
    /// <summary>
    /// The id of the focused cell, or -1 when no item is focused and the summary is shown instead.
    /// </summary>
    public int nFocusID;

    /// <summary>
    /// Item template id of the repair stone used by SendSingleFix and the stone counters. ResetCost
    /// repeats the same number as a literal.
    /// </summary>
    static public int StoneID = 400006;

    public UILabel StoneIconCount;
    public UISprite StoneIcon;
    #region 操作
    /// <summary>
    /// Acts only on a real change, so repeated calls do nothing. Showing activates the panel and
    /// then runs Init. Hiding runs Clear first and then deactivates.
    /// </summary>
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
    /// <summary>
    /// The bag group's Open builds the equipment list through its own Init. SetShow(true) then runs
    /// Init here, which rebuilds it again when the panel was hidden.
    /// </summary>
    public void Open()
    {
        NewFixPanel_BagGroup.Instance.Open();
		ResetCost(-1);
        SetShow(true);
    }
    /// <summary>
    /// The id here is an item fid, because RefreshBag compares it with bag.fid to pre-select a
    /// cell. This overload skips Init and the SetShow change check.
    /// </summary>
    public void Open(int id)
    {
        gameObject.SetActive(true);
        NewFixPanel_BagGroup.Instance.Open(id);
    }
    public void Close()
    {
        SetShow(false);
    }
    public void Init()
    {
        NewFixPanel_BagGroup.Instance.RefreshBag(1, -1);
    }
    /// <summary>
    /// Removes the tooltip copy and closes the bag group, which destroys every grid cell.
    /// </summary>
    public void Clear()
    {

        ClearTip();
        NewFixPanel_BagGroup.Instance.Close();
    }


    #endregion

    #region MonoBehavior
    void Awake()
    {
        Instance = this;

    }
    /// <summary>
    /// nFocusID starts at -1, so SendSingleFix does nothing until a cell is chosen.
    /// </summary>
    void Start()
    {
        SetShow(false);
        ResetFixRule();
        CheckBox1Lb.text = LBTool.GetLanguage(-92261);
        CheckBox2Lb.text = LBTool.GetLanguage(-92262);
        FixButLb.text = LBTool.GetLanguage(-92259);
        FixAllButLb.text = LBTool.GetLanguage(-92260);
        IfPerfectFixLb.text = LBTool.GetLanguage(-92263);
        GoldTitle.text = LBTool.GetLanguage(-92264);
        StoneTitle.text = LBTool.GetLanguage(-92265);
        FailTitle.text = LBTool.GetLanguage(-92266);
        AGoldTitle.text = LBTool.GetLanguage(-92268);
        AStoneTitle.text = LBTool.GetLanguage(-92269);
        if (XmlData.itemTemplate.ContainsKey(StoneID) == true)
        {
            StoneName.text = LBTool.GetLanguage(XmlData.itemTemplate[StoneID].name);
            StoneIcon.spriteName = XmlData.itemTemplate[StoneID].icon;
        }
        nFocusID = -1;
    }
    void Update()
    {
    }

    void LateUpdate()
    {
    }
    #endregion
    #region 操作

    /// <summary>
    /// snmae is a grid cell's name: "Empty" or a numeric id. A non-numeric name other than "Empty"
    /// makes Int32.Parse throw. A TipsInlinePanel prefab is spawned, filled through ShowTips, and
    /// its "OneTips/Info" child is cloned under TipGroup; the spawned prefab is destroyed at the
    /// end.
    /// </summary>
    public void SetTip(string snmae)
    {
        ClearTip();

        if (snmae.Equals("Empty"))
        {
            ResetFixRule();
        }
        else
        {

            GameObject obj = null;
            Transform trans = null;
            Transform BkTrans = null;
            System.Int32 tempID = System.Int32.Parse(snmae);
            StateData.pBag bag = new StateData.pBag();
            if (FixItemType == eFixItemType.Equip)
            {
                // Equip ids go through byte because they are equipType values.
                StateData.equipType ty = (StateData.equipType)(byte)tempID;

                bag = NetData.player.equip[ty];


                obj = Instantiate((Resources.Load("Panel/TipsInlinePanel"))) as GameObject;
                if (obj != null)
                {
                    GameUITipsInline tips = obj.GetComponent<GameUITipsInline>();
                    if (tips != null)
                    {
                        tips.ShowTips(bag, false, false);
                        BkTrans = tips.transform.FindChild("OneTips");
                        if (BkTrans != null)
                        {

                            trans = BkTrans.FindChild("Info");
                        }

                    }
                }
            }
            else if (FixItemType == eFixItemType.Bag)
            {
                // A bag key that no longer exists leaves trans null, so no tooltip is shown.
                if (NetData.player.bag.ContainsKey((short)tempID) == true)
                {
                    bag = NetData.player.bag[(short)tempID];

                    obj = Instantiate(Resources.Load("Panel/TipsInlinePanel")) as GameObject;
                    if (obj != null)
                    {
                        GameUITipsInline tips = obj.GetComponent<GameUITipsInline>();
                        if (tips != null)
                        {
                            tips.ShowTips(bag, false, false);
                            BkTrans = tips.transform.FindChild("OneTips");
                            if (BkTrans != null)
                            {

                                trans = BkTrans.FindChild("Info");
                            }

                        }
                    }
                }

            }
            if (trans != null)
            {
                // The clip settings are applied to the source before it is cloned, so the clone
                // under TipGroup inherits them.
                UIPanel pan = trans.gameObject.GetComponent<UIPanel>();
                if (pan != null)
                {
                    pan.transform.localPosition = new Vector3(0, 0, -10);
                    pan.clipRange = new Vector4(0, -10, 307, 330);
                }
                // A clone is needed because obj, and with it the original Info node, is destroyed
                // below.
                Tip = Instantiate(trans.gameObject) as GameObject;
                Tip.transform.parent = TipGroup.transform;
                Tip.transform.localPosition = new Vector3(0, 0, -10);
                Tip.transform.localScale = Vector3.one;
                TipTitle.color = UIDataShare.GetQualityColor(bag.quality);
                TipContent.gameObject.SetActive(false);
                if (XmlData.itemTemplate.ContainsKey(bag.itemid) == true)
                {
                    TipTitle.text = LBTool.GetLanguage(XmlData.itemTemplate[bag.itemid].name);
                }
            }
            if (obj != null)
            {
                DestroyImmediate(obj);
                obj = null;
            }
        }
    }
    /// <summary>
    /// Children are gathered first and destroyed afterwards, because DestroyImmediate shrinks
    /// childCount while the loop reads it.
    /// </summary>
    public void ClearTip()
    {
        List<GameObject> NodeList = new List<GameObject>();
        for (int i = 0; i < TipGroup.transform.childCount; ++i)
        {
            NodeList.Add(TipGroup.transform.GetChild(i).gameObject);
        }
        for (int i = 0; i < NodeList.Count; ++i)
        {
            DestroyImmediate(NodeList[i]);
            NodeList[i] = null;
        }
        NodeList.Clear();
        NodeList = null;

    }
    /// <summary>
    /// Restores the default repair-rule text and title colours that SetTip replaces with item
    /// details.
    /// </summary>
    public void ResetFixRule()
    {
        ClearTip();
        TipTitle.text = LBTool.GetLanguage(-92257);
        TipTitle.color = new Color(250.0f / 255.0f, 255.0f / 255.0f, 180.0f / 255.0f, 255.0f / 255.0f);
        TipTitle.effectColor = new Color(0.0f / 255.0f, 0.0f / 255.0f, 0.0f / 255.0f, 255.0f / 255.0f);
        TipContent.text = LBTool.GetLanguage(-92258);
        TipTitle.gameObject.SetActive(true);
        TipContent.gameObject.SetActive(true);
    }
    /// <summary>
    /// Equip mode with id -1 shows the repair-all summary. Gold is the sum of GetFixCost over
    /// DataList, and stones needed equal IDList.Count when perfect repair is checked; for example,
    /// 3 listed items give "3/have". Any other id shows one item: its gold, 1 stone if perfect, and
    /// durability. In Bag mode, -1 shows the bare titles only.
    /// </summary>
    public void ResetCost(int id)
    {
        nFocusID = id;
		int itemID = 400006;
        if (FixItemType == eFixItemType.Equip)
        {
            if (id == -1)
            {
                FixAllCostGroup.gameObject.SetActive(true);
                FixCostGroup.gameObject.SetActive(false);
                int Gold = 0;
                for (int i = 0; i < NewFixPanel_BagGroup.Instance.DataList.Count; ++i)
                {
                    Gold += UIData.GetFixCost(NewFixPanel_BagGroup.Instance.DataList[i]);

                }
                AGoldTitle.text = LBTool.GetLanguage(-92268) + "  [20ff20]" + Gold + "[-]";
                Gold = 0;
                if (CheckBox.isChecked)
                {
                    Gold = NewFixPanel_BagGroup.Instance.IDList.Count;
                }
                else
                {
                    Gold = 0;
                }
                // GetItemWithTemplateID is treated as missing when the returned itemid differs, so
                // the owned count shows 0.
                StateData.pBag tempPBag = UIDataShare.GetItemWithTemplateID(itemID);
               
                int HaveCount = 0;
                if (tempPBag.itemid == itemID)
                {
                    HaveCount = tempPBag.count;
				}
                AStoneTitle.text = LBTool.GetLanguage(-92269) + "  [20ff20]" + Gold + "/" + HaveCount + "[-]";
            }
            else
            {
                FixAllCostGroup.gameObject.SetActive(false);
                FixCostGroup.gameObject.SetActive(true);
                int Gold = 0;

                Gold += UIData.GetFixCost(NetData.player.equip[(StateData.equipType)(byte)id]);


                GoldTitle.text = LBTool.GetLanguage(-92264) + "  [20ff20]" + Gold + "[-]";
                Gold = 0;
                if (CheckBox.isChecked)
                {
                    Gold = 1;
                }
                else
                {
                    Gold = 0;
                }
                StateData.pBag tempPBag = UIDataShare.GetItemWithTemplateID(itemID);
                int HaveCount = 0;
                if (tempPBag.itemid == itemID)
                {
                    HaveCount = tempPBag.count;
                }
                StoneTitle.text = LBTool.GetLanguage(-92265) + "  [20ff20]" + Gold + "/" + HaveCount + "[-]";
                if (CheckBox.isChecked)
                {
                    // With perfect repair the current maximum durability is shown; without it, the
                    // value from GetFixFailedDurable is shown. The same number is printed on both
                    // sides of the slash.
                    Gold = UIDataShare.GetNowDurable(NetData.player.equip[(StateData.equipType)(byte)id]);
                }
                else
                {
                    Gold = UIDataShare.GetFixFailedDurable(NetData.player.equip[(StateData.equipType)(byte)id]);
                }

                FailTitle.text = LBTool.GetLanguage(-92266) + "  [20ff20]" + Gold + "/" + Gold + "[-]";
            }


        }
        else if (FixItemType == eFixItemType.Bag)
        {

            FixAllCostGroup.gameObject.SetActive(false);
            FixCostGroup.gameObject.SetActive(true);
            if (id == -1)
            {
                GoldTitle.text = LBTool.GetLanguage(-92264);
                StoneTitle.text = LBTool.GetLanguage(-92265);
                FailTitle.text = LBTool.GetLanguage(-92266);

            }
            else
            {
                int Gold = 0;
                Gold += UIData.GetFixCost(NetData.player.bag[(short)id]);

                GoldTitle.text = LBTool.GetLanguage(-92264) + "  [20ff20]" + Gold + "[-]";
                Gold = 0;
                if (CheckBox.isChecked)
                {
                    Gold = 1;
                }
                else
                {
                    Gold = 0;
                }
                StateData.pBag tempPBag = UIDataShare.GetItemWithTemplateID(itemID);
                int HaveCount = 0;
                if (tempPBag.itemid == itemID)
                {
                    HaveCount = tempPBag.count;
                }
                StoneTitle.text = LBTool.GetLanguage(-92265) + "  [20ff20]" + Gold + "/" + HaveCount + "[-]";
                if (CheckBox.isChecked)
                {
                    Gold = UIDataShare.GetNowDurable(NetData.player.bag[(short)id]);
                }
                else
                {
                    Gold = UIDataShare.GetFixFailedDurable(NetData.player.bag[(short)id]);
                }

                FailTitle.text = LBTool.GetLanguage(-92266) + "  [20ff20]" + Gold + "/" + Gold + "[-]";
            }



        }
    }
    public void SendSingleFix()
    {
        // Ids of zero or less send nothing. This covers the -1 summary state, and also a focused
        // id of 0.
        if (nFocusID <= 0)
        {
            return;
        }
        System.Int32 fid = 0;
        if (FixItemType == eFixItemType.Equip)
        {
            // The server request needs the item's fid, so the focused slot or equipType id is
            // mapped back to its item.
            fid = NetData.player.equip[(StateData.equipType)(byte)nFocusID].fid;
        }
        else if (FixItemType == eFixItemType.Bag)
        {
            fid = NetData.player.bag[(short)nFocusID].fid;
        }
        System.Byte nFull = 0;//是否激活完美修理
        if (CheckBox.isChecked)
        {
            nFull = 1;
        }
        // Sends the item fid, the perfect-repair flag, the repair-stone template id and 0.
        NetWorkManager.Send_RepairEquipment(fid, nFull, NewFixPanel.StoneID, 0);
    }
    /// <summary>
    /// Perfect repair-all goes through a separate panel first; a normal repair-all is sent straight
    /// away.
    /// </summary>
    public void FixAll()
    {
        if (CheckBox.isChecked)
        {
            OpenPerfectFixAllPanel();
        }
        else
        {
            SendAllFix();
        }
    }
    /// <summary>
    /// Does nothing with an empty list. Otherwise it opens NewFixAllPanel with the item count, the
    /// summed gold and the count again as the stone cost, one stone per item.
    /// </summary>
    void OpenPerfectFixAllPanel()
    {
        int Gold = 0;
        int NumOfItem = NewFixPanel_BagGroup.Instance.DataList.Count;
        if (NumOfItem == 0)
            return;
        for (int i = 0; i < NumOfItem; ++i)
        {
            Gold += UIData.GetFixCost(NewFixPanel_BagGroup.Instance.DataList[i]);

        }
        NewFixAllPanel.Instance.Open(NumOfItem, Gold, NumOfItem);
    }
    /// <summary>
    /// Sends the repair-all request only when at least one item needing repair is listed.
    /// </summary>
    void SendAllFix()
    {
        int count;
        count = count = NewFixPanel_BagGroup.Instance.DataList.Count;
        if (count == 0)
        {
            return;
        }
        NetWorkManager.Send_AllRepairEquipment(0, 0);
    }


    #endregion

}
