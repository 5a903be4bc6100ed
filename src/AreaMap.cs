/*
 * Drives the area-map panel: for the area given to Show it reads the map template, builds one list
 * of NPC and gate entries, and from that list clones three widget sets: a left list of NPC names,
 * icons placed on the middle map texture, and a right legend with one row per icon kind. Left rows
 * and middle icons share the name "index|areaID|type|id", which links them through two
 * dictionaries and carries the target that SearchWay passes to the player's movement. World x/z
 * positions are scaled into the texture's local space by m_fRateX/m_fRateY, which UpdateAreaMap
 * recomputes when a downloaded texture arrives and Update uses each frame for the player marker.
 * The base constructor runs InitData before anything else, and Hide runs ResetData, which destroys
 * the cloned rows and icons so the next Show rebuilds them.
 */
#region 命名空间

using System;
using System.Collections.Generic;
using UnityEngine;

#endregion 命名空间

/// <summary> 区域地图功能 </summary>
public class AreaMap : BaseMap
{
    /// <summary> eMapNavState </summary>
    public enum eMapNavState : int
    {
        /// <summary> eMapNavState_None </summary>
        eMapNavState_None,
        /// <summary> eMapNavState_WorldMap </summary>
        eMapNavState_WorldMap,
        /// <summary> eMapNavState_AreaMap </summary>
        eMapNavState_AreaMap,
    }

    /// <summary> m_sDataInfo </summary>
    private struct m_sDataInfo
    {
        /// <summary> iOutSideIndex </summary>
        public int iOutSideIndex;

        /// <summary> sign </summary>
        public StateData.gameType sign;     // 1 中的npc或 2 中的传送门

        /// <summary> id </summary>
        public int id;
    }

    #region 属性
    /// <summary>
    /// Label and background of the panel's "OutSideChangeBtn_Btn" toggle; Show and Hide swap its
    /// text and sprite to match mChoseState.
    /// </summary>
    private UILabel m_LabelTitle;
    private UISprite m_StateSprite;  

    /// <summary>
    /// Root of the middle map texture; its localScale is set to the texture's pixel size and is the
    /// basis of every world-to-map conversion.
    /// </summary>
    private GameObject m_ObjAreaMap;            // 小地图
    private GameObject m_ObjTopGame;            // 1
    private GameObject m_ObjLeft;               // 2
    private GameObject m_ObjMiddle;             // 3
    private GameObject m_ObjRight;              // 4

    private UILabel m_LabelAreaName;            // "1"下 name显示
    /// <summary>
    /// The four *Model objects are templates that are only instantiated, never shown or changed
    /// themselves.
    /// </summary>
    private GameObject m_ObjLeftModel;          // "2"下 左侧sippet模板
    private UITexture m_TexAreaMap;             // "3"下 中间的地图模板
    private GameObject m_ObjRightModel;         // "4"下 右侧sippet模板
    private GameObject m_ObjMiddleModel;        // "3"下 中间的点击地图上的图标模板
    private GameObject m_ObjRightModelFL;       // "4"下 角色身后类似版子的组成
    private GameObject m_ObjRightModelBL;       // "4"下 角色身后类似版子的组成

    /// <summary>
    /// One entry per clickable target of the current area, NPCs first and gates after
    /// (UpdateAreaInfo's order); the left list, middle icons and right legend all iterate it, and
    /// the first field of every clone name is an index into it.
    /// </summary>
    private List<m_sDataInfo> m_ListDataInfo;   // 路线寻找使用List组
    /// <summary>
    /// Set only when a middle NPC icon checks its matching left row, so that a later click on a
    /// gate icon can uncheck that row.
    /// </summary>
    private GameObject mObjLastLeftCheck;       // 左键选中的对象
    /// <summary>
    /// Starts as None, becomes AreaMap in Show and WorldMap in Hide; MapNavMgr reads it to toggle
    /// the panel and to choose which map gets per-frame updates.
    /// </summary>
    private eMapNavState mChoseState;           // 摄像机状态

    /// <summary>
    /// Keyed by clone name; left and middle dictionaries use identical keys for the same NPC, which
    /// is how a click on one side finds its partner on the other.
    /// </summary>
    private Dictionary<string, GameObject> m_DicLeftCloneModel;     // "2"下 左侧sippet克隆组
    private Dictionary<string, GameObject> m_DicMiddleCloneModel;   // "3"下 中间的点击图标克隆组
    private List<GameObject> m_listRightCloneModel;                 // "4"下 右侧sippet模板组

    /// <summary>
    /// Map units per world unit, e.g. a 512-wide texture over an nWorldTerrainScale of 256 gives 2.
    /// </summary>
    private float m_fRateX;         // 横坐标转换比例
    private float m_fRateY;         // 纵坐标转换比例
    /// <summary>
    /// Player marker, created once and kept across ResetData; Hide only deactivates it.
    /// </summary>
    private Transform m_PlayerPoint;    // 角色位置点

    /// <summary>
    /// Current pathfinding target: a StateData.gameType value as int plus an NPC or gate id; NONE
    /// and -1 mean nothing has been chosen yet.
    /// </summary>
    private int m_iDestType;
    private int m_iDestNpcID;
    #endregion 属性

    /// <summary>
    /// 构造 中赋值
    /// </summary>
    /// <param name="obj">对象</param>
    /// <param name="maskTex">遮罩图片</param>
    public AreaMap(GameObject obj, UISprite maskTex )
        : base(obj, maskTex)
    {
        // By this point the base constructor has already run InitData, so the collections and
        // widget references exist before these defaults are set.
        m_iDestNpcID = -1;
        m_iDestType = Convert.ToInt32(StateData.gameType.NONE);
        mChoseState = eMapNavState.eMapNavState_None;
    }

    /// <summary> 区域地图事件注册 </summary>
    public override void RegisterEvent()
    {
        // Downloads requested in CloneMiddleModelData end up here through the Refresh_Texture
        // event.
        UIManager.AddEvent(UIManager.UIEvent.Refresh_Texture, UpdateAreaMap);       // 更新地图
    }

    /// <summary> 帧函数 </summary>
    public override void Update()
    {
        // The marker exists only after the player's own scene has been shown once; MapNavMgr calls
        // this only while that scene is on screen.
        if (null != m_PlayerPoint)
        {
            Vector3 playerPos = NetData.player.frame.position;
            // World x maps to map x and world z maps to map y, then half the texture size is
            // subtracted because the widget's origin is its centre; with rate 2 and a 512-wide
            // texture, world x = 100 gives 200 - 256 = -56.
            Vector2 vecPos = new Vector2(playerPos.x * m_fRateX - (m_ObjAreaMap.transform.localScale.x / 2), playerPos.z * m_fRateY - (m_ObjAreaMap.transform.localScale.y / 2));
            // The marker uses z -10 while the map icons use -3, which keeps the two at different
            // depths.
            m_PlayerPoint.localPosition = new Vector3(vecPos.x, vecPos.y, -10.0f);
        }
    }

    /// <summary> 获取当前区域地图导航状态 </summary>
    /// <returns></returns>
    public eMapNavState GetChoseState()
    {
        return mChoseState;
    }

    /// <summary> 显示 </summary>
    /// <param name="iAreaID">区域ID</param>
    public override void Show(int iAreaID)
    {
        // Stores the area id that CloneModel and every template lookup below rely on, and
        // activates the panel root.
        base.Show(iAreaID);

        // Hidden until CloneModel or UpdateAreaMap assigns this area's texture, so the previous
        // area's picture is not shown with the new icons.
        m_TexAreaMap.gameObject.SetActive(false);
        // Rebuilds all clones for the new area; this has to follow base.Show because it reads
        // miCurAreaMapID.
        CloneModel();

        mMaskTex.gameObject.SetActive(true);

        mChoseState = eMapNavState.eMapNavState_AreaMap;
        m_LabelTitle.text = LBTool.GetLanguage(-91600);              // "世界地图"
        m_StateSprite.spriteName = "NewUiButtongGreen";
    }

    /// <summary> 隐藏 </summary>
    public override void Hide()
    {
        // base.Hide deactivates the panel and calls ResetData, destroying the clones and clearing
        // the chosen target.
        base.Hide();

        if (null != m_PlayerPoint)
        {
            m_PlayerPoint.gameObject.SetActive(false);
        }

        mMaskTex.gameObject.SetActive(false);

        // Hiding the area map means the world map is what stays visible, so the state flips to
        // WorldMap rather than None.
        mChoseState = eMapNavState.eMapNavState_WorldMap;
        m_LabelTitle.text = LBTool.GetLanguage(-91601);              // "当前区域"
        m_StateSprite.spriteName = "NewUiButtonBlue";
    }

    /// <summary> 地图中数据的初始化, 并非区域地图的的数据, 例如是否manager为null </summary>
    public override void InitData()
    {
        // Allocated here and only cleared later, so ResetData and the clone methods can assume
        // these collections exist.
        m_ListDataInfo = new List<m_sDataInfo>();

        m_DicLeftCloneModel = new Dictionary<string, GameObject>();
        m_DicMiddleCloneModel = new Dictionary<string, GameObject>();
        m_listRightCloneModel = new List<GameObject>();

        //------Other-------
        m_LabelTitle = MapNavPanel.Instance.transform.FindChild("OutSideChangeBtn_Btn").FindChild("Label").GetComponent<UILabel>();
        // These lookups go through the panel singleton rather than mObj, so they run even when
        // mObj is null.
        m_StateSprite = MapNavPanel.Instance.transform.FindChild("OutSideChangeBtn_Btn").FindChild("Background").GetComponent<UISprite>();

        //------Top___Game------
        if (null != mObj)
        {
            // All widget references below come from fixed child paths under mObj; a renamed child
            // in the prefab makes the matching FindChild return null.
            m_ObjTopGame = mObj.transform.FindChild("Top_GameObejct").gameObject;

            //------Left___Game------
            m_ObjLeft = mObj.transform.FindChild("Left_GameObejct").FindChild("Widgets_GameObject").FindChild("Item_Panel").FindChild("Grid").gameObject;

            //------Middle___Game------
            m_ObjMiddle = mObj.transform.FindChild("Middle_GameObejct").FindChild("Widgets_GameObject").gameObject;

            //------Right___Game------
            m_ObjRight = mObj.transform.FindChild("Right_GameObejct").FindChild("Widgets_GameObject").FindChild("BG_GameObject").gameObject;

            // The map texture sits under the middle widget root; icons and the player marker are
            // parented to its sibling "Item1".
            m_ObjAreaMap = m_ObjMiddle.transform.FindChild("Area_Sprite").gameObject;
            m_TexAreaMap = m_ObjAreaMap.GetComponent<UITexture>();
            m_LabelAreaName = m_ObjTopGame.transform.FindChild("Title_Label").GetComponent<UILabel>();
            // The checkbox inside the first grid item serves as the left-row template; the clones
            // are added to the same grid.
            m_ObjLeftModel = m_ObjLeft.transform.FindChild("Item1").gameObject.transform.FindChild("Checkbox").gameObject;

            m_ObjRightModel = m_ObjRight.transform.FindChild("UIGrid").FindChild("Item1").gameObject;
            m_ObjMiddleModel = m_ObjMiddle.transform.FindChild("Item1").FindChild("Checkbox").gameObject;
            m_ObjRightModelFL = m_ObjRight.transform.FindChild("FrontBG_Sprite").gameObject;
            m_ObjRightModelBL = m_ObjRight.transform.FindChild("LastBG_Sprite").gameObject;
        }
    }

    /// <summary> 地图复用时的数据重置 </summary>
    public override void ResetData()
    {
        //------Left___Game------
        foreach (var item in m_DicLeftCloneModel)
        {
            // Object.Destroy takes effect at the end of the frame, so the objects can linger
            // briefly after the dictionary is cleared.
            Destroy(item.Value);
        }
        m_DicLeftCloneModel.Clear();

        //------Middle___Game------
        foreach (var item in m_DicMiddleCloneModel)
        {
            Destroy(item.Value);
        }
        m_DicMiddleCloneModel.Clear();

        //------Right___Game------
        foreach (var item in m_listRightCloneModel)
        {
            Destroy(item);
        }
        m_listRightCloneModel.Clear();

        // Clearing the entry list keeps the indices stored in new clone names in step with the
        // rebuilt list.
        m_ListDataInfo.Clear();
        mObjLastLeftCheck = null;

        // Without this reset a target picked in an earlier area would still be sent by SearchWay.
        m_iDestNpcID = -1;
        m_iDestType = Convert.ToInt32(StateData.gameType.NONE);
    }

    /// <summary> 克隆各个界面 </summary>
    protected override void CloneModel()
    {
        // Every later step indexes mapTemplate by this id without checking, so the whole rebuild
        // is skipped when it is absent.
        if (XmlData.mapTemplate.ContainsKey(miCurAreaMapID))
        {
            // Clones and entries are cleared first, so the same panel can be reused area after
            // area without duplicates.
            ResetData();

            // Must run before the three clone passes, which all read m_ListDataInfo.
            UpdateAreaInfo();

            UpDateAreaName();

            CloneLeftModelData();

            CloneMiddleModelData();

            CloneRightModelData();
        }
        else
        {
            Debug.LogError("Error:在AreaMap::CreateModel(...)中mapTemplate没有找到对应的ID数据");
        }
    }

    /// <summary> 寻路 </summary>
    public override void SearchWay()
    {
        // A target is chosen when both the id and the type are set, either by a click or by the
        // fallback below.
        if (m_iDestNpcID != -1 && Convert.ToInt32(StateData.gameType.NONE) != m_iDestType)
        {
            // The movement component receives area, target kind and id and handles the route; the
            // panel is then closed.
            NetData.player.frame.GetComponent<InputControl>().FunctionMove(miCurAreaMapID, (StateData.gameType)m_iDestType, m_iDestNpcID, null);

            MapNavPanel.Instance.SetShow(false);
        }
        else
        {
            // With no click yet, the first entry (the first NPC in template order, or the first
            // gate if there is none) becomes the target, and the recursive call then takes the
            // branch above because an entry's sign is NPC or GATE.
            m_iDestType = Convert.ToInt32(m_ListDataInfo[0].sign);
            m_iDestNpcID = m_ListDataInfo[0].id;

            SearchWay();
        }
    }

    /// <summary> 更新当前地图名称 </summary>
    private void UpDateAreaName()
    {
        m_LabelAreaName.text = LBTool.GetLanguage(XmlData.mapTemplate[miCurAreaMapID].name);
    }

    /// <summary> 更新区域信息 </summary>
    private void UpdateAreaInfo()
    {
        //npc_npc_npc插入    
        for (int i = 0; i < XmlData.mapTemplate[miCurAreaMapID].npc.Count; ++i)
        {
            // Collect and trigger NPCs are not listed; the others keep their index in the template
            // npc list, because positions are read back as npc[iOutSideIndex].vec.
            int iNpcID = XmlData.mapTemplate[miCurAreaMapID].npc[i].id;

            if (XmlData.npcTemplate[iNpcID].type == StateData.NpcType.COLLECT ||
                XmlData.npcTemplate[iNpcID].type == StateData.NpcType.TRIGGER)
            {
                continue;
            }
            m_sDataInfo sDataInfo = new m_sDataInfo();

            sDataInfo.iOutSideIndex = i;
            sDataInfo.sign = StateData.gameType.NPC;
            sDataInfo.id = iNpcID;

            m_ListDataInfo.Add(sDataInfo);
        }

        //门_门
        if (XmlData.mapTemplate[miCurAreaMapID].gate != null)
        {
            // Gates are keyed by id in the template's gate dictionary, whose value is their
            // position; iOutSideIndex is unused for them.
            foreach (var gate in XmlData.mapTemplate[miCurAreaMapID].gate.Keys)
            {
                m_sDataInfo sDataInfoGate = new m_sDataInfo();

                sDataInfoGate.iOutSideIndex = 0;
                sDataInfoGate.sign = StateData.gameType.GATE;
                sDataInfoGate.id = gate;

                m_ListDataInfo.Add(sDataInfoGate);
            }
        }
    }

    /// <summary> 克隆各个界面2下 左侧sippet模板 </summary>
    private void CloneLeftModelData()
    {
        // Gates come after every NPC in the list, so skipping them leaves row indices matching
        // list indices.
        for (int i = 0; i < m_ListDataInfo.Count; ++i)
        {
            if (m_ListDataInfo[i].sign == StateData.gameType.GATE)
                continue;

            GameObject objLeftClone = Instantiate(m_ObjLeftModel) as GameObject;

            // Example name: "3|5|<NPC as int>|1024" for list index 3 in area 5;
            // OnClickLeftObjNpcEvent parses fields 2 and 3 back out.
            objLeftClone.name = i.ToString() + "|" + miCurAreaMapID.ToString() + "|" + Convert.ToInt32(m_ListDataInfo[i].sign) + "|" + m_ListDataInfo[i].id.ToString();

            objLeftClone.transform.FindChild("Label").GetComponent<UILabel>().text = LBTool.GetLanguage(XmlData.npcTemplate[m_ListDataInfo[i].id].name);

            // Alternating rows: odd indices hide the background and even indices get the striped
            // sprite.
            if (Convert.ToBoolean(i % 2))
            {
                objLeftClone.transform.FindChild("Background").gameObject.SetActive(false);
            }
            else
            {
                objLeftClone.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "YingXiongBangDiTu3";
            }

            // Only the first row shows the extra line sprite.
            if (i == 0)
            {
                objLeftClone.transform.FindChild("Line_Sprite2").gameObject.SetActive(true);
            }

            objLeftClone.transform.parent = mObj.transform.FindChild("Left_GameObejct").FindChild("Widgets_GameObject").FindChild("Item_Panel").FindChild("Grid");
            objLeftClone.transform.localPosition = Vector3.zero;
            objLeftClone.transform.localScale = Vector3.one;
            objLeftClone.SetActive(true);
            // The middle icon with the same name is created later in CloneModel, so the link is
            // resolved at click time rather than here.
            UIEventListener.Get(objLeftClone).onClick += OnClickLeftObjNpcEvent;

            // Names embed the list index and are therefore unique, so Add does not meet a
            // duplicate key.
            m_DicLeftCloneModel.Add(objLeftClone.name, objLeftClone);
        }

        // Asks NGUI's grid to lay out the new children on its next update, since every clone was
        // placed at the origin.
        m_ObjLeft.GetComponent<UIGrid>().repositionNow = true;
    }

    /// <summary> 左侧地图Icon-对应中间的图标状态 </summary>
    /// <param name="obj"></param>
    private void OnClickLeftObjNpcEvent(GameObject obj)
    {
        GameObject objCloneModel = null;

        // Checks the middle icon that shares this row's name; if it is missing the target is still
        // recorded.
        if (m_DicMiddleCloneModel.TryGetValue(obj.name, out objCloneModel))
        {
            objCloneModel.transform.GetComponent<UICheckbox>().isChecked = true;
        }

        string[] str = obj.name.Split('|');

        // Field 2 is the gameType as int and field 3 is the NPC id, matching how the name was
        // built.
        m_iDestType = int.Parse(str[2]);
        m_iDestNpcID = int.Parse(str[3]);
    }

    /// <summary> 克隆各个界面3下 中间的地图模板 </summary>
    private void CloneMiddleModelData()
    {
        #region 数据整理和地图贴片显示

        // Uses the already-downloaded area texture when the area is the player's current scene or
        // when the loaded asset's name matches this area; otherwise a download is queued and the
        // texture is filled in later by UpdateAreaMap.
        if (miCurAreaMapID == NetData.player.sceneID || XmlData.mapTemplate[miCurAreaMapID].sAreaName == DownloadManager.areaMap.mainAsset.name)
        {
            Texture2D mainAsset = DownloadManager.areaMap.mainAsset as Texture2D;

            m_TexAreaMap.mainTexture = (Texture2D)DownloadManager.areaMap.mainAsset;
            // Sizing the widget to the texture in pixels makes localScale the map's width and
            // height in UI units, which the rate calculation below depends on.
            m_TexAreaMap.gameObject.transform.localScale = new Vector3(mainAsset.width, mainAsset.height, 1f);
            m_TexAreaMap.gameObject.SetActive(true);
        }
        else if (XmlData.mapTemplate[miCurAreaMapID].sAreaName == null)
        {
            // Areas without an sAreaName request the fixed "Map13" asset instead.
            DownloadManager.AddDown("Map13", StateData.gameType.AREA_MAP, StateData.instanceState.IMPORTANTE, null);
            // Icon positions computed below then use the old localScale until UpdateAreaMap
            // recomputes them from the arrived texture.
            m_TexAreaMap.mainTexture = null;
        }
        else
        {
            DownloadManager.AddDown(XmlData.mapTemplate[miCurAreaMapID].sAreaName, StateData.gameType.AREA_MAP, StateData.instanceState.IMPORTANTE, null);
            m_TexAreaMap.mainTexture = null;
        }

        #endregion 数据整理和地图贴片显示

        string strIconSprite;
        Vector3 vec;

        #region 小地图的npc_gate图标显示

        for (int i = 0; i < m_ListDataInfo.Count; ++i)
        {
            if (m_ListDataInfo[i].sign == StateData.gameType.GATE)
            {
                strIconSprite = "gateIcon";
                // Gate positions come straight from the template's gate dictionary, keyed by the
                // gate id.
                vec = XmlData.mapTemplate[miCurAreaMapID].gate[m_ListDataInfo[i].id];
            }
            else
            {
                // The NPC type chooses the icon sprite; the same choice reappears in the right
                // legend.
                switch (XmlData.npcTemplate[m_ListDataInfo[i].id].type)
                {
                    case StateData.NpcType.ENEMY:
                        {
                            strIconSprite = "Weapon";
                            break;
                        }
                    case StateData.NpcType.MAIL:
                        {
                            strIconSprite = "Mail";
                            break;
                        }
                    case StateData.NpcType.MEDICINE:
                        {
                            strIconSprite = "Med";
                            break;
                        }
                    // GATE, LIVESKILL, UNION and NORMAL NPCs share the generic icon, as do types
                    // with no case of their own through default.
                    case StateData.NpcType.GATE:
                    case StateData.NpcType.LIVESKILL:
                    case StateData.NpcType.UNION:
                    case StateData.NpcType.NORMAL:
                        {
                            strIconSprite = "npcIcon";
                            break;
                        }
                    case StateData.NpcType.SHOP:
                        {
                            strIconSprite = "Shop";
                            break;
                        }
                    case StateData.NpcType.STORAGE:
                        {
                            strIconSprite = "Storage";
                            break;
                        }
                    default:
                        {
                            strIconSprite = "npcIcon";
                            break;
                        }
                }

                // Fallback position when the area is missing from mapTemplate, although CloneModel
                // only gets here when it is present.
                vec = Vector3.one;
                if (XmlData.mapTemplate.ContainsKey(miCurAreaMapID))
                {
                    vec = XmlData.mapTemplate[miCurAreaMapID].npc[m_ListDataInfo[i].iOutSideIndex].vec;
                }
            }

            // The rates are the same on every pass; they are set inside the loop, so an area with
            // no entries leaves the previous values in place.
            m_fRateX = m_ObjAreaMap.transform.localScale.x / XmlData.mapTemplate[miCurAreaMapID].nWorldTerrainScale;
            m_fRateY = m_ObjAreaMap.transform.localScale.y / XmlData.mapTemplate[miCurAreaMapID].nWorldTerrainScale;

            GameObject objMiddleClone = Instantiate(m_ObjMiddleModel) as GameObject;
            // Same name format as the left clone, so for NPCs the two dictionaries share keys.
            objMiddleClone.name = i.ToString() + "|" + miCurAreaMapID.ToString() + "|" + Convert.ToInt32(m_ListDataInfo[i].sign) + "|" + m_ListDataInfo[i].id.ToString();

            objMiddleClone.transform.FindChild("Background").GetComponent<UISprite>().spriteName = strIconSprite;
            // Background and checkmark show the same sprite, so the icon looks alike checked or
            // unchecked.
            objMiddleClone.transform.FindChild("Checkmark").GetComponent<UISprite>().spriteName = strIconSprite;

            objMiddleClone.transform.parent = m_ObjMiddle.transform.FindChild("Item1");
            // Same world-to-map mapping as Update: world x and z scaled by the rates, then shifted
            // by half the texture size to the centre origin.
            objMiddleClone.transform.localPosition = new Vector3(vec.x * m_fRateX - (m_ObjAreaMap.transform.localScale.x / 2), vec.z * m_fRateY - (m_ObjAreaMap.transform.localScale.y / 2), -3f);
            objMiddleClone.transform.localScale = Vector3.one;
            objMiddleClone.SetActive(true);

            UIEventListener.Get(objMiddleClone).onClick += OnClickMiddleAreaMapIconTip;

            m_DicMiddleCloneModel.Add(objMiddleClone.name, objMiddleClone);
        }

        #endregion 小地图的npc_gate图标显示

        #region 存储当前地图的玩家点

        // The player marker is shown only when this area is the player's current scene.
        if (miCurAreaMapID == NetData.player.sceneID)
        {
            if (null == m_PlayerPoint)
            {
                // Instantiated from an already-downloaded effect asset on first use only and
                // reused on later shows.
                m_PlayerPoint = Instantiate(DownloadManager.GetDownloaded(StateData.gameType.EFFECT, "efC1_020")) as Transform;
            }

            m_PlayerPoint.parent = m_ObjMiddle.transform.FindChild("Item1");

            // Layer 11 and a scale of 200 are applied on every show, so the reused marker gets
            // them again after re-parenting.
            LBTool.SetLayer(m_PlayerPoint, 11);
            m_PlayerPoint.localScale = new Vector3(200.0f, 200.0f, 200.0f);
            m_PlayerPoint.gameObject.SetActive(true);
        }

        #endregion 存储当前地图的玩家点
    }

    /// <summary> 更新区域地图贴片 </summary>
    /// <param name="msg">msg</param>
    private void UpdateAreaMap(Message msg)
    {
        // The event's payload is taken to be the newly downloaded area texture.
        Texture2D mainAsset = (Texture2D)msg.obj;

        m_TexAreaMap.mainTexture = (Texture2D)mainAsset;
        // Resizing to the texture makes the scale, and therefore the rates below, match the real
        // map.
        m_TexAreaMap.gameObject.transform.localScale = new Vector3(mainAsset.width, mainAsset.height, 1f);
        m_TexAreaMap.gameObject.SetActive(true);

        if (XmlData.mapTemplate.ContainsKey(miCurAreaMapID))
        {
            // With the widget resized, the rates must be recomputed, or icons placed with the old
            // size stay in the wrong spots.
            m_fRateX = m_ObjAreaMap.transform.localScale.x / XmlData.mapTemplate[miCurAreaMapID].nWorldTerrainScale;
            m_fRateY = m_ObjAreaMap.transform.localScale.y / XmlData.mapTemplate[miCurAreaMapID].nWorldTerrainScale;

            foreach (var item in m_DicMiddleCloneModel)
            {
                // The first field of each icon name is its index in m_ListDataInfo, giving back
                // the entry needed to look up its position.
                int iIndex = int.Parse(item.Key.Split('|')[0]);
                // Gates read their position from the gate dictionary by id; NPCs from the template
                // npc list by iOutSideIndex.
                Vector3 vec = m_ListDataInfo[iIndex].sign == StateData.gameType.GATE ? XmlData.mapTemplate[miCurAreaMapID].gate[m_ListDataInfo[iIndex].id] : XmlData.mapTemplate[miCurAreaMapID].npc[m_ListDataInfo[iIndex].iOutSideIndex].vec;
                item.Value.transform.localPosition = new Vector3(vec.x * m_fRateX - (m_ObjAreaMap.transform.localScale.x / 2), vec.z * m_fRateY - (m_ObjAreaMap.transform.localScale.y / 2), -3f);
            }
        }
    }

    /// <summary> 点击中间的图标 </summary>
    /// <param name="obj"></param>
    private void OnClickMiddleAreaMapIconTip(GameObject obj)
    {
        //标志当前选中可以寻路npc_replace,gate
        string[] str;

        // MyCheckBoxEx records whether its checkbox was checked when clicked; in that case this
        // click starts pathfinding at once.
        if (true == obj.transform.GetComponent<MyCheckBoxEx>().mbOnClick)
        {
            str = obj.name.Split('|');

            m_iDestType = int.Parse(str[2]);
            m_iDestNpcID = int.Parse(str[3]);

            // SearchWay sees the target just set and sends the move immediately.
            SearchWay();
            return;
        }

        str = obj.name.Split('|');

        m_iDestType = int.Parse(str[2]);
        m_iDestNpcID = int.Parse(str[3]);

        // Both sides go through Convert.ToByte, so a gate click is recognised by comparing the
        // type field of the name with GATE.
        if (Convert.ToByte(int.Parse(str[2])) == Convert.ToByte(StateData.gameType.GATE))
        {
            if (null != mObjLastLeftCheck)
            {
                // Gates have no left row, so choosing one only clears the row checked by an
                // earlier NPC icon click.
                mObjLastLeftCheck.GetComponent<UICheckbox>().isChecked = false;
            }
        }
        else
        {
            GameObject objCloneModel = null;

            // Checks the left row with the same name and remembers it for a later gate click.
            if (m_DicLeftCloneModel.TryGetValue(obj.name, out objCloneModel))
            {
                mObjLastLeftCheck = objCloneModel;
                objCloneModel.GetComponent<UICheckbox>().isChecked = true;
            }
        }
    }

    /// <summary> 克隆各个界面4下 右侧sippet模板 </summary>
    private void CloneRightModelData()
    {
        // Each flag lets a category add one legend row only, at the place its first entry appears;
        // bAddLiveSkill marks whether a gathering row is needed.
        bool bEnemy = true;
        bool bMail = true;
        bool bMedicine = true;
        bool bNpc = true;
        bool bShop = true;
        bool bStorage = true;
        bool bGate = true;
        bool bAddLiveSkill = false;
        string strIconSprite = string.Empty;
        string strLabelText = string.Empty;

        for (int i = 0; i < m_ListDataInfo.Count; ++i)
        {
            if (m_ListDataInfo[i].sign == StateData.gameType.GATE)
            {
                if (bGate)
                {
                    strIconSprite = "gateIcon";
                    strLabelText = LBTool.GetLanguage(-92035);
                    bGate = false;
                }
                else
                {
                    // Gates are the last entries in the list, so leaving the loop at the second
                    // gate only skips the other gates.
                    break;
                }
            }
            else
            {
                switch (XmlData.npcTemplate[m_ListDataInfo[i].id].type)
                {
                    case StateData.NpcType.ENEMY:
                        {
                            if (bEnemy)
                            {
                                strIconSprite = "Weapon";
                                strLabelText = LBTool.GetLanguage(-92032);
                                bEnemy = false;
                                break;
                            }

                            // Here continue moves to the next entry without adding a row; the
                            // break above only leaves the switch and so reaches the clone code.
                            continue;
                        }
                    case StateData.NpcType.MAIL:
                        {
                            if (bMail)
                            {
                                strIconSprite = "Mail";
                                strLabelText = LBTool.GetLanguage(-92038);
                                bMail = false;
                                break;
                            }

                            continue;
                        }
                    case StateData.NpcType.MEDICINE:
                        {
                            if (bMedicine)
                            {
                                strIconSprite = "Med";
                                strLabelText = LBTool.GetLanguage(-92031);
                                bMedicine = false;
                                break;
                            }

                            continue;
                        }
                    case StateData.NpcType.SHOP:
                        {
                            if (bShop)
                            {
                                strIconSprite = "Shop";
                                strLabelText = LBTool.GetLanguage(-92033);
                                bShop = false;
                                break;
                            }

                            continue;
                        }
                    case StateData.NpcType.STORAGE:
                        {
                            if (bStorage)
                            {
                                strIconSprite = "Storage";
                                strLabelText = LBTool.GetLanguage(-92036);
                                bStorage = false;
                                break;
                            }

                            continue;
                        }
                    // Default takes every type not listed, such as normal, union and life-skill
                    // NPCs, and they share one "NPC" row.
                    default:
                        {
                            if (bNpc)
                            {
                                strIconSprite = "npcIcon";
                                strLabelText = LBTool.GetLanguage(-92040);
                                bNpc = false;
                            }
                            else
                            {
                                continue;
                            }
                        }
                        break;
                }
            }

            GameObject objRightClone = Instantiate(m_ObjRightModel) as GameObject;

            objRightClone.transform.FindChild("ICON_Sprite").GetComponent<UISprite>().spriteName = strIconSprite;
            objRightClone.transform.FindChild("Label").GetComponent<UILabel>().text = strLabelText;

            objRightClone.transform.parent = m_ObjRight.transform.FindChild("UIGrid");
            objRightClone.transform.localPosition = Vector3.zero;
            objRightClone.transform.localScale = Vector3.one;
            objRightClone.SetActive(true);

            m_listRightCloneModel.Add(objRightClone);
        }

        #region 采集图标判断

        // A gathering row is considered only when the player has a collect skill of level above 0.
        if (0 < NetData.player.collectSkill.level)
        {
            StateData.liveSKillSubType typeLiveSkill = NetData.player.collectSkill.type;

            if (XmlData.mapTemplate[miCurAreaMapID].collect != null)
            {
                if (0 < XmlData.mapTemplate[miCurAreaMapID].collect.Count)
                {
                    for (int i = 0; i < XmlData.mapTemplate[miCurAreaMapID].collect.Count; ++i)
                    {
                        // Finds the first collect node in this area whose type matches the
                        // player's skill; only herb, ore and wood set bAddLiveSkill, so another
                        // matching type adds no row.
                        if (typeLiveSkill == XmlData.collectTemplate[XmlData.mapTemplate[miCurAreaMapID].collect[i].id].type)
                        {
                            if (typeLiveSkill == StateData.liveSKillSubType.herb)
                            {
                                strIconSprite = "herbsIcon";
                                strLabelText = LBTool.GetLanguage(-92043);
                                bAddLiveSkill = true;
                            }
                            else if (typeLiveSkill == StateData.liveSKillSubType.ore)
                            {
                                strIconSprite = "mineIcon";
                                strLabelText = LBTool.GetLanguage(-92042);
                                bAddLiveSkill = true;
                            }
                            else if (typeLiveSkill == StateData.liveSKillSubType.wood)
                            {
                                strIconSprite = "lumberingIcon";
                                strLabelText = LBTool.GetLanguage(-92041);
                                bAddLiveSkill = true;
                            }

                            break;
                        }
                    }

                    if (bAddLiveSkill)
                    {
                        GameObject objRightClone = Instantiate(m_ObjRightModel) as GameObject;

                        objRightClone.transform.FindChild("ICON_Sprite").GetComponent<UISprite>().spriteName = strIconSprite;
                        objRightClone.transform.FindChild("Label").GetComponent<UILabel>().text = strLabelText;

                        // This row is parented to m_ObjRight itself rather than to its UIGrid.
                        objRightClone.transform.parent = m_ObjRight.transform;
                        objRightClone.transform.localPosition = Vector3.zero;
                        objRightClone.transform.localScale = Vector3.one;
                        objRightClone.SetActive(true);

                        m_listRightCloneModel.Add(objRightClone);
                    }
                }
            }
        }

        #endregion 采集图标判断

        // 背景缩放
        int nCloneModelNum = m_listRightCloneModel.Count;

        // The background strips are resized only when there is at least one row.
        if (0 != nCloneModelNum)
        {
            // Height grows by 48 per extra row: 3 rows give 62 + 48 * 2 = 158 for the front strip
            // and 158 + 27 = 185 for the back strip.
            float fScaleBackGround = 62 + 48 * (nCloneModelNum - 1);

            Vector3 vecLocalScale = m_ObjRightModelFL.transform.localScale;
            vecLocalScale.y = fScaleBackGround;
            m_ObjRightModelFL.transform.localScale = vecLocalScale;

            vecLocalScale = m_ObjRightModelBL.transform.localScale;
            vecLocalScale.y = fScaleBackGround + 27;
            m_ObjRightModelBL.transform.localScale = vecLocalScale;

            for (int i = 0; i < nCloneModelNum; ++i)
            {
                // Rows at even indices (0, 2, ...) hide their background, the opposite parity to
                // the left list.
                if (!Convert.ToBoolean(i % 2))
                {
                    m_listRightCloneModel[i].transform.FindChild("Background").gameObject.SetActive(false);
                }
            }

            // The grid reposition comes after all rows, including any gathering row, have been
            // added.
            m_ObjRight.transform.FindChild("UIGrid").GetComponent<UIGrid>().repositionNow = true;
        }
    }
}
