#region 命名空间

using UnityEngine;

#endregion 命名空间

/// <summary>
/// 基础地图类
/// </summary>
public class BaseMap : MonoBehaviour
{
    protected int miCurAreaMapID;       // 当前区域ID

    protected UISprite mMaskTex;        // 遮罩图片
    protected GameObject mObj;          // 地图对象

    /// <summary>
    /// 构造 中赋值
    /// </summary>
    /// <param name="Obj">对象</param>
    /// <param name="maskTex">遮罩图片</param>
    public BaseMap(GameObject Obj, UISprite maskTex)
    {
        mObj = Obj;
        mMaskTex = maskTex;
        // InitData runs here, before the derived constructor's own body, so overrides must not
        // rely on fields that body sets.
        InitData();
    }

    /// <summary> 地图界面的事件绑定注册 </summary>
    public virtual void RegisterEvent()
    {
    }

    /// <summary> 帧函数 </summary>
    public virtual void Update()
    {
    }

    /// <summary> 显示 </summary>
    /// <param name="iAreaID">区域ID</param>
    public virtual void Show(int iAreaID)
    {
        miCurAreaMapID = iAreaID;
        mObj.gameObject.SetActive(true);
    }

    /// <summary> 隐藏 </summary>
    public virtual void Hide()
    {
        mObj.gameObject.SetActive(false);

        // Hiding always clears the clones, so every Show rebuilds from scratch.
        ResetData();
    }

    /// <summary> 区域地图ID </summary>
    /// <returns></returns>
    public int GetAreaMapID()
    {
        return miCurAreaMapID;
    }

    /// <summary> 地图中数据的初始化, 并非该地图的的数据, 例如是否manager为null </summary>
    public virtual void InitData()
    {
    }

    /// <summary> 地图复用时的数据重置 </summary>
    public virtual void ResetData()
    {
    }

    /// <summary> 克隆各个界面 </summary>
    protected virtual void CloneModel()
    {
    }

    /// <summary> 区域地图寻路 </summary>
    public virtual void SearchWay()
    {
    }
}
