/*
 * Keeps the battle HUD's HP cells and buff cells for each fighter under two parent objects.
 * Showing the panel registers three UI events, so fighter init, add and remove messages drive it,
 * and hiding it destroys every cell. InitFightersInfo rebuilds everything from Battle.battleData.
 * It creates buff cells directly and queues an add message for each HP cell, which AddFightersInfo
 * then builds. FighterInfoList maps a fighter position to its HP cell; it is used to skip
 * duplicates and to find the cell to remove.
 */
using UnityEngine;
using System.Collections.Generic;

public class NewBattlePanel_FightersInfoGroup : MonoBehaviour 
{
	public static NewBattlePanel_FightersInfoGroup Instance;
	public BattleData battleData;
	
	/// <summary>
	/// Maps a position to its HP cell. Clear creates it when null, so Clear must run (through Init
	/// or InitFightersInfo) before AddFightersInfo or RemoveFightersInfo use it.
	/// </summary>
	public Dictionary<int, GameObject> FighterInfoList;
	
	public GameObject HpGroup;
	public GameObject HpCell;
	
	public GameObject BuffGroup;
	public GameObject BuffGroupCell;
	
	/// <summary>
	/// Acts only when the state really changes: showing activates first and then runs Init, hiding
	/// runs Clear before deactivating. A call that asks for the current state does nothing.
	/// </summary>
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
	
	public void Open()
	{
		SetShow (true);
	}
	
	public void Close()
	{
		SetShow (false);
	}
	
	public void Init()
	{
		Clear();
		
		// Registered on each show, so the three battle messages reach this panel only after it has
		// been opened.
		UIManager.AddEvent(UIManager.UIEvent.Battle_Init_Fighters_Info, InitFightersInfo);
		UIManager.AddEvent(UIManager.UIEvent.Battle_Add_Fighters_Info, AddFightersInfo);
		UIManager.AddEvent(UIManager.UIEvent.Battle_Remove_Fighters_Info, RemoveFightersInfo);
	}
	
	void Clear()
	{
		// Children are gathered into a list before any is destroyed, because DestroyImmediate
		// lowers childCount and an index loop would skip every other child.
		List<GameObject> ToClear = new List<GameObject>();
		
		if(FighterInfoList != null)
		{
			if(FighterInfoList.Count > 0)
			{
				foreach(byte i in FighterInfoList.Keys)
				{
					Destroy(FighterInfoList[i]);
				}
				FighterInfoList.Clear();
			}
		}
		else
			FighterInfoList = new Dictionary<int, GameObject>();
		
		
		for(int i = 0; i < HpGroup.transform.childCount; i ++)
		{
				ToClear.Add(HpGroup.transform.GetChild(i).gameObject);
		}
		
		for(int i = 0; i < ToClear.Count; i ++)
		{
			DestroyImmediate(ToClear[i]);
		}
		
		for(int i = 0; i < BuffGroup.transform.childCount; i ++)
		{
				ToClear.Add(BuffGroup.transform.GetChild(i).gameObject);
		}
		
		for(int i = 0; i < ToClear.Count; i ++)
		{
			DestroyImmediate(ToClear[i]);
		}
		
		ToClear.Clear();
		ToClear = null;
	}
	
	void Awake()
	{
		Instance = this;
	}
	
	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	void LateUpdate ()
	{
	}
		
	public void InitFightersInfo(Message msg = null)
	{
		// Rereads the shared battle data on each call; with no battle running nothing is built.
		battleData = Battle.battleData;
		if(battleData == null)
			return;
		
		gameObject.SetActive(true);
		
		Clear();
		
		// Only positions below 10 get an HP cell, while every position gets a buff cell.
		foreach(byte i in battleData.fighters.Keys)
		{
			if(i < 10)
				UIManager.AddMessage(UIManager.UIEvent.Battle_Add_Fighters_Info,i);
			
			AddFightersBuff(i);
		}
		
	}
				
	public void AddFightersBuff(byte pos)
	{
		GameObject obj = (GameObject)GameObject.Instantiate(BuffGroupCell);
		obj.name = "" + pos;
		
		NewBattlePanel_BuffGroupCell Info = obj.gameObject.GetComponent<NewBattlePanel_BuffGroupCell>();
		if(Info != null)
		{
			Info.Init(pos);
		}
		
		// Assigning transform.parent keeps the world scale, so the local scale is reset to one
		// after reparenting.
		obj.transform.parent = BuffGroup.transform;
		obj.transform.localScale = Vector3.one;
		
		if(Info != null)
		{
			Info.Update();
		}
		
	}
	
	public void AddFightersInfo (Message msg)
	{
		if(msg == null)	return;
		battleData = Battle.battleData;
		if(battleData == null)
			return;
		
		// The cast keeps only the low 8 bits, so an arg1 of 258 becomes position 2.
		byte pos = (byte)msg.arg1;
		
		if(battleData.fighters.ContainsKey(pos) == false)	return;
		
		// A position that already has a cell is left as it is, so repeated add messages do not
		// duplicate it.
		if(FighterInfoList.ContainsKey(pos))
			return;
		
		GameObject obj = (GameObject)GameObject.Instantiate(HpCell);
		obj.name = "" + pos;
		
		NewBattlePanel_FightersInfoCell Info = obj.gameObject.GetComponent<NewBattlePanel_FightersInfoCell>();
		if(Info != null)
		{
			Info.Init();
		}
		
		FighterInfoList.Add(pos,obj);
		obj.transform.parent = HpGroup.transform;
		obj.transform.localScale = Vector3.one;
		
		if(Info != null)
		{
			Info.Update();
		}
	}
	
	public void RemoveFightersInfo(Message msg = null)
	{
		if(msg == null)	return;
		battleData = Battle.battleData;
		
		// Same byte cast as in AddFightersInfo, so the key matches the one used when the cell was
		// added.
		byte pos = (byte)msg.arg1;
		
		if(FighterInfoList == null || FighterInfoList.ContainsKey(pos) == false)	return;
		
		DestroyImmediate(FighterInfoList[pos]);
		FighterInfoList[pos] = null;
		FighterInfoList.Remove(pos);
	}
}
