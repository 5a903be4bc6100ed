using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Monster or pet record; Clone is shallow.
/// </summary>
public class MonsterData : ICloneable
{
    /// <summary>
    /// 平时伙伴：状态3= 出战状态
    /// </summary>
    public StateData.petState state;

    /// <summary>
    /// 伙伴的位置
    /// </summary>
    public byte battleSite;

    /// <summary>
    /// Field meanings depend on whether this holds a monster or a pet.
    /// </summary>
    public int id;

    public int rid;

    /// <summary>
    /// 资质
    /// </summary>
    public byte level;

    /// <summary>
    /// 子级别
    /// </summary>
    public byte sublevel;

    /// <summary>
    /// 子级别的时间经验
    /// </summary>
    public int sublevelexp;

    /// <summary>
    /// 品质
    /// </summary>
    public byte qualityID;

    /// <summary>
    /// 品质等级历练
    /// </summary>
    public int qualitylevelexp;


    /// <summary>
    /// 怪物或者宠物的基础属性:@1 怪物创建时属性赋值
    /// </summary>
    public Dictionary<StateData.pAttribute, float> basicAttribute;

    /// <summary>
    /// 个体
    /// </summary>
    public int tie;

    /// <summary>
    /// 经验
    /// </summary>
    public float exp;

    /// <summary>
    /// 血量
    /// </summary>
    public int hp;

    /// <summary>
    /// 能量值
    /// </summary>
    public int mp;

    /// <summary>
    /// 技能栏位
    /// </summary>
    public byte skillBarCount;

    /// <summary>
    /// SceneMapMonsterRuntimeData中添加其它东西
    /// 宠物中技能开放等级：
    /// </summary>
    public Dictionary<byte, skillPart> skill = new Dictionary<byte, skillPart>();//技能格的数据 栏位Byte; 

    /// <summary>
    /// 名字
    /// </summary>
    public string name;

    /// <summary>
    /// 头像
    /// </summary>
    public string icon;

    /// <summary>
    /// Separate from level, which here holds aptitude.
    /// </summary>
    public int warLevel;//战斗等级

    /// <summary>
    /// 内政修炼编码：怪物是del, 宠物是0
    /// </summary>
    public int No = 0;

  

    //技能部分
    public class skillPart
    {
        /// <summary>
        /// 技能id
        /// </summary>
        public int id;
        /// <summary>
        /// 技能等级
        /// </summary>
        public byte lv;

        /// <summary>
        /// 技能经验
        /// </summary>
        public int exp;
    }

    /// <summary>
    /// MemberwiseClone copies references, so basicAttribute and skill, and the skillPart objects in
    /// it, are shared with the original; changing them in a clone changes both.
    /// </summary>
    public object Clone() { return MemberwiseClone(); }
}
