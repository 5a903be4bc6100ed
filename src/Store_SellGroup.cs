/*
 * Builds the sell side of the store from the player's bag. It lists bag slots that fit the chosen
 * subtitle (All, Equipment or Item) and the quality checkboxes, and item cells tick slots into
 * SellList. Every change to SellList recomputes the total sale price shown in Gold, and SellItem
 * sends the ticked slot keys with the current shop id. Every Refresh empties SellList along with
 * the grid, whether it comes from a subtitle click, a quality checkbox or the sell-succeeded event
 * registered in Awake, so a selection never outlives its list.
 */
using UnityEngine;
using System.Collections.Generic;

public class Store_SellGroup : MonoBehaviour
{
	public static Store_SellGroup Instance;
	public UIPanel ScrollPanel = null;
	public UIGrid Grid = null;
	public GameObject ItemCell = null;
	public UILabel Gold = null;
	private List<XmlData.s_shopTemplate> Data;
	public GameObject TipGroup = null;
	private GameObject Tip = null;			// 预设
	private int FocusItemId = 0;			// 选中的ID

	public StorePanel.eTitleLabelType TitleType;		// 大标题类型
	public GameObject SubTitleCell = null;				// 小标题Cell
	public UIGrid SubTitleGrid = null;					// 小标题Grid
	public List<StorePanel.eSubTitleType> SubTypeList;	// 小标题显示类型
	public StorePanel.eSubTitleType SubType;			// 小标题类型

	public UICheckbox[] QualityCB;				// 品阶
	/// <summary>
	/// Holds one flag per quality 1..4, at indexes 0..3; Awake creates the array and Init resets it
	/// to false.
	/// </summary>
	public bool[] bQuality;

	// 售出列表 
	private Dictionary<short, int> SellList;

	// ============================================================
	//								初始化、卸载
	// ============================================================
	public void SetShow(bool bValue)
	{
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
		// QualityCB must hold at least four checkboxes; every filter starts unticked, which shows
		// all qualities.
		for(int i = 0; i < 4; i++)
		{
			bQuality[i] = false;
			QualityCB[i].isChecked = bQuality[i];
		}
		Refresh();
	}
	
	public void Clear()
	{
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
				
		SubTypeList.Clear();
		
		// SellList is created here on first use, so a Refresh must run before AddSellItem,
		// RemoveSellItem, ResetPrice or SellItem touch it.
		if(SellList == null)
			SellList = new Dictionary<short, int>();
		SellList.Clear();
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
		bQuality = new bool[4];
		// After a sale succeeds, the list is rebuilt from the updated bag.
		UIManager.AddEvent(UIManager.UIEvent.Store_Sell_Succeed,	new UIManager.eventHandler(SellSucceed));
	}
	
	private void Start()
	{
	}
	
	private void Update()
	{
		
	}
	
	private void LateUpdate()
	{
	}
	
	// ============================================================
	//								刷新列表
	// ============================================================
	public void SellSucceed(Message msg = null)
	{
		// Keeps the current subtitle; the rebuild also clears any ticked items.
		Refresh(SubType);
	}
	
	
	public void Refresh(StorePanel.eSubTitleType st = StorePanel.eSubTitleType.None)
	{
		Clear();
		ClearTip();
		
		TitleType = StorePanel.eTitleLabelType.Sell;
		SubType = st;
		
		SubTypeList.Add(StorePanel.eSubTitleType.All);
		SubTypeList.Add(StorePanel.eSubTitleType.Equipment);
		SubTypeList.Add(StorePanel.eSubTitleType.Item);

		if(SubType == StorePanel.eSubTitleType.None)
			SubType = SubTypeList[0];
		
		for(int i = 0; i < SubTypeList.Count; i++)
		{
			AddSubTitleCell(SubTypeList[i]);
		}
		SubTitleGrid.repositionNow = true;
		
		// Each fitting bag slot gets a cell that holds its slot key, and AddSellItem later stores
		// that key.
		foreach(short i in NetData.player.bag.Keys)
		{
			StateData.pBag bg  = NetData.player.bag[i];
			if(CheckItemTypeFits(bg, SubType))
			{
				AddGood(i, bg);
			}
		}
				
		// 恢复List位置
		ScrollPanel.transform.localPosition = new Vector3(0, 0, -10);
		ScrollPanel.clipRange = new Vector4(-176, 26, 730, 450);
		Grid.repositionNow = true;
		
		// SellList is empty after Clear, so this sets the price label to 0.
		ResetPrice();
		FocusItemId = -1;
	}
	
	private void AddGood(short i, StateData.pBag bg)
	{
		GameObject newObject = Instantiate(ItemCell) as GameObject;
		if(newObject != null)
		{
			newObject.name = "" + bg.fid;
			
			Store_SellItemCell n = newObject.GetComponent<Store_SellItemCell>();
			if(n != null)
			{
				n.Reset(i, bg);
			}
			
			newObject.transform.parent = Grid.transform;
			newObject.transform.localPosition = new Vector3(0 ,0, 0);
			newObject.transform.localScale = Vector3.one;
		}		
	}
	
	/// <summary>
	/// All accepts any item, Equipment accepts only Equip items, and Item accepts everything else.
	/// Each case also needs the quality filter to pass, and an item without a template never shows.
	/// </summary>
	private bool CheckItemTypeFits(StateData.pBag pData, StorePanel.eSubTitleType type)
	{
		bool flag = false;
		if(!XmlData.itemTemplate.ContainsKey(pData.itemid))
			return flag;
		
		XmlData.s_itemTemplate d = XmlData.itemTemplate[pData.itemid];
		StateData.Item_Btype itB = d.typeB;
		StateData.equipType etS = (StateData.equipType)d.typeS;
		
		if(type == StorePanel.eSubTitleType.All && CheckItemQualityFits(pData))
		{
			flag = true;
		}
		else if(type == StorePanel.eSubTitleType.Equipment && itB == StateData.Item_Btype.Equip && CheckItemQualityFits(pData))
		{
			flag = true;
		}
		else if(type == StorePanel.eSubTitleType.Item && itB != StateData.Item_Btype.Equip && CheckItemQualityFits(pData))
		{
			flag = true;
		}
		
		return flag;
	}
	
	private bool CheckItemQualityFits(StateData.pBag pData)
	{
		// Qualities 1..4 map to flag indexes 0..3; any other quality is never listed. With no flag
		// set, every quality passes; otherwise only ticked qualities pass. For example, quality 3
		// shows when bQuality[2] is true.
		int type = (int)pData.quality - 1;
		if(type < 0 || type > 3)
		{	
			return false;
		}
		
		if(bQuality[0] == false && bQuality[1] == false && bQuality[2] == false && bQuality[3] == false)
		{	
			return true;
		}
		
		if(bQuality[type] == true)
		{	
			return true;
		}
		
		return false;
	}	
	

	// ============================================================
	//								设置物品tip
	// ============================================================
	public void SetTip(StateData.pBag bg)
	{
		GameObject newObject = null;
		Transform info = null;
		ClearTip();
		
		// No template check is made here; the whole bag entry goes to the tip.
		newObject = Instantiate(Resources.Load("Panel/TipsInlinePanel")) as GameObject;	
			
		if(newObject != null)
		{
			GameUITipsInline uit = newObject.GetComponent<GameUITipsInline>();
			if(uit != null)
			{
				uit.ShowTips(bg, false, false);
			}
			info = newObject.transform;
		}			
		
		if(info != null)
		{
			Tip = info.gameObject;
			Tip.SetActive(true);
			Tip.transform.parent = TipGroup.transform;
			Tip.transform.localPosition = new Vector3(0, 0, -10);		
			Tip.transform.localScale = Vector3.one;	
		}	
		FocusItemId = bg.fid;
	}
	
	// ============================================================
	//															出售
	// ============================================================
	public void SellItem()
	{
		List<short> l = new List<short>();
		// Keys are copied into a list for Send_Sell_Item; an empty selection still sends an empty
		// list.
		foreach(short i in SellList.Keys)
		{
			l.Add(i);
		}
		NetWorkManager.Send_Sell_Item(l, InputControl.focusID);
		
		
		l.Clear();
		l = null;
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
			
			newObject.transform.parent = SubTitleGrid.transform;
			newObject.transform.localScale = Vector3.one;
			newObject.transform.localPosition = Vector3.zero;
		}		
	}

	// ============================================================
	//								checkbox 
	// ============================================================
	public void SetQuality(int i, bool b)
	{
		// An index outside 0..3 is ignored. A valid change rebuilds the list, which also clears
		// ticked items.
		if(i < 0 || i > 3)
		return;
			
		bQuality[i] = b;
		Refresh(SubType);		
	}
	
	public bool AddSellItem(short id)
	{
		// A duplicate key returns false and leaves the total unchanged.
		if(!SellList.ContainsKey(id))
		{
			SellList.Add(id, 0);
			ResetPrice();
			return true;
		}
		return false;
	}
	
	public bool RemoveSellItem(short id)
	{
		if(SellList.ContainsKey(id))
		{
			SellList.Remove(id);
			ResetPrice();
			return true;
		}
		return false;
	}
	
	public void ResetPrice()
	{
		int Price = 0;
		// Sums count times the template sell price for each ticked slot still in the bag; for
		// example, a stack of 5 selling for 20 each adds 100. A key no longer in the bag adds
		// nothing.
		foreach(short i in SellList.Keys)
		{
			if(NetData.player.bag.ContainsKey(i))
			{
				StateData.pBag bg = NetData.player.bag[i];
				Price += bg.count * XmlData.itemTemplate[bg.itemid].sell;
			}
		}
		Gold.text = "" + Price;
	}
}
/// <summary>
/// Forwards its checkbox state to the sell group on click; id selects quality flag 0..3.
/// </summary>
public class Store_SellGroupQualityCheckBox : MonoBehaviour
{
	public int id;
	public UICheckbox cb;
	
	private void OnClick()
	{
		Store_SellGroup.Instance.SetQuality(id, cb.isChecked);
	}	
}
