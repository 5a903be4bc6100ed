/*
 * Provides a top-level store tab. Init names and labels the tab by title type and checks it when
 * it matches the panel's first title. A click moves the store panel into the buy or sell state
 * and, for buy titles, refreshes the buy group with that title.
 */
using UnityEngine;

public class Store_TitleCell : MonoBehaviour {	
	private StorePanel.eTitleLabelType type;
	
	public UILabel	Title = null;
	public UICheckbox cb;
	
	// ============================================================
	// 初始化
	// ============================================================
	public void Init(StorePanel.eTitleLabelType t)
	{	
		type = t;
		if(type == StorePanel.eTitleLabelType.Equipment)
		{
			gameObject.name = "0";
			Title.text = LBTool.GetLanguage(-50100);
		}
		else if(type == StorePanel.eTitleLabelType.Jewelry)
		{
			gameObject.name = "1";
			Title.text = LBTool.GetLanguage(-50101);
		}
		else if(type == StorePanel.eTitleLabelType.Other)
		{
			gameObject.name = "2";
			Title.text = LBTool.GetLanguage(-50102);
		}
		else if(type == StorePanel.eTitleLabelType.Sell)
		{
			gameObject.name = "3";
			Title.text = LBTool.GetLanguage(-50103);
		}
		
		// Only the tab matching the panel's first title starts checked.
		if(type == StorePanel.Instance.TitleType[0])
		{
			cb.isChecked = true;
		}
	}
	
	// ============================================================
	// 鼠标事件
	// ============================================================
	private void	OnActivate(bool b)
	{
		if(b)
		{
			Title.color = new Color(254 / 255.0f, 251 / 255.0f, 182 / 255.0f, 1);
		}
		else
		{
			Title.color = new Color(122 / 255.0f, 196 / 255.0f, 171 / 255.0f, 1);
		}
	}	
	
	private void OnClick()
	{
		switch(type)
		{
		case StorePanel.eTitleLabelType.Equipment:
			// ChangeState is called only when the state differs, so switching between buy titles
			// just refreshes the list.
			if(StorePanel.Instance.State != StorePanel.eState.Buy)
				StorePanel.Instance.ChangeState(StorePanel.eState.Buy, StorePanel.eState.Ignore);
			Store_BuyGroup.Instance.Refresh(StorePanel.eTitleLabelType.Equipment);
			break;
		case StorePanel.eTitleLabelType.Jewelry:
			if(StorePanel.Instance.State != StorePanel.eState.Buy)
				StorePanel.Instance.ChangeState(StorePanel.eState.Buy, StorePanel.eState.Ignore);
			Store_BuyGroup.Instance.Refresh(StorePanel.eTitleLabelType.Jewelry);
			break;
		case StorePanel.eTitleLabelType.Other:
			if(StorePanel.Instance.State != StorePanel.eState.Buy)
				StorePanel.Instance.ChangeState(StorePanel.eState.Buy, StorePanel.eState.Ignore);
			Store_BuyGroup.Instance.Refresh(StorePanel.eTitleLabelType.Other);
			break;
		// Sell only changes the panel state; no list refresh is called from here.
		case StorePanel.eTitleLabelType.Sell:
			if(StorePanel.Instance.State != StorePanel.eState.Sell)
				StorePanel.Instance.ChangeState(StorePanel.eState.Sell, StorePanel.eState.Ignore);
			break;
		}
	}
	
}
