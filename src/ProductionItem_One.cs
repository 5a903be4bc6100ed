/*
 * Drives one entry in a production list, whose panel can be production, compound or forge. Init
 * fills the entry from a production template and adds its focus sprite to a static list shared by
 * all entries. OnChoose hides every registered focus and switches the open panel's root. On
 * selection it makes this entry GameUIProduction.Instance.target_One, resets quantity and up-item
 * choice, then calls InitData. InitData redraws cost, materials, up-item slots and percentages
 * from num and targetItemID; ChooseUp sets targetItemID from a slot index.
 */
using UnityEngine;
using System.Collections.Generic;

public class ProductionItem_One : MonoBehaviour {

    public UISprite  icon;                                  //图标
    public UISprite iconQuality;                            //装备品质
    public UILabel name;                                    //名字
    public UILabel lv;                                      //等级

    [HideInInspector]
    public int id;
    [HideInInspector]
    public XmlData.s_productionItemTemp target;


    public UISprite[] materialIconList;                     //材料图标
    public UILabel[] materialNumList;                       //材料数量
    public UISprite[] materialQualityList;                  //材料品质


    public UILabel[] qualityList;
    public UILabel numLabel;                                //数量
    public UILabel money;                                   //钱
    public UICheckbox[] upCheck;                            //专精选中
    public UISprite[] upIcon;                               //专精图标
    public UISprite[] upQuality;                            //专精品质
    public UILabel[] upNum;                                 //专精道具数量

    public UILabel upName;                                  //专精的名字

    [HideInInspector]
    public int num = 1;                                     //数量
    [HideInInspector]
    public int targetItemID = 0;
    public UISprite focus;
    /// <summary>
    /// Shared by every entry so one entry can hide all focus sprites. Init adds to it and this
    /// class never removes from it, so calling Init twice adds a duplicate, which only repeats a
    /// hide.
    /// </summary>
    public static List<UISprite> focusList = new List<UISprite>();

    public void Init(int id,XmlData.s_productionItemTemp item)
    {
        this.id = id;
        target = item;

        // Clears any up item chosen for a previous template.
        targetItemID = 0;
        name.text = string.Empty;
        if (lv != null)
            lv.text = string.Empty;
        // Defaults shown when outid is not in itemTemplate; the name then stays empty.
        LBTool.SetIcon(icon, "ERROR");

        if (XmlData.itemTemplate.ContainsKey(item.outid)==true)
        {
            XmlData.s_itemTemplate temp = XmlData.itemTemplate[item.outid];
            name.text = LBTool.GetLanguage(temp.name);
            name.color = UIDataShare.GetQualityColor(temp.quality);
            LBTool.SetIcon(icon, temp.icon);
            LBTool.SetQuality(iconQuality, temp.quality);
            if (lv != null)
            lv.text = (temp.uselevel <= NetData.player.level ? "[FFFFFF]" : "[FF0000]") + "Lv." + temp.uselevel;

        }
        icon.MakePixelPerfect();

        // Registered here so OnChoose on any entry can hide this focus.
        focusList.Add(focus);
        focus.gameObject.SetActive(false);
    }

    public void InitData()
    {
        // Total gold scales with quantity: num 3 with gold 500 costs 1500, shown green only if
        // IsGoldEnough(1500).
        int cost = num * target.gold;
        numLabel.text = num.ToString();
        money.text = (LBTool.IsGoldEnough(cost) ? "[00FF00]" : "[FF0000]") + LBTool.GetAllGold() + "[-] / " + cost;//花费
        //初始化材料
        for (int i = 0; i < materialIconList.Length; i++)
        {
            // Slots past rid.Count are hidden. Each rid id must be a key of itemTemplate, and num
            // needs as many entries as rid, since both are indexed directly.
            if (i < target.rid.Count)
            {
                materialIconList[i].spriteName = XmlData.itemTemplate[target.rid[i]].icon;
                materialIconList[i].gameObject.SetActive(true);
                materialIconList[i].MakePixelPerfect();
                LBTool.SetQuality(materialQualityList[i], XmlData.itemTemplate[target.rid[i]].quality);
                int have = LBTool.GetBagGoodsNum(target.rid[i]);
                // Need is per-unit count times num: num[i] 2 and num 3 need 6, so holding 4 shows
                // red "4[-]/6".
                materialNumList[i].text = (have < target.num[i] * num ? "[FF0000]" : "[00FF00]") + have + "[-]/" + target.num[i] * num;
            }
            else
            {
                materialIconList[i].gameObject.SetActive(false);
                materialQualityList[i].gameObject.SetActive(false);
                materialNumList[i].text = string.Empty;
            }
        }

        if (qualityList != null)
        {
            //初始化专精
            int upI = 0;
            // Only non-zero keys take a slot, so slot k is the k-th non-zero key in enumeration
            // order. ChooseUp counts the same way so indexes line up. The up arrays must hold at
            // least that many slots.
            foreach (int id in target.up.Keys)
            {
                if (id != 0)
                {
                    if (XmlData.itemTemplate.ContainsKey(id))
                    {
                        XmlData.s_itemTemplate _item = XmlData.itemTemplate[id];
                        upIcon[upI].spriteName = _item.icon;
                        upIcon[upI].gameObject.SetActive(true);
                        LBTool.SetQuality(upQuality[upI], _item.quality);
                        int have = LBTool.GetBagGoodsNum(id);
                        upNum[upI].text = have + string.Empty;

                        // A checkbox can only be used when the bag holds that item.
                        if (have == 0)
                            upCheck[upI].enabled = false;
                        else
                            upCheck[upI].enabled = true ;

                    }
                    else
                    {
                        upIcon[upI].gameObject.SetActive(false);
                        upQuality[upI].gameObject.SetActive(false);
                        upNum[upI].text = string.Empty;
                        upCheck[upI].enabled = false;
                    }

                    upI++;
                }
            }

            // With no up item chosen, targetItemID is 0, so a key 0 in up supplies the default
            // percentages even though it gets no slot.
            if (target.up.ContainsKey(targetItemID))
            {
                List<byte> temp = target.up[targetItemID];
                upI = 0;
                //根据专精道具设置成功概率
                for (; upI < qualityList.Length; upI++)
                {
                    // Element 0 is skipped, so each list needs qualityList.Length + 1 bytes; bytes
                    // {x, 60, 30, 10} with three labels show 60%, 30%, 10%.
                    qualityList[upI].text = temp[upI + 1] + "%";
                }
            }
            else
            {
                upI = 0;
                //根据专精道具设置成功概率
                for (; upI < qualityList.Length; upI++)
                {
                    // No matching list leaves the percentage labels blank.
                    qualityList[upI].text = string.Empty;
                }
            }
        }
    }

    /// <summary>
    /// 专精使用的道具
    /// </summary>
    public void ChooseUp(int index)
    {
        int i = 0;
        // Skips key 0 and counts like InitData so index matches the slot that was drawn.
        foreach (int id in target.up.Keys)
        {
            if (id != 0)
            {
                if (i == index)
                {
                    targetItemID = id;
                    if (XmlData.itemTemplate.ContainsKey(id) == true)
                        upName.text = LBTool.GetLanguage(XmlData.itemTemplate[id].name);
                    else
                        upName.text = string.Empty;
                    return;
                }
                i++;
            }
        }

        // An index matching no slot clears the choice and restores the default prompt text.
        targetItemID = 0;
        upName.text = LBTool.GetLanguage(-133112)+"\n"+LBTool.GetLanguage(-133111);
    }


    public void OnChoose(bool bValue)
    {
        // Acts only on a real state change, so repeated callbacks with the same value do nothing.
        if (focus.gameObject.activeSelf != bValue)
        {
            // Hides every entry's focus, keeping one highlight at most.
            foreach (UISprite sp in focusList)
                sp.gameObject.SetActive(false);

            // Hides the root of whichever panel is open before the new state is applied.
            if (GameUIProduction.Instance.obj_Compound.activeSelf)
            {
                GameUIProduction.Instance.ShowRoot_p(false);
            }
            else if (GameUIProduction.Instance.obj_Production.activeSelf)
            {
                GameUIProduction.Instance.ShowRoot_c(false);
            }
            else if (GameUIProduction.Instance.obj_Forge.activeSelf)
            {
                GameUIProduction.Instance.ShowRoot_f(false);
            }

            if (bValue)
            {
                focus.gameObject.SetActive(true);
                GameUIProduction.Instance.target_One = this;
                // Quantity, checkboxes, up name and targetItemID are reset before InitData, so the
                // redraw shows the base, single-unit values.
                num = 1;
                if (GameUIProduction.Instance.obj_Production.activeSelf)
                {
                    GameUIProduction.Instance.ShowRoot_p(true);
                }
                else if (GameUIProduction.Instance.obj_Compound.activeSelf)
                {
                    GameUIProduction.Instance.ShowRoot_c(true);
                }
                else if (GameUIProduction.Instance.obj_Forge.activeSelf)
                {
                    GameUIProduction.Instance.ShowRoot_f(true);
                }

                if (upCheck != null)
                {
                    for (int i = 0; i < upCheck.Length; i++)
                    {
                        upCheck[i].isChecked = false;
                    }
                }

                if (upName != null)
                {
                    upName.text = LBTool.GetLanguage(-133112) + "\n" + LBTool.GetLanguage(-133111);
                }
                targetItemID = 0;
                InitData();
            }
            else
            {
                // Deselecting leaves the panel with no target entry.
                GameUIProduction.Instance.target_One = null;
                if (GameUIProduction.Instance.obj_Production.activeSelf)
                {
                    GameUIProduction.Instance.ShowRoot_p(false);
                }
                else if (GameUIProduction.Instance.obj_Compound.activeSelf)
                {
                    GameUIProduction.Instance.ShowRoot_c(false);
                }
                else if (GameUIProduction.Instance.obj_Forge.activeSelf)
                {
                    GameUIProduction.Instance.ShowRoot_f(false);
                }
            }

        }
    }
}
