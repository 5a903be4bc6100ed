/*
 * Renders one bag slot and builds the tip buttons shown when that slot is clicked. SetData takes
 * the slot key from the GameObject's name, or treats the name "Empty" as padding in the filtered
 * views. It looks the key up in the player's bag, or in the task bag for the Task filter, then
 * sets the count, icon, quality and bind-lock sprites. It also records CellType, Id, ItemId and
 * the filter TypeB. Click relies on those recorded fields to pick the buttons handed to
 * GameUITips, so SetData must run first.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class RoleInfoPanel_BagCell : MonoBehaviour 
{
	/// <summary>
	/// Shows "xN" only when the stack count is above 1.
	/// </summary>
	public  UILabel Count;
	public UISprite Icon;
	public UISprite Quality;
	public UISprite Lock;
    /// <summary>
    /// Shown when the bag entry's bind field equals 1.
    /// </summary>
    public UISprite BangDingSuo;

	private enum eCellType {
		Empty = 0,
		Locked,
		Item
	};
	/// <summary>
	/// Starts as Empty (0), so Click does nothing until SetData has classified the cell.
	/// </summary>
	private eCellType CellType = 0;
	
	/// <summary>
	/// Slot key parsed from the GameObject's name; short.Parse throws for a name that is not a
	/// number within short range.
	/// </summary>
	private short Id = 0;
	/// <summary>
	/// Reset to -1 on each SetData call, and only replaced when a bag entry is found.
	/// </summary>
	private  int ItemId = -1;
	private RoleInfoPanel_EquipmentPanel.eItemType TypeB;
	public void SetData(RoleInfoPanel_EquipmentPanel.eItemType Type)
	{
		TypeB = Type;
		ItemId = -1;
        // Hidden first so a cell reused under another filter does not keep the previous bind lock.
        BangDingSuo.gameObject.SetActive(false);
        if (TypeB == RoleInfoPanel_EquipmentPanel.eItemType.All) {
			// In the All view, every cell name must be numeric.
			Id = short.Parse(this.gameObject.name);
			
			// An existing bag entry wins over the limit. For example, with baglimit 40, an unused
			// slot "40" is Locked, an unused slot "12" is Empty, and any slot holding an entry is
			// Item.
			if (NetData.player.bag.ContainsKey (Id))
				CellType = eCellType.Item;
			else if (Id >= NetData.player.baglimit) {
				CellType = eCellType.Locked;
			} else {
				CellType = eCellType.Empty;
			}
			
			if (CellType == eCellType.Empty) {
				Count.gameObject.SetActive (false);
				Lock.gameObject.SetActive (false);
				Icon.gameObject.SetActive (false);
				Quality.gameObject.SetActive (false);
				
			} else if (CellType == eCellType.Locked) {// 背包格用完
				Count.gameObject.SetActive (false);
				Lock.gameObject.SetActive (true);
				Icon.gameObject.SetActive (false);
				Quality.gameObject.SetActive (false);
				
			} else {
				Lock.gameObject.SetActive (false);
				
				Id = short.Parse (this.gameObject.name);
				if (NetData.player.bag.ContainsKey (Id)) {
					StateData.pBag m_item = NetData.player.bag [Id];
					// 数量
					if (m_item.count > 1) {
						// For example, a count of 5 shows "x5".
						Count.text = "x" + m_item.count;
						Count.gameObject.SetActive (true);
					} else {
						Count.gameObject.SetActive (false);
					}
					// 图标
					ItemId = m_item.itemid;
					// Icon and quality are only applied when the item id has a template; otherwise
					// the sprites keep whatever they last showed.
					if (XmlData.itemTemplate.ContainsKey (ItemId)) {
						LBTool.SetIcon (Icon, XmlData.itemTemplate [ItemId].icon);
						// Quality设置
						UIDataShare.SetQuality (Quality, m_item.quality);
					}
                    // In the All view the bind lock is set even without a template, whereas the
                    // filtered views set it only inside the template check.
                    BangDingSuo.gameObject.SetActive(m_item.bind == 1 ? true : false);
				}
				
			}
		} else if (TypeB == RoleInfoPanel_EquipmentPanel.eItemType.Equip) {
			// In the filtered views, cells named "Empty" are padding and are cleared without
			// touching the bag. Other names are keys into the player's bag.
			if (this.gameObject.name.Equals ("Empty")) {
				Count.gameObject.SetActive (false);
				Lock.gameObject.SetActive (false);
				Icon.gameObject.SetActive (false);
				Quality.gameObject.SetActive (false);
				CellType = eCellType.Empty;
			} else {
				Id = short.Parse (this.gameObject.name);
				Lock.gameObject.SetActive (false);
				if (NetData.player.bag.ContainsKey (Id)) {
					// CellType becomes Item only when the key exists, which is what lets Click
					// index the bag with Id later.
					CellType = eCellType.Item;
                    StateData.pBag m_item = NetData.player.bag[Id];
					// 数量
					if (m_item.count > 1) {
						Count.text = "x" + m_item.count;
						Count.gameObject.SetActive (true);
					} else {
						Count.gameObject.SetActive (false);
					}
					// 图标
					ItemId = m_item.itemid;
					if (XmlData.itemTemplate.ContainsKey (ItemId)) {
						LBTool.SetIcon (Icon, XmlData.itemTemplate [ItemId].icon);
						// Quality设置
						UIDataShare.SetQuality (Quality, m_item.quality);
                        BangDingSuo.gameObject.SetActive(m_item.bind == 1 ? true : false);
					}
				}
			}
		} else if (TypeB == RoleInfoPanel_EquipmentPanel.eItemType.Item) {
			if (this.gameObject.name.Equals ("Empty")) {
				Count.gameObject.SetActive (false);
				Lock.gameObject.SetActive (false);
				Icon.gameObject.SetActive (false);
				Quality.gameObject.SetActive (false);
				CellType = eCellType.Empty;
			} else {
				Id = short.Parse (this.gameObject.name);
				Lock.gameObject.SetActive (false);
				Id = short.Parse (this.gameObject.name);
				if (NetData.player.bag.ContainsKey (Id)) {
					CellType = eCellType.Item;
					StateData.pBag m_item = NetData.player.bag [Id];
					// 数量
					if (m_item.count > 1) {
						Count.text = "x" + m_item.count;
						Count.gameObject.SetActive (true);
					} else {
						Count.gameObject.SetActive (false);
					}
					// 图标
					ItemId = m_item.itemid;
					if (XmlData.itemTemplate.ContainsKey (ItemId)) { 
						LBTool.SetIcon (Icon, XmlData.itemTemplate [ItemId].icon);
						// Quality设置
						UIDataShare.SetQuality (Quality, m_item.quality);
                        BangDingSuo.gameObject.SetActive(m_item.bind == 1 ? true : false);
					}
				}
			}
		} else if (TypeB == RoleInfoPanel_EquipmentPanel.eItemType.Task) {
			if (this.gameObject.name.Equals ("Empty")) {
				Count.gameObject.SetActive (false);
				Lock.gameObject.SetActive (false);
				Icon.gameObject.SetActive (false);
				Quality.gameObject.SetActive (false);
				CellType = eCellType.Empty;
			} else {
				// The Task view marks the cell as Item before the lookup, and reads from bagTask
				// instead of bag.
				CellType = eCellType.Item;
				Id = short.Parse (this.gameObject.name);
				Lock.gameObject.SetActive (false);
				Id = short.Parse (this.gameObject.name);
				if (NetData.player.bagTask.ContainsKey (Id)) {
					StateData.pBag m_item = NetData.player.bagTask [Id];
					// 数量
					if (m_item.count > 1) {
						Count.text = "x" + m_item.count;
						Count.gameObject.SetActive (true);
					} else {
						Count.gameObject.SetActive (false);
					}
					// 图标
					ItemId = m_item.itemid;
					if (XmlData.itemTemplate.ContainsKey (ItemId)) {
						LBTool.SetIcon (Icon, XmlData.itemTemplate [ItemId].icon);
						// Quality设置
						UIDataShare.SetQuality (Quality, m_item.quality);
                        BangDingSuo.gameObject.SetActive(m_item.bind == 1 ? true : false);
					}
				}
			}
		}
	}
	public void Click()
	{
        // Empty cells ignore the click. Locked cells show a head message. Item cells build a
        // button list from TypeB and the item's template type, then open the tips window.
        if (CellType == eCellType.Empty)
        {

        }
        else if (CellType == eCellType.Locked)
        {
            // The colour string opens a green-quality colour span in the message, and "[-]" in the
            // text ends that span.
            LBTool.ShowHeadInfo(UIData.ColorToString(UIDataShare.GetQualityColor(StateData.Quality.GREEN)) + "背包扩展符[-]数量不足。", false);
        }
        else if (CellType == eCellType.Item)
        {
            List<StateData.TipsButtonType> typeList = new List<StateData.TipsButtonType>();
            if (TypeB == RoleInfoPanel_EquipmentPanel.eItemType.All)
            {
                StateData.pBag pBagItem = NetData.player.bag[Id];
                // The template is read by indexer, so the item's itemid must exist in
                // itemTemplate.
                if (XmlData.itemTemplate[pBagItem.itemid].typeB == StateData.Item_Btype.Equip)
                {
                    typeList.Add(StateData.TipsButtonType.Equip);
                    typeList.Add(StateData.TipsButtonType.Sell);
                    typeList.Add(StateData.TipsButtonType.Discard);
                    typeList.Add(StateData.TipsButtonType.Cancel);
                    if (pBagItem.quality != StateData.Quality.WHITE)
                    {
                        typeList.Add(StateData.TipsButtonType.Supit);
                    }
					
                }
                else if (XmlData.itemTemplate[pBagItem.itemid].typeB == StateData.Item_Btype.Quest)
                {
                    if (XmlData.itemTemplate[pBagItem.itemid].nEffectId > 0)
                    {
                        typeList.Add(StateData.TipsButtonType.Use);
                    }
                }
                else
                {
                    if (XmlData.itemTemplate[pBagItem.itemid].typeB == StateData.Item_Btype.Medicine)
                    {
                        typeList.Add(StateData.TipsButtonType.Use);
                    }
                    typeList.Add(StateData.TipsButtonType.Sell);
                    typeList.Add(StateData.TipsButtonType.Discard);
                }
                // This Cancel is appended for every item type in the All view.
                typeList.Add(StateData.TipsButtonType.Cancel);
                GameUITips.Instance.ShowTips(pBagItem,typeList);
            }
            else if (TypeB == RoleInfoPanel_EquipmentPanel.eItemType.Equip)
            {
                StateData.pBag pBagItem = NetData.player.bag[Id];
                // The Equip view treats every cell as equipment and does not check the template
                // type.
                typeList.Add(StateData.TipsButtonType.Equip);
                typeList.Add(StateData.TipsButtonType.Sell);
                typeList.Add(StateData.TipsButtonType.Discard);
                typeList.Add(StateData.TipsButtonType.Cancel);
                if (pBagItem.quality != StateData.Quality.WHITE)
                {
                    typeList.Add(StateData.TipsButtonType.Supit);
                }
                GameUITips.Instance.ShowTips(pBagItem, typeList);
            }
            else if (TypeB == RoleInfoPanel_EquipmentPanel.eItemType.Item)
            {
                StateData.pBag pBagItem = NetData.player.bag[Id];
                if (XmlData.itemTemplate[pBagItem.itemid].typeB == StateData.Item_Btype.Medicine)
                {
                    typeList.Add(StateData.TipsButtonType.Use);
                }
                typeList.Add(StateData.TipsButtonType.Sell);
                typeList.Add(StateData.TipsButtonType.Discard);
                typeList.Add(StateData.TipsButtonType.Cancel);
                GameUITips.Instance.ShowTips(pBagItem, typeList);
            }
            else if (TypeB == RoleInfoPanel_EquipmentPanel.eItemType.Task)
            {
                // Task cells are keyed into bagTask, matching how SetData filled them.
                StateData.pBag pBagItem = NetData.player.bagTask[Id];
                if (XmlData.itemTemplate[pBagItem.itemid].nEffectId > 0)
                {
                    typeList.Add(StateData.TipsButtonType.Use);
                }
              
                typeList.Add(StateData.TipsButtonType.Cancel);
                GameUITips.Instance.ShowTips(pBagItem, typeList);
            }
            // Clear runs only after ShowTips has returned, so ShowTips sees the full list during
            // its call.
            typeList.Clear();
		}
	}
}
