/*
 * Shows the advancement screen for the pet selected in GameUIPetPanel: its model, element, stars,
 * seven base attributes, the gains the next sublevel would give, and the item, gold and experience
 * needed to reach it. Init reads everything from GameUIPetPanel.Instance.targetData and the
 * XmlData tables, and clears every widget when no pet is selected. ButtonUp checks level, item
 * count and gold on the client before sending the advance request. Package changes rerun Init
 * while the panel is shown, and RefreshMoedel re-places the model only when the loaded model
 * belongs to the current pet.
 */
using UnityEngine;

public class GameUIPet_Plant : MonoBehaviour
{
    private static GameUIPet_Plant mInstance = null;

    public UILabel subLabel;
    public UILabel name;
    public GameObject avata;
    public MyPetStar star;
    public UISprite attrsSprite;
    public UILabel subLabel2;
    public UILabel[] attrs;
    public UILabel[] addAttrs;
    public MyBagItem item;
    public UILabel itemName;
    public UILabel itemNum;
    public UILabel itemMoneyNum;
    public UISlider upSlider;
    public UILabel upSliderLabel;
    public ImageButton buttonUp;

    public static GameUIPet_Plant Instance { get { return mInstance; } }

    void Awake()
    {
        mInstance = this;
        UIManager.AddEvent(UIManager.UIEvent.ModRefresh, RefreshMoedel);
        UIManager.AddEvent(UIManager.UIEvent.Refresh_PackageInfo, Refresh_PackageInfo_Event);
    }
    void Start()
    {

    }
    public void SetShow(bool bValue)
    {
        if (bValue)
        {
            Init();
        }
        gameObject.SetActive(bValue);
    }
    public bool GetShow()
    {
        return gameObject.activeSelf;
    }
    public void Init()
    {
        // The selected pet is owned by GameUIPetPanel; this panel only reads it and keeps no copy
        // of its own.
        MonsterData monsterData = GameUIPetPanel.Instance.targetData;
        if (monsterData != null)
        {
            int rid = monsterData.rid;
            XmlData.s_monsterTemplate monsterTemplate = XmlData.monsterTemplate[rid];
            XmlData.s_petQuaTemplate qua = XmlData.petQuaTemplate[monsterData.qualityID];
            subLabel.text = monsterData.sublevel + "阶";
            name.text = UIData.ColorToString(UIDataShare.GetQualityColor(qua.quality)) + monsterData.name;
            // The model is built under avata and turned 135 degrees about Y; RefreshMoedel repeats
            // the same pose when the model is reloaded.
            InstanceManager.InstanceTemp(rid, StateData.gameType.MONSTER, avata.transform, string.Empty);
            avata.transform.localEulerAngles = new Vector3(0, 135, 0);
            avata.SetActive(true);
            attrsSprite.spriteName = LBTool.GetMonsterElementName(LBTool.GetMonsterElement(rid));
            attrsSprite.gameObject.SetActive(true);
            // The star count comes from the template's rareRank, not from the pet's own data.
            star.starNum = monsterTemplate.rareRank;

            subLabel2.text = monsterData.sublevel + "阶";
            // "F0" shows each attribute rounded to a whole number with no decimals.
            attrs[0].text = monsterData.basicAttribute[StateData.pAttribute.str].ToString("F0");
            attrs[1].text = monsterData.basicAttribute[StateData.pAttribute.vital].ToString("F0");
            attrs[2].text = monsterData.basicAttribute[StateData.pAttribute.def].ToString("F0");
            attrs[3].text = monsterData.basicAttribute[StateData.pAttribute.mDef].ToString("F0");
            attrs[4].text = monsterData.basicAttribute[StateData.pAttribute.hit].ToString("F0");
            attrs[5].text = monsterData.basicAttribute[StateData.pAttribute.dex].ToString("F0");
            attrs[6].text = monsterData.basicAttribute[StateData.pAttribute.crit].ToString("F0");
            // A next sublevel exists only if rankAddQua has an entry for sublevel + 1; for a pet
            // at sublevel 2, key 3 must be present, otherwise the max-level branch runs.
            if (XmlData.rankAddQua.ContainsKey((byte)(monsterData.sublevel + 1)))
            {
                // The gains are computed on a clone whose sublevel is raised by one and recomputed
                // by LBTool.RefreshPetAttribute; each shown value is the clone's attribute minus
                // the current one, so 120 becoming 150 shows "+30".
                MonsterData t = (MonsterData)monsterData.Clone();
                t.sublevel += 1;
                LBTool.RefreshPetAttribute(t);
                addAttrs[0].text = "+" + (t.basicAttribute[StateData.pAttribute.str] - monsterData.basicAttribute[StateData.pAttribute.str]).ToString("F0");
                addAttrs[1].text = "+" + (t.basicAttribute[StateData.pAttribute.vital] - monsterData.basicAttribute[StateData.pAttribute.vital]).ToString("F0");
                addAttrs[2].text = "+" + (t.basicAttribute[StateData.pAttribute.def] - monsterData.basicAttribute[StateData.pAttribute.def]).ToString("F0");
                addAttrs[3].text = "+" + (t.basicAttribute[StateData.pAttribute.mDef] - monsterData.basicAttribute[StateData.pAttribute.mDef]).ToString("F0");
                addAttrs[4].text = "+" + (t.basicAttribute[StateData.pAttribute.hit] - monsterData.basicAttribute[StateData.pAttribute.hit]).ToString("F0");
                addAttrs[5].text = "+" + (t.basicAttribute[StateData.pAttribute.dex] - monsterData.basicAttribute[StateData.pAttribute.dex]).ToString("F0");
                addAttrs[6].text = "+" + (t.basicAttribute[StateData.pAttribute.crit] - monsterData.basicAttribute[StateData.pAttribute.crit]).ToString("F0");
                //道具消耗表
                XmlData.s_rankAddQua rankAddQua = XmlData.rankAddQua[monsterData.sublevel];
                // The cost row is looked up with the current sublevel as key, while the check
                // above used sublevel + 1, so it gives the cost of advancing from the current
                // sublevel.
                XmlData.s_itemTemplate itemTemplate = XmlData.itemTemplate[rankAddQua.itemID];
                item.itemID = rankAddQua.itemID;
                itemName.text = UIData.ColorToString(UIDataShare.GetQualityColor(itemTemplate.quality)) + LBTool.GetLanguage(itemTemplate.name);

                int itemnum = LBTool.GetBagGoodsNum(rankAddQua.itemID);
                // The label shows the required count, green when the bag holds at least that many
                // and red otherwise; owning 3 of 5 shows a red 5.
                itemNum.text = (itemnum >= rankAddQua.itemNum ? "[00FF00]" : "[FF0000]") + rankAddQua.itemNum;
                //金币
                itemMoneyNum.text = (LBTool.IsGoldEnough(rankAddQua.costGold) ? "[00FF00]" : "[FF0000]") + rankAddQua.costGold;
                //进度条
                upSlider.sliderValue = (float)monsterData.sublevelexp / (float)rankAddQua.maxExp;
                // Progress is sublevelexp over maxExp, so 30 of 120 sets the slider to 0.25 and
                // the label to "30/120".
                upSliderLabel.text = monsterData.sublevelexp + "/" + rankAddQua.maxExp;
                buttonUp.isEnabled = true;
            }
            else
            {
                // At the top sublevel the gain labels and the progress label show "已满级", the cost
                // widgets are cleared and the advance button is disabled.
                addAttrs[0].text = "已满级";
                addAttrs[1].text = "已满级";
                addAttrs[2].text = "已满级";
                addAttrs[3].text = "已满级";
                addAttrs[4].text = "已满级";
                addAttrs[5].text = "已满级";
                addAttrs[6].text = "已满级";
                //道具消耗表
                item.itemID = 0;
                itemName.text = string.Empty;
                //道具现有数量
                itemNum.text = string.Empty;
                //金币
                itemMoneyNum.text = string.Empty;
                //进度条
                upSlider.sliderValue = 0;
                upSliderLabel.text = "已满级";
                buttonUp.isEnabled = false;
            }
        }
        else
        {
            // With no pet selected every widget is emptied and the button is disabled, so nothing
            // left over from an earlier pet remains.
            subLabel.text = string.Empty;
            name.text = string.Empty;
            avata.SetActive(false);
            attrsSprite.gameObject.SetActive(false);
            subLabel2.text = string.Empty;
            attrs[0].text = string.Empty;
            attrs[1].text = string.Empty;
            attrs[2].text = string.Empty;
            attrs[3].text = string.Empty;
            attrs[4].text = string.Empty;
            attrs[5].text = string.Empty;
            attrs[6].text = string.Empty;
            addAttrs[0].text = string.Empty;
            addAttrs[1].text = string.Empty;
            addAttrs[2].text = string.Empty;
            addAttrs[3].text = string.Empty;
            addAttrs[4].text = string.Empty;
            addAttrs[5].text = string.Empty;
            addAttrs[6].text = string.Empty;
            //道具消耗表
            item.itemID = 0;
            itemName.text = string.Empty;
            //道具现有数量
            itemNum.text = string.Empty;
            //金币
            itemMoneyNum.text = string.Empty;
            //进度条
            upSlider.sliderValue = 0;
            upSliderLabel.text = string.Empty;
            buttonUp.isEnabled = false;
            star.starNum = 0;
        }
    }

    /// <summary>
    /// Checks run in order: pet selected, pet level at least lvlimit, enough items, enough gold;
    /// only when all pass is the advance request sent with the pet's id.
    /// </summary>
    public void ButtonUp()
    {
        MonsterData monsterData = GameUIPetPanel.Instance.targetData;
        if (monsterData == null)
        {
            LBTool.ShowHeadInfo("请先选择一个宠物", false);
            return;
        }
        XmlData.s_rankAddQua rankAddQua = XmlData.rankAddQua[monsterData.sublevel];
        if (monsterData.level < rankAddQua.lvlimit)
        {
            LBTool.ShowHeadInfo(string.Format("宠物达到{0}级才能培养", rankAddQua.lvlimit), false);
            return;
        }
        int itemNum = LBTool.GetBagGoodsNum(rankAddQua.itemID);
        if (itemNum < rankAddQua.itemNum)
        {
            // A missing item opens the quick-buy box for that item and the required count instead
            // of a message.
            GameUIMessageBox.Instance.ShowQuickBuyBox(rankAddQua.itemID, rankAddQua.itemNum, false, null);
            return;
        }
        if (!LBTool.IsGoldEnough(rankAddQua.costGold))
        {
            LBTool.ShowHeadInfo("金币不足", false);
            return;
        }
        NetWorkManager.Send_Pet_Advance(monsterData.id);
    }

    void RefreshMoedel(Message msg)
    {
        if (!GetShow())
        {
            return;
        }
        MonsterData monsterData = GameUIPetPanel.Instance.targetData;
        if (monsterData == null)
        {
            return;
        }
        int rid = msg.arg1;
        int gameType = msg.arg2;
        // Only a model load whose arg1 matches the current pet's rid and whose arg2, compared as a
        // byte, is MONSTER rebuilds the avatar; rid 0 is ignored.
        if (rid != 0 && rid == monsterData.rid && (byte)gameType == (byte)StateData.gameType.MONSTER)
        {
            InstanceManager.InstanceTemp(monsterData.rid, StateData.gameType.MONSTER, avata.transform, string.Empty);
            avata.transform.localEulerAngles = new Vector3(0, 135, 0);
        }
    }

    void Refresh_PackageInfo_Event(Message msg)
    {
        if (!GetShow())
        {
            return;
        }
        // Item counts and gold colours depend on the bag, so the whole view is rebuilt on any
        // package change.
        Init();
    }
}
