#region 命名空间

using UnityEngine;

#endregion 命名空间

/// <summary>
/// 地图导航管理器
/// </summary>
public class MapNavMgr
{
    /// <summary> 地图导航管理器mapNavMgr </summary>
    private static MapNavMgr m_MapNavMgr;

    /// <summary> 世界地图 </summary>
    private WorldMap m_objWorldMap;

    /// <summary> 区域地图 </summary>
    private AreaMap m_objAreaMap;

    /// <summary>
    /// 构造 设为私有防止new
    /// </summary>
    private MapNavMgr()
    {
    }

    /// <summary> 地图导航管理器 单例模式 </summary>
    public static MapNavMgr mMapNavMgr
    {
        get
        {
            if (m_MapNavMgr == null)
            {
                m_MapNavMgr = new MapNavMgr();
            }

            return m_MapNavMgr;
        }
    }

    /// <summary> 初始化地图功能 </summary>
    /// <param name="objWorldMap">世界地图对象</param>
    /// <param name="objAreaMap">区域地图对象</param>
    /// <param name="maskTex">遮罩对象</param>
    public void Init(GameObject objWorldMap, GameObject objAreaMap, UISprite maskTex)
    {
        m_objWorldMap = new WorldMap(objWorldMap, maskTex);
        m_objAreaMap = new AreaMap(objAreaMap, maskTex);

        // Only the area map registers events, for texture refreshes.
        RegisterEvent(m_objAreaMap);
    }

    /// <summary> 事件注册 </summary>
    /// <param name="objBaseMap"></param>
    private void RegisterEvent(BaseMap objBaseMap)
    {
        objBaseMap.RegisterEvent();
    }

    /// <summary> 显示地图导航界面 true </summary>
    /// <param name="iAreaID">区域ID</param>
    public void ShowMapNav(int iAreaID)
    {
        m_objWorldMap.Show(iAreaID);
        // The world view always opens, but these two areas never open an area view.
        if (iAreaID != 13 && iAreaID != 19)
            m_objAreaMap.Show(iAreaID);
    }

    /// <summary> 显示地图导航界面</summary>
    /// <param name="iAreaID">地图区域id</param>
    public void ShowAreaMap(int iAreaID)
    {
        m_objAreaMap.Show(iAreaID);
    }

    /// <summary> 隐藏地图导航界面 false</summary>
    public void HideMapNav()
    {
        m_objWorldMap.Hide();
        m_objAreaMap.Hide();
    }

    /// <summary> 隐藏区域地图界面false</summary>
    public void HideAreaMap()
    {
        m_objAreaMap.Hide();
    }

    /// <summary> 切换区域状态</summary>
    public void ChangeMapChoseState()
    {
        switch (m_objAreaMap.GetChoseState())
        {
            case AreaMap.eMapNavState.eMapNavState_AreaMap:
                {
                    // 当前显示"区域"则"隐藏当前区域地图
                    m_objAreaMap.Hide();
                    break;
                }
            case AreaMap.eMapNavState.eMapNavState_WorldMap:
                {
                    // 当前显示世界地图则"显示当前区域地图"
                    m_objAreaMap.Show(NetData.player.sceneID);
                    break;
                }
        }
    }

    /// <summary> 寻路 </summary>
    /// <param name="objBaseMap"></param>
    public void SearchWay(BaseMap objBaseMap)
    {
        objBaseMap.SearchWay();
    }

    /// <summary> 帧函数 </summary>
    public void Update()
    {
        if (m_objAreaMap.GetChoseState() == AreaMap.eMapNavState.eMapNavState_AreaMap)
        {
            // The area map updates only while it shows the player's own scene, because the
            // position marker exists only there.
            if (m_objAreaMap.GetAreaMapID() == NetData.player.sceneID)
            {
                m_objAreaMap.Update();
            }
        }
        else if (m_objAreaMap.GetChoseState() == AreaMap.eMapNavState.eMapNavState_WorldMap)
        {
            m_objWorldMap.Update();
        }
    }

    /// <summary> 获取世界地图 </summary>
    public WorldMap mObjWorldMap
    {
        get
        {
            return m_objWorldMap;
        }
    }

    /// <summary> 获取区域地图 </summary>
    public AreaMap mObjAreaMap
    {
        get
        {
            return m_objAreaMap;
        }
    }
}
