/*
 * Fills an inline item tooltip from either an item template ID or a bag item instance. Both
 * ShowTips overloads follow the same order. They hide the panel and return on item ID 0,
 * optionally look up the worn equipment in the same slot for comparison, and read the player's
 * strengthen level for that slot. They then fill the header labels, the equipment-only attribute
 * sections, the description and the sell price, and finally reposition the table and reset the
 * scroll bar. The template overload has no instance data, so durability shows as full and the
 * added-attribute and gem sections stay hidden.
 */
using UnityEngine;



public class GameUITipsInline : MonoBehaviour
{
	/// <summary>
	/// 详细tips页面——基础信息
	/// </summary>
	public GameObject OneRoot;
	public UILabel OneItemName;
	public UILabel OneItemType;
	public UILabel OneProfession;
	public UILabel OneUseLv;
	public GameObject OneDurableRoot;
	public UILabel OneDurable;
	public UILabel OneDinding;

	public GameObject OneBaseRoot;
	public UILabel OneBaseInfo;

	public GameObject OneStrengthRoot;
	public UILabel OneStrengthInfo;

	public GameObject OneAddRoot;
	public UILabel OneAddInfo;

	public GameObject OneGrooveRoot;
	public UISprite[] OneEquipGrooveSprite;
	public UILabel[] OneEquipGrooveInfo;

	public GameObject OneInfoRoot;
	public UILabel OneInfo;

	public GameObject OneGoldRoot;
	public UISprite OneGoldSprite;
	public UILabel OneGoldInfo;

	public UITable OneTipsTable;

	public MyBagItem OneItem;

	/// <summary>
	/// Puts the panel back in its empty, hidden state.
	/// </summary>
	private void Init()
	{
		OneItemName.text = string.Empty;
		OneRoot.SetActive(false);
	}

	/// <summary>
	/// 显示详细tipsInfo信息结构
	/// </summary>
	public void ShowTips(int nItemId, bool isShowStrength = false, bool isShowContrast = false)
	{
		// Item ID 0 means there is nothing to show, so the panel is cleared and hidden instead of
		// being filled.
		if (nItemId == 0)
		{
			Init();
			return;
		}

		OneRoot.SetActive(true);
		XmlData.s_itemTemplate item = UIData.GetItemByItemId(nItemId);

		// Comparison applies only to equipment when the player wears something in the slot given
		// by typeS. Otherwise haveItem and haveTemplate stay as empty defaults and no differences
		// are appended.
		bool isHaveEquip = false;
		StateData.pBag haveItem = new StateData.pBag();
		XmlData.s_itemTemplate haveTemplate = new XmlData.s_itemTemplate();
		if (isShowContrast && item.typeB == StateData.Item_Btype.Equip && IsBodyHaveEquip((StateData.equipType)item.typeS))
		{
			haveItem = GetBodyEquipByType((StateData.equipType)item.typeS);
			haveTemplate = UIData.GetItemByItemId(haveItem.itemid);
			isHaveEquip = true;
		}

		// The strengthen level belongs to the player's slot, not to the item. For non-equipment,
		// or when isShowStrength is false, it stays 0: the name gets no suffix and the strength
		// section is hidden.
		int strengthNum = 0;
		if (isShowStrength && item.typeB == StateData.Item_Btype.Equip)
		{
			strengthNum = LBTool.GetPlayerStrengthenLevel((StateData.equipType)item.typeS);
		}

		OneItem.itemID = nItemId;
		if (item.typeB == StateData.Item_Btype.Equip)
		{
			// A template has no current durability, so the maximum is shown on both sides of the
			// slash.
			OneDurable.text = "[FFFFFF]" + item.nMaxDurableValue + "[-] / " + item.nMaxDurableValue;
			OneDurableRoot.gameObject.SetActive(true);
		}
		else
		{
			OneDurableRoot.gameObject.SetActive(false);
		}
		// The name colour comes from the item quality. A strengthen level above 0 is appended, so
		// level 3 adds "+3".
		OneItemName.text = UIData.ColorToString(UIDataShare.GetQualityColor(item.quality)) + LBTool.GetLanguage(item.name);
		if (strengthNum > 0)
		{
			OneItemName.text += "+" + strengthNum;
		}
		// The type label key is built from both type fields: typeB 2 and typeS 5 give -100000 -
		// 200 - 5 = -100205.
		OneItemType.text = LBTool.GetLanguage(-100000 - (int)item.typeB * 100 - item.typeS);
		// The label is green when the item has no profession requirement (useoc 0, which also
		// selects the generic label) or when Equip_OC_Judge accepts it, and red otherwise.
		OneProfession.text = ((int)item.useoc == 0 || LBTool.Equip_OC_Judge(item.useoc) ? "[00FF00]" : "[FF0000]") + ((int)item.useoc == 0 ? LBTool.GetLanguage(-130007) : UIData.GetProfessionName(item.useoc));
		// The level is green when the player's level meets the requirement and red when it is
		// below.
		OneUseLv.text = (NetData.player.level >= item.uselevel ? "[00FF00]" : "[FF0000]") + item.uselevel + LBTool.GetLanguage(-131002);

		// Bind values 0, 2 and 3 choose a label below; any other value shows the orange -8 label.
		if (item.bind == 0 || item.bind == 2 || item.bind == 3)
		{
			if (item.bind == 3)
			{
				OneDinding.text = LBTool.GetLanguage(-9);
			}
			else if (item.bind == 2)
			{
				OneDinding.text = "拾取绑定";
			}
			else
			{
				OneDinding.text = string.Empty;
			}
		}
		else
		{
			OneDinding.text = "[FF9100]" + LBTool.GetLanguage(-8);
		}

		// Only equipment gets attribute sections; for any other type, all four section roots are
		// hidden.
		if (item.typeB == StateData.Item_Btype.Equip)
		{
			//基础属性
			if (item.attr.Count > 0)
			{
				OneBaseRoot.SetActive(true);
				int index = 0;
				OneBaseInfo.text = string.Empty;
				// Each template attribute gets one line, with a line break only between entries,
				// tracked by index. The shown value is the quality's basic multiplier times the
				// raw attribute, truncated to int: basic 1.5 and raw 20 give 30.
				foreach (StateData.pAttribute tA in item.attr.Keys)
				{
					if (index != 0)
					{
						OneBaseInfo.text += "\r\n";
					}
					XmlData.s_equipmentQuality equipQuality = XmlData.equipmentQuality[item.quality];
					float num = equipQuality.basic * (float)item.attr[tA];
					OneBaseInfo.text += UIData.GetAttrName(tA) + LBTool.GetLanguage(-130014) + (int)num;
					// With a worn item, the difference from that item's base value is appended,
					// green with a plus sign when higher and red when lower. Equal values append
					// nothing; for example, 30 against 25 appends " (+5)".
					if (isHaveEquip)
					{
						float formerNum = LBTool.getEquipBaseAttrValue(haveItem, tA);
						float upNum = num - formerNum;
						string attrAddLessColor = upNum >= 0 ? "[00FF00]" : "[FF0000]";
						if (upNum > 0)
						{
							OneBaseInfo.text += attrAddLessColor + " (+" + (int)upNum + ")[-]";
						}
						else if (upNum < (float)0)
						{
							OneBaseInfo.text += attrAddLessColor + " (" + (int)upNum + ")[-]";
						}
					}
					index++;
				}
			}
			else
			{
				OneBaseRoot.SetActive(false);
			}
			//基础属性
			//强化属性
			if (strengthNum > 0 && item.attr.Count > 0)
			{
				OneStrengthRoot.SetActive(true);
				int index = 0;
				OneStrengthInfo.text = string.Empty;
				foreach (StateData.pAttribute tA in item.attr.Keys)
				{
					if (index != 0)
					{
						OneStrengthInfo.text += "\r\n";
					}
					XmlData.s_equipmentQuality equipQuality = XmlData.equipmentQuality[item.quality];
					float basicNum = equipQuality.basic * (float)item.attr[tA];
					// The strength line shows only the increase, base × EvolveRatio(slot, level) -
					// base, so base 30 with ratio 1.2 shows 6.
					float nowNum = basicNum * LBTool.EquipEvolveRatio((StateData.equipType)item.typeS, strengthNum);
					float upNum = nowNum - basicNum;
					OneStrengthInfo.text += UIData.GetAttrName(tA) + LBTool.GetLanguage(-130014) + (int)upNum;
					if (isHaveEquip)
					{
						float formerBaseNum = LBTool.getEquipBaseAttrValue(haveItem, tA);
						// The worn item is scaled at the same strengthen level, because the level
						// belongs to the slot rather than to either item. The appended number is
						// the difference between the two increases.
						float formerUpNum = formerBaseNum * LBTool.EquipEvolveRatio((StateData.equipType)haveTemplate.typeS, strengthNum);
						
						float formerNum = formerUpNum - formerBaseNum;
						float diffNum = upNum - formerNum;
						string attrAddLessColor = diffNum >= 0 ? "[00FF00]" : "[FF0000]";
						if (diffNum > 0)
						{
							
							OneStrengthInfo.text += attrAddLessColor + " (+" + (int)diffNum + ")[-]";
						}
						else if (diffNum < (float)0)
						{
							OneStrengthInfo.text += attrAddLessColor + " (" + (int)diffNum + ")[-]";
						}
					}
					index++;
				}
			}
			else
			{
				OneStrengthRoot.SetActive(false);
			}
			//强化属性

			//追加属性
			OneAddRoot.SetActive(false);
			//追加属性

			//宝石属性
			OneGrooveRoot.SetActive(false);
			//宝石属性
		}
		else
		{
			OneBaseRoot.SetActive(false);
			OneStrengthRoot.SetActive(false);
			OneAddRoot.SetActive(false);
			OneGrooveRoot.SetActive(false);
		}

		//描述
		if (item.description != 0)
		{
			// A description key of 0 means there is none, and the description block is hidden.
			OneInfoRoot.SetActive(true);
			OneInfo.text = LBTool.GetLanguage(item.description);
		}
		else
		{
			OneInfoRoot.SetActive(false);
		}
		//描述

		//卖
		if (item.sell != 0)
		{
			// A sell price of 0 hides the price row; otherwise the gold icon and the amount are
			// shown.
			OneGoldRoot.SetActive(true);
			OneGoldSprite.spriteName = "Gold";
			OneGoldSprite.gameObject.SetActive(true);
			OneGoldInfo.text = item.sell.ToString();
		}
		else
		{
			OneGoldRoot.SetActive(false);
		}
		//卖

		OneTipsTable.repositionNow = true;
		// The table is repositioned and the scroll bar reset only after every section has been
		// toggled, so the layout reflects the final set of visible blocks.
		OneRoot.transform.GetComponent<ResetScrollBar>().InitScrollBar();
	}

	/// <summary>
	/// 显示详细bag信息结构
	/// </summary>
	public void ShowTips(StateData.pBag item, bool isShowStrength = false, bool isShowContrast = false)
	{
		// This follows the same flow as the ID overload. Durability, quality, bind state, added
		// attributes and gems come from the bag instance, while names, types, requirements and
		// base attributes come from its template.
		if (item.itemid == 0)
		{
			Init();
			return;
		}

		OneRoot.SetActive(true);
		XmlData.s_itemTemplate template = UIData.GetItemByItemId(item.itemid);

		bool isHaveEquip = false;
		StateData.pBag haveItem = new StateData.pBag();
		XmlData.s_itemTemplate haveTemplate = new XmlData.s_itemTemplate();
		if (isShowContrast && template.typeB == StateData.Item_Btype.Equip && IsBodyHaveEquip((StateData.equipType)template.typeS))
		{
			haveItem = GetBodyEquipByType((StateData.equipType)template.typeS);
			haveTemplate = UIData.GetItemByItemId(haveItem.itemid);
			isHaveEquip = true;
		}

		int strengthNum = 0;
		if (isShowStrength && template.typeB == StateData.Item_Btype.Equip)
		{
			strengthNum = LBTool.GetPlayerStrengthenLevel((StateData.equipType)template.typeS);
		}

		OneItem.bag = item;
		if (template.typeB == StateData.Item_Btype.Equip)
		{
			int maxDu = item.nDurableMaxValue;
			// Current durability is coloured by its share of the maximum: with a max of 100, 20 or
			// less is red, 21 to 50 is yellow and above 50 is white.
			if (item.nDurableValue <= maxDu * 0.2f)
			{
				OneDurable.text = "[FF0000]" + item.nDurableValue + "[-] / " + maxDu;
			}
			else if (item.nDurableValue <= maxDu * 0.5f)
			{
				OneDurable.text = "[FFFF00]" + item.nDurableValue + "[-] / " + maxDu;
			}
			else
			{
				OneDurable.text = "[FFFFFF]" + item.nDurableValue + "[-] / " + maxDu;
			}
			OneDurableRoot.gameObject.SetActive(true);
		}
		else
		{
			OneDurableRoot.gameObject.SetActive(false);
		}
		// Quality is taken from the instance, so one template can show different name colours and
		// base values.
		OneItemName.text = UIData.ColorToString(UIDataShare.GetQualityColor(item.quality)) + LBTool.GetLanguage(template.name);
		if (strengthNum > 0)
		{
			OneItemName.text += "+" + strengthNum;
		}
		OneItemType.text = LBTool.GetLanguage(-100000 - (int)template.typeB * 100 - template.typeS);
		OneProfession.text = ((int)template.useoc == 0 || LBTool.Equip_OC_Judge(template.useoc) ? "[00FF00]" : "[FF0000]") + ((int)template.useoc == 0 ? LBTool.GetLanguage(-130007) : UIData.GetProfessionName(template.useoc));
		OneUseLv.text = (NetData.player.level >= template.uselevel ? "[00FF00]" : "[FF0000]") + template.uselevel + LBTool.GetLanguage(-131002);

		// An instance bind of 0 falls back to the template's bind rule for the label; any non-zero
		// instance bind shows the orange -8 label.
		if (item.bind == 0)
		{
			if (template.bind == 3)
			{
				OneDinding.text = LBTool.GetLanguage(-9);
			}
			else if (template.bind == 2)
			{
				OneDinding.text = "拾取绑定";
			}
			else
			{
				OneDinding.text = string.Empty;
			}
		}
		else
		{
			OneDinding.text = "[FF9100]" + LBTool.GetLanguage(-8);
		}

		if (template.typeB == StateData.Item_Btype.Equip)
		{
			//基础属性
			if (template.attr.Count > 0)
			{
				OneBaseRoot.SetActive(true);
				int index = 0;
				OneBaseInfo.text = string.Empty;
				foreach (StateData.pAttribute tA in template.attr.Keys)
				{
					if (index != 0)
					{
						OneBaseInfo.text += "\r\n";
					}
					// Base values scale by the instance quality here, whereas the ID overload uses
					// the template quality.
					XmlData.s_equipmentQuality equipQuality = XmlData.equipmentQuality[item.quality];
					float num = equipQuality.basic * (float)template.attr[tA];
					OneBaseInfo.text += UIData.GetAttrName(tA) + LBTool.GetLanguage(-130014) + (int)num;
					if (isHaveEquip)
					{
						float formerNum = LBTool.getEquipBaseAttrValue(haveItem, tA);
						float upNum = num - formerNum;
						string attrAddLessColor = upNum >= 0 ? "[00FF00]" : "[FF0000]";
						if (upNum > 0)
						{
							OneBaseInfo.text += attrAddLessColor + " (+" + (int)upNum + ")[-]";
						}
						else if (upNum < (float)0)
						{
							OneBaseInfo.text += attrAddLessColor + " (" + (int)upNum + ")[-]";
						}
					}
					index++;
				}
			}
			else
			{
				OneBaseRoot.SetActive(false);
			}
			//基础属性
			//强化属性
			if (strengthNum > 0 && template.attr.Count > 0)
			{
				OneStrengthRoot.SetActive(true);
				int index = 0;
				OneStrengthInfo.text = string.Empty;
				foreach (StateData.pAttribute tA in template.attr.Keys)
				{
					if (index != 0)
					{
						OneStrengthInfo.text += "\r\n";
					}
					XmlData.s_equipmentQuality equipQuality = XmlData.equipmentQuality[item.quality];
					float basicNum = equipQuality.basic * (float)template.attr[tA];
					float nowNum = basicNum * LBTool.EquipEvolveRatio((StateData.equipType)template.typeS, strengthNum);
					float upNum = nowNum - basicNum;
					OneStrengthInfo.text += UIData.GetAttrName(tA) + LBTool.GetLanguage(-130014) + (int)upNum;
					if (isHaveEquip)
					{
						float formerBaseNum = LBTool.getEquipBaseAttrValue(haveItem, tA);
						float formerUpNum = formerBaseNum * LBTool.EquipEvolveRatio((StateData.equipType)haveTemplate.typeS, strengthNum);

						float formerNum = formerUpNum - formerBaseNum;
						float diffNum = upNum - formerNum;
						string attrAddLessColor = diffNum >= 0 ? "[00FF00]" : "[FF0000]";
						if (diffNum > 0)
						{

							OneStrengthInfo.text += attrAddLessColor + " (+" + (int)diffNum + ")[-]";
						}
						else if (diffNum < (float)0)
						{
							OneStrengthInfo.text += attrAddLessColor + " (" + (int)diffNum + ")[-]";
						}
					}
					index++;
				}
			}
			else
			{
				OneStrengthRoot.SetActive(false);
			}
			//强化属性

			//追加属性
			int addsNum = item.addAttr.Count;
			if (addsNum > 0)
			{
				OneAddRoot.SetActive(true);
				OneAddInfo.text = string.Empty;
				for (int i = 0; i < addsNum; i++)
				{
					if (i != 0)
					{
						OneAddInfo.text += "\r\n";
					}
					// Added attributes are shown raw, without the quality multiplier. Each is
					// compared with the worn item's added value for the same attribute index, and
					// i alone controls the line breaks.
					float nowNum = item.addAttr[i].nAttrValue;
					OneAddInfo.text += UIData.GetAttrName(item.addAttr[i].bAttrIndex) + LBTool.GetLanguage(-130014) + nowNum;
					if (isHaveEquip)
					{
						float formerNum = LBTool.getEquipAddAttrValue(haveItem, item.addAttr[i].bAttrIndex);
						float diffNum = nowNum - formerNum;
						string attrAddLessColor = diffNum >= 0 ? "[00FF00]" : "[FF0000]";
						if (diffNum > 0)
						{
							OneAddInfo.text += attrAddLessColor + " (+" + (int)diffNum + ")[-]";
						}
						else if (diffNum < (float)0)
						{
							OneAddInfo.text += attrAddLessColor + " (" + (int)diffNum + ")[-]";
						}
					}
				}
			}
			else
			{
				OneAddRoot.SetActive(false);
			}
			//追加属性

			//宝石属性
			if (item.stoneInlay != null)
			{
				// For each inlay entry, the slot row is the gem sprite's great-grandparent, and it
				// is activated before it is filled.
				int grooveNum = item.stoneInlay.Count;
				if (grooveNum > 0)
				{
					OneGrooveRoot.SetActive(true);
					for (int i = 0; i < grooveNum; i++)
					{
						OneEquipGrooveSprite[i].transform.parent.parent.parent.gameObject.SetActive(true);
						int grooveSlotId = item.stoneInlay[i].nStoneId;
						// A stone ID found in the item templates shows that gem's icon and first
						// attribute only, because the loop breaks after one entry. That value is
						// compared with the worn item's stone value for the same gem typeS. IDs
						// not in the templates show the empty-slot sprite and the -131010 label.
						if (XmlData.itemTemplate.ContainsKey(grooveSlotId))
						{
							XmlData.s_itemTemplate tG;
							tG = XmlData.itemTemplate[grooveSlotId];
							foreach (StateData.pAttribute tA in tG.attr.Keys)
							{
								OneEquipGrooveSprite[i].atlas = LBTool.GetAtlasByName("ItemSkill_Atlas");
								OneEquipGrooveSprite[i].spriteName = UIData.GetGemName(grooveSlotId);
								OneEquipGrooveSprite[i].transform.localScale = new Vector3(70, 70, 1);
								int nowNum = tG.attr[tA];
								OneEquipGrooveInfo[i].text = UIData.GetAttrName(tA) + "+" + nowNum;
								if (isHaveEquip)
								{
									int formerNum = LBTool.getEquipStoneAttrValue(haveItem, tG.typeS);
									int diffNum = nowNum - formerNum;
									string attrAddLessColor = diffNum >= 0 ? "[00FF00]" : "[FF0000]";
									if (diffNum > 0)
									{
										OneEquipGrooveInfo[i].text += attrAddLessColor + " (+" + diffNum + ")[-]";
									}
									else if (diffNum < (float)0)
									{
										OneEquipGrooveInfo[i].text += attrAddLessColor + " (" + diffNum + ")[-]";
									}
								}
								break;
							}
						}
						else
						{
							OneEquipGrooveSprite[i].atlas = LBTool.GetAtlasByName("Main_Atlas");
							OneEquipGrooveSprite[i].spriteName = UIData.GetGemName(0);
							OneEquipGrooveSprite[i].MakePixelPerfect();
							OneEquipGrooveInfo[i].text = LBTool.GetLanguage(-131010);
						}
						OneEquipGrooveSprite[i].transform.parent.parent.GetComponent<UITable>().repositionNow = true;
					}
					// Slots after the filled ones, up to index 4, are hidden. OneEquipGrooveSprite
					// therefore needs at least five entries, and neither groove array may be
					// shorter than the inlay count.
					for (int i = grooveNum; i < 5; i++)
					{
						OneEquipGrooveSprite[i].transform.parent.parent.parent.gameObject.SetActive(false);
					}
					OneGrooveRoot.GetComponent<UITable>().repositionNow = true;
				}
				else
				{
					OneGrooveRoot.SetActive(false);
				}
			}
			else
			{
				OneGrooveRoot.SetActive(false);
			}
			//宝石属性

		}
		else
		{
			OneBaseRoot.SetActive(false);
			OneStrengthRoot.SetActive(false);
			OneAddRoot.SetActive(false);
			OneGrooveRoot.SetActive(false);
		}

		//描述
		if (template.description != 0)
		{
			OneInfoRoot.SetActive(true);
			OneInfo.text = LBTool.GetLanguage(template.description);
		}
		else
		{
			OneInfoRoot.SetActive(false);
		}
		//描述

		//卖
		if (template.sell != 0)
		{
			OneGoldRoot.SetActive(true);
			OneGoldSprite.spriteName = "Gold";
			OneGoldSprite.gameObject.SetActive(true);
			OneGoldInfo.text = template.sell.ToString();
		}
		else
		{
			OneGoldRoot.SetActive(false);
		}
		//卖

		OneTipsTable.repositionNow = true;
		OneRoot.transform.GetComponent<ResetScrollBar>().InitScrollBar();
	}

	/// <summary>
	/// True when the player has equipment recorded in the given slot.
	/// </summary>
	bool IsBodyHaveEquip(StateData.equipType type)
	{
		if (NetData.player.equip.ContainsKey(type))
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Returns the worn item for the slot, or an empty pBag when the slot is empty; the callers
	/// above check IsBodyHaveEquip first.
	/// </summary>
	StateData.pBag GetBodyEquipByType(StateData.equipType type)
	{
		if (NetData.player.equip.ContainsKey(type))
		{
			return NetData.player.equip[type];
		}
		return new StateData.pBag();
	}
}
