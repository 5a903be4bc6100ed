/*
 * A lazily created singleton that holds prize-draw box state: the pending buy request (box type
 * and buy type), per-box status entries merged from incoming change lists, and a reward list that
 * is replaced wholesale. Before a purchase is sent, the public CheckPlayerDataResource decides
 * whether the draw is free or must be paid from the chosen currency. If it cannot be afforded, a
 * localized error is shown.
 */
using System.Collections.Generic;
using UnityEngine;

public class PrizeDrawDataMgr
{
	private static PrizeDrawDataMgr m_ObjInstance;

	private PrizeDrawDataMgr.cSpecificProtocol m_BuyProtocol;

	/// <summary>
	/// The message is picked by subtracting one from the money type's numeric value in
	/// CheckPlayerDataResource.
	/// </summary>
	private string[] m_strBoxError = new string[]
	{
		LBTool.GetLanguage(-40004),
		LBTool.GetLanguage(-40005),
		LBTool.GetLanguage(-40006),
		LBTool.GetLanguage(-40007)
	};

	private List<PrizeDrawDataMgr.sBoxBaseMsgInfo> m_ListBaseMsgInfo;

	private List<PrizeDrawDataMgr.m_sRewardInfo> m_ListBoxRewardMsgInfo;

	/// <summary>
	/// Created on first read with both types set to None; assigning null makes the next read build
	/// a fresh default.
	/// </summary>
	public PrizeDrawDataMgr.cSpecificProtocol mBuyProtocol
	{
		get
		{
			if (this.m_BuyProtocol == null)
			{
				this.m_BuyProtocol = new PrizeDrawDataMgr.cSpecificProtocol();
				this.m_BuyProtocol.BoxType = PrizeDrawDataMgr.eBoxType.eBoxType_None;
				this.m_BuyProtocol.BuyType = PrizeDrawDataMgr.eBuyType.eBuyType_None;
			}
			return this.m_BuyProtocol;
		}
		set
		{
			this.m_BuyProtocol = value;
		}
	}

	public List<PrizeDrawDataMgr.sBoxBaseMsgInfo> mListBaseMsgInfo
	{
		get
		{
			if (this.m_ListBaseMsgInfo == null)
			{
				this.m_ListBaseMsgInfo = new List<PrizeDrawDataMgr.sBoxBaseMsgInfo>();
			}
			return this.m_ListBaseMsgInfo;
		}
	}

	public List<PrizeDrawDataMgr.m_sRewardInfo> mListBoxRewardMsgInfo
	{
		get
		{
			if (this.m_ListBoxRewardMsgInfo == null)
			{
				this.m_ListBoxRewardMsgInfo = new List<PrizeDrawDataMgr.m_sRewardInfo>();
			}
			return this.m_ListBoxRewardMsgInfo;
		}
		// Stores the given list itself, not a copy.
		set
		{
			this.m_ListBoxRewardMsgInfo = value;
		}
	}

	private PrizeDrawDataMgr()
	{
	}

	public static PrizeDrawDataMgr GetInstance()
	{
		if (PrizeDrawDataMgr.m_ObjInstance == null)
		{
			PrizeDrawDataMgr.m_ObjInstance = new PrizeDrawDataMgr();
		}
		return PrizeDrawDataMgr.m_ObjInstance;
	}

	/// <summary>
	/// Fee is due when a nonzero free-times cap is reached (cap 5, used 5 pays) or when time is
	/// nonzero; cap 0 with time 0 is free. bSend is never reset to false here, so its incoming
	/// value stands when the balance is short.
	/// </summary>
	public void CheckPlayerDataResource(int iBoxMaxFreeTimes, int byCurFreeTimes, long time, StateData.MoneyType eType, int iCostValue, ref bool bSend)
	{
		if (iBoxMaxFreeTimes != 0 && iBoxMaxFreeTimes <= byCurFreeTimes)
		{
			this.CheckPlayerDataResource(ref bSend, eType, iCostValue);
		}
		else if (time != 0L)
		{
			this.CheckPlayerDataResource(ref bSend, eType, iCostValue);
		}
		else
		{
			bSend = true;
		}
		if (!bSend)
		{
			// Shown whenever bSend ends false, including for a money type that no case of the
			// private overload handles.
			LBTool.ShowHeadInfo(this.m_strBoxError[(int)eType - 1], false);
		}
	}

	/// <summary>
	/// Only sets bSend to true when the cost is within the matching balance.
	/// </summary>
	private void CheckPlayerDataResource(ref bool bSend, StateData.MoneyType eType, int iCostValue)
	{
		switch (eType)
		{
		case StateData.MoneyType.Gold:
			// A cost equal to the balance counts as affordable:
			// cost 100 with 100 gold passes.
			if (iCostValue <= NetData.player.gold)
			{
				bSend = true;
			}
			break;
		case StateData.MoneyType.Money:
			if (iCostValue <= NetData.player.money)
			{
				bSend = true;
			}
			break;
		case StateData.MoneyType.BindMoney:
			if (iCostValue <= NetData.player.bindMoney)
			{
				bSend = true;
			}
			break;
		case StateData.MoneyType.BindGold:
			if (iCostValue <= NetData.player.bindGlod)
			{
				bSend = true;
			}
			break;
		}
	}

	public void ProcessBoxBaseMsgInfo(List<PrizeDrawDataMgr.sBoxBaseMsgInfo> _listChange)
	{
		for (int i = 0; i < _listChange.Count; i++)
		{
			bool flag = false;
			// Entries are matched by box type; entries missing from the change list are kept
			// unchanged.
			for (int j = 0; j < this.mListBaseMsgInfo.Count; j++)
			{
				if (this.mListBaseMsgInfo[j].emBoxType == _listChange[i].emBoxType)
				{
					// sBoxBaseMsgInfo is a struct, so the list element is copied, edited and
					// written back; editing it in place would not change the list.
					PrizeDrawDataMgr.sBoxBaseMsgInfo value = this.mListBaseMsgInfo[j];
					value.lRemainingTime = _listChange[i].lRemainingTime;
					value.byCurFreeTimes = _listChange[i].byCurFreeTimes;
					value.isFirst = _listChange[i].isFirst;
					this.mListBaseMsgInfo[j] = value;
					flag = true;
					break;
				}
			}
			if (!flag)
			{
				XmlData.s_parzeDrawTemplate s_parzeDrawTemplate;
				// A box type absent from the draw template dictionary is logged and not added.
				if (XmlData.parzeDrawTemplateDic.TryGetValue((int)_listChange[i].emBoxType, out s_parzeDrawTemplate))
				{
					PrizeDrawDataMgr.sBoxBaseMsgInfo item = default(PrizeDrawDataMgr.sBoxBaseMsgInfo);
					item.emBoxType = _listChange[i].emBoxType;
					item.byCurFreeTimes = _listChange[i].byCurFreeTimes;
					item.lRemainingTime = _listChange[i].lRemainingTime;
					item.isFirst = _listChange[i].isFirst;
					this.mListBaseMsgInfo.Add(item);
				}
				else
				{
					UnityEngine.Debug.LogError("错误提示：没有从XML存储器中找到对应类型的数据信息。");
				}
			}
		}
	}

	public void ProcessBoxRewardMsgInfo(List<PrizeDrawDataMgr.m_sRewardInfo> _listChange)
	{
		// Keeps a reference to the caller's list, so later changes to it show here.
		this.m_ListBoxRewardMsgInfo = _listChange;
	}

	public enum eBoxType
	{
		eBoxType_None,
		eBoxType_Bronze,
		eBoxType_Glod
	}

	public enum eBuyType
	{
		/// <summary>
		/// With None at -1, One is 0 and Ten is 1.
		/// </summary>
		eBuyType_None = -1,
		eBuyType_One,
		eBuyType_Ten
	}

	public class cBaseProtocol
	{
		public PrizeDrawDataMgr.eBoxType BoxType;
	}

	public class cSpecificProtocol : PrizeDrawDataMgr.cBaseProtocol
	{
		public PrizeDrawDataMgr.eBuyType BuyType;
	}

	public struct sBoxBaseMsgInfo
	{
		public PrizeDrawDataMgr.eBoxType emBoxType;

		public byte byCurFreeTimes;

		public long lRemainingTime;

		public byte isFirst;
	}

	public struct m_sRewardInfo
	{
		public int iItmeId;

		public byte iItemNums;
	}
}
