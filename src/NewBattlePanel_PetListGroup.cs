/*
 * Battle pet picker. ResetData fills a scrolling grid with one cell for each pet that can be
 * summoned, and names each cell after its pet id. The focused cell calls SetDetailGroup to show
 * that pet's name, level, class and element pips, and a click reaches SummonPet, which sends the
 * summon order. If no pet qualifies, the panel returns to its backup state and shows a message.
 */
using UnityEngine;
using System.Collections.Generic;

public class NewBattlePanel_PetListGroup : MonoBehaviour 
{
	public static NewBattlePanel_PetListGroup Instance;
	public static BattleData battleData;
	public float CloseTime = 0;
	
	public UISprite Ava;
	
	/// <summary>
	/// Holds the cells created by ResetData; Clear also gathers any leftover Grid children into it
	/// before destroying them.
	/// </summary>
	public List<GameObject> Node;
	public UIDraggablePanel ScrollPanel;
	public UIGrid Grid;
	public GameObject Cell;
	
	/// <summary>
	/// Id of the pet whose details are shown, set by SetDetailGroup.
	/// </summary>
	public int NowFocusID;
	public UILabel PetName;
	public UILabel PetLv;
	public UILabel PetClass;
	
	public GameObject Earth;
	public GameObject Fire;
	public GameObject Water;
	public GameObject Air;
	
	public void SetShow(bool bValue)
	{
		if(bValue == true && GetShow() == false)
		{
			gameObject.SetActive(bValue);
			Init();
		}
		else if(bValue == false && GetShow() == true)
		{
			Clear();
			gameObject.SetActive(bValue);
		}
	}
	
	public bool GetShow()
	{
		return gameObject.activeSelf;
	}
	
	public void Open(float OpenTime = 0)
	{
		new WaitForSeconds(OpenTime);
		SetShow (true);
	}
	
	public float Close()
	{
		SetShow (false);
		return CloseTime;
	}
	
	public void Init()
	{
		battleData = Battle.battleData;
		ResetData();
		
	}
	
	public void Clear()
	{
		
		if(Node == null)
			Node = new List<GameObject>();
		for(int i = 0; i < Node.Count; i ++)
		{
			// Destroys the tracked cells first; children still under Grid are gathered afterwards,
			// so a destroy loop never runs over a list that is shrinking.
			DestroyImmediate(Node[i]);
		}
		Node.Clear();
		if(Grid.transform.childCount > 0)
		{
			for(int i = 0; i < Grid.transform.childCount; i ++)
			{
				Node.Add(Grid.transform.GetChild(i).gameObject);
			}
		}
		for(int i = 0; i < Node.Count; i ++)
		{
			DestroyImmediate(Node[i]);
		}
		
		
	}
	
	
	
	void Awake()
	{
		Instance = this;
	}
	
	// Use this for initialization
	void Start () 
	{
		battleData = Battle.battleData;
		
		string icon = XmlData.roleTemplate[NetData.player.oc].icon;
		LBTool.SetIcon(Ava, icon);
		Ava.MakePixelPerfect();
		Ava.transform.localScale = new Vector3(112,112,1);
		
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	void LateUpdate ()
	{
	}
	
	public enum ePetState
	{
		Die,
		Fly,
		NowPet,
		NotReady,
		OK,
	}
	
	public void ResetData()
	{
		Clear();
		if(NetData.player.pet == null)
		{
			// With no pet list at all, the picker backs out of the sub state straight away.
			battleData.SubStateBack();
			return;
		}
		int key = 0;
		for(int i = 0; i < NetData.player.pet.Count; i ++)
		{
			int id = NetData.player.pet[i];
			// Only pets in the OK state get a cell; key counts them.
			ePetState state = PetCanBeSimmon(id);
			
			if(state != ePetState.OK)
				continue;
			
			
			GameObject obj = (GameObject)GameObject.Instantiate(Cell);
			if(obj != null)
			{
				// The name carries the pet id, which PetListCell.Reset and the click handler parse
				// back.
				obj.name = "" + NetData.player.pet[i];
				NewBattlePanel_PetListCell Info = obj.GetComponent<NewBattlePanel_PetListCell>();
				if(Info != null)
				{
					Info.Reset();
				}
				obj.transform.parent = Grid.transform;
				obj.transform.localScale = Vector3.one;
				obj.transform.localPosition = Vector3.zero;
				Node.Add(obj);
				key ++;
			}
			
		}
		
		// Lays out the new cells, then stops any drag momentum so the list starts still.
		Grid.Reposition();
		ScrollPanel.currentMomentum = Vector3.zero;
		ScrollPanel.Press(false);
		
		// When no pet qualifies, the panel leaves the sub state, restores the previous panel state
		// and shows the message with text id -92806.
		if(key == 0)
		{
			Battle.battleData.SubStateBack();
			NewBattlePanel.Instance.ChangeState(NewBattlePanel.Instance.BackupState, NewBattlePanel.eState.Ignore);
			NewBattlePanel_FloatInfoGroup.Instance.AddSkillName(-92806);
		}
	}
	
	
	public void SetDetailGroup(int i)
	{
		// An id that is unknown leaves the detail panel unchanged.
		if(NetData.MD.ContainsKey(i))
		{
			MonsterData md = NetData.MD[i];
			
			int rid = md.rid;
			
			NowFocusID = i;
			
			XmlData.s_monsterTemplate temp = XmlData.monsterTemplate[rid];
			
			PetName.text = LBTool.GetLanguage(temp.name);
			
			PetLv.text = "Lv." + md.level;
			
			PetClass.text = LBTool.GetLanguage(temp.petTie);
			
			for(int j = 0; j < Air.transform.childCount; j ++)
			{
				Transform mtrans = Air.transform.GetChild(j);
				
				int index = int.Parse(mtrans.gameObject.name);
				
				// Pip children are named by their index, and a child is shown while its index is
				// below the element value; an element_air of 3 shows the children named 0, 1 and
				// 2. Every child name must parse as an int.
				if(index < temp.element_air)
					mtrans.gameObject.SetActive(true);
				else
					mtrans.gameObject.SetActive(false);
			}
			
			for(int j = 0; j < Earth.transform.childCount; j ++)
			{
				Transform mtrans = Earth.transform.GetChild(j);
				
				int index = int.Parse(mtrans.gameObject.name);
				
				if(index < temp.element_land)
					mtrans.gameObject.SetActive(true);
				else
					mtrans.gameObject.SetActive(false);
			}
			
			for(int j = 0; j < Fire.transform.childCount; j ++)
			{
				Transform mtrans = Fire.transform.GetChild(j);
				
				int index = int.Parse(mtrans.gameObject.name);
				
				if(index < temp.element_fire)
					mtrans.gameObject.SetActive(true);
				else
					mtrans.gameObject.SetActive(false);

			}
			
			for(int j = 0; j < Water.transform.childCount; j ++)
			{
				Transform mtrans = Water.transform.GetChild(j);
				
				int index = int.Parse(mtrans.gameObject.name);
				
				if(index < temp.element_water)
					mtrans.gameObject.SetActive(true);
				else
					mtrans.gameObject.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// Checks, in order, the ready state, DieList, FlyList and the current pet, and returns the
	/// first failure. The id must be a key of NetData.MD. A petSite of 100 skips the current-pet
	/// check.
	/// </summary>
	ePetState PetCanBeSimmon(int id)
	{
		ePetState re = ePetState.OK;
		
		if(NetData.MD[id].state != StateData.petState.READY)
			return ePetState.NotReady;
		
		for(int i = 0; i < battleData.DieList.Count; i ++)
		{
			if(battleData.DieList[i].ftype == StateData.fighterType.PET)
			{
				if(id == battleData.DieList[i].fid)
					return ePetState.Die;
			}
		}
		
		for(int i = 0; i < battleData.FlyList.Count; i ++)
		{
			if(battleData.FlyList[i].ftype == StateData.fighterType.PET)
			{
				if(id == battleData.FlyList[i].fid)
					return ePetState.Fly;
			}
		}
		
		if(battleData.petSite != 100)
		{
			if(id == battleData.fighters[battleData.petSite].id)
				return ePetState.NowPet;
		}
		
		return re;
	}
	
	public void SummonPet(int mid)
	{
		if(Battle.battleData.petSite == 100)
		{
			// When petSite is 100, the second fighter argument is sent as 0 instead of a current
			// pet's fid.
			NetWorkManager.Battle_Order(Battle.orderType.CALL, Battle.battleData.fighters[Battle.battleData.playerSite].fid , 0, mid);
		}
		else
		{
			NetWorkManager.Battle_Order(Battle.orderType.CALL, Battle.battleData.fighters[Battle.battleData.playerSite].fid , Battle.battleData.fighters[Battle.battleData.petSite].fid, mid);
		}
		
		// Posts the PETPART battle state after the order is sent.
		GControl.AddMessage(GControl.GEvent.BattleState, 0,StateData.fState.PETPART);
	}
	
}
