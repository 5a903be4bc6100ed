/*
 * Spawns notice cells for newly gained items worth pointing out to the player. Awake stores the
 * static Instance and subscribes LevelupRecheck to the level-up recheck event. CheckNewEquip takes
 * a template id in arg1 and an item id in arg2, decides whether the item qualifies, and
 * instantiates a Cell reset with both ids and this object. Clear destroys every child.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public class EquipNoticeGroup : MonoBehaviour
{
	public static EquipNoticeGroup Instance;
	public GameObject Cell;
	
	void Awake ()
	{
		EquipNoticeGroup.Instance = this;
		UIManager.AddEvent(UIManager.UIEvent.MainView_LevelupRecheck, new UIManager.eventHandler(this.LevelupRecheck));
	}
	private void LevelupRecheck(Message msg = null)
	{
		foreach (StateData.pBag current in NetData.player.bag.Values)
		{
			if (XmlData.itemTemplate[current.itemid].uselevel == NetData.player.level)
			{
			}
		}
	}
	
	private void CheckNewEquip(Message msg=null)
	{
		if(msg == null){
			return;	
		}
		int iTid = msg.arg1;
		int iIid = msg.arg2;
		bool showNotice = false;
		XmlData.s_itemTemplate newTemplate = XmlData.itemTemplate[iTid];
		StateData.pBag newItem = UIDataShare.GetItemWithItemID(iIid);
		// Items whose use level is above the player's level never raise a notice, whatever their
		// type.
		if (newTemplate.uselevel > NetData.player.level)
		{
			return;
		}
		if (newTemplate.typeB == StateData.Item_Btype.Equip)
		{
			if (newTemplate.useoc != NetData.player.oc && newTemplate.useoc != StateData.ocType.NONE)
			{
				return;
			}
			// An empty slot for the item's type always qualifies. Otherwise the new item must be
			// no lower than the worn one in both use level and quality, and higher in at least
			// one; for example, the same level with a higher quality gives a notice.
			if (!NetData.player.equip.ContainsKey((StateData.equipType)newTemplate.typeS))
			{
				showNotice = true;
			}
			else
			{
				StateData.pBag wornItem = NetData.player.equip[(StateData.equipType)newTemplate.typeS];
				XmlData.s_itemTemplate wornTemplate = XmlData.itemTemplate[wornItem.itemid];
				if (newTemplate.uselevel < wornTemplate.uselevel || (byte)newItem.quality < (byte)wornItem.quality)
				{
					return;
				}
				if (newTemplate.uselevel == wornTemplate.uselevel && newItem.quality == wornItem.quality)
				{
					return;
				}
                showNotice = true;
			}
		}
        else if (newTemplate.typeB == StateData.Item_Btype.Medicine && newTemplate.typeS == 2)
        {
        	// Medicine of sub-type 2 or 9, and any food, also qualify without any comparison.
        	showNotice = true;
        }
		else if(newTemplate.typeT == StateData.Item_Ttype.Food){
			showNotice = true;
		}
        else if (newTemplate.typeB == StateData.Item_Btype.Medicine && newTemplate.typeS == 9)
        {
        	showNotice = true;
        }
		if (showNotice)
		{
			GameObject cellObject = UnityEngine.Object.Instantiate(this.Cell) as GameObject;
			if (cellObject != null)
			{
				EquipNotice_Cell cell = cellObject.GetComponent<EquipNotice_Cell>();
				if (cell != null)
				{
					cell.Reset(iIid, iTid, base.gameObject);
				}
			}
		}
	}
	public void Clear()
	{
		if (base.transform.childCount > 0)
		{
			// Children are gathered first because DestroyImmediate removes them at once, which
			// would shift the indices and shrink childCount partway through the loop.
			List<Transform> list = new List<Transform>();
			for (int i = 0; i < base.transform.childCount; i++)
			{
				list.Add(base.transform.GetChild(i));
			}
			for (int i = 0; i < list.Count; i++)
			{
				UnityEngine.Object.DestroyImmediate(list[i].gameObject);
			}
			list.Clear();
			list = null;
		}
	}
}
