/*
 * Shows one row in the buy grid. Reset fills the price, icon, name and quality frame from a shop
 * entry and its item template, and a click passes the goods id to Store_BuyGroup.SetTip, which
 * makes that item the one to buy.
 */
using UnityEngine;

public class Store_BuyItemCell : MonoBehaviour {
	private XmlData.s_shopTemplate Data;
	
	public UILabel	Price = null;
	public UISprite	Icon = null;	
	public UILabel ItemName = null;
	public UISprite	Quality = null;
	
	// ============================================================
	// 初始化
	// ============================================================
	public void Reset(XmlData.s_shopTemplate data)
	{	
		Data = data;
		// Without a template the widgets keep their prefab contents, but Data is still stored, so
		// a click still reports the id.
		if(XmlData.itemTemplate.ContainsKey(Data.nGoodId))
		{
			Price.text = "" + Data.nGoodValue;
			LBTool.SetIcon(Icon, XmlData.itemTemplate[Data.nGoodId].icon);
			ItemName.text = LBTool.GetLanguage(XmlData.itemTemplate[Data.nGoodId].name);
			UIDataShare.SetQuality(Quality, XmlData.itemTemplate[Data.nGoodId].quality);
		}			
	}	
	
	// ============================================================
	// 鼠标事件
	// ============================================================
	private void	OnActivate(bool b)
	{
	}	
	
	private void OnClick()
	{
		Store_BuyGroup.Instance.SetTip(Data.nGoodId);
	}
}
