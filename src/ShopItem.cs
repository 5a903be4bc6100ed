/*
 * Drives one shop row. Init fills it from a mall template entry and adds its highlight sprite to
 * GameUIShop.focusList, and the row's buttons either select it or start a purchase. It reads
 * GameUIShop.Instance for the honor flag, the focus list and the tip object, so that instance must
 * exist before Init runs.
 */
using UnityEngine;

public class ShopItem : MonoBehaviour
{
    public MyBagItem item;
    public UILabel name;
    public UILabel pay;
    public UISprite payType;
    public ImageButton buy;
    public UISprite focus;

    private int tempIndex;
    /// <summary>
    /// The discounted price computed in Init and reused by ButtonBuy.
    /// </summary>
    private int payMoney;
    private XmlData.s_mallTemplate tempData;

    public void Init(int index, XmlData.s_mallTemplate Data)
    {
        tempIndex = index;
        tempData = Data;
        item.itemID = Data.id[index];
        XmlData.s_itemTemplate itemData = XmlData.itemTemplate[item.itemID];
        name.text = LBTool.GetLanguage(itemData.name);
        GameUIShop.Instance.focusList.Add(focus);

        // abatement acts as a percentage. Price 200 with abatement 80 gives 160, and the cast
        // truncates, so 99 at 85 (84.15) gives 84.
        payMoney = (int)(Data.price[index] * Data.abatement[index] * 0.01);
        pay.text = payMoney.ToString();
        // The price shows green when the balance covers it and red otherwise. The honor shop
        // compares it with honor, and the regular shop asks LBTool.IsMoneyEnough.
        if (GameUIShop.Instance.isHonor)
        {
            if (NetData.player.honor >= payMoney)
            {
                pay.color = Color.green;
            }
            else
            {
                pay.color = Color.red;
            }
        }
        else
        {
            if (LBTool.IsMoneyEnough(payMoney))
            {
                pay.color = Color.green;
            }
            else
            {
                pay.color = Color.red;
            }
        }

        payType.spriteName = LBTool.GetMoneyTypeIcon((StateData.MoneyType)Data.MoneyType[index], false);
        payType.MakePixelPerfect();
    }

    /// <summary>
    /// Resets every row's focus sprite to the normal colour, then marks this row as pressed and
    /// shows this item's tip.
    /// </summary>
    public void ButtonChoose()
    {
        for (int i = 0; i < GameUIShop.Instance.focusList.Count; i++)
        {
            GameUIShop.Instance.focusList[i].color = ImageButton.normalColor;
        }
        focus.color = ImageButton.pressedColor;
        LBTool.ShowInlineTips(item.itemID, GameUIShop.Instance.tipObj, false, false);
    }

    /// <summary>
    /// Funds are checked again here because the balance can change after Init. The third argument
    /// to ShowQuickBuyBox passes on whether this is the honor shop.
    /// </summary>
    public void ButtonBuy()
    {
        ButtonChoose();
        if (GameUIShop.Instance.isHonor)
        {
            if (NetData.player.honor >= payMoney)
            {
                GameUIMessageBox.Instance.ShowQuickBuyBox(item.itemID, 1, true, null);
            }
            else
            {
                LBTool.ShowHeadInfo("荣誉值不足", false);
            }
        }
        else
        {
            if (LBTool.IsMoneyEnough(payMoney))
            {
                GameUIMessageBox.Instance.ShowQuickBuyBox(item.itemID, 1, false, null);
            }
            else
            {
                LBTool.ShowHeadInfo(LBTool.GetLanguage(-801018), false);
            }
        }
    }
}
