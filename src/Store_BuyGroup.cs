/*
 * Builds the buy side of the NPC store. It reads the current shop's goods list, filters it by the
 * chosen title and subtitle, and fills one grid with item cells and another with subtitle cells.
 * Clicking an item cell calls SetTip, which shows an item tip and records the focused id.
 * Store_Control buttons then change BuyCount and call BuyItem to send the purchase. Refresh must
 * set TitleType and SubType before it creates the subtitle cells, because each cell reads
 * Instance.SubType in its Init to decide whether it starts checked.
 */
using UnityEngine;
using System.Collections.Generic;

public class Store_BuyGroup : MonoBehaviour
{
	/// <summary>
	/// Set in Awake; item cells, subtitle cells and control buttons all reach this group through
	/// this one instance.
	/// </summary>
	public static Store_BuyGroup Instance;
	public UIPanel ScrollPanel = null;
	public UIGrid Grid = null;
	public GameObject ItemCell = null;
	
	public UILabel Gold = null;
	public UILabel BindGold = null;
	public UILabel BuyCountText = null;
	
	private List<XmlData.s_shopTemplate> Data;
	/// <summary>
	/// Add, Minus and Add10 keep this in 1..99, and Clear resets it to 1, so the byte cast in
	/// BuyItem keeps its value.
	/// </summary>
	public int BuyCount = 0;			// 购买数量
	public GameObject TipGroup = null;
	private GameObject Tip = null;			// 预设
	/// <summary>
	/// Set to -1 by each Refresh and to the template id by SetTip; BuyItem sends only when it is
	/// above zero, so nothing is bought until an item is clicked.
	/// </summary>
	private int FocusItemId = 0;			// 选中的ID

	public StorePanel.eTitleLabelType TitleType;		// 大标题类型
	public GameObject SubTitleCell = null;				// 小标题Cell
	public UIGrid SubTitleGrid = null;					// 小标题Grid
	/// <summary>
	/// Rebuilt from the title type on every Refresh and emptied in Clear.
	/// </summary>
	public List<StorePanel.eSubTitleType> SubTypeList;	// 小标题显示类型
	public StorePanel.eSubTitleType SubType;			// 小标题类型
	
	// ============================================================
	//								初始化、卸载
	// ============================================================
	public void SetShow(bool bValue)
	{
		// The object is activated before Init because Init may call Close, which only acts when
		// GetShow already reports it active. For example, with Sell as the first title,
		// SetShow(true) activates the group, Init calls Close, and the group is cleared and hidden
		// again. A call that asks for the current state does nothing.
		if(bValue && !GetShow())
		{
			gameObject.SetActive(bValue);
			Init();
		}
		else if(!bValue && GetShow())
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
		// When the panel's first title is Sell, this group hides itself instead of building a
		// list.
		if(StorePanel.Instance.TitleType[0] == StorePanel.eTitleLabelType.Sell)
		{
			Close();
		}
		else
		{
			Refresh(StorePanel.Instance.TitleType[0]);
		}
			
	}
	
	public void Clear()
	{
		// Children are copied to a list first and destroyed afterwards, because DestroyImmediate
		// removes a child from the hierarchy at once and would shift indices and childCount inside
		// a single loop.
		if(Grid.transform.childCount > 0)
		{
			List<GameObject> delList = new List<GameObject>();
			for(int i = 0; i < Grid.transform.childCount; i++)
			{
				delList.Add(Grid.transform.GetChild(i).gameObject);
			}
			for(int i = 0; i < delList.Count; i++)
			{
				DestroyImmediate(delList[i]);
			}
			delList.Clear();
			delList = null;
		}
		if(SubTitleGrid.transform.childCount > 0)
		{
			List<GameObject> delList = new List<GameObject>();
			for(int i = 0; i < SubTitleGrid.transform.childCount; i++)
			{
				delList.Add(SubTitleGrid.transform.GetChild(i).gameObject);
			}
			for(int i = 0; i < delList.Count; i++)
			{
				DestroyImmediate(delList[i]);
			}
			delList.Clear();
			delList = null;
		}
		
		// Each rebuilt list starts with a quantity of 1.
		BuyCount = 1;
		SubTypeList.Clear();		
	}	
	
	public void ClearTip()
	{
		if(TipGroup.transform.childCount > 0)
		{
			List<GameObject> delList = new List<GameObject>();
			for(int i = 0; i < TipGroup.transform.childCount; i++)
			{
				delList.Add(TipGroup.transform.GetChild(i).gameObject);
			}
			for(int i = 0; i < delList.Count; i++)
			{
				DestroyImmediate(delList[i]);
			}
			delList.Clear();
			delList = null;
		}
	}

	private void ClearModel ()
	{
	}
	
	private void Awake()
	{		
		Instance = this;
	}
	
	private void Start()
	{
	}
	
	private void Update()
	{
		// The label is rewritten every frame, so it follows the player's gold without any explicit
		// update call.
		Gold.text = "" + NetData.player.gold;
	}
	
	private void LateUpdate()
	{
	}
	
	// ============================================================
	//								刷新列表
	// ============================================================
	public void Refresh(StorePanel.eTitleLabelType t, StorePanel.eSubTitleType st = StorePanel.eSubTitleType.None)
	{
		// The new state is stored and the old cells are removed before anything is rebuilt, so
		// cells from a previous title never mix with new ones.
		TitleType = t;
		SubType = st;
		Clear();
		ClearTip();
		
		if(t == StorePanel.eTitleLabelType.Equipment)
		{
			SubTypeList.Add(StorePanel.eSubTitleType.Weapon);
			SubTypeList.Add(StorePanel.eSubTitleType.Head);
			SubTypeList.Add(StorePanel.eSubTitleType.Body);
			SubTypeList.Add(StorePanel.eSubTitleType.Waist);
			SubTypeList.Add(StorePanel.eSubTitleType.Foot);
		}
		else if(t == StorePanel.eTitleLabelType.Jewelry)
		{
			SubTypeList.Add(StorePanel.eSubTitleType.Finger);
			SubTypeList.Add(StorePanel.eSubTitleType.Neck);
		}
		else if(t == StorePanel.eTitleLabelType.Other)
		{
			SubTypeList.Add(StorePanel.eSubTitleType.Material);
			SubTypeList.Add(StorePanel.eSubTitleType.Medicine);
			SubTypeList.Add(StorePanel.eSubTitleType.Other);
		}
		
		// With no subtitle given, the title's first subtitle is chosen; for example, Equipment
		// selects Weapon. In that case t must be Equipment, Jewelry or Other, because any other
		// title leaves SubTypeList empty.
		if(SubType == StorePanel.eSubTitleType.None)
			SubType = SubTypeList[0];
		
		for(int i = 0; i < SubTypeList.Count; i++)
		{
			AddSubTitleCell(SubTypeList[i]);
		}
		SubTitleGrid.repositionNow = true;
		
		// InputControl.focusID keys the current shop's goods list. Without an entry the grid stays
		// empty, but the labels below are still updated.
		if(XmlData.shop.ContainsKey(InputControl.focusID))
		{
			Data = XmlData.shop[InputControl.focusID];
			if(Data != null)
			{
				for(int i = 0; i < Data.Count; i++)
				{
					// Goods whose id has no item template are skipped.
					if(XmlData.itemTemplate.ContainsKey(Data[i].nGoodId))
					{
						if(CheckItemTypeFits(Data[i].nGoodId, SubType))
							AddGood(Data[i]);
					}
				}
				
				// 恢复List位置
				ScrollPanel.transform.localPosition = new Vector3(0, 0, -10);
				ScrollPanel.clipRange = new Vector4(-176, 26, 730, 450);
				Grid.repositionNow = true;
			}
					
					
		}		
		BuyCountText.text = "" + BuyCount;
		BindGold.text = "" + NetData.player.bindGlod;
		// The focus is cleared, so a purchase needs a fresh click on an item.
		FocusItemId = -1;
	}
	
	private void AddGood(XmlData.s_shopTemplate d)
	{
		GameObject newObject = Instantiate(ItemCell) as GameObject;
		if(newObject != null)
		{
			newObject.name = "" + d.nGoodId;
			
			Store_BuyItemCell n = newObject.GetComponent<Store_BuyItemCell>();
			if(n != null)
			{
				n.Reset(d);
			}
			
			// Local position and scale are reset after parenting, because assigning
			// transform.parent keeps the world transform and would otherwise change them.
			newObject.transform.parent = Grid.transform;
			newObject.transform.localPosition = new Vector3(0 ,0, 0);
			newObject.transform.localScale = Vector3.one;
		}		
	}
	
	/// <summary>
	/// An Equip item matches only the subtitle for its small type; for example, a RING shows only
	/// under Finger. Materia maps to Material, Medicine maps to Medicine, and every other big type
	/// falls under Other. An id with no template never matches.
	/// </summary>
	private bool CheckItemTypeFits(int id, StorePanel.eSubTitleType type)
	{
		bool flag = false;
		if(!XmlData.itemTemplate.ContainsKey(id))
			return flag;
		
		XmlData.s_itemTemplate d = XmlData.itemTemplate[id];
		StateData.Item_Btype itB = d.typeB;
		StateData.equipType etS = (StateData.equipType)d.typeS;
		
		if(itB == StateData.Item_Btype.Equip)
		{
			if(etS == StateData.equipType.WEAPON && type == StorePanel.eSubTitleType.Weapon)
			{
				flag = true;
			}
			else if(etS == StateData.equipType.HELMET && type == StorePanel.eSubTitleType.Head)
			{
				flag = true;
			}
			else if(etS == StateData.equipType.COAT && type == StorePanel.eSubTitleType.Body)	
			{
				flag = true;
			}
			else if(etS == StateData.equipType.WAISTBAND && type == StorePanel.eSubTitleType.Waist)	
			{
				flag = true;
			}
			else if(etS == StateData.equipType.SHOE && type == StorePanel.eSubTitleType.Foot)	
			{
				flag = true;
			}
			else if(etS == StateData.equipType.RING && type == StorePanel.eSubTitleType.Finger)
			{
				flag = true;
			}
			else if(etS == StateData.equipType.NECKLACE && type == StorePanel.eSubTitleType.Neck)			
			{
				flag = true;
			}
		}
		else if(itB == StateData.Item_Btype.Materia && type == StorePanel.eSubTitleType.Material)
		{
			flag = true;
		}
		else if(itB == StateData.Item_Btype.Medicine &&	type == StorePanel.eSubTitleType.Medicine)
		{
			flag = true;
		}
		else if(itB != StateData.Item_Btype.Medicine && itB != StateData.Item_Btype.Equip && itB != StateData.Item_Btype.Materia && type == StorePanel.eSubTitleType.Other)
		{
			flag = true;
		}
		
		return flag;
	}
	
	// ============================================================
	//								设置物品tip
	// ============================================================
	public void SetTip(int id)
	{
		GameObject newObject = null;
		Transform info = null;
		// The previous tip is destroyed first. An id without a template then returns early, which
		// leaves no tip shown and FocusItemId unchanged.
		ClearTip();
		
		if(XmlData.itemTemplate.ContainsKey(id))
		{
			// Once the tip is parented under TipGroup, the next ClearTip removes it.
			newObject = Instantiate(Resources.Load("Panel/TipsInlinePanel")) as GameObject;	
			if(newObject != null)
			{
				GameUITipsInline uit = newObject.GetComponent<GameUITipsInline>();
				if(uit != null)
				{
					uit.ShowTips(id, false, false);
				}
				info = newObject.transform;
			}				
		}
		else
			return;
		
		
		
		if(info != null)
		{
			Tip = info.gameObject;
			Tip.SetActive(true);
			Tip.transform.parent = TipGroup.transform;
			Tip.transform.localPosition = new Vector3(0, 0, -10);		
			Tip.transform.localScale = Vector3.one;	
		}	
		// BuyItem sends this id.
		FocusItemId = id;
	}

	// ============================================================
	//								按钮事件
	// ============================================================
	public void Add()
	{
		BuyCount++;
		// The count is capped at 99; for example, 95 plus Add10 gives 105, which is clamped to 99.
		if(BuyCount > 99) BuyCount = 99;
		BuyCountText.text = "" + BuyCount;
	}	
	
	public void Minus()
	{
		BuyCount--;
		// The count never drops below 1.
		if(BuyCount < 1) BuyCount = 1;
		BuyCountText.text = "" + BuyCount;
	}	

	public void Add10()
	{
		BuyCount += 10;
		if(BuyCount > 99) BuyCount = 99;		
		BuyCountText.text = "" + BuyCount;
	}

	public void BuyItem()
	{
		if(FocusItemId > 0)
		{
			// BuyCount is within 1..99 here, so the byte cast keeps its value; the current shop id
			// is sent along with the item id.
			NetWorkManager.Send_Buy_Item(FocusItemId, (byte)BuyCount, StateData.ShopType.NpcShop, InputControl.focusID);
			
		}
	}
	
	// ============================================================
	//								小标题
	// ============================================================
	
	private void AddSubTitleCell(StorePanel.eSubTitleType t)
	{
		GameObject newObject = Instantiate(SubTitleCell) as GameObject;
		if(newObject != null)
		{	
			Store_SubTitleCell z = newObject.GetComponent<Store_SubTitleCell>();
			if(z != null)
			{
				z.Init(t);
			}
			
			// Uses the same reset after parenting as AddGood.
			newObject.transform.parent = SubTitleGrid.transform;
			newObject.transform.localScale = Vector3.one;
			newObject.transform.localPosition = Vector3.zero;
		}		
	}	
	
	
}
