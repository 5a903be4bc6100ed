/*
 * Builds the clickable world map and switches it to an area map with a minimap texture. Init puts
 * one node on the map for each map template whose world position has both x and y above zero, and
 * records those IDs in nSceneID. GoToPlayerAreaMap uses nSceneID, so Init must run first;
 * WorldMapPanel.SetShow calls them in that order. GoToAreaMap stores the expected texture name in
 * NowMapTextureName before it starts a download, and RefreshMiniMap uses that name to reject
 * textures that arrive late.
 */
using UnityEngine;
using System.Collections.Generic;

public class WorldMapBG : MonoBehaviour 
{
	public static WorldMapBG Instance = null;

	public int nSceneCount = 0;							//地图场景数量
	public List<int> nSceneID;							//地图场景ID

	public List<GameObject> Node;						//地图节点
	public UITexture BigMap;							//大地图

	string NowMapTextureName = null;					//当前小地图的名称,防止切换太快获得错误
	public GameObject WorldMapAreaCell;					//生成的任务结点

	public UITexture MiniMap;							//小地图

	void Start () 
	{
		Instance = this;

		// Init uses half of this 1280x720 size to turn map-template positions into coordinates
		// centred on the map.
		BigMap.transform.localScale = new Vector3(1280, 720, 1 );
	}

	void Awake()
	{
		Instance = this;

		BigMap.transform.localScale = new Vector3(1280, 720, 1 );
	}

	public void Init()
	{
		nSceneCount = 0;

		if( nSceneID != null )
		{
			nSceneID.Clear();
		}
		else
		{
			nSceneID = new List<int>();
		}

		// nSceneCount always ends equal to nSceneID.Count.
		foreach(int mapID in XmlData.mapTemplate.Keys)
		{
			if( XmlData.mapTemplate[mapID].worldPosition.x > 0 && XmlData.mapTemplate[mapID].worldPosition.y > 0 )
			{
				nSceneID.Add(mapID);
				nSceneCount++;
			} 
		}


		// Old nodes are destroyed first so that calling Init again does not stack duplicate nodes.
		if( Node != null )
		{
			for( int i = 0; i < Node.Count; i++ )
			{
				DestroyImmediate(Node[i]);
			}
			Node.Clear();
		}
		else
		{
			Node = new List<GameObject>();
		}

		//在地图上加场景结点
		for( int DeploymentTaskIndex = 0; DeploymentTaskIndex < nSceneCount; DeploymentTaskIndex++ )
		{
			GameObject go = Instantiate(WorldMapAreaCell) as GameObject;
			go.SetActive(true);
			go.name = nSceneID[DeploymentTaskIndex].ToString();
			UILabel[] LB = go.GetComponentsInChildren<UILabel>();
			if( LB != null )
			{
				// The cell needs at least two UILabels: the first gets the map name and the second
				// gets the level range, for example min 10 and max 20 give "(Lv10~Lv20)", while
				// equal levels give "(Lv10)".
				LB[0].text = XmlData.language[XmlData.mapTemplate[nSceneID[DeploymentTaskIndex]].name];
				if( XmlData.mapTemplate[nSceneID[DeploymentTaskIndex]].minLevel != XmlData.mapTemplate[nSceneID[DeploymentTaskIndex]].maxLevel )
				{
					LB[1].text = "(Lv" + XmlData.mapTemplate[nSceneID[DeploymentTaskIndex]].minLevel + "~Lv" +XmlData.mapTemplate[nSceneID[DeploymentTaskIndex]].maxLevel + ")"; 
				}
				else
				{
					LB[1].text = "(Lv" + XmlData.mapTemplate[nSceneID[DeploymentTaskIndex]].minLevel + ")"; 
				}
				
			}
			go.transform.parent = this.gameObject.transform;
			go.transform.localScale = Vector3.one;

			// Worked example: a world position of (640,360) on the 1280x720 map gives (0,0,-1),
			// the centre, and (100,100) gives (-540,260); y is negated because template y grows
			// downward.
			go.transform.localPosition = new Vector3( XmlData.mapTemplate[nSceneID[DeploymentTaskIndex]].worldPosition.x - BigMap.transform.localScale.x / 2 , - ( XmlData.mapTemplate[nSceneID[DeploymentTaskIndex]].worldPosition.y - BigMap.transform.localScale.y / 2 ), -1  );

			string icon = XmlData.mapTemplate[nSceneID[DeploymentTaskIndex]].sWorldAreaIcon;
			if( icon != null )
			{
				UISprite sp = go.GetComponentInChildren<UISprite>();
				sp.spriteName = icon;
				sp.MakePixelPerfect();
			}

			Node.Add( go );
		}


		// At the fixed width of 1280 this offset is 0; a wider map would shift the panel by half
		// of the extra width.
		this.transform.localPosition = new Vector3( ( BigMap.transform.localScale.x - 1280 )/ 2 , 0, this.transform.localPosition.z   );
	}

	void Update () 
	{
	}

	void LateUpdate()
	{
	}

	public void OpenAreaMap()
	{
	}


	void check()
	{
	}

	public void GoToPlayerAreaMap()
	{
		// The area map opens only if the player's scene got a node in Init; otherwise this does
		// nothing.
		int sceneID = NetData.player.sceneID;
		if( this.nSceneID != null )
		{
			for( int i =0; i < this.nSceneID.Count; i++ )
			{
				if( this.nSceneID[i] == sceneID )
				{
					// Passes the scene ID, so the area opened is the player's own area.
					GoToAreaMap(sceneID);
					break;
				}
			}
		}
	}

	/// <summary>
	/// msg.obj must be a Texture2D. It is applied only when its name matches the latest request, so
	/// an older download that finishes later is ignored.
	/// </summary>
	public void RefreshMiniMap(Message msg)
	{
		Texture2D tt = (Texture2D)msg.obj;
		if( tt.name.Equals(NowMapTextureName) ) 
		{
			MiniMap.mainTexture = tt;
			MiniMap.transform.localScale = new Vector3(tt.width, tt.height, 1);

			MiniMap.gameObject.SetActive(true);
		}
	}

	public void GoToAreaMap( int mapID)
	{
		// This name is set before any download is requested, because RefreshMiniMap compares
		// incoming textures against it.
		NowMapTextureName = XmlData.mapTemplate[mapID].sAreaName;
		MiniMap.gameObject.SetActive(false);

		// For the player's own scene, the already loaded DownloadManager.areaMap asset is shown at
		// once, with no download.
		if( mapID == NetData.player.sceneID  )
		{
			Texture2D tt = DownloadManager.areaMap.mainAsset as Texture2D;
			MiniMap.mainTexture = DownloadManager.areaMap.mainAsset as Texture2D;
			MiniMap.transform.localScale = new Vector3(tt.width, tt.height, 1);
			MiniMap.gameObject.SetActive(true);
		}
		else if( XmlData.mapTemplate[mapID].sAreaName == null )
		{
			// A map with no area name falls back to Map13: the loaded asset is reused if it is
			// Map13, otherwise Map13 is downloaded and becomes the expected name.
			if( DownloadManager.areaMap.mainAsset.name == "Map13" )
			{
				Texture2D tt = DownloadManager.areaMap.mainAsset as Texture2D;
				MiniMap.mainTexture = DownloadManager.areaMap.mainAsset as Texture2D;
				MiniMap.transform.localScale = new Vector3(tt.width, tt.height, 1);
				MiniMap.gameObject.SetActive(true);
			}
			else
			{
				NowMapTextureName = "Map13";
				DownloadManager.AddDown("Map13", StateData.gameType.load, StateData.instanceState.area, null);
				MiniMap.mainTexture = null;
			}
		}
		else
		{
			// The minimap stays hidden with no texture until RefreshMiniMap receives the matching
			// download.
			DownloadManager.AddDown(XmlData.mapTemplate[mapID].sAreaName, StateData.gameType.load, StateData.instanceState.area, null);
			MiniMap.mainTexture = null;
		}


		// The other area-view controls are reset for the same mapID after the texture request.
		WorldMapPanel.Instance.ChangeState(WorldMapPanel.eState.AreaMap);
		WorldMapGridControl.Instance.ResetData(mapID);
		AreaUIControl.Instance.Title.text = LBTool.GetLanguage( XmlData.mapTemplate[mapID].name );
		MiniMapControl.Instance.ResetData(mapID);

		AreaUIControl.Instance.FocusSceneID = mapID;

		// This runs after all the branches above, so the minimap is 512x512 until RefreshMiniMap
		// sets it to a downloaded texture's size.
		MiniMap.transform.localScale = new Vector3(512, 512, 1);
	}
}
