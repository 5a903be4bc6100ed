/*
 * Handles clicks on a notice's parts. The icon opens item tips with only a close button, Exit
 * closes the notice, and Equip sends an item-use request targeting the player.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class EquipNotice_CellControl : MonoBehaviour
{
	public enum eType
	{
		Icon,
		Equip,
		Exit
	}
	public EquipNotice_CellControl.eType Type;
	public EquipNotice_Cell Root;
	
	private void OnClick()
	{
		EquipNotice_CellControl.eType type = this.Type;
		if (type != EquipNotice_CellControl.eType.Icon)
		{
			if (type != EquipNotice_CellControl.eType.Exit)
			{
				if (type == EquipNotice_CellControl.eType.Equip)
				{
					NetWorkManager.Item_Use(this.Root.ItemID, StateData.fighterType.PLAYER, NetData.player.roleID);
					// A count of 1 closes the notice after use; with more left, it stays open for
					// further uses.
					if (UIDataShare.GetItemWithItemID(this.Root.ItemID).count == 1)
					{
						this.Root.Close();
					}
				}
			}
			else
			{
				this.Root.Close();
			}
		}
		else
		{
			StateData.pBag itemWithItemID = UIDataShare.GetItemWithItemID(this.Root.ItemID);
			if (itemWithItemID.itemid > 0)
			{
				GameUITips.Instance.ShowTips(itemWithItemID, new List<StateData.TipsButtonType>
				{
					StateData.TipsButtonType.Close
				});
			}
		}
	}
}
