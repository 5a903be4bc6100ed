/*
 * Shows one row in the sell grid for a bag slot. Reset shows the total price, stack count,
 * quality, icon and name, and a click shows the entry's tip. Ticking the row's child checkbox adds
 * or removes its slot key in the sell group's selection.
 */
using UnityEngine;

public class Store_SellItemCell : MonoBehaviour
{	
	/// <summary>
	/// Holds the bag slot key, not the item id; AddSellItem and RemoveSellItem receive this value.
	/// </summary>
	private short id;
	private StateData.pBag Data;
	private XmlData.s_itemTemplate	TData;

	public UILabel	Price = null;
	public UISprite	Icon = null;	
	public UILabel ItemName = null;
	public UILabel	Count = null;	
	public UISprite	Quality = null;
	
	
	// ============================================================
	// 初始化
	// ============================================================
	public void Reset(short i, StateData.pBag data)
	{	
		id = i;
		Data   = data;
		if(XmlData.itemTemplate.ContainsKey(Data.itemid))
		{
			TData = XmlData.itemTemplate[Data.itemid];
			// The price covers the whole stack; for example, a sell price of 20 with a count of 5
			// shows 100.
			Price.text = "" + TData.sell * Data.count;
			// A single item shows an empty count label instead of x1.
			if(Data.count == 1)
			{
				Count.text = "";
			}
			else
			{
				Count.text = "x" + Data.count;	
			}
			UIDataShare.SetQuality(Quality, Data.quality);
			LBTool.SetIcon(Icon, TData.icon);
			ItemName.text = LBTool.GetLanguage(TData.name);
		}	
	}
		
	// ============================================================
	//								普通点击
	// ============================================================
	private void	OnActivate(bool b)
	{
	}	
	
	private void OnClick()
	{
		Store_SellGroup.Instance.SetTip(Data);
	}
	
	// ============================================================
	//								checkbox
	// ============================================================
	private void OnChildCBActivate(bool b)
	{
		if(b)
		{
			Store_SellGroup.Instance.AddSellItem(id);
		}
		else
		{
			Store_SellGroup.Instance.RemoveSellItem(id);
		}
	}	
}
