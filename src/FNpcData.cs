using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// Npc数据
/// </summary>
public class FNpcData
{
    /// <summary>
    /// 名字
    /// </summary>
    public string name;
    /// <summary>
    /// 绑定的任务
    /// </summary>
    public List<int> bindTask;
    /// <summary>
    /// 头顶任务框
    /// </summary>
    public List<Transform> frame = new List<Transform>();
    /// <summary>
    /// 模型
    /// </summary>
    public List<Transform> mod = new List<Transform>();
    /// <summary>
    /// 上一次移动坐标
    /// </summary>
    public List<Vector3> lastPosition = new List<Vector3>();
    /// <summary>
    /// 转向角度
    /// </summary>
    public List<float>rotation = new List<float>();
}
