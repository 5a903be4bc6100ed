#region 命名空间

using System.Collections.Generic;

#endregion 命名空间

/// <summary>
/// 地图导航数据管理器
/// </summary>
public class MapNavDataMgr
{
    /// <summary> 地图导航数据管理器MapNavDataMgr </summary>
    private static MapNavDataMgr m_MapNavDataMgr;

    /// <summary> 2维线段数据 </summary>
    private List<int> m_ListSceneID;

    /// <summary>
    /// 构造 设为私有防止new
    /// </summary>
    private MapNavDataMgr()
    { }

    /// <summary> 地图导航数据管理器 单例模式 </summary>
    public static MapNavDataMgr mMapNavDataMgr
    {
        get
        {
            if (m_MapNavDataMgr == null)
            {
                m_MapNavDataMgr = new MapNavDataMgr();
            }

            return m_MapNavDataMgr;
        }
    }

    /// <summary> 2维线段数据监听器 </summary>
    public List<int> mListSceneID
    {
        get
        {
            if (m_ListSceneID == null)
            {
                m_ListSceneID = new List<int>();
            }

            return m_ListSceneID;
        }
    }

    /// <summary> 初始显示区域id数据 </summary>
    public void InitListSceneID()
    {
        // Each map screen made anew (one a scene) fills the list again.
        mListSceneID.Clear();
        foreach (int item in XmlData.mapTemplate.Keys)
        {
            // Only areas with positive world coordinates are listed for the world map.
            if (XmlData.mapTemplate[item].worldPosition.x > 0 && XmlData.mapTemplate[item].worldPosition.y > 0)
            {
                mListSceneID.Add(item);
            }
        }
    }
}
