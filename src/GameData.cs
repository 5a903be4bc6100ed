using UnityEngine;

/// <summary>
/// 游戏逻辑数据
/// </summary>
public class GameData
{
    /// <summary>
    /// 游戏级高光
    /// </summary>
    public static bool Bloom = false;

    /// <summary>
    /// 角色
    /// </summary>
    public const float RoleW = 0.8f;

    /// <summary>
    /// 角色
    /// </summary>
    public const float RoleH = 1.0f;

    /// <summary>
    /// 宝物
    /// </summary>
    public const float TreasureW = 1.2f;

    /// <summary>
    /// 传送门
    /// </summary>
    public const float GateW = 1.5f;

    /// <summary>
    /// 转身的速度
    /// </summary>
    public const float ROTATE_SPEED = 20.0f;

    /// <summary>
    /// 传送门
    /// </summary>
    public const float TEAM_NPCTALK = 10.0f;

    /// <summary>
    /// Model坐标修正（使其位置显示在脚下）
    /// </summary>
    public static Vector3 POSITION_CORRECT = new Vector3(0.0f, 0.2f, 0.0f);


    /// <summary>
    /// 杀毒码
    /// </summary>
    public static string DeviceInfo = string.Empty;

    /// <summary>
    /// 渠道号
    /// </summary>
    public static string ChannelID = "0";


    //-------------------游戏常量定义-------------------//

    /// <summary>
    /// 帧率
    /// </summary>
    public const int FPS = 60;
    //-----------------场景定义
    /// <summary>
    /// 场景管理
    /// </summary>
    public static GameObject Normal = null;
    /// <summary>
    /// Scene roots; null until set elsewhere.
    /// </summary>
    public static GameObject Battle = null;

    /// <summary>
    /// 关卡
    /// </summary>
    public const int LEVEL_LOGIN = 1;
    /// <summary>
    /// 关卡
    /// </summary>
    public const int LEVEL_LOAD = 2;
    /// <summary>
    /// 关卡
    /// </summary>
    public const int LEVEL_GAME = -1;

    /*----------寻路常量设置------------*/
    /// <summary>
    /// 判断为单机的时间
    /// </summary>
    public const float MOVE_CLICK_TIME = 0.5f;
    /// <summary>
    /// BE移动状态的时间间隔
    /// </summary>
    public const float MOVE_PREPARE_TIME = 0.8f;
    /// <summary>
    /// 发送指令到服务器的时间间隔
    /// </summary>
    public const float MOVE_SEND_TIME = 2f;
    /// <summary>
    ///  临时路点的定点判断 停止移动的距离：
    /// </summary>
    public const float MOVE_AISTOP_DISTANCE = 0.6f;
    /// <summary>
    ///  临时路点的定点判断 继续移动的距离
    /// </summary>
    public const float MOVE_AIMOVE_DISTANCE = 0.55f;
    /// <summary>
    /// 每个路点设置的距离阈值
    /// </summary>
    public const float MOVE_LIMIT_DISTANCE = 0.3f;
    /// <summary>
    /// 停止移动的距离
    /// </summary>
    public const float MOVE_STOP_DISTANCE = 0.1f;
    /// <summary>
    /// 跑动的加速时间间隔
    /// </summary>
    public const float RUN_TIME = 0.3f;
    /// <summary>
    /// 普通攻击播放的时间间隔
    /// </summary>
    public const float ACT_INTERVAL = 0.2f;

    //-----------------栏位限制
    //物品
    public const byte LIMIT_BAG = 100;
    /// <summary>
    /// byte caps these at 255, so any larger limit needs a wider type.
    /// </summary>
    public const byte LIMIT_STORAGE = 100;  //背包存储
    public const byte LIMIT_PET = 10;       //宠物背包
    public const byte LIMIT_EQUIP = 8;      //装备栏

    //-------------------游戏层级标签-------------------//
    /// <summary>
    /// 玩家
    /// </summary>
    public const string TAG_PLAYER = "Player";
    /// <summary>
    /// AI
    /// </summary>
    public const string TAG_ENEMY = "Enemy";
    /// <summary>
    /// NPC
    /// </summary>
    public const string TAG_NPC = "Npc";
    /// <summary>
    /// 其他
    /// </summary>
    public const string TAG_OTHER = "Other";
    /// <summary>
    /// UI层
    /// </summary>
    public const string TAG_UI = "UI";
    /// <summary>
    /// 地面
    /// </summary>
    public const string TAG_PLANE = "Plane";
    /// <summary>
    /// 碰撞牌
    /// </summary>
    public const string TAG_COLLIDER = "Collider";
    /// <summary>
    /// 隐藏层
    /// </summary>
    public const string TAG_HIDER = "Hider";
    /// <summary>
    /// 特效层
    /// </summary>
    public const string TAG_EFFECT = "Effect";
    /// <summary>
    /// 传送门
    /// </summary>
    public const string TAG_GATE = "Gate";
    /// <summary>
    /// 采集点
    /// </summary>
    public const string TAG_COLLECT = "Collect";
    /// <summary>
    /// 宝物
    /// </summary>
    public const string TAG_TREASURE = "Treasure";

    /// <summary>
    /// 层级
    /// </summary>
    public const int LAYER_ENEMY = 8;
    /// <summary>
    /// 层级
    /// </summary>
    public const int LAYER_NPC = 9;
    /// <summary>
    /// 层级
    /// </summary>
    public const int LAYER_OTHER = 10;
    /// <summary>
    /// 层级
    /// </summary>
    public const int LAYER_UI = 11;
    /// <summary>
    /// 层级
    /// </summary>
    public const int LAYER_PLANE = 12;
    /// <summary>
    /// 层级
    /// </summary>
    public const int LAYER_COLLIDER = 13;
    /// <summary>
    /// 层级
    /// </summary>
    public const int LAYER_HIDER = 14;
    /// <summary>
    /// 层级
    /// </summary>
    public const int LAYER_EFFECT = 15;
    /// <summary>
    /// 层级
    /// </summary>
    public const int LAYER_GATE = 16;
    /// <summary>
    /// 层级
    /// </summary>
    public const int LAYER_PLAYER = 17;
    /// <summary>
    /// 层级
    /// </summary>
    public const int LAYER_COLLECT = 18;
    /// <summary>
    /// 层级
    /// </summary>
    public const int LAYER_TREASURE = 19;

    /// <summary>
    /// 射线层级
    /// </summary>
    public static LayerMask LayerMask_Enemy = 1 << LAYER_ENEMY;
    /// <summary>
    /// 射线层级
    /// </summary>
    public static LayerMask LayerMask_Other = 1 << LAYER_OTHER;
    /// <summary>
    /// 射线层级
    /// </summary>
    public static LayerMask LayerMask_UI = 1 << LAYER_UI;
    /// <summary>
    /// 射线层级
    /// </summary>
    public static LayerMask LayerMask_Plane = 1 << LAYER_PLANE;
    /// <summary>
    /// 射线层级
    /// </summary>
    public static LayerMask LayerMask_Hider = 1 << LAYER_HIDER;
    /// <summary>
    /// 射线层级
    /// </summary>
    public static LayerMask LayerMask_EnemyOther = (1 << LAYER_ENEMY) + (1 << LAYER_OTHER);
    /// <summary>
    /// 点击地面及以上（不含传送门、碰撞牌）
    /// </summary>
    public static LayerMask LayerMask_CanClick = (1 << LAYER_ENEMY) + (1 << LAYER_NPC) + (1 << LAYER_OTHER)
        + (1 << LAYER_PLANE) + (1 << LAYER_TREASURE);


    /// <summary>
    /// 进度共享数据事件
    /// </summary>
    public const float PET_MOVETIME = 4.0f;

    /// <summary>
    /// 宠物培养变量
    /// </summary>
    public const int PET_APTMAX = 1000;
    /// <summary>
    /// Thresholds and multipliers for pet training stages; level gates are 40 and 60.
    /// </summary>
    public const int PET_ONEPOINT = 10;
    public const int PET_TWOPOINT = 20;
    public const int PET_THREEPOINT = 30;
    public const float PET_ONESTAGEADD = 1.1f;
    public const float PET_TWOSTAGEADD_NORMAL = 1.5f;
    public const float PET_TWOSTAGEADD_BETTER = 1.8f;
    public const float PET_TWOSTAGEADD_BEST = 2f;
    public const int PET_ONETOTWONEEDLEVEL = 40;
    public const int PET_TWOTOTHREENEEDLEVEL = 60;

    /// <summary>
    /// Strings parsed elsewhere with @, # and | separators; the field order must match that parser.
    /// </summary>
    public const string ORDER_CALL = "Stay@1|0.5#1|Down|True|efB1_062|0|1";
    public const string ORDER_CATCH = "Stay@3|1#1|Down|False|efB4_039|0|1.2@4|0";
    public const string ORDER_DEFEND = "Stay@1|0.5#1|Down|True|efB1_062|0|1";

    /// <summary>
    /// UI
    /// </summary>
    public const short UI_NPCTALK = 1;
    /// <summary>
    /// Shared message codes; values must stay unique across this list.
    /// </summary>
    public const short UI_UPDATE_ATTR = 2;
    public const short UI_UPDATE_EQUIP = 3;
    public const short UI_UPDATE_MONEY = 4;               // 更新货币数量
    public const short UI_UPDATE_TRADE = 5;               // 交易目标玩家的物品
    public const short UI_TRADE_LOCK = 6;                 // 交易锁定信息
    public const short SM_TRANSACTION_OPEN = 7;           // 打开交易界面
    public const short SM_TRANSACTION_CLOSE = 8;          // 关闭交易界面


    //首次进入游戏（新建角色）
    public static bool First = false;
    //引导关卡（非脚本）
    public static bool Guide_Level_Four = false;//新手引导进入四级升五级 

    /// <summary>
    /// 创建角色时，地图
    /// </summary>
    public const string Empty_AreaMap = "Map13";
}
