using UnityEngine;
using System.IO;
using System;

/// <summary>
/// 下载数据，包含地址，数据类型等
/// </summary>
public class DownloadData
{
    /// <summary>
    /// 下载资源路径
    /// </summary>
    public static string Server { get { return PlayerPrefs.GetString("AssetServer", "http://assets.example/SJHX/"); } }
    /// <summary>
    /// Base for GetPathUp; unlike Server it has no scheme, so the result starts with "//".
    /// </summary>
    public static string UpdateSever { get { return PlayerPrefs.GetString("UpdateServer", "//192.168.1.241/data/"); } }
    /// <summary>
    /// 下载目录
    /// </summary>
    public const string Source = "AssetBundle/";
    /// <summary>
    /// 下载目录
    /// </summary>
    public const string PlatformP = "pc/";
    /// <summary>
    /// 下载目录
    /// </summary>
    public const string PlatformI = "ios/";
    /// <summary>
    /// 下载目录
    /// </summary>
    public const string PlatformA = "android/";
    /// <summary>
    /// 下载资源后缀名
    /// </summary>
    public const string Package = ".unity3d";

    /// <summary>
    /// 资源类型
    /// </summary>
    public enum Type
    {
        /// <summary>
        /// Member names are written into paths through ToString(), so renaming one changes the
        /// folder a bundle is looked up in.
        /// </summary>
        scene,          //场景
        prefab,         //预制
        mesh,           //模型合集
        material,       //材质球
        icon,           //图标
        audio,          //音频
    }
    /// <summary>
    /// 子目录类型
    /// </summary>
    public enum Kind
    {
        /// <summary>
        /// none adds no subfolder; every other member becomes a path segment such as "effect/".
        /// </summary>
        none,           //默认
        alive,          //动物
        effect,         //特效
        equip,          //装备
    }

    /// <summary>
    /// xml名字列表
    /// </summary>
    public static string[] XmlDown = new string[] {
        "careerTemplate",     //职业对照表
        "attChange",          //属性改变
        "medicineTemplate",   //药品
        "equipmentTemplate",  //装备
        "roleTemplate",       //角色
        "monsterTemplate",    //怪物
        "mapTemplate",        //地图
        "gateTemplate",       //传送门
        "mallTemplate",       //商城充值档次
        "petTemplate",        //宠物
        "petAttChange",       //宠物属性改变
        "npcTemplate",        //NPC
        "skillTemplate",      //战斗技能
        "missionItemTemplate",//任务道具
        "language",           //语言
        "buffTemplate",       //Buff模板
        "questTemplate",      //任务模板
        "pSkillTemplate",     //被动技能
        "sellNpcTemplate",    //可售卖模板
        "skillLearnTemplate", //技能学习
        "stoneTemplate",      //宝石
        "collectTemplate",    //采集点
        "materialTemplate",   //材料
        "liveSkillTemplate",  //生活技能
        "productionItemTemplate",//生产道具
        "equipmentQualitys",  //装备品质
        "cycleQuestTemplate", //周期任务
        "questBaseAward",     //可选奖励
        "runCycleQuestTemplate",//跑环任务
        "systemNoticeTemplate",//系统公告
        "announcementTemplate",//游戏公告
        "sensitiveWords",     //屏蔽字库
        "decomposeTemplate",  //分解
        "strengthenTemplate", //强化
        "propertiesRewardTemplates",//属性奖励配置列表
        "onlineAward",        //在线奖励
        "activationAward",    //激活码奖励
        "continuousLoginAward",//连续登陆奖励
        "expTemplate",         //经验模版
        "petExp",             //宠物经验升级
        "petAdvanced",        //宠物阶段提升
        "petGridOpen",        //宠物出战栏位开启物品
        "petTrain",            //宠物培养
        "levelFix",             //时间转换经验加成
        "promotePetQualityTemplate", // 提升宠品技消耗
        "teamKey",          //组队功能实现过程中用到的静态表,序列值表
        "extractConsume",   //摘除魔魂石消耗金币
        "guildUpTemplate", //战盟升级消耗
        "awardQuestTemplate", //悬赏任务列表
        "language2",      //退化后的语言表
        "guideTemplate",   //新手引导表
        "rankAddQua",    //怪物技能栏位概率
        "refreshQuality",    //魂魄刷新品质权重
        "honestRoadTemplate", //诚信之路
        "roleStatusTemplate", //角色气血经验压缩值
        "mercenaryTemplate",//出租默认价格计算
        "mercenaryPetTemplate",//出租默认价格计算
        "monsterBinTemplate",//怪物分解
        "mercenaryQuestTemplate",//宠物雇佣任务
        "treasureTemplate",      //宝物

        "endlessChallenge",     //无尽挑战
        "firstName_Man",        //取名-男姓
        "lastName_Woman",       //取名-女名
        "lastName_Man",         //取名-男名
        "functionOpen",         //所有功能开关
        "firstName_Woman",      //取名-女姓
        "legendQuestTemplate",  // 传奇任务
        "materialCollectTemplate",  // 材料汇集
        "moneyTreeTemplate", // 摇钱树
        "questionsTemplate",//智慧问答
        "trusteeshipbasis",
        "award",
        "transmit",
        "petBattleTemplate",
        "targetTemplate",
        "checkin",
        "arenagrid",
        "arenas",
        "arenacoefficient",
        "robottemplate1",
        "robottemplate2",
        "robottemplate3",
        "robottemplate4",
        "chestTemplate",
        "petbookTemplate",
        "honorshop",
        "petQuaTemplate",
        "bookskillTemplate",
        "petFragmentTemplate",
    };

    /// <summary>
    /// 获取资源更新服地址 包含后缀名
    /// </summary>
    /// <param name="n">文件名</param>
    /// <param name="t">资源类型</param>
    /// <param name="k">资源子类型</param>
    /// <returns></returns>
    public static string GetPathUp(string n, Type t, Kind k, RuntimePlatform p)
    {
        // Kind.none drops the subfolder, e.g. ("hero", prefab, none) gives
        // ".../prefab/hero.unity3d".
        string K = k.ToString() + "/";
        if (k == Kind.none)
            K = string.Empty;
        string p2 = string.Empty;
        // Any platform other than these three leaves p2 empty, so callers get string.Empty.
        switch (p)
        {
            case RuntimePlatform.WindowsPlayer:
                p2 = UpdateSever + Source + PlatformP + t.ToString() + "/" + K + n + Package;
                break;
            case RuntimePlatform.Android:
                p2 = UpdateSever + Source + PlatformA + t.ToString() + "/" + K + n + Package;
                break;
            case RuntimePlatform.IPhonePlayer:
                p2 = UpdateSever + Source + PlatformI + t.ToString() + "/" + K + n + Package;
                break;
        }
        return p2;
    }

    /// <summary>
    /// 获取资源服务器地址 包含后缀名
    /// </summary>
    /// <param name="n">文件名</param>
    /// <param name="t">资源类型</param>
    /// <param name="k">资源子类型</param>
    /// <param name="simple">true获取服务器地址false先找本地地址</param>
    /// <returns></returns>
    public static string GetPathDown(string n, Type t, Kind k, bool simple = false)
    {
        string K = k.ToString() + "/";
        if (k == Kind.none)
            K = string.Empty;
        // The remote path always uses the android folder, whatever platform is running.
        string p2 = Server + Source + PlatformA + t.ToString() + "/" + K + n + Package;
        // simple skips the local check, so the remote path is returned even if a stored copy
        // exists.
        if (simple)
            return p2;
        // The local copy has no Source or platform folder:
        // persistentDataPath/type/kind/name.unity3d.
        string pi = Application.persistentDataPath + "/" + t.ToString() + "/" + K + n + Package;
        if (File.Exists(pi))
        {
            p2 = "file://" + pi;
        }
        return p2;
    }

    /// <summary>
    /// i indexes XmlDown and must be in range, or the array access throws; the position of each
    /// table name is part of this contract.
    /// </summary>
    public static string GetXmlPath(int i)
    {
        string p = string.Empty;
        string o = "xml/";
        // p is always empty here, so o stays "xml/".
        if (p != string.Empty)
            o = p + "/";
        string p2 =Server + Source + o + XmlDown[i] + ".xml";
        string pi = Application.persistentDataPath + "/xml/" + XmlDown[i] + ".xml";

        // A table already stored under persistentDataPath/xml is preferred over the server copy.
        if (File.Exists(pi))
        {
            p2 = "file://" + pi;
        }
        return p2;
    }
}
