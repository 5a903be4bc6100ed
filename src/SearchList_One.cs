/*
 * Shows one auction listing row: item icon, quality, stack count, coloured name, use level,
 * currency icon, price and optional remaining time. The row also sends buy, look-up and cancel
 * requests for that listing. Init stores the listing in target, which the buttons read afterwards.
 * An item id missing from itemTemplate blanks the row instead. Buying checks the player's balance
 * for the listing's currency, then asks for confirmation before sending.
 */
using UnityEngine;
using System;

public class SearchList_One : MonoBehaviour
{
    /// <summary> 图片 </summary>
    public UISprite icon;
    /// <summary> 品质 </summary>
    public UISprite quality;
    /// <summary> 数量 </summary>
    public UILabel num;
    /// <summary> 名称 </summary>
    public UILabel name;
    /// <summary> 使用等级 </summary>
    public UILabel useLevel;
    /// <summary> 钱币图片 </summary>
    public UISprite moneyImg;
    /// <summary> 价格 </summary>
    public UILabel price;
    /// <summary> 购买 </summary>
    public GameObject buy;
    /// <summary> 图片背景 </summary>
    public UISprite iconBg;
    /// <summary> 过期时间 </summary>
    public UILabel time;



    [HideInInspector]
    public StateData.AuctionItem target;
    public void Init(StateData.AuctionItem item)
    {
        if (XmlData.itemTemplate.ContainsKey(item.itemId))
        {
            target = item;
            XmlData.s_itemTemplate xItem = XmlData.itemTemplate[item.itemId];


            //#region 图片
            LBTool.SetIcon(icon, xItem.icon);
            icon.gameObject.SetActive(true);
            //#endregion
            //#region 品质
            LBTool.SetQuality(quality, item.quality);
            //#endregion
            //#region 数量
            if (item.num > 1)
            {
                // Counts of 1 or less show no label, so only stacks display as x3 and the like.
                num.text = "x" + item.num;
            }
            else
            {
                num.text = string.Empty;
            }
            //#endregion
            //#region 名称
            name.text = UIData.ColorToString(UIDataShare.GetQualityColor(item.quality)) + LBTool.GetLanguage(xItem.name);
            //#endregion
            //#region 使用等级
            useLevel.text ="Lv."+ xItem.uselevel;
            //#endregion
            //#region 钱币图片
            if (item.moneyType == StateData.MoneyType.Gold)
            {
                // Only Gold and Money set a currency icon; any other type leaves moneyImg as it
                // was.
                moneyImg.spriteName = "Gold";
                moneyImg.gameObject.SetActive(true);
            }
            else if (item.moneyType == StateData.MoneyType.Money)
            {
                moneyImg.spriteName = "YuanBao";
                moneyImg.gameObject.SetActive(true);
            }
            //#endregion
            //#region 价格
            price.text = item.price.ToString();
            //#endregion
            //#region 购买
            buy.SetActive(true);
            //#endregion
            //#region 图片背景
            iconBg.gameObject.SetActive(true);
            //#endregion

            if (time != null)
            {
                // Remaining time is the listing's millisecond timestamp minus the current time
                // converted by LBTool.GetMilliseconds.
                long cur = LBTool.GetMilliseconds(System.DateTime.Now);
                long targ = item.time - cur;

                if (targ > 0)
                {
                    // Integer division rounds down and anything under an hour shows as 1. For
                    // example, 5,400,000 ms gives 1, 1,800,000 ms gives 0 raised to 1, and
                    // 9,000,000 ms gives 2.
                    long hour = targ / 1000 / 60 / 60;
                    if (hour < 1)
                    {
                        hour = 1;
                    }
                    time.text = hour + "小时";
                }
                else
                {
                    // Zero or negative remaining time shows the expired text in red through a
                    // colour tag.
                    time.text = "[FF0000]物品已过期[-]";
                }

            }
        }
        else
        {
            icon.gameObject.SetActive(false);
            quality.gameObject.SetActive(false);
            num.text = string.Empty;
            name.text = string.Empty;
            useLevel.text = string.Empty;
            moneyImg.gameObject.SetActive(false);
            price.text = string.Empty;
            buy.SetActive(false);
            iconBg.gameObject.SetActive(false);
            if (time != null)
            {
                time.text = string.Empty;
            }
        }

    }

    public void ButtonBuy()
    {
        if (target.auctionId == 0)
        { //如果为重连3秒广播 则不做响应
            return;
        }
        // Only Gold and Money are checked against the balance; any other currency goes straight to
        // confirmation.
        if (target.moneyType == StateData.MoneyType.Gold)
        {
            if (!LBTool.IsGoldEnough(target.price))
            {
                LBTool.ShowHeadInfo("金币不足。", false);
                return;
            }
        }
        else if (target.moneyType == StateData.MoneyType.Money)
        {
            if (!LBTool.IsMoneyEnough(target.price))
            {
                LBTool.ShowHeadInfo("钻石不足。", false);
                return;
            }
        }
        // The buy request is sent from But_Result, and only when the answer is yes.
        GameUIMessageBox.Instance.ShowYesNoBox("确定购买？", But_Result);
    }

    private void But_Result(GameUIYesNoBox box, bool value)
    {
        if (value)
        {
            NetWorkManager.Send_Auction_Buy(target.auctionId);
        }
    }

    public void ButtonLook()
    {
        // A look-up needs both the item id and the sender id to be nonzero.
        if (target.id == 0)
        {
            return;
        }
        if (target.sendPersonId == 0)
        { //如果为重连3秒广播 则不做响应
            return;
        }
        NetWorkManager.Send_Query_Item(target.sendPersonId, target.id);
    }

    public void ButtonCanelBuy()
    {
        // Cancel sends the same auctionId that buying uses.
        if (target.auctionId == 0)
        {
            return;
        }
        NetWorkManager.Send_Auction_CanelBuy(target.auctionId);

    }
}
