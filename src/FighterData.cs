using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One combatant on the battle field; site picks one of four sides (0 to 3) as described on the
/// field.
/// </summary>
public class FighterData
{
    /// <summary>
    /// 战斗位置id ：0是我方攻击方，1我方防御方， 2敌方 攻击方，3，敌方防御方
    /// </summary>
    public byte site = 0;

    /// <summary>
    /// 战斗引擎赋值;自己的id
    /// </summary>
    public int fid;

    /// <summary>
    /// 怪物：怪物表中的Id;buff：buff表中的Id;宠物：personality; 角色:character
    /// </summary>
    public int id;

    /// <summary>
    /// 技能等级
    /// </summary>
    public int rid;

    /// <summary>
    /// 名字
    /// </summary>
    public string name;

    /// <summary>
    /// 战斗单位的类型
    /// </summary>
    public StateData.fighterType type;

    /// <summary>
    /// 等级
    /// </summary>
    public byte level;

    /// <summary>
    /// 当前血量
    /// </summary>
    public int hp;

    /// <summary>
    /// 最大血量
    /// </summary>
    public int hpmax;

    /// <summary>
    /// mp
    /// </summary>
    public int mp;

    /// <summary>
    /// mp
    /// </summary>
    public int mpmax;

    /// <summary>
    /// 头顶血条
    /// </summary>
    public Transform frame;

    /// <summary>
    /// 模型
    /// </summary>
    public Transform mod;

    /// <summary>
    /// buff的id列表
    /// </summary>
    public Dictionary<int, byte> buffList = new Dictionary<int, byte>();

    /// <summary>
    /// buff特效的List
    /// </summary>
    public List<Transform> persistBuff = new List<Transform>();
}
