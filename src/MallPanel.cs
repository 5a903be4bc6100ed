/*
 * Shows the mall as a singleton panel that lists the items of one shop category and a tip for the
 * item picked. Awake registers the instance and hides the panel. Opening it calls Init, which
 * clicks the title tab for Type, and that tab calls Refresh to rebuild the item grid from the
 * mallTemplate entry keyed by the enum value. Item cells call SetTip to replace the current tip
 * under TipRoot. Update copies the player's two money values into labels each frame, and hiding
 * the panel destroys both the cells and the tip.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class MallPanel : MonoBehaviour
{
	/// <summary>
	/// Values start at 1 and match mallTemplate keys; Init takes TitleCell[value - 1], so the tab
	/// order in TitleCell must follow this enum.
	/// </summary>
	public enum eType
	{
		New = 1,
		Recharge,
		Item,
		Custom,
		Ride,
	}
	
	public static MallPanel Instance;

	public UIGrid TitleGrid;
	public UIPanel ScrollPanel;
	public UIGrid ItemGrid;
	public GameObject ItemCell;
	
	public GameObject TipGroup;
	public GameObject ModelGroup;
	
	public GameObject TipRoot;
	GameObject Tip;
	/// <summary>
	/// Set to -1 by Refresh and to the shown item's id by SetTip.
	/// </summary>
	int FocusItemId;
	
	public Mall_TitleCell[] TitleCell;
	
	public UILabel BindMoney;
	public UILabel Money;
	
	public MallPanel.eType Type;
	
	public void SetShow(bool bValue)
	{
		// Acts only on a real state change, so a repeated Open does not rebuild the grid and a
		// Close on a hidden panel destroys nothing.
		if (bValue && !GetShow())
		{
			gameObject.SetActive(bValue);
			Init();	
		}else if (!bValue && GetShow())
		{
			Clear();
			ClearTip();
			gameObject.SetActive(bValue);
		}
	}
	
	public bool GetShow()
	{
		return gameObject.activeSelf;
	}
	
	public void Open()
	{
		SetShow(true);
	}
	
	public void Close()
	{
		SetShow(false);
	}
	
	public void Init()
	{
		// Example: Type New (1) clicks TitleCell[0], which checks that tab and calls Refresh(New).
		TitleCell[(int)Type - 1].OnClick();
	}
	
	public void Clear()
	{
		if (ItemGrid.transform.childCount > 0)
		{
			// Children are copied out first because DestroyImmediate detaches each child at once,
			// which shifts GetChild indices during the loop.
			List<GameObject> tempList = new List<GameObject>();
			for (int i = 0; i < ItemGrid.transform.childCount; i++)
			{
				tempList.Add(ItemGrid.transform.GetChild(i).gameObject);
			}
			for (int i = 0; i < tempList.Count; i++)
			{
				DestroyImmediate(tempList[i]);
			}
			tempList.Clear();
			tempList = null;
		}
	}

	void Awake()
	{
		Instance = this;
		// Stays hidden from load until Open is called.
		gameObject.SetActive(false);

		Type = eType.New;
	}

	void Start()
	{

	}

	void Update()
	{
		BindMoney.text = "" + NetData.player.bindMoney;
		Money.text = "" + NetData.player.money;
	}

	void LateUpdate()
	{
	
	}
	
	public void Refresh(MallPanel.eType t, bool bNeedReposition = true)
	{
		Clear();
		ClearTip();
		
		// Only the key equal to t is used; if no key matches, the grid is left empty.
		foreach(int key in XmlData.mallTemplate.Keys)
		{
			XmlData.s_mallTemplate tempTemplate = XmlData.mallTemplate[key];
			if (key == (int)t)
			{
				// id, price, MoneyType and abatement are parallel lists read at the same index, so
				// each must be at least as long as id.
				for (int i = 0; i < tempTemplate.id.Count; i++)
				{
					GameObject tempObj = Instantiate(ItemCell) as GameObject;
					if (tempObj != null)
					{
						tempObj.name = "" + tempTemplate.id[i];
						Mall_ItemCell mic = tempObj.GetComponent<Mall_ItemCell>();
						if (mic != null)
						{
							mic.Reset(tempTemplate.id[i], tempTemplate.price[i], tempTemplate.MoneyType[i],tempTemplate.abatement[i]);
						}
						// The scale and position are reset after parenting so that the grid alone
						// places the cell when repositionNow triggers.
						tempObj.transform.parent = ItemGrid.transform;
						tempObj.transform.localScale = Vector3.one;
						tempObj.transform.localPosition = Vector3.zero;
					}
				}
				if (bNeedReposition)
				{
					// Only when asked, the scroll view goes back to a fixed start offset and clip
					// rectangle.
					ScrollPanel.transform.localPosition = new Vector3(-194.0f, -1.0f, 0.0f);
					ScrollPanel.clipRange = new Vector4(0.0f, -14.0f, 849.0f, 492.0f);
				}
				ItemGrid.repositionNow = true;
				
				FocusItemId = -1;
			}
		}
	}
	
	public void ClearTip()
	{
		if (TipRoot.transform.childCount > 0)
		{
			List<GameObject> tempList = new List<GameObject>();
			for (int i = 0; i < TipRoot.transform.childCount; i++)
			{
				tempList.Add(TipRoot.transform.GetChild(i).gameObject);
			}
			for (int i = 0; i < tempList.Count; i++)
			{
				DestroyImmediate(tempList[i]);
			}
			tempList.Clear();
			tempList = null;
		}
	}
	
	public void SetTip(int id)
	{	
		GameObject go = null;
		Transform tempTip = null;
		// Clearing first keeps at most one tip; an unknown id then returns with no tip and leaves
		// FocusItemId unchanged.
		ClearTip();
		
		if (XmlData.itemTemplate.ContainsKey(id))
		{
			// A fresh copy of the tips prefab is loaded and instantiated on each call.
			go = Instantiate(Resources.Load("Panel/TipsInlinePanel")) as GameObject;
			if (go != null)
			{
				GameUITipsInline tipsScript = go.GetComponent<GameUITipsInline>();
				if (tipsScript != null)
				{
					tipsScript.ShowTips(id, false, false);
				}
				tempTip = go.transform;
			}
		}else
		{
			return;
		}
		
		if (tempTip != null)
		{
			Tip = tempTip.gameObject;
			Tip.SetActive(true);
			Tip.transform.parent = TipRoot.transform;
			Tip.transform.localPosition = new Vector3(0.0f, -9.0f, -10.0f);
			Tip.transform.localScale = Vector3.one;
		}
		
		FocusItemId = id;
	}
	
	void Pay()
	{
		SDKInterface.CallJavaCommand("Pay", new string[]{"A"});
	}
}
