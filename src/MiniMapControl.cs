/*
 * Builds and drives the minimap for one map. ResetData reads the map's NPC, gate and collect
 * entries from XmlData, turns their world positions into minimap coordinates, creates one
 * clickable icon per entry, builds a legend of the icon kinds present, and places the player
 * marker. Update keeps that marker on the player while the shown map is the player's scene.
 * SetFocus runs when an icon or a name-list entry is clicked: it stores the target in
 * AreaUIControl, highlights it in the list and on the map, and starts travel on a second click on
 * the same icon. Clear destroys the created icons.
 */
using System;
using System.Collections.Generic;
using System.Xml.XPath;
using System.Security.Cryptography;

using System.Linq;

using UnityEngine;

public class MiniMapControl : MonoBehaviour {
	/// <summary>
	/// The order of these values sets the legend's row order, because NpcIconType is sorted before
	/// the rows are laid out.
	/// </summary>
	private enum eNpcIconType {
		Med = 0,
		Weapon,
		Shop,
		PortalNpc,
		Portal,
		Storage,
		Learn,
		Mail,
		Union,
		Common,
		Wood,
		Ore,
		Herb,
	}
	
	public static MiniMapControl Instance;
	public GameObject NpcNodeParent;
	public GameObject PortalNodeparent;
	public GameObject MiniMap;
	/// <summary>
	/// Minimap units per world unit, set in ResetData as minimap width (or height) divided by the
	/// map's terrain scale.
	/// </summary>
	public float RateX;
	public float RateY;
	public int MapID;
	public int NpcCount = 0;
	/// <summary>
	/// Holds the map's NPC IDs first (the first NpcCount entries), then the gate keys, then the
	/// indices of the matching collect entries, in that order.
	/// </summary>
	public List<int> NpcID;
	
	public List<Vector2> NpcPos;
	public List<GameObject> NpcNode;

	public int PortalCount = 0;
	public List<Vector2> PortalPos;
	public List<GameObject> PortalNode;

	public int CollectCount = 0;
	public List<int> CollectID;
	public List<Vector2> CollectPos;
	public List<GameObject> CollectNode;
	
	public Transform PlayerPoint;
	public GameObject NpcIconCell;
	public GameObject NpcIconReadmeCell;
	public UISprite NpcIconReadmeFrame;
	public GameObject IconParrent;
	/// <summary>
	/// Legend entries, one per icon kind present on the map; each kind is added at most once.
	/// </summary>
	private List<eNpcIconType> NpcIconType;
	private List<GameObject> NpcIconNode;
	
	// Use this for initialization
	void Start () 
	{
		Instance = this;
	}

	// Update is called once per frame
	void Update () 
	{

		// The marker is only moved when the shown map is the player's current scene; on other maps
		// ResetData has hidden it.
		if(MapID == NetData.player.sceneID)
		{
			Vector3 pos = NetData.player.frame.position;
			// Same world-to-minimap formula as in ResetData: world x and z are scaled and then
			// shifted by half the minimap size, so the minimap's centre is the origin.
			Vector2 v  = new Vector2( pos.x * RateX - (MiniMap.transform.localScale.x/2), pos.z * RateY - (MiniMap.transform.localScale.y/2) );
			PlayerPoint.localPosition = new Vector3 (v.x, v.y, -10);
		}

	}
	void Awake() {
		Instance = this;
	}
	public void Init(){
		
	}
	/// <summary>
	/// Destroys every created icon and legend row and empties the lists, creating the legend lists
	/// first if they do not exist yet.
	/// </summary>
	public void Clear(){
		NpcCount = 0;
		NpcID.Clear ();
		for(int i=0; i<NpcNode.Count; i++)
		{
			UnityEngine.Object.DestroyImmediate(NpcNode[i]);
		}
		NpcNode.Clear ();
		PortalCount = 0;
		PortalPos.Clear();
		for(int i=0; i<PortalNode.Count; i++)
		{
			UnityEngine.Object.DestroyImmediate(PortalNode[i]);
		}
		PortalNode.Clear ();
		CollectCount =0;
		CollectID.Clear ();
		CollectPos.Clear();
		for(int i=0; i<CollectNode.Count; i++)
		{
			UnityEngine.Object.DestroyImmediate(CollectNode[i]);
		}
		if( NpcIconType == null) NpcIconType = new List<eNpcIconType>();
		NpcIconType.Clear();

		if( NpcIconNode == null ) NpcIconNode = new List<GameObject>();
		for(int i=0; i<NpcIconNode.Count; i++)
		{
			UnityEngine.Object.DestroyImmediate(NpcIconNode[i]);
		}
		NpcIconNode.Clear();
	}
	
	/// <summary>
	/// Returns false at once when mapTemplate has no entry for ID; the lists are created before
	/// that check, so later calls can use them safely.
	/// </summary>
	public bool ResetData(int ID)
	{
		MapID = ID;
		NpcCount = 0;
		if(NpcID == null) NpcID = new List<int>();
		if(NpcPos == null) NpcPos = new List<Vector2>();
		if(NpcNode == null) NpcNode = new List<GameObject>();

		PortalCount = 0;
		if( PortalPos == null ) PortalPos = new List<Vector2>();
		if( PortalNode == null ) PortalNode = new List<GameObject>();

		CollectCount = 0;
		if( CollectID == null) CollectID = new List<int>();
		if( CollectPos == null) CollectPos = new List<Vector2>();
		if( CollectNode == null) CollectNode = new List<GameObject>();

		if( NpcIconType == null) NpcIconType = new List<eNpcIconType>();
		if( NpcIconNode == null) NpcIconNode = new List<GameObject>();

		bool bGoodMapID = false;
		if(!XmlData.mapTemplate.ContainsKey(ID))
		{
			return bGoodMapID;
		}
		
		
		
		// The player marker is created once from a downloaded effect and reused on later maps;
		// layer 11 and the 200 scale make it show on the minimap.
		if(PlayerPoint == null)
		{
			PlayerPoint = UnityEngine.Object.Instantiate( DownloadManager.GetDownloaded( StateData.gameType.EFFECT , "efC1_020"))as Transform;
			PlayerPoint.parent = NpcNodeParent.transform;
			LBTool.SetLayer(PlayerPoint , 11);
			PlayerPoint.localScale = new Vector3(200,200,200);
		}
		
		// Icons from the previous map are destroyed before the new ones are made, so calling
		// ResetData again for another map does not stack icons.
		NpcCount = 0;
		NpcID.Clear();
		for(int i=0; i<NpcNode.Count; i++)
		{
			UnityEngine.Object.DestroyImmediate(NpcNode[i]);
		}
		NpcNode.Clear ();
		NpcPos.Clear();
		
		PortalCount = 0;
		PortalPos.Clear();
		for(int i=0; i<PortalNode.Count; i++)
		{
			UnityEngine.Object.DestroyImmediate(PortalNode[i]);
		}
		PortalNode.Clear();
		
		NpcCount = XmlData.mapTemplate[ID].npc.Count;
		
		for(int i=0; i<XmlData.mapTemplate[ID].npc.Count; i++)
		{
			int val= XmlData.mapTemplate[ID].npc[i].id;
			NpcID.Add(val);
		}
		
		
		
		// Example: a minimap 512 wide on a terrain scale of 1024 gives RateX 0.5, so world x 300
		// maps to 300*0.5 - 256 = -106.
		RateX = 	MiniMap.transform.localScale.x / XmlData.mapTemplate[ID].nWorldTerrainScale;
		RateY = 	MiniMap.transform.localScale.y / XmlData.mapTemplate[ID].nWorldTerrainScale;
		for(int i=0; i<NpcCount; i++)
		{
			
			bool showCollect = true;
			StateData.NpcType type;
			// NPCs without an npcTemplate entry get no icon, so NpcNode can hold fewer entries
			// than NpcCount.
			if(XmlData.npcTemplate.ContainsKey(NpcID[i]))
			{
				type = XmlData.npcTemplate[NpcID[i]].type;
			}
			else
			{
				continue;
			}
			
			// Collect and trigger NPCs still get an icon, but it is hidden just below, so the
			// click and focus code skips it.
			if( type == StateData.NpcType.COLLECT || type == StateData.NpcType.TRIGGER )
			{
				showCollect = false;
			}
			
			
			
			// If the map has no position for this index, Vector3.one is used in its place.
			Vector3 tmp = Vector3.one;
			if( XmlData.mapTemplate.ContainsKey(ID)){
				if( XmlData.mapTemplate[ID].npc.Count > i){
					tmp = XmlData.mapTemplate[ID].npc[i].vec;
				}
			}
			
			Vector2 v  = new Vector2( tmp.x * RateX - (MiniMap.transform.localScale.x/2), tmp.z * RateY - (MiniMap.transform.localScale.y/2) );
			NpcPos.Add(v);
			
			
			GameObject obj = UnityEngine.Object.Instantiate(NpcIconCell) as GameObject;
			// The "NPC" prefix plus the ID is what SetFocus later strips and parses to find the
			// clicked target.
			obj.name = "NPC" + NpcID[i].ToString();
			UISprite img = obj.GetComponentInChildren<UISprite>();
			if(img != null)
			{
				switch(type)
				{
				case StateData.NpcType.ENEMY:
					img.spriteName = "Weapon";
					break;
				case StateData.NpcType.MAIL:
					img.spriteName = "Mail";
					break;
				case StateData.NpcType.MEDICINE:
					img.spriteName = "Med";
					break;
				case StateData.NpcType.GATE:
				case StateData.NpcType.LIVESKILL:
				case StateData.NpcType.NORMAL:
				case StateData.NpcType.UNION:
					img.spriteName = "npcIcon";
					break;
				case StateData.NpcType.SHOP:
					img.spriteName = "Shop";
					break;
				case StateData.NpcType.STORAGE:
					img.spriteName = "Storage";
					break;
				default:
					img.spriteName = "npcIcon";
					break;
				}
				
				img.MakePixelPerfect();
			}

			obj.transform.parent = NpcNodeParent.transform;
			obj.transform.localPosition = new Vector3(v.x, v.y , -3);
			obj.transform.localScale = Vector3.one;
			if(!showCollect)
			{
				obj.SetActive(false);
			}
			NpcNode.Add(obj);
		}
		
		// Gates are drawn with the same icon prefab and their keys are appended to NpcID; their
		// icons are named "Portal" plus the key.
		if(XmlData.mapTemplate[ID].gate != null)
		{
			PortalCount =  XmlData.mapTemplate[ID].gate.Count;
			
			int k = 0;
			foreach(int i in XmlData.mapTemplate[ID].gate.Keys)
			{
				NpcID.Add(i);
				Vector3 tmp = XmlData.mapTemplate[ID].gate[i];
				Vector2 v  = new Vector2( tmp.x * RateX - (MiniMap.transform.localScale.x/2), tmp.z * RateY - (MiniMap.transform.localScale.y/2) );
				NpcPos.Add(v);
				
				
				GameObject obj = UnityEngine.Object.Instantiate(NpcIconCell) as GameObject;
				obj.name = "Portal" + i;
				UISprite img = obj.GetComponentInChildren<UISprite>();
				img.spriteName = "gateIcon";
				img.MakePixelPerfect();
				
				
				
				obj.transform.parent = NpcNodeParent.transform;
				obj.transform.localPosition = new Vector3(v.x, v.y , -3);
				obj.transform.localScale = Vector3.one;
				NpcNode.Add(obj);
				
				k++;
			}
		}		
		
		
		// collect
		
		CollectCount = 0;
		CollectID.Clear();
		CollectPos.Clear();
		for(int i=0; i<CollectNode.Count; i++)
		{
			UnityEngine.Object.DestroyImmediate(CollectNode[i]);
		}
		// Collect points are only shown when the player has a gathering skill, and only those
		// whose collectTemplate type matches that skill.
		int liveLevel = NetData.player.collectSkill.level;
		StateData.liveSKillSubType liveType = NetData.player.collectSkill.type;
		if(liveLevel > 0)
		{
			if(XmlData.mapTemplate[ID].collect != null)
			{
				for(int i=0; i<XmlData.mapTemplate[ID].collect.Count; i++)
				{
					StateData.liveSKillSubType type = XmlData.collectTemplate[XmlData.mapTemplate[ID].collect[i].id].type;
					if(liveType == type)
					{
						Vector3 tmp = XmlData.mapTemplate[ID].collect[i].vec;
						Vector2 v  = new Vector2( tmp.x * RateX - (MiniMap.transform.localScale.x/2), tmp.z * RateY - (MiniMap.transform.localScale.y/2) );
						CollectCount++;
						// For collect points the stored value is the index into the map's collect
						// list, not a template ID, and that index is also used in the icon name.
						NpcID.Add(i);
						NpcPos.Add(v);
						
						
						GameObject obj = UnityEngine.Object.Instantiate(NpcIconCell) as GameObject;
						obj.name = "Collect" + i;
						UISprite img = obj.GetComponentInChildren<UISprite>();
						if(img != null)
						{
							if( liveType == StateData.liveSKillSubType.herb)
							{
								img.spriteName = "herbsIcon";
							}
							else if(liveType == StateData.liveSKillSubType.ore)
							{
								img.spriteName = "mineIcon";
							}
							else if(liveType == StateData.liveSKillSubType.wood)
							{
								img.spriteName = "lumberingIcon";
							}
							
							img.MakePixelPerfect();
						}
						UILabel label = obj.GetComponentInChildren<UILabel>();
						if(label != null)
						{
							label.text = "Lv " + XmlData.collectTemplate[XmlData.mapTemplate[ID].collect[i].id].level.ToString();
						}
						
						
						obj.transform.parent = NpcNodeParent.transform;
						obj.transform.localPosition = new Vector3(v.x, v.y , -3);
						obj.transform.localScale = Vector3.one;
						// Collect icons go into NpcNode as well, so Clear, ResetData and SetFocus
						// handle them together with the NPC and gate icons.
						NpcNode.Add(obj);
					}
				}
			}
		}
		
		if( NpcIconType == null) NpcIconType = new List<eNpcIconType>();
		NpcIconType.Clear ();
		
		if( NpcIconNode == null ) NpcIconNode = new List<GameObject>();
		for(int i=0; i<NpcIconNode.Count; i++)
		{
			UnityEngine.Object.DestroyImmediate(NpcIconNode[i]);
		}
		NpcIconNode.Clear();
		// Only the first NpcCount entries are checked here, which are the map's NPC IDs, not the
		// gate keys or collect indices appended after them.
		for(int i=0; i<NpcCount; i++)
		{
			StateData.NpcType type;
			if(XmlData.npcTemplate.ContainsKey(NpcID[i]))
			{
				type = XmlData.npcTemplate[NpcID[i]].type;
			}
			else
			{
				continue;
			}
			// Each type adds its legend kind only if that kind is not there yet; types that are
			// not listed here add nothing.
			if( type == StateData.NpcType.MEDICINE && NpcIconType.Contains( eNpcIconType.Med ) == false)
			{
				NpcIconType.Add( eNpcIconType.Med );
			}
			else if( type == StateData.NpcType.ENEMY && NpcIconType.Contains( eNpcIconType.Weapon ) == false)
			{
				NpcIconType.Add( eNpcIconType.Weapon );
			}
			else if( type == StateData.NpcType.SHOP && NpcIconType.Contains( eNpcIconType.Shop ) == false)
			{
				NpcIconType.Add( eNpcIconType.Shop );
			}
			else if( type == StateData.NpcType.STORAGE && NpcIconType.Contains( eNpcIconType.Storage ) == false)
			{
				NpcIconType.Add( eNpcIconType.Storage );
			}
			else if( type == StateData.NpcType.MAIL && NpcIconType.Contains( eNpcIconType.Mail ) == false)
			{
				NpcIconType.Add( eNpcIconType.Mail );
			}
			else if( type == StateData.NpcType.NORMAL && NpcIconType.Contains( eNpcIconType.Common ) == false)
			{
				NpcIconType.Add( eNpcIconType.Common );
			}
			
		}
		if(NetData.player.collectSkill.level > 0)
		{
			StateData.liveSKillSubType skillType = NetData.player.collectSkill.type;
			if(XmlData.mapTemplate[ID].collect != null)
			{
				if(XmlData.mapTemplate[ID].collect.Count > 0){
					for(int i=0; i<XmlData.mapTemplate[ID].collect.Count; i++)
					{
						StateData.liveSKillSubType type = XmlData.collectTemplate[XmlData.mapTemplate[ID].collect[i].id].type;
						if(type == skillType)
						{
							if( skillType == StateData.liveSKillSubType.herb)
							{
								NpcIconType.Add( eNpcIconType.Herb );
							}
							else if(skillType == StateData.liveSKillSubType.ore)
							{
								NpcIconType.Add( eNpcIconType.Ore );
							}
							else if(skillType == StateData.liveSKillSubType.wood)
							{
								NpcIconType.Add( eNpcIconType.Wood );
							}
							// One matching collect point is enough to add the gathering kind, so
							// the loop stops at the first match and the kind is added once.
							break;
						}
					}
				}
			}
		}
		NpcIconType.Sort ();
		
		// Rows are 50 apart, counted down from the top. With 3 kinds, y starts at -315 + 150 - 5 =
		// -170 and the rows sit at -170, -220 and -270; the frame is 3*50 + 40 = 190 high.
		float y = -315 + (NpcIconType.Count * 50) - 5;
		NpcIconReadmeFrame.transform.localScale = new Vector3(192f, (NpcIconType.Count*50) + 40f , 1f);
		for(int i=0; i<NpcIconType.Count; i++)
		{
			GameObject obj = UnityEngine.Object.Instantiate(NpcIconReadmeCell) as GameObject;
			if(obj != null)
			{
				UISprite img = obj.GetComponentInChildren<UISprite>();
				UILabel label = obj.GetComponentInChildren<UILabel>();
				if(img != null && label != null)
				{
					switch(NpcIconType[i])
					{
					case eNpcIconType.Med:
						img.spriteName = "Med";
						label.text =  LBTool.GetLanguage (-92031) ;
						break;
					case eNpcIconType.Weapon:
						img.spriteName = "Weapon";
						label.text =  LBTool.GetLanguage (-92032) ;
						break;
					case eNpcIconType.Shop:
						img.spriteName = "Shop";
						label.text =  LBTool.GetLanguage (-92033) ;
						break;
					case eNpcIconType.PortalNpc:
						img.spriteName = "NpcPortal";
						label.text =  LBTool.GetLanguage (-92034) ;
						break;
					case eNpcIconType.Portal:
						img.spriteName = "gateIcon";
						label.text =  LBTool.GetLanguage (-92035) ;
						break;
					case eNpcIconType.Storage:
						img.spriteName = "Storage";
						label.text =  LBTool.GetLanguage (-92036) ;
						break;
					case eNpcIconType.Learn:
						img.spriteName = "Learn";
						label.text =  LBTool.GetLanguage (-92037) ;
						break;
					case eNpcIconType.Mail:
						img.spriteName = "Mail";
						label.text =  LBTool.GetLanguage (-92038) ;
						break;
					case eNpcIconType.Union:
						img.spriteName = "Union";
						label.text =  LBTool.GetLanguage (-92039) ;
						break;
					case eNpcIconType.Common:
						img.spriteName = "npcIcon";
						label.text =  LBTool.GetLanguage (-92040) ;
						break;
					case eNpcIconType.Wood:
						img.spriteName = "lumberingIcon";
						label.text =  LBTool.GetLanguage (-92041) ;
						break;
					case eNpcIconType.Ore:
						img.spriteName = "mineIcon";
						label.text =  LBTool.GetLanguage (-92042) ;
						break;
					case eNpcIconType.Herb:
						img.spriteName = "herbsIcon";
						label.text =  LBTool.GetLanguage (-92043) ;
						break;
					}
					
				}
				
				img.MakePixelPerfect();
				obj.transform.parent = IconParrent.transform;
				obj.transform.localPosition = new Vector3(15, y, -50);
				obj.transform.localScale = Vector3.one;
				y-=50;
				NpcIconNode.Add(obj);
			}
		}
		// The marker is shown and placed only when the map is the player's scene; Update then
		// keeps it moving.
		int playerID = NetData.player.sceneID;
		if(ID != playerID)
		{
			PlayerPoint.gameObject.SetActive(false);
		}
		else
		{
			PlayerPoint.gameObject.SetActive(true);
			Vector3 pos = NetData.player.frame.position;
			Vector2 v  = new Vector2( pos.x * RateX - (MiniMap.transform.localScale.x/2), pos.z * RateY - (MiniMap.transform.localScale.y/2) );
			PlayerPoint.localPosition = new Vector3 (v.x, v.y, -10);
		}
		return bGoodMapID;
	}
	
	/// <summary>
	/// The clicked object is the child of an icon, so the icon's name is read from its parent.
	/// Name-list entries are read from their own name instead.
	/// </summary>
	public void SetFocus(GameObject obj)
	{
		int oldID = AreaUIControl.Instance.FocusID;
		int oldSceneID = AreaUIControl.Instance.FocusSceneID;
		StateData.gameType oldType = AreaUIControl.Instance.FocusType;
		bool playSound = true;
		string objname = obj.transform.parent.name;
		string name = null;
		if( objname.Contains( "NPC" ) ){
			AreaUIControl.Instance.FocusType = StateData.gameType.NPC;
			name = objname.Replace("NPC", string.Empty);
		}else if( objname.Contains( "Portal" ) ){
			AreaUIControl.Instance.FocusType = StateData.gameType.GATE;
			name = objname.Replace("Portal", string.Empty);

		}else if( objname.Contains( "Collect" ) ){
			AreaUIControl.Instance.FocusType = StateData.gameType.COLLECT;
			name = objname.Replace("Collect", string.Empty);

		}else{
			// Name-list entries are named "NPCName" plus the ID; objname is rebuilt as "NPC" plus
			// the ID so that the matching map icon can be found below.
			objname = obj.name;
			if( objname.Contains( "NPCName" ) ){
				AreaUIControl.Instance.FocusType = StateData.gameType.NPC;
				name = objname.Replace("NPCName", string.Empty);	
				objname = "NPC" + name;
				playSound = false;
			}
		}
		
		
		// If no prefix matched and no target was focused before, the type is still NONE and
		// nothing happens.
		if(AreaUIControl.Instance.FocusType == StateData.gameType.NONE)
		{
			return;
		}
		
		AreaUIControl.Instance.FocusID = int.Parse(name);
		
		if(playSound)
		{
			// A second click on the icon that is already focused (same ID, scene and type) starts
			// travel and closes the world map. Name-list clicks never do this, because playSound
			// is false for them.
			if( oldID == AreaUIControl.Instance.FocusID 
				&& oldSceneID == AreaUIControl.Instance.FocusSceneID 
				&& oldType == AreaUIControl.Instance.FocusType )
			{
				InputControl.Instance.FunctionMove(AreaUIControl.Instance.FocusSceneID , 
				                                   AreaUIControl.Instance.FocusType, 
				                                   AreaUIControl.Instance.FocusID , 
				                                   null );
				WorldMapPanel.Instance.SetShow( false );
				return;
			}
		}
		
		// For an NPC target, the matching name-list entry is drawn yellow at scale 36 and the
		// others green at 30; entries that are not active are skipped.
		if(AreaUIControl.Instance.FocusType == StateData.gameType.NPC)
		{
			for(int i=0; i<WorldMapGridControl.Instance.nNpcCount; i++)
			{
				if(!WorldMapGridControl.Instance.CellNode[i].activeSelf)
				{
					continue;
				}
				
				UILabel la = WorldMapGridControl.Instance.CellNode[i].GetComponentInChildren<UILabel>();
				
				
				if(WorldMapGridControl.Instance.nNpcID[i] ==  AreaUIControl.Instance.FocusID )
				{
					la.color = new Color(1.0f, 0.98039216f, 0.19607843f, 1.0f);
					la.transform.localScale = new Vector3(36,36,1);
					// FocusID is replaced with the minimap's NpcID entry at the same index as the
					// matching name-list cell.
					AreaUIControl.Instance.FocusID = Instance.NpcID[i] ;
				}
				else
				{
					la.color = new Color(0.09803922f, 1.0f, 0.09803922f,1.0f);
					la.transform.localScale = new Vector3(30,30,1);
				}
			}
		}
		else
		{
			// For gate or collect targets, every active name-list entry is reset to white at scale
			// 30.
			for(int i=0; i<WorldMapGridControl.Instance.nNpcCount; i++)
			{
				if(!WorldMapGridControl.Instance.CellNode[i].activeSelf)
				{
					continue;
				}
				UILabel la = WorldMapGridControl.Instance.CellNode[i].GetComponentInChildren<UILabel>();
				la.color = new Color(1.0f, 1.0f, 1.0f,1.0f);
				la.transform.localScale = new Vector3(30,30,1);
			}
		}
		
		// The clicked icon grows to 1.5 over 0.2 seconds; any other icon still larger than 1 on
		// both x and y shrinks back to 1 over the same time.
		for(int i=0; i<NpcNode.Count; i++)
		{
			if(!NpcNode[i].activeSelf)
			{
				continue;
			}
			TweenScale ts = NpcNode[i].GetComponentInChildren<TweenScale>();
			if(NpcNode[i].name.Equals(objname))
			{
				ts.Reset();
				ts.from = NpcNode[i].transform.localScale;
				ts.to = new Vector3(1.5f,1.5f,1.5f);
				ts.duration = 0.2f;
				ts.enabled = true;
			}
			else
			{
				if(NpcNode[i].transform.localScale.x > 1.0f)
				{
					if(NpcNode[i].transform.localScale.y > 1.0f)
					{
						ts.Reset();
						ts.from = new Vector3(1.5f,1.5f,1.5f);
						ts.to = new Vector3(1.0f,1.0f,1.0f);
						ts.duration = 0.2f;
						ts.enabled = true;
					}
				}
			}
		}
	}
}
