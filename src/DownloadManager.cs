using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;

/*
 * 本类用于管理Ｕｎｉｔｙ下载的资源接口：
 *   downData结构用于： 描述加入队列的资源;
 *   toDownLoad协程：用于实际下载资源；
 *   
 *   加入下载队列的资源包将会逐一下载完毕
 */
public class DownloadManager : MonoBehaviour
{
	/// <summary>
	/// 用于判定缓存的各个AssetBundle字典，用于缓存各种资源
	/// </summary>
	public static AssetBundle texture;
	/// <summary>
	/// Single-slot texture caches: areaMap holds the bundle queued as TEXTURE with state EMPLOY,
	/// roleHalf the one with BIND, and texture the one with NORMAL; DownloadedJuage unloads a slot
	/// when a request with a different name arrives for it.
	/// </summary>
	public static AssetBundle areaMap;
	public static AssetBundle roleHalf;
	/// <summary>
	/// Caches keyed by bundle name. ROLE, MERCENARY and ROBOT all share role, and MONSTER, NPC and
	/// TREASURE share otherAlive, so a prefab name is fetched once for any type in the same group.
	/// </summary>
	public static Dictionary<string,AssetBundle> role = new Dictionary<string, AssetBundle>();
	public static Dictionary<string,AssetBundle> otherAlive = new Dictionary<string,AssetBundle>();
	public static Dictionary<string,AssetBundle> map = new Dictionary<string,AssetBundle>();
	public static Dictionary<string,AssetBundle> equip = new Dictionary<string,AssetBundle>();
	public static Dictionary<string,AssetBundle> effect = new Dictionary<string,AssetBundle>();
	public static Dictionary<string,AssetBundle> sound = new Dictionary<string,AssetBundle>();
	/// <summary>
	/// 当前正在加载的进度
	/// </summary>
	public static WWW loadProgress;
	public static WWW www = null;
	private static bool isDownLoading = false;
	/// <summary>
	/// 下载类型，用于判断当前下载的资源类型
	/// </summary>
	public static StateData.gameType downLoadingType = StateData.gameType.NONE;
	public static List<downData> downList = new List<downData>();
    /// <summary>
    /// Queues equipment models for an entity; e must be a boxed equipment type, because it is
    /// unboxed to byte and converted. Only the WEAPON branch adds an entry. A template with no
    /// prefab name goes straight to AvatarManager and queues nothing. A named weapon first queues
    /// its equipment effect, if it has one, and then its own prefab from the equip kind, so the
    /// effect is downloaded before the weapon.
    /// </summary>
    public static void AddDown(int id,int rid,StateData.gameType type,object e = null)
    {
        string path = string.Empty;
        string name = string.Empty;

        switch (type)
        {
            case StateData.gameType.EQUIP:
                XmlData.s_itemTemplate item;
                StateData.equipType te;
                te = (StateData.equipType)(byte)e;
                    if (te == StateData.equipType.WEAPON)  //武器
                    {
                        item = XmlData.itemTemplate[rid];
                        name = item.PR;  //预设名字
                        if (name == null)  //素手
                        {
                            AvatarManager.AddAvatar(id, 0, name, te, DownloadData.Type.prefab);
                            // This break leaves the switch, so no downData is queued for a weapon
                            // slot without a prefab.
                            break;
                        }
                        else
                        {
                            if (XmlData.itemTemplate[rid].equipmentEffect != null)  //武器特效
                            {
                                AddDown(XmlData.itemTemplate[rid].equipmentEffect, StateData.gameType.EFFECT,
                                    StateData.instanceState.BIND);
                            }

                            path = DownloadData.GetPathDown(name, DownloadData.Type.prefab, DownloadData.Kind.equip, false);
                        }
                        downData down1 = new downData();
                        down1.id = id;
                        down1.rid = rid;
                        down1.name = name;
                        down1.url = path;
                        down1.type = type;
                        down1.temp = e;
                        down1.dType = DownloadData.Type.prefab;
                        down1.dkind = DownloadData.Kind.equip;
                        downList.Add(down1);
                    }
                break;
        }
    }

	/// <summary>
	/// 添加下载，通常用于一般数据的下载
	/// </summary>
	/// <param name="id">Identifier.</param>
	/// <param name="type">Type.</param>
	/// <param name="state">State.</param>
	public static void AddDown(int id,StateData.gameType type,StateData.instanceState state)
	{
		// Resolves a template id into temp, looks up the prefab name in the matching template
		// table and queues it, with temp stored as downData.rid. In BATTLE state id is a fighter
		// slot cast to byte, so slot 3 reads Battle.battleData.fighters[3], and 259 also wraps to
		// 3.
		string path = string.Empty;
		string name = string.Empty;
		int temp = 0;
		DownloadData.Type dType = DownloadData.Type.prefab;
		DownloadData.Kind dkind = DownloadData.Kind.none;
		switch(type)
		{
			case StateData.gameType.ROLE:
			switch(state)
			{
			case StateData.instanceState.SHOW:
                    // While logging in, id is itself the oc value. After login the oc comes from
                    // NetData.ShowPD and id is ignored.
                    if (GControl.nowState == GControl.gameState.Login)
                    {
                        temp = id;
                    }
                    else
                    {
                        temp = (byte)NetData.ShowPD.oc;
                    }
				break;
			case StateData.instanceState.NORMAL:
                    // Looks for the role as the local player first, then among other players in
                    // PD, then in the team details. If none match, temp stays 0 and the role
                    // template for oc 0 is used.
                    if (id == NetData.player.roleID) 
						temp = (byte)NetData.player.oc;
                    else if (NetData.PD.ContainsKey(id))
                        temp = (byte)NetData.PD[id].oc;
                    else if (NetData.player.teamMember.Contains(id)) 
						temp = (byte)NetData.player.teamDetails[id].oc;
				break;
			case StateData.instanceState.BATTLE:
				// A player fighter that is the local player takes its oc from NetData.player.
				// Other players and robots use the fighter's rid, and any other fighter type
				// leaves temp at 0.
				int pid = Battle.battleData.fighters[(byte)id].id;
				if(Battle.battleData.fighters[(byte)id].type == StateData.fighterType.PLAYER)
				{
					if(pid == NetData.player.roleID)
						temp = (byte)NetData.player.oc;
					else
						temp = Battle.battleData.fighters[(byte)id].rid;
				}
				else if(Battle.battleData.fighters[(byte)id].type == StateData.fighterType.ROBOT)
				{
					temp = Battle.battleData.fighters[(byte)id].rid;
				}
				break;

			}
                dkind = DownloadData.Kind.alive;
                dType = DownloadData.Type.prefab;
                // temp is cast to byte and then to ocType to index roleTemplate.
                name = XmlData.roleTemplate[(StateData.ocType)((byte)temp)].prefab;
                path = DownloadData.GetPathDown(name, dType, dkind, false);
                break;
            case StateData.gameType.MONSTER:
			// SHOW treats id as the monster template id and BATTLE takes it from the fighter slot;
			// any other state leaves temp at 0.
			switch(state)
			{
			case StateData.instanceState.SHOW:
				temp = id;
				break;
			case StateData.instanceState.BATTLE:
				temp = Battle.battleData.fighters[(byte)id].rid;
				break;
			}
                dkind = DownloadData.Kind.alive;
                dType = DownloadData.Type.prefab;
                name = XmlData.monsterTemplate[temp].prefab;
                path = DownloadData.GetPathDown(name, dType, dkind, false);
                break;
            case StateData.gameType.NPC:
			switch(state)
			{
			case StateData.instanceState.BATTLE:
				temp = Battle.battleData.fighters[(byte)id].rid;
				break;
			// Every state except BATTLE uses id directly as the NPC template id.
			default:
				temp = id;
				break;
			}

            name = XmlData.npcTemplate[temp].prefab;
            dkind = DownloadData.Kind.alive;
            dType = DownloadData.Type.prefab;
                path = DownloadData.GetPathDown(name, dType, dkind, false);
                break;
            case StateData.gameType.MERCENARY:
			temp = Battle.battleData.fighters[(byte)id].rid;

			name = XmlData.mercenaryTemplate[temp].mode;
            dkind = DownloadData.Kind.alive;
            dType = DownloadData.Type.prefab;
            path = DownloadData.GetPathDown(name, dType, dkind, false);
                break;
            case StateData.gameType.ROBOT:
			// The robot template is indexed with the fighter's id field, not its rid, and that
			// template's oc selects the role template whose prefab is queued.
			temp = Battle.battleData.fighters[(byte)id].id;

			name = XmlData.roleTemplate[XmlData.robottemplate[temp].oc].prefab;
            dkind = DownloadData.Kind.alive;
            dType = DownloadData.Type.prefab;
            path = DownloadData.GetPathDown(name, dType, dkind, false);
                break;
		case StateData.gameType.MAP:
			// The map id is the template id. NORMAL queues the map prefab and BATTLE its battle
			// map, while other states leave name empty. Scene bundles have no kind folder.
			temp = id;
			switch(state)
			{
			case StateData.instanceState.NORMAL:
				name=XmlData.mapTemplate[temp].prefab;
				break;
			case StateData.instanceState.BATTLE:
				name=XmlData.mapTemplate[temp].sBattleMap;
				break;
			}
            dType = DownloadData.Type.scene;
            path=DownloadData.GetPathDown(name, DownloadData.Type.scene, DownloadData.Kind.none,false);
			break;
	    case StateData.gameType.TREASURE:
                // A treasure not present in NetData.RD returns without queueing. Otherwise the
                // prefab comes from the template of that entry's rid, while downData.rid is set to
                // the id passed in.
                if (NetData.RD.ContainsKey(id))
                {
                    temp = id;
                    dkind = DownloadData.Kind.alive;
                    dType = DownloadData.Type.prefab;
                    name = XmlData.treasureTemplate[NetData.RD[id].rid].prefab;
                    path = DownloadData.GetPathDown(name, dType, dkind, false);
                }
                else
                {
                    return;
                }
			break;
		}
		downData down = new downData();
		down.id=id;
		down.rid=temp;
		down.name=name;
		down.url=path;
		down.type=type;
		down.state=state;
		down.dkind=dkind;
		down.dType = dType;
		downList.Add(down);
	}

	/// <summary>
	/// 添加下载，通常用于直接下载文件而不通过实体化，例如下载图片，或者个别的UI设置，
	/// 由于这些东西不需要实体化，并且难以判断，因此直接加入队列下载
	/// </summary>
	/// <param name="name">Name.</param>
	/// <param name="type">Type.</param>
	/// <param name="state">State.</param>
	public static void AddDown(string name,StateData.gameType type,StateData.instanceState state = StateData.instanceState.NORMAL,object e = null)
	{
		// Queues a bundle by file name instead of by entity: a null name queues nothing, and id
		// and rid stay 0. Unlisted types default to a prefab with no kind. EFFECT maps to
		// prefab/effect, SOUND to audio, TEXTURE to icon and MAP to scene. For TEXTURE, state
		// picks which cache slot the result lands in.
		if(name == null)
			return;
		string path = string.Empty;
		DownloadData.Type Dtype = DownloadData.Type.prefab;
		DownloadData.Kind Dkind = DownloadData.Kind.none;
		switch(type)
		{
		case StateData.gameType.ROLE:
		case StateData.gameType.MONSTER:
		case StateData.gameType.NPC:
                Dkind = DownloadData.Kind.alive;
                break;
            case StateData.gameType.EFFECT:
                Dtype = DownloadData.Type.prefab;
                Dkind = DownloadData.Kind.effect;
                break;
            case StateData.gameType.SOUND:
                Dtype = DownloadData.Type.audio;
                break;
            case StateData.gameType.TEXTURE:
                Dtype = DownloadData.Type.icon;
                break;
            case StateData.gameType.MAP:
                Dtype = DownloadData.Type.scene;
                break;
        }
            path = DownloadData.GetPathDown(name,Dtype,Dkind,false);
        downData down = new downData();
        down.name = name;
        down.url = path;
        down.type = type;
        down.state = state;
        down.dType = Dtype;
        down.dkind = Dkind;
        // e travels in temp and is passed to InstanceManager.AddInstance for effects and other
        // instance types.
        down.temp = e;
        downList.Add(down);
    }

    /// <summary>
    /// 判断资源是否已经在缓存中，图片资源若不是同一张则卸载之前的
    /// </summary>
    /// <param name="down">Down.</param>
    public static bool DownloadedJuage(downData down)
    {
        switch (down.type)
        {
            case StateData.gameType.ROLE:
            case StateData.gameType.MERCENARY:
            case StateData.gameType.ROBOT:
                if (role.ContainsKey(down.name))
                    return true;
                break;
            case StateData.gameType.MONSTER:
            case StateData.gameType.NPC:
            case StateData.gameType.TREASURE:
                if (otherAlive.ContainsKey(down.name))
                    return true;
                break;
            case StateData.gameType.MAP:
                if (map.ContainsKey(down.name))
                    return true;
                break;
            case StateData.gameType.EQUIP:
                if (equip.ContainsKey(down.name))
                    return true;
                break;
            case StateData.gameType.EFFECT:
                if (effect.ContainsKey(down.name))
                    return true;
                break;
            case StateData.gameType.SOUND:
                if (sound.ContainsKey(down.name))
                    return true;
                break;
            case StateData.gameType.TEXTURE:
                if (down.state == StateData.instanceState.BIND && roleHalf != null)
                { // 头像缓存框
                    if (roleHalf.mainAsset.name == down.name)
                        return true;
                    else
                    { // 如果名字不一致，则unload掉之前的
                        roleHalf.Unload(true);
                        roleHalf = null;
                    }
                }
                else if (down.state == StateData.instanceState.EMPLOY && areaMap != null)
                { // 寻路地图
                    if (areaMap.mainAsset.name == down.name)
                        return true;
                    else
                    { // 如果名字不一致，则unload掉之前的
                        areaMap.Unload(true);
                        areaMap = null;
                    }
                }
                else if (down.state == StateData.instanceState.NORMAL && texture != null)
                {// 普通下载
                    if (texture.mainAsset.name == down.name)
                        return true;
                    else
                    { // 如果名字不一致，则unload掉之前的
                        texture.Unload(true);
                        texture = null;
                    }
                }
                break;
        }
        return false;
    }
    /// <summary>
    /// Starts at most one download per frame and none while another is running. The coroutine is
    /// started by name with the head entry, which stays in the list until the coroutine ends.
    /// </summary>
    void Update()
    {
        if (!isDownLoading && downList.Count != 0)
        {
            isDownLoading = true;
            StartCoroutine("toDownLoad", downList[0]);
        }
    }

    IEnumerator toDownLoad(downData down)
    {
        // Cached bundles go straight to the dispatch switch below, so a repeated request still
        // creates its instance or avatar without a new download.
        if (!DownloadedJuage(down))
        { // 当前资源中并没有出现
            downLoadingType = down.type;
            www = new WWW(down.url);
            if (down.type == StateData.gameType.MAP)
            { // 只为地图服务
                loadProgress = www;
            }
            yield return www;
            // On failure the entry is dropped and nothing is cached or dispatched; the next entry
            // starts on a later frame.
            if (www.error != null)
            { // 错误处理
                Debug.LogError("www.error = " + www.error + ", url = " + www.url + " " + down.type);
                isDownLoading = false;
                downList.RemoveAt(0);
                yield break;
            }
            // Builds persistentDataPath/dType/kind/name.unity3d from enum names. A prefab of kind
            // effect named X becomes .../prefab/effect/X.unity3d, and a scene with kind none
            // becomes .../scene/X.unity3d.
            string kind = down.dkind.ToString() + "/";
            if (down.dkind == DownloadData.Kind.none)
                kind = string.Empty;
            // 存入本地
            string path = Application.persistentDataPath + "/" + down.dType + "/" + kind + down.name + ".unity3d";
            // An existing file is kept as it is. File.WriteAllBytes does not create the dType or
            // kind folders, so they must already exist.
            if (!File.Exists(path))
            {
                File.WriteAllBytes(path, www.bytes);
            }
            // 存入内存
            AssetBundle ab = www.assetBundle;
            // Reaching this line means DownloadedJuage returned false, so the name is absent from
            // its cache and the Add in AddDownloaded finds no existing key.
            AddDownloaded(down, ab);
        }

        switch (down.type)
        {
            case StateData.gameType.EQUIP:
                // Equipment, effects and the default instance types are handed on only outside the
                // Load state. Maps always create their instance, and the cached bundle stays in
                // every case.
                if (GControl.nowState != GControl.gameState.Load)
                    AvatarManager.AddAvatar(down.id, down.rid, down.name, (StateData.equipType)((byte)down.temp), down.dType);
                break;
            case StateData.gameType.MAP:
                InstanceManager.AddInstance(down.type, down.id, down.name, down.state, true);
                break;
            case StateData.gameType.TEXTURE:
                if (down.state == StateData.instanceState.NORMAL)
                {
                    // Relies on AddDownloaded or the cache check having left this NORMAL texture
                    // in the texture slot.
                    UIManager.AddMessage(UIManager.UIEvent.Refresh_Texture, 0, 0, DownloadManager.texture.mainAsset);
                }
                break;
            case StateData.gameType.EFFECT:
                if (GControl.nowState != GControl.gameState.Load)
                {
                    // An effect queued with state NONE plays through SurprisePanel instead of
                    // becoming an instance.
                    if (down.state == StateData.instanceState.NONE)
                    {
                        SurprisePanel.Instance.DoSuprise(down.name);
                    }
                    else
                    {
                        InstanceManager.AddInstance(down.type, down.id, down.name, down.state, true, down.temp);
                    }
                }
                break;
            case StateData.gameType.SOUND:
                // A sound with state NONE is only cached; otherwise its state, cast to byte,
                // travels as the audio event argument.
                if (down.state != StateData.instanceState.NONE)
                    GControl.AddMessage(GControl.GEvent.Audio, (byte)down.state, down.name);
                break;
            default:
                if (GControl.nowState != GControl.gameState.Load)
                {
                    InstanceManager.AddInstance(down.type, down.id, down.name, down.state, true, down.temp);
                }
                break;
        }
        // Clearing the flag and removing the head last lets Update start the next entry on a later
        // frame.
        isDownLoading = false;
        downList.RemoveAt(0);
    }

    public static void AddDownloaded(downData down,AssetBundle ab)
	{ //下载完成加入缓存
		switch(down.type)
		{ 
		case StateData.gameType.ROLE:
		case StateData.gameType.MERCENARY:
		case StateData.gameType.ROBOT:
			role.Add(down.name,ab);
			break;
            case StateData.gameType.MONSTER:
            case StateData.gameType.NPC:
            case StateData.gameType.TREASURE:
                otherAlive.Add(down.name, ab);
                break;
            case StateData.gameType.MAP:
			map.Add(down.name,ab);
			break;
		case StateData.gameType.EFFECT:
			effect.Add(down.name,ab);
			break;
		case StateData.gameType.EQUIP:
			equip.Add(down.name,ab);
			break;
		case StateData.gameType.SOUND:
			sound.Add(down.name,ab);
			break;
		case StateData.gameType.TEXTURE:
			if(down.state == StateData.instanceState.BIND)
			{
				roleHalf = ab;
			}
			else if(down.state == StateData.instanceState.EMPLOY)
			{
				areaMap = ab;
			}
			else if(down.state == StateData.instanceState.NORMAL)
			{
				texture = ab;
			}
			break;
		}
	}
    /// <summary>
    /// Returns the transform of a cached bundle's main asset for ROLE, MERCENARY, ROBOT, MONSTER,
    /// NPC and EFFECT, or null when the name is not cached. Other types, including TREASURE, MAP
    /// and EQUIP, return null.
    /// </summary>
    public static Transform GetDownloaded(StateData.gameType type, string name)
    {
        switch (type)
        {
            case StateData.gameType.ROLE:
            case StateData.gameType.MERCENARY:
            case StateData.gameType.ROBOT:
                if (role.ContainsKey(name))
                    return (role[name].mainAsset as GameObject).transform;
                break;
            case StateData.gameType.MONSTER:
            case StateData.gameType.NPC:
                if (otherAlive.ContainsKey(name))
                    return (otherAlive[name].mainAsset as GameObject).transform;
                break;
            case StateData.gameType.EFFECT:
                if (effect.ContainsKey(name))
                    return (effect[name].mainAsset as GameObject).transform;
                break;
        }
        return null;
    }
	/// <summary>
	/// One queued request. id is the entity or fighter slot given to AddDown, rid the resolved
	/// template id and url the download path. dType and dkind pick the local folder, and temp
	/// carries an extra boxed argument such as an equipment type.
	/// </summary>
	public struct downData
	{
		public int id;
		public int rid;
		public string name;
		public StateData.gameType type;
		public string url;
		public StateData.instanceState state;
		public DownloadData.Type dType;
		public DownloadData.Kind dkind;
		public object temp;
	}
}
