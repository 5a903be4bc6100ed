/*
 * Provides a subtitle tab shared by both store groups. Init labels the tab by type and checks it
 * when the type is the selected subtitle of either group. A click refreshes the buy group or the
 * sell group, depending on which set the type belongs to.
 */
using UnityEngine;

public class Store_SubTitleCell : MonoBehaviour {	
	private StorePanel.eSubTitleType type;
	
	public UILabel	Title = null;
	public UICheckbox cb;
	
	// ============================================================
	// 初始化
	// ============================================================
	public void Init(StorePanel.eSubTitleType t)
	{	
		type = t;
		if(type == StorePanel.eSubTitleType.Weapon)
		{
			// Two-digit names keep string order the same as numeric order; for example, "09" sorts
			// before "10".
			gameObject.name = "00";
			Title.text = LBTool.GetLanguage(-50110);
		}
		else if(type == StorePanel.eSubTitleType.Head)
		{
			gameObject.name = "01";
			Title.text = LBTool.GetLanguage(-50111);
		}
		else if(type == StorePanel.eSubTitleType.Body)	
		{
			gameObject.name = "02";
			Title.text = LBTool.GetLanguage(-50112);
		}
		else if(type == StorePanel.eSubTitleType.Waist)	
		{
			gameObject.name = "03";
			Title.text = LBTool.GetLanguage(-50113);
		}
		else if(type == StorePanel.eSubTitleType.Foot)	
		{
			gameObject.name = "04";
			Title.text = LBTool.GetLanguage(-50114);
		}
		else if(type == StorePanel.eSubTitleType.Finger)
		{
			gameObject.name = "05";
			Title.text = LBTool.GetLanguage(-50115);
		}
		else if(type == StorePanel.eSubTitleType.Neck)			
		{
			gameObject.name = "06";
			Title.text = LBTool.GetLanguage(-50116);
		}		
		else if(type == StorePanel.eSubTitleType.Material)
		{
			gameObject.name = "07";
			Title.text = LBTool.GetLanguage(-50117);
		}
		else if(type == StorePanel.eSubTitleType.Medicine)		
		{
			gameObject.name = "08";
			Title.text = LBTool.GetLanguage(-50118);
		}
		else if(type == StorePanel.eSubTitleType.Other)
		{
			gameObject.name = "09";
			Title.text = LBTool.GetLanguage(-50119);
		}
		else if(type == StorePanel.eSubTitleType.All)
		{
			gameObject.name = "10";
			Title.text = LBTool.GetLanguage(-50120);
		}
		else if(type == StorePanel.eSubTitleType.Equipment)
		{
			gameObject.name = "11";
			Title.text = LBTool.GetLanguage(-50121);
		}
		else if(type == StorePanel.eSubTitleType.Item)
		{
			gameObject.name = "12";
			Title.text = LBTool.GetLanguage(-50122);
		}

		// Both Instance fields must already be set. Each group stores its SubType before it
		// creates these cells, so the tab for the selected subtitle starts checked.
		if(type == Store_BuyGroup.Instance.SubType || type == Store_SellGroup.Instance.SubType)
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
			// A checked tab gets a light yellow title and an unchecked tab a green-blue one; each
			// component is a 0–255 value scaled to 0–1.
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
		case StorePanel.eSubTitleType.Weapon:
		case StorePanel.eSubTitleType.Head:
		case StorePanel.eSubTitleType.Body:		
		case StorePanel.eSubTitleType.Waist:	
		case StorePanel.eSubTitleType.Foot:		
		case StorePanel.eSubTitleType.Finger:
		case StorePanel.eSubTitleType.Neck:			
		case StorePanel.eSubTitleType.Material:
		case StorePanel.eSubTitleType.Medicine:
		case StorePanel.eSubTitleType.Other:
			// A buy subtitle keeps the buy group's current title and switches only the subtitle.
			Store_BuyGroup.Instance.Refresh(Store_BuyGroup.Instance.TitleType, type);
			break;
		case StorePanel.eSubTitleType.All:
		case StorePanel.eSubTitleType.Equipment:
		case StorePanel.eSubTitleType.Item:
			// A sell subtitle rebuilds the sell list, which also clears any ticked items.
			Store_SellGroup.Instance.Refresh(type);
			break;
		}
	}
}
