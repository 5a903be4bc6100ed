/*
 * Shows one item notice. Reset checks the ids and sets the button text, icon and quality frame. It
 * then parents the cell under Root at a fixed spot and leaves only Root's last child active, so
 * notices stack with the newest visible. An unknown template or empty bag entry destroys the cell
 * at once. Close removes it and reveals the newest one left.
 */
using System;
using UnityEngine;

public class EquipNotice_Cell : MonoBehaviour
{
	public UISprite Icon;
	public UISprite Quality;
	public int ItemID;
	public int TemplateID;
	public GameObject Root;
	public UILabel ButText;
	
	public void Reset(int iid, int tid, GameObject root)
	{
		ItemID = iid;
		TemplateID = tid;
		Root = root;
		if (XmlData.itemTemplate.ContainsKey(TemplateID))
		{
			// An itemid of 0 or less means the instance id no longer maps to an item in the bag.
			if (UIDataShare.GetItemWithItemID(ItemID).itemid > 0)
			{
				XmlData.s_itemTemplate s_itemTemplate = XmlData.itemTemplate[TemplateID];
				if (s_itemTemplate.typeB == StateData.Item_Btype.Equip)
				{
					ButText.text = LBTool.GetLanguage(-92102);
				}
				else
				{
					if (s_itemTemplate.typeB == StateData.Item_Btype.Medicine && (s_itemTemplate.typeS == 2 || s_itemTemplate.typeS == 9))
					{
						ButText.text = LBTool.GetLanguage(-92303);
					}
					else if(s_itemTemplate.typeT == StateData.Item_Ttype.Food){
						ButText.text = LBTool.GetLanguage(-92303);
					}
				}
				LBTool.SetIcon(Icon, XmlData.itemTemplate[TemplateID].icon);
				UIDataShare.SetQuality(Quality, UIDataShare.GetItemWithItemID(ItemID).quality);
				base.gameObject.name = string.Empty + ItemID;
				base.transform.parent = this.Root.transform;
				base.transform.localScale = Vector3.one;
				base.transform.localPosition = new Vector3(-382.0f, -126.0f, 0.0f);
				// Only the last child stays active: with three notices, children 0 and 1 are
				// hidden and child 2 is shown.
				for (int i = 0; i < this.Root.transform.childCount; i++)
				{
					if (i == this.Root.transform.childCount - 1)
					{
						this.Root.transform.GetChild(i).gameObject.SetActive(true);
					}
					else
					{
						this.Root.transform.GetChild(i).gameObject.SetActive(false);
					}
				}
				return;
			}
		}
		UnityEngine.Object.DestroyImmediate(base.gameObject);
	}
	public void Close()
	{
		UnityEngine.Object.DestroyImmediate(base.gameObject);
		// DestroyImmediate detaches this cell first, so the loop counts only the remaining
		// siblings and the newest of them becomes visible.
		for (int i = 0; i < this.Root.transform.childCount; i++)
		{
			if (i == this.Root.transform.childCount - 1)
			{
				this.Root.transform.GetChild(i).gameObject.SetActive(true);
			}
			else
			{
				this.Root.transform.GetChild(i).gameObject.SetActive(false);
			}
		}
	}
}
