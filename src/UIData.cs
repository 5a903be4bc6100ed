using System.Globalization;
using UnityEngine;

/// <summary>
/// Lookups and text helpers shared by the screens.
/// </summary>
public static class UIData
{
	/// <summary>
	/// Keys of the functionOpen table for the first-level functions.
	/// </summary>
	public enum FunctionOpen
	{
		宠物技能 = 4,
	}

	/// <summary>
	/// Keys of the functionOpen table for the pet panel's second-level pages.
	/// </summary>
	public enum Level2Function
	{
		宠物特训 = 3,
		宠物升品 = 9,
		宠物图鉴 = 12,
	}

	/// <summary>
	/// NGUI's colour tag: (255, 207, 0) gives "[FFCF00]". Alpha is dropped.
	/// </summary>
	public static string ColorToString(Color32 c)
	{
		return "[" + c.r.ToString("X2") + c.g.ToString("X2") + c.b.ToString("X2") + "]";
	}

	/// <summary>
	/// The colour of a tag such as "[00A0EE]", opaque.
	/// </summary>
	public static Color StringToColor(string str)
	{
		string hex = str.Trim('[', ']');
		return new Color32(byte.Parse(hex.Substring(0, 2), NumberStyles.HexNumber), byte.Parse(hex.Substring(2, 2), NumberStyles.HexNumber),
			byte.Parse(hex.Substring(4, 2), NumberStyles.HexNumber), 255);
	}

	/// <summary>
	/// The item's template; an unknown id gives an empty template (name 0).
	/// </summary>
	public static XmlData.s_itemTemplate GetItemByItemId(int id)
	{
		XmlData.s_itemTemplate item;
		XmlData.itemTemplate.TryGetValue(id, out item);
		return item;
	}

	/// <summary>
	/// The attribute's name: language key -134000 minus the attribute.
	/// </summary>
	public static string GetAttrName(StateData.pAttribute attr)
	{
		return LBTool.GetLanguage(-134000 - (byte)attr);
	}

	public static bool IsMyFriend(string name)
	{
		foreach (StateData.pFriend f in NetData.player.friend.Values)
		{
			if (f.sPlayerName == name)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// What learning the skill's given level asks for (skillLearnTemplate's row of that level): gold,
	/// role level and exp. With no such row (past the last level) the values are left as they were.
	/// </summary>
	public static void GetNextSkillInfo(int skillID, byte level, ref int gold, ref byte needLevel, ref int exp)
	{
		if (!XmlData.skillLearnTemplate.ContainsKey(skillID))
		{
			return;
		}
		foreach (XmlData.s_skillLearnTemplate st in XmlData.skillLearnTemplate[skillID])
		{
			if (st.bLevel == level)
			{
				gold = st.nExpend;
				needLevel = st.bLimitLevel;
				exp = st.nExp;
				return;
			}
		}
	}

	/// <summary>
	/// Gold to repair the item: one per point of durability lost from its maximum.
	/// </summary>
	public static int GetFixCost(StateData.pBag item)
	{
		int lost = UIDataShare.GetNowDurable(item) - item.nDurableValue;
		return lost > 0 ? lost : 0;
	}

	/// <summary>
	/// The icon of the gem set in a groove; 0 (or an unknown id) gives the empty groove.
	/// </summary>
	public static string GetGemName(int gemID)
	{
		if (XmlData.itemTemplate.ContainsKey(gemID))
		{
			return XmlData.itemTemplate[gemID].icon;
		}
		return "XiangQianYiKaiKon";
	}

	public static string GetProfessionName(StateData.ocType oc)
	{
		return LBTool.GetOcName(oc);
	}
}
