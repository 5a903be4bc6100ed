/*
 * Handles a store button whose serialized type picks the action on click: Exit closes the store
 * panel, Add, Minus, Add10 and Buy go to the buy group, and Sell goes to the sell group.
 */
using UnityEngine;

public class Store_Control : MonoBehaviour {
	public enum eType
	{
		Exit = 0,
		Buy = 1,
		Add = 2,
		Minus = 3,
		Add10 = 4,
		Sell = 5,
	}
	public eType type;
	
	private void OnClick()
	{
		if(type == eType.Exit)
		{
			StorePanel.Instance.Close();
		}
		else if(type == eType.Add)
		{
			Store_BuyGroup.Instance.Add();
		}
		else if(type == eType.Minus)
		{
			Store_BuyGroup.Instance.Minus();
		}
		else if(type == eType.Add10)
		{
			Store_BuyGroup.Instance.Add10();
		}
		else if(type == eType.Buy)
		{
			Store_BuyGroup.Instance.BuyItem();
		}
		else if(type == eType.Sell)
		{
			Store_SellGroup.Instance.SellItem();
		}
	}
}
