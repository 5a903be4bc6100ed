/*
 * Drives the main-view player HUD: name, level, portrait, HP/MP/experience bars, coordinates and
 * minimap, all read from NetData.player and the XmlData templates. Awake publishes the component
 * as the static Instance. Start fills the fixed fields and then calls Refresh and RefreshMiniMap.
 * Update runs every frame to show coordinates, pan the minimap and choose between the instance and
 * task-trace panels.
 */
using System;
using UnityEngine;

[Serializable]
public class Avatar : MonoBehaviour
{
	public UIPanel PetAvatarGroup;
	public UIPanel TargetAvatarGroup;
	public UILabel PlayerName;
	public UILabel PlayerLv;
	public UISprite Ava;
	public UISprite Hp;
	public UISprite Mp;
	public UISprite Exp;
	public UILabel ExpMax;
	public UISprite MiniMap;
	public UITexture MiniMapTex;
	public UILabel AreaName;
	public UILabel PosX;
	public UILabel PosY;
	public static Avatar Instance;
	public GameObject TaskTraceGroup;
	public GameObject InstanceGroup;
	
	void Start ()
	{
		this.PlayerName.text = NetData.player.name;
		this.PlayerLv.text = "Lv." + NetData.player.level;
		string oc = null;
		if (XmlData.roleTemplate.ContainsKey(NetData.player.oc))
		{
			oc = XmlData.roleTemplate[NetData.player.oc].icon;
		}
		LBTool.SetIcon(this.Ava, oc);
		this.Ava.MakePixelPerfect();
		// Scale is set after MakePixelPerfect, so the portrait always ends up 92 by 92 whatever
		// the icon's native size.
		this.Ava.transform.localScale = new Vector3(92.0f, 92.0f, 1.0f);
		this.Refresh(null);
		this.RefreshMiniMap();
	}
	
	void Awake ()
	{
		Avatar.Instance = this;
	}
	
	void Update ()
	{
		float x = 0.0f;
		float z = 0.0f;
		if (NetData.player.mod != null)
		{
			// The live model position is used when a model exists; otherwise the readout falls
			// back to lastPosition. Only x and z are shown, with z labelled as Y.
			x = NetData.player.mod.position.x;
			z = NetData.player.mod.position.z;
			this.PosX.text = "X:" + (int)x;
			this.PosY.text = "Y:" + (int)z;
		}
		else
		{
			x  = NetData.player.lastPosition.x;
			z  = NetData.player.lastPosition.z;
			this.PosX.text = "X:" + (int)x;
			this.PosY.text = "Y:" + (int)z;
		}
		if (this.MiniMapTex.mainTexture != null)
		{
			int scId = NetData.player.sceneID;
			if(XmlData.mapTemplate.ContainsKey(scId)){
			// Shows a 0.29-wide window of the map texture centred on the player's normalised
			// position: with x of 500 and a terrain scale of 1000, u is 0.355 and the window spans
			// 0.355 to 0.645.
			float u = (x / (float)XmlData.mapTemplate[scId].nWorldTerrainScale) - 0.145f;
			float v = (z  / (float)XmlData.mapTemplate[scId].nWorldTerrainScale) - 0.145f;
			this.MiniMapTex.uvRect = new Rect(u, v, 0.29f, 0.29f);
			}
		}
		int sceneId = NetData.player.sceneID;
		if(XmlData.mapTemplate[sceneId].type == StateData.MapType.Brave){
			InstanceGroup.gameObject.SetActive(true);
			TaskTraceGroup.gameObject.SetActive(false);
		}else{
			InstanceGroup.gameObject.SetActive(false);
			TaskTraceGroup.gameObject.SetActive(true);
		}
	}
	private void Refresh(Message msg = null)
	{
		this.PlayerLv.text = string.Empty + NetData.player.level;
		float v = 0.0f;
		if (NetData.player.basicAttribute.ContainsKey(StateData.pAttribute.MAXHP))
		{
			v = NetData.player.hp / NetData.player.basicAttribute[StateData.pAttribute.MAXHP];
		}
		this.Hp.fillAmount = v;
		float v2 = 0.0f;
		if (NetData.player.basicAttribute.ContainsKey(StateData.pAttribute.MAXMP))
		{
			v2 = NetData.player.mp / NetData.player.basicAttribute[StateData.pAttribute.MAXMP];
		}
		this.Mp.fillAmount = v2;
		// The threshold for the current level sits at index level - 1, and ExpMax is shown once
		// exp reaches it; with exp 150 and a threshold of 300, the bar fills to 0.5.
		if (NetData.player.exp >= XmlData.expTemplate[NetData.player.level - 1])
		{
			this.ExpMax.gameObject.SetActive(true);
		}
		else
		{
			this.ExpMax.gameObject.SetActive(false);
		}
		float v3 = (float)NetData.player.exp / (float)XmlData.expTemplate[NetData.player.level - 1];
		this.Exp.fillAmount = v3;
	}
	public void RefreshMiniMap()
	{
		this.AreaName.text = LBTool.GetLanguage(XmlData.mapTemplate[NetData.player.sceneID].name);
		this.MiniMapTex.mainTexture = (Texture2D)DownloadManager.areaMap.mainAsset;
		this.MiniMapTex.transform.localScale = new Vector3(152.0f, 152.0f, 1.0f);
		// Resets to the whole texture; on the next frame Update narrows it to the player-centred
		// window.
		this.MiniMapTex.uvRect = new Rect(0f, 0f, 1f, 1f);
	}
}
