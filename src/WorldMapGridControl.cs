/*
 * Fills a clipped UIGrid with the NPC names of one scene. ResetData destroys the previous cells,
 * then creates one NpcNameCell copy for each NPC of the scene that has an npcTemplate entry, and
 * records its ID and GameObject. Collect and trigger NPCs and NPCs whose name key is 0 are created
 * but hidden. The scroll panel and grid are then moved back to fixed start positions, and the grid
 * is told to lay itself out again. Clear also destroys grid children that CellNode does not track.
 */
using UnityEngine;
using System.Collections.Generic;

public class WorldMapGridControl : MonoBehaviour 
{
	public static WorldMapGridControl Instance = null;

	public int nNpcCount = 0;							//npc的总数
	public List<int> nNpcID;							//npc的id
	public List<GameObject> CellNode;					//生成的结点
	public UIGrid Grid;									//网格
	public UIPanel pParent;								//父对象
	public GameObject NpcNameCell;						//生成的npc结点

	void Start () 
	{
		Instance = this;
	}

	void Update () 
	{
	
	}

	void Awake()
	{
		Instance = this;
	}

	public void Clear()
	{
		// The lists are created on demand, so Clear can run before ResetData ever has.
		if( this.nNpcID == null ) this.nNpcID = new List<int>();
		if( this.CellNode == null ) this.CellNode = new List<GameObject>();

		nNpcCount = 0;
		nNpcID.Clear();

		//清除已经存在的对象
		for( int i = 0; i < CellNode.Count; i++ )
		{
			DestroyImmediate( CellNode[i] );
		}
		CellNode.Clear();

		//清除已经挂在网格上， 却没有添加到CellNode中的对象
		if( this.Grid.transform.childCount > 0 )
		{
			for( int i = 0; i < this.Grid.transform.childCount; i++ )
			{
				CellNode.Add(this.Grid.transform.GetChild(i).gameObject);
			}
			
			for( int i = 0; i < CellNode.Count; i++ )
			{
				DestroyImmediate( CellNode[i] );
			}
			CellNode.Clear();
		}

	}

	public void ResetData(int nSceneID)
	{
		//如果没有初始化的话，初始化
		if( this.nNpcID == null ) this.nNpcID = new List<int>();
		if( this.CellNode == null ) this.CellNode = new List<GameObject>();

		nNpcCount = 0;
		nNpcID.Clear();

		//清除已经存在的对象
		for( int i = 0; i < CellNode.Count; i++ )
		{
			DestroyImmediate( CellNode[i] );
		}
		CellNode.Clear();

		// An unknown scene ID leaves the grid empty and does not move the panel or grid.
		if( XmlData.mapTemplate.ContainsKey( nSceneID ) == true )
		{
			for( int i = 0; i < XmlData.mapTemplate[nSceneID].npc.Count; i++ )
			{
				int npcID = XmlData.mapTemplate[nSceneID].npc[i].id;
				if( XmlData.npcTemplate.ContainsKey( npcID ) == true )
				{
					nNpcCount ++;
					nNpcID.Add(npcID);


					GameObject go = Instantiate(NpcNameCell) as GameObject; 
					go.name = "NPCName" + npcID.ToString();
					go.GetComponentInChildren<UILabel>().text = LBTool.GetLanguage(XmlData.npcTemplate[npcID].name);
					go.transform.parent = this.Grid.transform;
					go.transform.localPosition = Vector3.zero;
					go.transform.localScale = Vector3.one;

					//把对象添加到列表中
					CellNode.Add(go);

					//处理采集npc或者进行任务触发的NPC
					if( XmlData.npcTemplate[npcID].type == StateData.NpcType.COLLECT || XmlData.npcTemplate[npcID].type == StateData.NpcType.TRIGGER || XmlData.npcTemplate[npcID].name == 0)
					{
						// Hidden cells still count in nNpcCount and stay in CellNode, so the next
						// reset destroys them as well.
						go.SetActive(false);
					}
				}
			}

			// Resets the scroll position and clip area to fixed values; repositionNow makes the
			// grid lay out its children again.
			this.pParent.transform.localPosition = new Vector3(-528f, -42f, -50f);
			this.pParent.clipRange = new Vector4(0, 3f, 200f, 334f);
			this.Grid.transform.localPosition = new Vector3( 0, 142f, -10f);
			Grid.repositionNow = true;
		}
	}
}
