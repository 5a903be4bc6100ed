/*
 * Reward icon: Reset sets the icon and quality frame from the item table, and a click shows item
 * tips.
 */
using UnityEngine;

public class RewardPanel_ActivityCellItemCell : MonoBehaviour 
{
	public int ItemID;
	public UISprite Icon;
	public UISprite Quality;
	public XmlData.s_itemTemplate Data;

	public void Reset(int itemid)
	{
		// ItemID is kept even for unknown items, so clicks still request tips.
		ItemID = itemid;
		if(!XmlData.itemTemplate.ContainsKey(itemid)) return;

		Data = XmlData.itemTemplate[itemid];
		LBTool.SetIcon(Icon,Data.icon);
		LBTool.SetQuality(Quality,Data.quality);
	}

	void OnClick()
	{
		GameUITips.Instance.ShowTips(ItemID, new System.Collections.Generic.List<StateData.TipsButtonType>() { StateData.TipsButtonType.None, });
	}
}
