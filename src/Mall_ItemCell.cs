/*
 * Displays one mall item. MallPanel.Refresh calls Reset with the item's id, price, currency and
 * discount, and Reset fills the icon, name and price from the item template. Clicking the cell
 * checks both checkboxes and asks MallPanel to show its tip.
 */
using UnityEngine;

public class Mall_ItemCell : MonoBehaviour
{
	public UISprite Icon;
	public UILabel Name;
	public UISprite Quality;
	public UISprite MoneyIcon;
	public UICheckbox cb1;
	public UICheckbox cb2;
	public UILabel Money;
	
	public int ItemId;
	public int Price;
	public StateData.MoneyType MoneyType;
	public int Discount;
	
	public XmlData.s_itemTemplate Data;
	
	public void Reset(int itemId, int price, int moneyType,int discount)
	{
		ItemId = itemId;
		Price = price;
		// The raw int is cast to the enum; only Money and BindMoney change the icon, and any other
		// value keeps the prefab sprite.
		MoneyType = (StateData.MoneyType)moneyType;
		Discount = discount;
		
		// For an unknown id, the fields are still stored but the visuals stay as in the prefab.
		if (XmlData.itemTemplate.ContainsKey(itemId))
		{
			Data = XmlData.itemTemplate[itemId];
			
			LBTool.SetIcon(Icon, Data.icon);
			UIDataShare.SetQuality(Quality,Data.quality);
			
			Name.text = LBTool.GetLanguage(Data.name);
			Name.color = UIDataShare.GetQualityColor(Data.quality);
			
			if (MoneyType == StateData.MoneyType.Money)
			{
				MoneyIcon.spriteName = "YuanBaoWeiBangDing";
			} else if (MoneyType == StateData.MoneyType.BindMoney)
			{
				MoneyIcon.spriteName = "YuanBaoBangDing";
			}
			
			cb1.isChecked = false;
			cb2.isChecked = false;
			
			// Discount is a percent. Price 200 at 80 shows 160; price 199 at 75 shows 149.25,
			// while CheckMoney truncates this to 149.
			Money.text = "" + (Price * Discount * 0.01);
			// The price is green when the player can afford it and red when not.
			if (CheckMoney())
			{
				Money.color = new Color(25f/255f,1.0f,25f/255f,1.0f);
			}else{
				Money.color = new Color(1.0f,25f/255f,25f/255f,1.0f);
			}
		}
	}
	
	bool CheckMoney()
	{
		// Only the amount is passed, not MoneyType.
		return LBTool.IsMoneyEnough((int)(Price * Discount * 0.01));
	}
	
	void OnClick()
	{
		cb1.isChecked = true; //double focus
		cb2.isChecked = true;
		MallPanel.Instance.SetTip(ItemId);
	}
	
	void OnActivate(bool b)
	{
		if (b)
		{
			cb2.isChecked = true;
		}else
		{
			cb2.isChecked = false;
		}
	}
	
}
