/*
 * Quick-purchase popup for one item, priced from the mall templates for the chosen count and paid
 * in either honor or ordinary money. Yes sends a buy request when the player can afford it. Add,
 * Jian and OnSubmit change the count and reprice, and either answer closes the box like the other
 * popups.
 */
using UnityEngine;

public class GameUIQuickBuyBox : MonoBehaviour 
{
	[HideInInspector]
	public object data;
	public delegate void MsgBoxResultHandler(GameUIQuickBuyBox box, bool bYes);
    private event MsgBoxResultHandler onMsgBoxEvent;
	
	public MyBagItem item;
	public UILabel name;
	public UILabel input;
	public UILabel pay;
	public UISprite payType;
	
	/// <summary>
	/// Copied in ShowQuickBuyBox and read by RefreshPay and Buy. payMoney holds the last price
	/// RefreshPay computed.
	/// </summary>
	private int itemID;
	private int payMoney;
	private bool isHonor;
	
	public void ShowQuickBuyBox(int itemID, int num, bool isHonor = false, MsgBoxResultHandler handler = null)
	{
		this.itemID = itemID;
		this.isHonor = isHonor;
		item.itemID = itemID;
		name.text = UIData.ColorToString(UIDataShare.GetQualityColor(XmlData.itemTemplate[itemID].quality)) + LBTool.GetLanguage(XmlData.itemTemplate[itemID].name);
		input.text = num.ToString();
		RefreshPay(input.text);
		onMsgBoxEvent = handler;
	}
	
	/// <summary>
	/// Uses the first mall template whose id list contains the item. Within it, it takes the first
	/// slot for that item whose money type is Honor in honor mode, or any other type otherwise.
	/// Unparsable text counts as 0 and no match leaves the price at 0. Example: price 50, abatement
	/// 80 and count 3 give 50*3*80/100 = 120, with integer division truncating.
	/// </summary>
	void RefreshPay(string text)
	{
		int count=0;
		int money=0;
		int sale=0;
		int.TryParse(text, out count);
		foreach(XmlData.s_mallTemplate temp in XmlData.mallTemplate.Values)
		{
			if(temp.id.Contains(itemID))
			{
				for(int i=0; i<temp.id.Count; ++i)
				{
					if(temp.id[i] == itemID)
					{
						if(isHonor)
						{
							if(temp.MoneyType[i] == (int)StateData.MoneyType.Honor)
							{
								money = temp.price[i];
								sale = temp.abatement[i];
								break;
							}
						}
						else
						{
							if(temp.MoneyType[i] != (int)StateData.MoneyType.Honor)
							{
								money = temp.price[i];
								sale = temp.abatement[i];
								break;
							}
						}
					}
				}
				// Stops at the first template that contains the item, even if no slot of the
				// wanted money type matched.
				break;
			}
		}
		payMoney = money * count * sale / 100;
		if(isHonor)
		{
			// Shown as held/price, green when affordable and red otherwise.
			pay.text = (NetData.player.honor>=payMoney? "[00FF00]" : "[FF0000]")+ NetData.player.honor + "[-]/" + payMoney;
			payType.spriteName = LBTool.GetMoneyTypeIcon(StateData.MoneyType.Honor, false);
		}
		else
		{
			pay.text = (LBTool.IsMoneyEnough(payMoney)? "[00FF00]" : "[FF0000]") + LBTool.GetAllMoney() + "[-]/" + payMoney;
			payType.spriteName = LBTool.GetMoneyTypeIcon(StateData.MoneyType.Money, false);
		}
		payType.MakePixelPerfect();
	}
	
	public void ButtonQuickBuyYes() 
	{
		// Buy runs first, and the handler still receives true even when Buy sent nothing.
		Buy();
		if(onMsgBoxEvent != null)
        {
            onMsgBoxEvent(this, true);
            onMsgBoxEvent = null;
        }
		GameUIMessageBox.objList.Remove(this.gameObject);
        if (GameUIMessageBox.objList.Count <= 0)
        {
            GameUIMessageBox.Instance.SetShow(false);
        }
		Destroy(this.gameObject);
    }
	
	/// <summary>
	/// Uses payMoney from the last RefreshPay rather than a fresh price. The count is reparsed and
	/// sent only when it is between 1 and 255, so it fits the byte argument.
	/// </summary>
	void Buy()
	{
		if(isHonor)
		{
			if(NetData.player.honor >= payMoney)
			{
				int count=0;
				if(int.TryParse(input.text, out count))
				{
					if(count > 0 && count <= byte.MaxValue)
						NetWorkManager.Send_Buy_Item(itemID, (byte)count, StateData.ShopType.HonorShop, 0);
				}
			}
			else
			{
				LBTool.ShowHeadInfo("荣誉值不足", false);
			}
		}
		else
		{
			if(LBTool.IsMoneyEnough(payMoney))
			{
				int count=0;
				if(int.TryParse(input.text, out count))
				{
					if(count > 0 && count <= byte.MaxValue)
						NetWorkManager.Send_Buy_Item(itemID, (byte)count, StateData.ShopType.VipShop, 0);
				}
			}
			else
			{
				LBTool.ShowHeadInfo(LBTool.GetLanguage(-801700), false);
			}
		}
	}
	
	public void ButtonQuickBuyNo()
	{
		if(onMsgBoxEvent != null)
        {
            onMsgBoxEvent(this, false);
            onMsgBoxEvent = null;
        }
		GameUIMessageBox.objList.Remove(this.gameObject);
        if (GameUIMessageBox.objList.Count <= 0)
        {
            GameUIMessageBox.Instance.SetShow(false);
        }
		Destroy(this.gameObject);
	}
	
	/// <summary>
	/// Caps the count at 99; non-numeric text is left unchanged and priced as 0.
	/// </summary>
	public void ButtonAdd()
	{
		int count=0;
		if(int.TryParse(input.text, out count))
		{
			count++;
			if(count > 99)
				count = 99;
			input.text = count.ToString();
		}
		RefreshPay(input.text);
	}
	
	/// <summary>
	/// Floors the count at 0.
	/// </summary>
	public void ButtonJian()
	{
		int count=0;
		if(int.TryParse(input.text, out count))
		{
			count--;
			if(count<0)
				count=0;
			input.text = count.ToString();
		}
		RefreshPay(input.text);
	}
	
	/// <summary>
	/// Reprices from the submitted text without writing it back to input.
	/// </summary>
	void OnSubmit(string text)
	{
		RefreshPay(text);
	}
}
