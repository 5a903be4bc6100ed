/*
 * Builds the consecutive-login grid. Init clears old cells, then makes one cell per award-table
 * key, names it by the key and calls its Reset, which reads that name. Start hooks Init to the
 * ContinuesLoginReward_Refresh event, so each refresh rebuilds the whole grid, and SetShow(true)
 * rebuilds before activating.
 */
using UnityEngine;
using System.Collections.Generic;

public class RewardPanel_ContinuesLoginGroup : MonoBehaviour 
{
	public static RewardPanel_ContinuesLoginGroup Instance;
	public UIPanel ScrollPanel;
	public UIGrid Grid;
	public GameObject Cell;
	public UILabel Title;

	private int Count;

	/// <summary>
	/// Cells made by Init, also used by Clear as a scratch list; Clear creates it on first use, so
	/// Init can add to it.
	/// </summary>
	private List<GameObject> Node;

	public void SetShow(bool bValue)
	{
		if(bValue)
		{
			Init();
		}

		this.gameObject.SetActive(bValue);
	}

	public bool GetShow()
	{
		return this.gameObject.activeSelf;
	}
	
	public void Open()
	{
		SetShow(true);
	}
	
	public void Close()
	{
		SetShow(false);
	}

	public void Init(Message Msg = null)
	{
        Clear();
		Count = 0;
		if(XmlData.continuousLoginAward != null)
		{
			Count = XmlData.continuousLoginAward.Count;
			
			foreach(int key in XmlData.continuousLoginAward.Keys)
			{
				GameObject obj = Instantiate(Cell) as GameObject;
				if(obj != null)
				{
					// The name must be set before Reset, because Reset parses it as the day index.
					obj.name = string.Empty + key;
					RewardPanel_ContinuesLoginCell comp = obj.gameObject.GetComponent<RewardPanel_ContinuesLoginCell>();
					if(comp != null)
					{
						comp.Reset();
						
						obj.transform.parent = Grid.transform;
						obj.transform.localScale = Vector3.one;
						obj.transform.localPosition = Vector3.zero;
						
						Node.Add(obj);
					}
					else
					{
						// Copies without the cell component are destroyed and not added to the
						// grid.
						DestroyImmediate(obj);
					}
				}
			}
			
			Grid.repositionNow = true;
		}
	}

	public void Clear()
	{
		if(Node == null) Node = new List<GameObject>();
		
		for(int index = 0; index < Node.Count; index++)
		{
			DestroyImmediate(Node[index]);
		}
		Node.Clear();
		
		// A second pass collects and destroys every remaining grid child, including ones not made
		// by Init.
		for (int index = 0; index < Grid.transform.childCount; index++)
		{
			Node.Add(Grid.transform.GetChild(index).gameObject);
		}
		
		for(int index = 0; index < Node.Count; index++)
		{
			DestroyImmediate(Node[index]);
		}
		Node.Clear();
	}

	// Use this for initialization
	void Awake () 
	{
		Instance = this;
	}

	// Use this for initialization
	void Start () 
	{
		UIManager.AddEvent(UIManager.UIEvent.ContinuesLoginReward_Refresh, Init);
	}
	// Update is called once per frame
	void Update () 
	{
	}
}
