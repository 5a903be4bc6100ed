/*
 * Holds pop-up notices for newly obtained items worth using. Awake publishes the singleton and
 * subscribes LevelupRecheck to the level-up event. CheckNewEquip takes a message carrying a
 * template id and a bag instance id. It drops items the player can't use or that are no better
 * than what is equipped, then instantiates the Cell prefab, whose EquipNotice_Cell parents itself
 * under this object. Clear destroys every child notice.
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
		// arg1 is the item template id and arg2 the bag instance id.
		int iTid = msg.arg1;
		int iIid = msg.arg2;
		bool flag = false;
		XmlData.s_itemTemplate s_itemTemplate = XmlData.itemTemplate[iTid];
		StateData.pBag itemWithItemID = UIDataShare.GetItemWithItemID(iIid);
		if (s_itemTemplate.uselevel > NetData.player.level)
		{
			return;
		}
		if (s_itemTemplate.typeB == StateData.Item_Btype.Equip)
		{
			// A useoc of 0 accepts any class.
			if (s_itemTemplate.useoc != NetData.player.oc && (byte)s_itemTemplate.useoc != 0)
			{
				return;
			}
			if (!NetData.player.equip.ContainsKey((StateData.equipType)s_itemTemplate.typeS))
			{
				flag = true;
			}
			else
			{
				StateData.pBag p = NetData.player.equip[(StateData.equipType)s_itemTemplate.typeS];
				XmlData.s_itemTemplate s_itemTemplate2 = XmlData.itemTemplate[p.itemid];
				// A new equip is dropped if its use level or its quality is below the equipped
				// item's, or if both are equal. Against equipped level 20 quality 2, a new level
				// 20 quality 3 passes, while a level 30 quality 1 is dropped on quality alone.
				if (s_itemTemplate.uselevel < s_itemTemplate2.uselevel || (byte)itemWithItemID.quality < (byte)p.quality)
				{
					return;
				}
				if (s_itemTemplate.uselevel == s_itemTemplate2.uselevel && itemWithItemID.quality == p.quality)
				{
					return;
				}
                flag = true;
			}
		}
        else if (s_itemTemplate.typeB == StateData.Item_Btype.Medicine && s_itemTemplate.typeS == 2)
        {
        	flag = true;
        }
		else if(s_itemTemplate.typeT == StateData.Item_Ttype.Food){
			flag = true;
		}
        else if (s_itemTemplate.typeB == StateData.Item_Btype.Medicine && s_itemTemplate.typeS == 9)
        {
        	flag = true;
        }
		if (flag)
		{
			GameObject gameObject = UnityEngine.Object.Instantiate(this.Cell) as GameObject;
			if (gameObject != null)
			{
				EquipNotice_Cell component = gameObject.GetComponent<EquipNotice_Cell>();
				if (component != null)
				{
					component.Reset(iIid, iTid, base.gameObject);
				}
			}
		}
	}
	public void Clear()
	{
		if (base.transform.childCount > 0)
		{
			// Children are collected first, because destroying them while indexing would shift the
			// remaining indices and skip some.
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
