/*
 * Drives the equipment strengthening panel, where the player picks one of seven equipment parts
 * and raises its strengthening level. Picking a part sets the chosen part and a default target
 * level, then RefreshData reads the strengthening and set-bonus tables. From these it fills the
 * current and next level views, the progress bar and the cost of the next step, and it caches the
 * next level's row in nextStrengthen. StartStrengthen checks the level cap, the required items and
 * the gold against that cached row before sending the request. The panel subscribes to the refresh
 * and bag events in Awake and redraws itself when they fire while it is shown. CheckStrength works
 * apart from the panel state and reports whether any part can be strengthened right now.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameUIStrengthen: MonoBehaviour {

	private static GameUIStrengthen mInstance;
	/// <summary>
	/// Set in Awake, so it stays null until the component has awoken.
	/// </summary>
	public static GameUIStrengthen Instance{
		get{return mInstance;}
	}

    public UISprite leftPart;
    public UISprite leftQuality;
    public UILabel leftLevel;

    public UISprite rightPart;
    public UISprite rightQuality;
    public UILabel rightLevel;

    public UISlider exp;
    public UILabel expLable;

    public UILabel strengthenLevel;
    public UILabel curAttrs;
    public UILabel upAttrs;
    public UILabel crit;
    public UILabel[] curSuitAttrs;
    public UILabel[] upSuitAttrs;
    public UILabel curSuitActive;
    public UILabel upSuitActive;

    public UISprite strengthenItemImg;
    public UISprite strengthenItemQuality;
    public UILabel strengthenItemName;
    public UILabel strengthenItemNum;
    public UILabel strengthenItemGold;

    public UIInput input;
    public GameObject grid;

    [HideInInspector]
    public StateData.equipType choosePart;
    [HideInInspector]
    public int strengthenToNum;
    /// <summary>
    /// Table row for the chosen part's level just above its current one, filled by RefreshData. A
    /// row with every field zero means no next level was found, and StartStrengthen and the cost
    /// display rely on that.
    /// </summary>
    private XmlData.s_strengthenTemplate nextStrengthen = new XmlData.s_strengthenTemplate();

    void Awake()
    {
        mInstance = this;
        // Both handlers are registered here, not when the panel is shown, so events can arrive
        // while the panel is hidden; each handler checks visibility itself.
        UIManager.AddEvent(UIManager.UIEvent.EquipEnhanceRefresh, RefreshEvent);
        UIManager.AddEvent(UIManager.UIEvent.Refresh_PackageInfo, BagEvent);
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

    /// <summary>
    /// Resets the panel to the "no part chosen" state and clears every field, then calls
    /// RefreshData so the set-bonus section and slot labels show live values.
    /// </summary>
    private void Init()
    {
        choosePart = StateData.equipType.EQUIP_NONE;
        // The grid must hold seven children named "0" to "6", each with an Equip_Strengthen, a
        // UICheckbox and a "Label" child; a missing child would fail here.
        for (int i = 0; i < 7;++i)
        {
            Transform slot = grid.transform.FindChild(i.ToString());
            Equip_Strengthen equip = slot.GetComponent<Equip_Strengthen>();

            Transform slotLabel = slot.transform.FindChild("Label");
            UILabel label = slotLabel.GetComponent<UILabel>();
            int level = LBTool.GetPlayerStrengthenLevel(equip.type);
            label.text = UIData.ColorToString(UIDataShare.GetQualityColor(LBTool.GetStrengthenQuality(level))) + "+" + level.ToString(); 


            UICheckbox chechbox = slot.GetComponent<UICheckbox>();
            // Clears any selection left over from the last time the panel was open, so no slot
            // looks picked while choosePart is EQUIP_NONE.
            if (chechbox.isChecked)
            {
                chechbox.Set(false);
                equip.OnActivate(false);
            }
        }
        leftPart.gameObject.SetActive(false);
        leftQuality.gameObject.SetActive(false);
        leftLevel.text = string.Empty;
        rightPart.gameObject.SetActive(false);
        rightQuality.gameObject.SetActive(false);
        rightLevel.text = string.Empty;

        strengthenLevel.text = string.Empty;
        curAttrs.text = string.Empty;
        upAttrs.text = string.Empty;
        crit.text = string.Empty;

        exp.sliderValue = 0;
        expLable.text = string.Empty;

        // upSuitAttrs is indexed with the same counter, so it must have at least as many entries
        // as curSuitAttrs.
        for (int i = 0; i < curSuitAttrs.Length; ++i)
        {
            curSuitAttrs[i].text = string.Empty;
            upSuitAttrs[i].text = string.Empty;
        }
        curSuitActive.text = string.Empty;
        upSuitActive.text = string.Empty;

        strengthenItemImg.gameObject.SetActive(false);
        strengthenItemQuality.gameObject.SetActive(false);
        strengthenItemName.text = string.Empty;
        strengthenItemNum.text = string.Empty;
        strengthenItemGold.text = string.Empty;

        strengthenToNum = 0;
        input.text = strengthenToNum.ToString();

        // Drops the cached next level row so a strengthen attempt cannot use the costs of a part
        // chosen before.
        nextStrengthen = new XmlData.s_strengthenTemplate();

        RefreshData();
    }

    /// <summary>
    /// Both part images use the same sprite; any type outside the seven cases keeps the previous
    /// sprite.
    /// </summary>
    public void ButtonChoosePart(StateData.equipType type)
    {
        choosePart = type;
        switch (type)
        {
            case StateData.equipType.WAISTBAND:
                leftPart.spriteName = "YaoDaiQiangHuaLan";
                rightPart.spriteName = "YaoDaiQiangHuaLan";    
            break;
            case StateData.equipType.COAT:
                leftPart.spriteName = "YiFuQiangHuaLan";
                rightPart.spriteName = "YiFuQiangHuaLan";	
            break;
            case StateData.equipType.HELMET:
                leftPart.spriteName = "TouKuiQiangHuaLan";
                rightPart.spriteName = "TouKuiQiangHuaLan";	
            break;
            case StateData.equipType.NECKLACE:
                leftPart.spriteName = "XiangLianQiangHuaLan";
                rightPart.spriteName = "XiangLianQiangHuaLan";	
            break;
            case StateData.equipType.RING:
                leftPart.spriteName = "JieZhiQiangHuaLan";
                rightPart.spriteName = "JieZhiQiangHuaLan";	
            break;
            case StateData.equipType.SHOE:
                leftPart.spriteName = "XieZiQiangHuaLan";
                rightPart.spriteName = "XieZiQiangHuaLan";	
            break;
            case StateData.equipType.WEAPON:
                leftPart.spriteName = "WuQiQiangHuaLan";
                rightPart.spriteName = "WuQiQiangHuaLan";
            break;        
        }
        leftPart.gameObject.SetActive(true);
        rightPart.gameObject.SetActive(true);
        strengthenToNum = LBTool.GetPlayerStrengthenLevel(choosePart);
        // The target defaults to ten levels above the current one. For example, a part at +12
        // shows 22 in the input.
        input.text = (strengthenToNum + 10).ToString();
        RefreshData();
    }

    /// <summary>
    /// The set-bonus section and slot labels are always redrawn; the part-specific section is drawn
    /// only when a part is chosen.
    /// </summary>
    public void RefreshData()
    {

        // The set-bonus level comes from LBTool and is matched against the reward table's
        // thresholds.
        int suitLevel = LBTool.GetPlayerStrengthenSuitLevel();
        KeyValuePair<int, XmlData.s_propertiesRewardTemplates_Basic> curReward = new KeyValuePair<int, XmlData.s_propertiesRewardTemplates_Basic>();
        KeyValuePair<int, XmlData.s_propertiesRewardTemplates_Basic> nextReward = new KeyValuePair<int, XmlData.s_propertiesRewardTemplates_Basic>();
        XmlData.s_propertiesRewardTemplates temp = XmlData.propertiesRewardTemplates[StateData.strengthenRewardType.Strengthen_All];
        // Assumes the thresholds are visited in rising order: curReward ends as the last threshold
        // at or below the level, and the first threshold above it becomes nextReward and ends the
        // loop. For example, thresholds 10, 20 and 30 with level 25 give current 20 and next 30. A
        // key of 0 (the default pair) means no such tier.
        foreach (KeyValuePair<int, XmlData.s_propertiesRewardTemplates_Basic> it in temp.condition)
        {
            if (suitLevel >= it.Key)
            {
                curReward = it;
            }
            if (suitLevel < it.Key)
            {
                nextReward = it;
                break;
            }
        }

        for (int i = 0; i < curSuitAttrs.Length; ++i)
        {
            curSuitAttrs[i].text = UIData.ColorToString(UIDataShare.GetQualityColor(LBTool.GetStrengthenQuality(curReward.Key)));
            // With no active tier, only the first line shows the "none" text, and the rest keep
            // just the color tag.
            if (curReward.Key != 0)
            {            
                curSuitAttrs[i].text += UIData.GetAttrName(curReward.Value.rewardProperties[i]) + "+" + curReward.Value.rewardValues[i];
            }else if(curReward.Key == 0&&i==0)
            {
                curSuitAttrs[i].text += "无";
            }
            // With no next tier, the first line shows the red max-level text. The other lines are
            // not rewritten in that case, so they keep their earlier text.
            if (nextReward.Key != 0)
            {
                upSuitAttrs[i].text = UIData.ColorToString(UIDataShare.GetQualityColor(LBTool.GetStrengthenQuality(nextReward.Key)));
                upSuitAttrs[i].text += UIData.GetAttrName(nextReward.Value.rewardProperties[i]) + "+" + nextReward.Value.rewardValues[i];
            }else if(nextReward.Key == 0&&i==0)
            {
                upSuitAttrs[i].text = "[FF0000]已强化到最大";
            }
               
        }
        curSuitActive.text = UIData.ColorToString(UIDataShare.GetQualityColor(LBTool.GetStrengthenQuality(curReward.Key)));
        if (curReward.Key!=0)
        {           
            curSuitActive.text += LBTool.GetLanguage(-135063) + "+" + curReward.Key;   
        }else
        {
            curSuitActive.text += "无";
        }

        if (nextReward.Key!=0)
        {
            upSuitActive.text = UIData.ColorToString(UIDataShare.GetQualityColor(LBTool.GetStrengthenQuality(nextReward.Key)));
            upSuitActive.text += LBTool.GetLanguage(-135063) + "+" + nextReward.Key;
        }else
        {
            upSuitActive.text = "[FF0000]已强化到最大";
        }

        // The slot labels and quality frames are redrawn on every refresh, so a level gained
        // through an event shows on its slot at once.
        for (int i = 0; i < 7; ++i)
        {
            Transform slot = grid.transform.FindChild(i.ToString());
            Equip_Strengthen equip = slot.GetComponent<Equip_Strengthen>();

            Transform slotLabel = slot.transform.FindChild("Label");
            UILabel label = slotLabel.GetComponent<UILabel>();
            int level = LBTool.GetPlayerStrengthenLevel(equip.type);
            label.text = UIData.ColorToString(UIDataShare.GetQualityColor(LBTool.GetStrengthenQuality(level))) + "+" + level.ToString(); 

            Transform slotQuality = slot.transform.FindChild("Quality");
            UISprite quality = slotQuality.GetComponent<UISprite>();
            LBTool.SetQuality(quality, LBTool.GetStrengthenQuality(level));
        }

        if (choosePart == StateData.equipType.EQUIP_NONE)
        {
            return;
        }

        // The default effect of 1 makes the current bonus read +0% when no row matches the current
        // level.
        XmlData.s_strengthenTemplate cur = new XmlData.s_strengthenTemplate();
        cur.strengthenEffect = 1;
        nextStrengthen = new XmlData.s_strengthenTemplate();
        // Scans the whole table for the chosen part; the row one level up sets nextStrengthen and
        // stops the scan, so the current level's row must come before it in the table.
        foreach (XmlData.s_strengthenTemplate it in XmlData.strengthenTemplate)
        {
            if (it.equipmentParts == choosePart)
            {
                if (it.strengthenLevel == LBTool.GetPlayerStrengthenLevel(choosePart))
                {
                    cur = it;
                }
                else if (it.strengthenLevel == LBTool.GetPlayerStrengthenLevel(choosePart) + 1)
                {
                    nextStrengthen = it;
                    break;
                }
            }
        }
        int curLevel = LBTool.GetPlayerStrengthenLevel(choosePart);
        LBTool.SetQuality(leftQuality, LBTool.GetStrengthenQuality(curLevel));
        leftLevel.text = UIData.ColorToString(UIDataShare.GetQualityColor(LBTool.GetStrengthenQuality(curLevel))) + "+" + curLevel;
        // The effect is a multiplier shown as a percent gain. For example, 1.5 becomes 150, shown
        // as "+50%".
        float data = cur.strengthenEffect * 100;
        curAttrs.text = LBTool.GetLanguage(-4) + "\n+" + ((int)data-100) + "%";

        // Progress toward the next level is exp divided by maxFrequency; a zero maxFrequency (no
        // next row) is replaced by 1 to avoid dividing by zero. For example, 30 of 120 gives 0.25,
        // shown as "25%".
        exp.sliderValue = (float)NetData.player.strengthenList[choosePart].exp / (nextStrengthen.maxFrequency == 0 ? (1) : (nextStrengthen.maxFrequency));
        expLable.text = Mathf.RoundToInt(exp.sliderValue * 100) + "%";

        // A nonzero effect marks that a next-level row was found; otherwise the next-level view
        // and the costs are hidden and the level line is drawn in red.
        if (nextStrengthen.strengthenEffect != 0)
        {
            LBTool.SetQuality(rightQuality, LBTool.GetStrengthenQuality(curLevel+1));
            rightLevel.text = UIData.ColorToString(UIDataShare.GetQualityColor(LBTool.GetStrengthenQuality(curLevel+1))) + "+" + (curLevel+1);

            // A career cap of -1 means the cap follows the player's level. The line turns red once
            // the part is at or over the cap.
            int maxEnhanceLvl = XmlData.careerTemplate[NetData.player.oc].maxStrengthenLevel;
            if (maxEnhanceLvl == -1)
            {
                maxEnhanceLvl = NetData.player.level;
            }
            if (curLevel >= maxEnhanceLvl)
            {
                strengthenLevel.text = "[FF0000]" + LBTool.GetLanguage(-135059) + "：" + curLevel + "/" + maxEnhanceLvl + "[-]";
            }
            else
            {
                strengthenLevel.text = "[00FF00]" + LBTool.GetLanguage(-135059) + "：" + curLevel + "/" + maxEnhanceLvl + "[-]";
            }
            data = nextStrengthen.strengthenEffect * 100;
            upAttrs.text = LBTool.GetLanguage(-4) + "\n+" + ((int)data-100) + "%";
            
            // critPro is a fraction shown as a percent. For example, 0.2 gives "20%".
            crit.text = (nextStrengthen.critPro*100) + "%" + LBTool.GetLanguage(-135056);

            XmlData.s_itemTemplate item = XmlData.itemTemplate[nextStrengthen.strengthenItem];
            strengthenItemImg.spriteName = item.icon;
            strengthenItemImg.gameObject.SetActive(true);
            strengthenItemName.text = UIData.ColorToString(UIDataShare.GetQualityColor(item.quality)) + LBTool.GetLanguage(item.name) + "[-]";
            LBTool.SetQuality(strengthenItemQuality, item.quality);
            int num = LBTool.GetBagGoodsNum(nextStrengthen.strengthenItem);
            // Owned count in red when it is below the cost, in green otherwise, followed by the
            // required count.
            strengthenItemNum.text = (num<nextStrengthen.itemNumber?"[FF0000]":"[00FF00]")+num + "[-]/" + nextStrengthen.itemNumber;

            strengthenItemGold.text = (!LBTool.IsGoldEnough(nextStrengthen.strengthenMoney) ? "[FF0000]" : "[00FF00]") + LBTool.GetAllGold() + "[-]/" + nextStrengthen.strengthenMoney;
        }
        else
        {
            rightPart.gameObject.SetActive(false);
            rightQuality.gameObject.SetActive(false);
            rightLevel.text = string.Empty;

            strengthenItemImg.gameObject.SetActive(false);
            strengthenItemName.text = string.Empty;
            strengthenItemQuality.gameObject.SetActive(false);
            strengthenItemNum.text = string.Empty;
            strengthenItemGold.text = string.Empty;

            upAttrs.text = string.Empty;
            crit.text = string.Empty;

            int maxEnhanceLvl = XmlData.careerTemplate[NetData.player.oc].maxStrengthenLevel;
            if (maxEnhanceLvl == -1)
            {
                maxEnhanceLvl = NetData.player.level;
            }
            strengthenLevel.text = "[FF0000]" + LBTool.GetLanguage(-135059) + "：" + curLevel + "/" + maxEnhanceLvl + "[-]";
        }

        
    }

    /// <summary>
    /// Redraws only when this panel and the GameUIEquipUp panel are both shown and a part is
    /// picked; the timing logs bracket the refresh.
    /// </summary>
    private void RefreshEvent(Message msg)
    {
        if (GameUIEquipUp.Instance.GetShow() && GetShow())
        {
            if (choosePart != StateData.equipType.EQUIP_NONE)
            {
                Debug.Log(Time.realtimeSinceStartup);
                RefreshData();
                Debug.Log(Time.realtimeSinceStartup);
            }
        }
    }

    /// <summary>
    /// Validates a typed target. Text that is not a number, or having no part chosen, resets it to
    /// 0. A number below the part's current level is raised to that level.
    /// </summary>
    void OnSubmit()
    {
        if (!int.TryParse(input.text, out strengthenToNum) || choosePart == StateData.equipType.EQUIP_NONE)
        {
            strengthenToNum = 0;
            input.text = strengthenToNum.ToString();
        }
        else
        {
            if (strengthenToNum < LBTool.GetPlayerStrengthenLevel(choosePart))
            {
                strengthenToNum = LBTool.GetPlayerStrengthenLevel(choosePart);
                input.text = strengthenToNum.ToString();
            }
        }
    }

    public void ButtonStrengthen()
    {
        StartStrengthen(1);
    }

    /// <summary>
    /// Type 1 asks the server for one strengthening step; type 2 asks it to strengthen up to
    /// strengthenToNum. The checks run in order: part chosen, level cap, items, gold. The first one
    /// that fails shows a prompt and returns false. Costs come from nextStrengthen, so RefreshData
    /// must have run for the current part.
    /// </summary>
    bool StartStrengthen(int type)
    {
        if (choosePart == StateData.equipType.EQUIP_NONE)
        {
            LBTool.ShowHeadInfo(LBTool.GetLanguage(-135064),false);
            return false;
        }
        int maxEnhanceLvl = XmlData.careerTemplate[NetData.player.oc].maxStrengthenLevel;
        if (maxEnhanceLvl == -1)
        {
            maxEnhanceLvl = NetData.player.level;
        }
        int curLvl = LBTool.GetPlayerStrengthenLevel(choosePart);
        //强化满级检查
        if (curLvl >= maxEnhanceLvl)
        {
            // At the cap, the message depends on whether a further table level exists, which tells
            // a career or player-level cap apart from the end of the table.
            if (nextStrengthen.strengthenLevel != 0)
            {
                LBTool.ShowHeadInfo(LBTool.GetLanguage(-92062),false);
            }
            else
            {
                LBTool.ShowHeadInfo(LBTool.GetLanguage(-135065),false);
            }
            return false;
        }

        //强化道具检查
        int num = LBTool.GetBagGoodsNum(nextStrengthen.strengthenItem);
        if (num < nextStrengthen.itemNumber)
        {
            // Short on items opens the quick-buy box for that item instead of a message.
            GameUIMessageBox.Instance.ShowQuickBuyBox(nextStrengthen.strengthenItem, 1);
            return false;
        }

        //强化金币检查
        if (!LBTool.IsGoldEnough(nextStrengthen.strengthenMoney))
        {
            LBTool.ShowHeadInfo(LBTool.GetLanguage(-801012), false);
            return false;
        }

        if (type == 1)
        {
            NetWorkManager.Send_Equip_Enhance((byte)choosePart, (byte)type, 1);
        }
        if (type == 2)
        {
            // The target level is sent as a single byte.
            NetWorkManager.Send_Equip_Enhance((byte)choosePart, (byte)type, (byte)strengthenToNum);
        }

        return true;
    }

    /// <summary>
    /// Raises the target by one, starting from 0 if the box does not hold a number, and caps it at
    /// 100.
    /// </summary>
    public void ButtonAdd()
    {
        if (!int.TryParse(input.text, out strengthenToNum))
        {
            strengthenToNum = 0;
            
        }

        strengthenToNum += 1;
        if (strengthenToNum > 100)
            strengthenToNum = 100;
        input.text = strengthenToNum.ToString();
    }
    /// <summary>
    /// Lowers the target by one without going below 0 or, when a part is chosen, below that part's
    /// current level.
    /// </summary>
    public void ButtonDel()
    {
        if (!int.TryParse(input.text,out strengthenToNum))
        {
            strengthenToNum = 0;
        }

        strengthenToNum -= 1;
        if (strengthenToNum < 0)
            strengthenToNum = 0;

        if(choosePart!=StateData.equipType.EQUIP_NONE)
        {
            if(strengthenToNum<LBTool.GetPlayerStrengthenLevel(choosePart))
                strengthenToNum = LBTool.GetPlayerStrengthenLevel(choosePart);
        }

        input.text = strengthenToNum.ToString();
    }

    /// <summary>
    /// Bulk strengthening needs a chosen part and a target above the part's current level; a target
    /// that is not a number counts as 0 and so is refused.
    /// </summary>
    public void ButtonOneKeyStrengthen()
    {
        Debug.Log(Time.realtimeSinceStartup);
        if (choosePart == StateData.equipType.EQUIP_NONE)
        {
            LBTool.ShowHeadInfo(LBTool.GetLanguage(-135064), false);
            return;
        }

        if (!int.TryParse(input.text, out strengthenToNum))
        {
            strengthenToNum = 0;

        }

        if(strengthenToNum<=LBTool.GetPlayerStrengthenLevel(choosePart))
        {
            LBTool.ShowHeadInfo(LBTool.GetLanguage(-135066), false);

            return;
        }
        //进入强化
        StartStrengthen(2);
    }

    /// <summary>
    /// Bag changes can alter the owned item count and gold, so the costs are redrawn whenever the
    /// panel is shown.
    /// </summary>
    private void BagEvent(Message msg)
    {
        if (GetShow())
        {
            RefreshData();
        }
    }

    /// <summary>
    /// Returns Enough as soon as one part below the cap has a next-level row and both its gold and
    /// its item costs are met; otherwise it returns ConditionError. It is also ConditionError when
    /// the strengthening function is not yet open.
    /// </summary>
    public StateData.CanDoMsgState CheckStrength()
    {
        StateData.CanDoMsgState state = StateData.CanDoMsgState.ConditionError;
        if (!LBTool.IsFunctionOpen((int)StateData.FunctionOfOpen.EQUIPSTRENGTH))
        {
            return state;
        }

        int maxEnhanceLvl = XmlData.careerTemplate[NetData.player.oc].maxStrengthenLevel;
        if (maxEnhanceLvl == -1)
        {
            maxEnhanceLvl = NetData.player.level;
        }
        // Part values 1 to 7 are cast straight to equipType, so the seven parts must use those
        // numbers.
        for (int i = 1; i <= 7;++i )
        {
            int curLevel = LBTool.GetPlayerStrengthenLevel((StateData.equipType)(byte)i);
            if (curLevel < maxEnhanceLvl)
            {
                XmlData.s_strengthenTemplate cur = new XmlData.s_strengthenTemplate();
                cur.strengthenEffect = 1;
                XmlData.s_strengthenTemplate next = new XmlData.s_strengthenTemplate();
                foreach (XmlData.s_strengthenTemplate it in XmlData.strengthenTemplate)
                {
                    if ((byte)it.equipmentParts == (byte)i)
                    {
                        if (it.strengthenLevel == curLevel)
                        {
                            cur = it;
                        }
                        else if (it.strengthenLevel == curLevel + 1)
                        {
                            next = it;
                            break;
                        }
                    }
                }

                // num counts how many of the two costs are met; only a count of 2 ends the search.
                if (next.strengthenEffect != 0)
                {
                    int num = 0;
                    if (LBTool.IsGoldEnough(next.strengthenMoney))
                    {
                        num += 1;
                    }

                    int bagnum = LBTool.GetBagGoodsNum(next.strengthenItem);
                    if (bagnum >= next.itemNumber)
                    {
                        num += 1;
                    }

                    if(num == 1)
                    {
                        state = StateData.CanDoMsgState.ConditionError;
                    }
                    else if(num ==2)
                    {
                        state = StateData.CanDoMsgState.Enough;
                        return state;
                    }
                }
            }
        }
        return state;
    }
}
