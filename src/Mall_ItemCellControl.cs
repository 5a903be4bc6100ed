/*
 * Buy control inside an item cell. A click opens a quick-buy box for one unit of Root's item.
 * SelNum builds a confirmation text instead, and a yes answer in ConfirmBuy sends a VipShop buy
 * request for one unit.
 */
using UnityEngine;

public class Mall_ItemCellControl : MonoBehaviour
{
	public Mall_ItemCell Root;
	
	void OnClick()
	{
		GameUIMessageBox.Instance.ShowQuickBuyBox (Root.ItemId, 1, false, null);
	}
	
	void SelNum()
	{
		string s = null;
		
		string iname = Root.Name.text;
		Color c = UIDataShare.GetQualityColor(Root.Data.quality);
		// Built from localized pieces, the cell's price text, a currency word chosen by MoneyType,
		// a quantity of 1, and the item name wrapped in its quality color tag.
		s = LBTool.GetLanguage(-50059) + Root.Money.text + (Root.MoneyType == StateData.MoneyType.Money? LBTool.GetLanguage(-50060):LBTool.GetLanguage(-50061)) + LBTool.GetLanguage(-50056) + "1" + LBTool.GetLanguage(-92320) + UIDataShare.RGBAtoUnityColor(c) + "[" + iname +"][-]";
		GameUIMessageBox.Instance.ShowYesNoBox(s, ConfirmBuy);
	}
	
	void ConfirmBuy(GameUIYesNoBox box, bool value)
	{
		if (value)
		{
			NetWorkManager.Send_Buy_Item(Root.ItemId, 1, StateData.ShopType.VipShop,0);
		}
	}
}
