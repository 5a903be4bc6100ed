using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NetData {
    /// <summary>
    /// Error codes fit in a short to match the wire format. Some entries are success results, such
    /// as CREATE_SESSION_OK, DELETE_PLAYER_OK and AUCTION_BUY_OK, so a nonzero value does not
    /// always mean failure. 0 means an unknown error.
    /// </summary>
    public enum Error : short {
        UNKNOWN_ERROR = 0x0,
        CREATE_SESSION_OK = 1,
        CREATE_SESSION_FAIL = 2,
        /// <summary>
        /// 404 is also used as the server message code SM_ACCOUNT_REPLACE.
        /// </summary>
        ACCOUNT_REPLACE = 404,
        NO_PLAYER_ERROR = 1003, //没有角色存在 
        INSERT_PLAYER_DB_ERROR = 1004,
        THE_SAME_NAME_ERROR = 1005,
        NOPLAYER_ERROR = 1006,
        NOMAP_ERROR = 1007,
        DELETE_PLAYER_OK = 1008,
        DELETE_PLAYER_FAIL = 1009,
        MOVE = 1010,
        LEVEL_LACK = 1011,
        STATUS_ERROR = 1014,

        //---BAG---
        BAG_SIZE = 1201, //背包容量超上限出错
        ITEM_NO = 1202, //物品不存在错误
        ITEM_NO_USE = 1203, //物品不可使用
        ITEM_SPLIT_NUM = 1210, //拆分数量错误
        ITEM_CANNOT_DISCARD = 1211, //物品不可丢弃
        ITEM_MOVE_STROAGE = 1215, //仓库未开启
        ITEM_MERGE_NO = 1220, //物品不能合并
        ITEM_MERGE_NULL = 1221, //物品为空，无法合并
        ITEM_TARGET = 1250,

        //精灵
        PETBAR_SIZE = 1301,

        UPQUALITY_FAIL = 1315,
        //---quest---
        QUEST_SIZE = 1400,
        QUEST_RECEIVE = 1401,
        QUEST_DELETE = 1402,
        QUEST_FINISH = 1403,


        NPC_NO_EXIST = 1500, //没有该NPC
        NPC_NO_VISIBLE = 1501, //该NPC不可见
        NPC_TYPE = 1502, //NPC类型错误

        //---GATE---
        GATE_ERROR = 1600, //传送门错误
        GATE_NO = 1601, //传送门不存在
        GATE_RANGE = 1602, //您没有走到传送门处
        GATE_TRANSPORT = 1603, //传送失败
        /// <summary>
        /// GATE_DUPLICATE has the same "transport failed" text as GATE_TRANSPORT but is a different
        /// code, so the two must be handled separately.
        /// </summary>
        GATE_DUPLICATE = 1604, //传送失败


        BUY_ITEM_ERROR = 1700,

        TEAM_NO = 1800,  //组队的队伍不存在
        TEAM_MAX_SIZE = 1801,  //队伍人数已满
        TEAM_PERMISSION = 1802,  //您不在此队伍或者您没有此队伍的权限
        TEAM_REQUEST = 1803,  //您已发送组队申请
        TEAM_INVITE = 1804,  //您已发送组队邀请

        LIVESKILL_LEARN = 1900,  //该生活技能已学习
        LIVESKILL_NONE = 1901,  //该生活技能没有学习
        LIVESKILL_LEVEL = 1902,  //生活技能等级不足
        LIVESKILL_PRODUCTION_ITEM_NONE = 1903,  //生活技能生产物品不存在


        EQUIPMENT_JD = 2000,  //该装备已经鉴定
        EQUIPMENT_MATERIAL_FEW = 2001,  //强化材料不够
        EQUIPMENT_ENHANCE_MAX = 2002,  //已经强化最大级数
        EQUIPMENT_NO_STONE = 2003,  //该物品不是宝石
        EQUIPMENT_DECOMPOSE_MATERIAL = 2004,  //不能分解此材料
        EQUIPMENT_MAX_GROOVE = 2005,  //装备开槽已满
        EQUIPMENT_REMOVE_STONE = 2006,  //没有该装备类型卸除宝石
        EQUIPMENT_GROOVE_OK = 2009,
        EQUIPMENT_GROOVE_FAIL = 2010,

        MAP_ERROR = 2100,
        COLLECT_CHALLENGE = 2200,


        SKILL_LARN_NONE = 2300, //技能没学习
        SKILL_LEVEL_NONE = 2301, //技能无法升级
        SKILL_LEAPFROG_ERROR = 2302, //技能跳级技能错误
        //---MAIL---
        MAIL_RECEIVER_NONEXIST = 2400, //没有该收件人
        MAIL_ID_NONEXIST = 2402, //没有该ID邮件
        MAIL_RECEIVED = 2403, //该邮件已收取
        MAIL_DEL_HASATTACHMENT = 2404, //邮件有附件，不能删除

        FRIEND_MAX_SIZE = 2500,  //好友数量已经最大
        FRIEND_ALREADY_EXIST = 2501,  //该玩家已经是自己好友
        INVITER_FRIEND_MAX_SIZE = 2502,  //玩家好友数量已经最大

        AUCTION_SELL_FULL = 2908,
        AUCTION_BUY_BUYED = 2909,
        AUCTION_BUY_OK = 3005,

        // The names that Server_Error tests, on the codes above that they stand for.
        ReinforceSucceed = EQUIPMENT_GROOVE_OK,
        ReinforceFail = EQUIPMENT_GROOVE_FAIL,
        IdentifySucceed = EQUIPMENT_JD,
        PetEvolutionFail = UPQUALITY_FAIL,
        AuctionPriceError = AUCTION_SELL_FULL,
        AuctionSearchError = AUCTION_BUY_BUYED,
        AuctionNotExit = AUCTION_BUY_OK,
        Replace = ACCOUNT_REPLACE,
        NoChat = 1100 //禁言: none of the codes above; 1100 is free between the player and bag codes
    }

    /// <summary>
    /// Client-to-server message codes are short, so every value must stay within -32768..32767.
    /// Several codes reuse numbers from other groups: CM_FRIEND_REQUEST 11001 equals SM_CHEST_INFO,
    /// CM_CHECKIN_INDEX 1601 equals Error.GATE_NO. A code only means something together with its
    /// direction.
    /// </summary>
    public const short
        #region Client To Server Protocol
        CM_SEVER_LOGIN = 101,
        /// <summary>
        /// 游戏登录信息 C->S
        /// </summary>
        //玩家协议
        CM_SEVER_LOGINSEVER = 1001,

        CM_SEVER_DELETE = 1002, //删除角色 C->S+

        CM_SEVER_CREATE = 1003, //创建角色 C->S

        CM_SEVER_PLAY = 1004, //玩家登录 C->S

        CM_PLAYER_LEVELUP = 1005,   //玩家升级 C->S+

        CM_ATTRIBUTE_ASKSHOWINFOR = 1006,   //查看玩家信息 C->S+


        //---MOVE---
        CM_LOGIC_MOVE = 1011, //移动 C->S

        CM_TRANSFER_MAP = 1012, //切换地图 C->S

        CM_LOAD_FINISH = 1013, //进图完毕  C->S

        CM_HEARTBEAT = 1014, //心跳 

        CM_TRANSFER_NPC = 1015,  //NPC 传送 S->C

        CM_NPC_GATE = 1016,  //传送门 0->C

        //玩家背包协议
        CM_ITEM_USE = 1020, //使用物品 C->S+

        CM_ITEM_MOVE = 1030, //物品移动 C->S+

        CM_ITEM_SPILT = 1035, //物品拆分 C->S+

        CM_REMOVE_ITEM = 1036, //自动重置背包 C->S+

        CM_ITEM_TIDY = 1038, //整理物品 C->S

        CM_QUERY_ITEM = 1040,  //装备查询 0->C

        CM_OTHERPLAYER_INFO = 1041,  //查看他人信息 0->C

        CM_BUY_ITEM = 1050,  //购买物品 0->S

        CM_SELL_ITEM = 1051,  //卖出物品  0->S

        //玩家任务协议 
        CM_QUEST_RECEIVE = 1060, //任务接取 C->S

        CM_QUEST_FINISH = 1061, //提交任务 C->S

        CM_QUEST_DELETE = 1062, //任务删除 C->S

        CM_QUEST_SET = 1063, //自动寻路 C->S

        CM_QUEST_TRACK = 1064, //副本传送 C->S

        CM_QUEST_WAYFINDING = 1065,  //自动化寻路循环 C->S

        CM_QUEST_COLLECT = 1080,

        CM_REWARDQUEST_STAR = 1090, //获取星级悬赏任务列表

        CM_MERQUEST_RECEIVEAWARD = 1091, //悬赏任务接取和领取奖励用的

        CM_MERQUEST_REFRESH = 1092,  //随机启用中的悬赏任务

        CM_MERQUEST_NOWFINISH = 1094,  //快速完成悬赏任务

        //玩家聊天
        CM_CHAT = 1100, //聊天信息 C->S

        CM_PRIVATE_CHAT = 1101, //私聊协议 C->S

        CM_QUEST_ARENAGR = 1102,  //竞技场验证精灵是否满足要求,发送精灵协议前

        CM_QUEST_ARENAGRPET = 1103,  //进入竞技场前发送精灵协议

        CM_QUEST_REWARD = 1104,  //领取竞技场1次奖励

        //生活技能协议
        CM_PLARYER_LEARNLIVESKILL = 1300,  //学习生活技能 C->S

        CM_COLLECT_ASK = 1301,  //采集请求 C->S

        CM_COLLECT_CANCEL = 1302,  //采集取消 C->S

        CM_PRODUCTION = 1303,  //生产开始 C->S

        CM_COLLECT_DONE = 1304,  //采集结束 C->S

        CM_SYTHETIC_GEM = 1305,  //宝石合成 C->S

        CM_PLARYER_FORGETLIVESKILL = 1306, //放弃生活技能 C->S

        //装备相关协议
        CM_EQUIP_IDENTIFY = 1400,  //装备鉴定 0->S

        CM_EQUIP_ENHANCE = 1401,  //装备强化 C->S

        CM_EQUIP_DECOMPOSE = 1402,  //装备分解 0->S

        CM_EQUIP_GROOVE = 1403,  //装备开槽 0->S

        CM_EQUIP_MOSAICSTONE = 1404,  //镶嵌宝石 0->S

        CM_EQUIP_CANCELSTONE = 1405,  //取消宝石 0->S

        CM_REPAIREQUIPMENT = 1406,

        CM_ALLREPAIREQUIPMENT = 1407,

        //交易相关
        CM_REQUEST_TRANSACTION = 1500,   // 请求交易

        CM_RESPONSE_TRANSACTION = 1501,   // 交易应答

        CM_T_ADD_ITEM = 1502,   // 添加道具

        CM_T_REMOVE_ITEM = 1503,   // 取消道具

        CM_TRANSACTION_MONEY = 1504,   // 交易金钱

        CM_TRANSACTION_STATUS = 1505,   // 交易状态


        //精灵协议C->S
        CM_OPEN_GRID = 3008, //开启栏位

        CM_PET_SKILL_LEARN = 3009,  //精灵技能学习 C->S

        CM_PET_EXTRACTSKILL = 3010, //精灵技能提取 C->S
        CM_PET_EXTRACTSKILL_RESULT = 3011,

        CM_PET_TRAINLIST = 3012,  //精灵培养信息请求 C->S

        CM_PET_TRAINQUICK = 3013,  //精灵快速培育 C->S

        CM_PET_UPQUALITY = 3016,    //精灵升值

        //PVP房间
        CM_REQUEST_NORMALPVPROOM = 5003,  //发起战斗

        CM_NORMALPVPROOM_RESPONSE = 5004,  //应答战斗请求

        CM_REQUEST_FORCEPVPROOM = 5006,  //发起武艺比试

        //存档功能命令
        CM_ATTRIBUTE_TEST = 7001,    //测试

        CM_ATTRIBUTE_ADDEXP = 7002,

        CM_REQUEST_FIGHT = 5005,

        CM_PLARYER_LEARNSKILL = 5501, //角色学习技能 0->S协议号无时间

        CM_PET_LEARNSKILL = 5502, //精灵学习技能 0->S协议号无时间
        //仇人列表名剑大会)
        CM_ENEMY_UPDATE = 7003,  //刷新仇人列表


        //GM命令
        CM_GM_ADDITEM = 7004,  //GM使用增加道具的协议 C->S 
        //邮件协议
        CM_MAIL_SEND = 9001, //发送邮件

        CM_MAIL_LIST = 9002, //右键查看邮件列表

        CM_MAIL_VIEW = 9003, //点击邮件查看邮件内容

        CM_MAIL_DEL = 9004, //删除邮件

        CM_MAIL_REC = 9005; //收取邮件内的附件
    //Friends
    public const short
        CM_FRIEND_REQUEST = 11001,  //邀请他人为好友 C->S 
        CM_FRIEND_RESPONSE = 11002,  //是否同意他人的好友请求 C->S
        CM_FRIEND_LIST = 11003,  //获取好友列表 C->S
        CM_FRIEND_DEL = 11004;  //删除好友 C->S
    //仙盟协议
    public const short
        CM_GUILD_CREAT = 15001,
        CM_GUILD_VIEW = 15002, //仙盟内部
        CM_GUILD_OPERATION = 15003,
        CM_GUILD_APPLY_RESULT = 15006,
        CM_GUILD_FIX_NOTICE = 15007,
        CM_GUILD_KICK = 15008,
        CM_GUILD_UPDOWN = 15009,
        CM_GUILD_INVITE = 15013,
        CM_GUILD_INVITE_RESULT = 15014;
    //每日奖励
    public const short
        CM_DAILY_REWARD = 17001;

    //拍卖行
    public const short
        CM_AUCTION_SELL = 19001,  //出售
        CM_AUCTION_BUY = 19002,  //购买
        CM_AUCTION_SEARCH = 19003,  //搜索
        CM_AUCTION_CANELBUY = 19006,  //取消购买申请
        CM_AUCTION_SELLLIST = 19007;  //交易列表
    //兰斯克雷特
    public const short
        CM_LANSQUENET_LIST = 23001,
        CM_LANSQUENET_CHANGE = 23002,
        CM_LANSQUENET_REFRESH = 23003;

    //邮寄铁匠铺
    public const short
        CM_EXCHANGE_LIST = 31001,
        CM_EXCHANGE_GET = 31002;

    //摇钱树
    public const short
        CM_MONEYTREE_GET = 10101,   //摇钱
        CM_MONEYTREE_STATE = 10102;   //状态信息

    //敬请期待
    public const short
        CM_QUESTION_INFO = 10301,
        CM_QUESTION_SELECT = 10302;

    //签到系统
    public const short
        CM_CHECKIN_INDEX = 1601,
        CM_CHECKIN_GET = 1602;

    public const short
        //开服七日活动
        CM_TARGET_REWARD = 10701;

    #endregion

    #region Server To Client Protocol
    /// <summary>
    /// Server-to-client codes. SM_EQUIPEMENT_BROAD and SM_ITEM_EQUIP are both 2021, and
    /// SM_ACCOUNT_REPLACE matches Error.ACCOUNT_REPLACE at 404, so a switch on these constants
    /// cannot include both duplicates as case labels.
    /// </summary>
    public const short
        SM_SEVER_LOGIN = 102, //管理员信息
        SM_ACCOUNT_REPLACE = 404, //topLogin/登录

        SM_SEVER_ERROR = 2001, //返回服务器提示信息 S->C

        SM_SEVER_PLAYERLIST = 2002,//玩家

        //逻辑相关
        SM_LOGIC_MAP = 2009, //地图信息

        SM_LOGIC_ROLEENTER = 2010, //角色进图

        SM_LOGIC_ROLEMOVE = 2011, //角色移动

        SM_LOGIC_ROLELEAVE = 2012, //角色离开



        /*S->C*/
        SM_ATTRIBUTE_CHANGE = 2003,  //角色属性基准变更

        SM_ATTRIBUTE_PLAYER = 2004,  //其他角色属性

        SM_ATTRIBUTE_LIMIT = 2005,

        SM_ATTRIBUTE_SHOWINFO = 2006,   //查看玩家的基本信息
        /*属性更新*/
        SM_ATTRIBUTE_STATE = 6020,   //战斗属性更新

        SM_PLAYER_NAME_ID = 2014,   //通过ID获取昵称 S->C

        SM_PLAYER_STATE = 2015,

        SM_ADD_TOTALEXP = 2017,   //总经验信息

        SM_EQUIPEMENT_BROAD = 2021,   //装备查询


        //属性
        SM_ATTRIBUTE_MONEY = 2050, //钱更新

        //角色背包
        SM_ITEM_BAG = 2020, //物品全拷秒 S->C

        SM_ITEM_EQUIP = 2021, //装备协议 S->C
        SM_STATUS_COUNTDOWN = 2022,   //玩家临时状态的时间信息S->C
        //角色任务协议
        SM_QUEST_INFO = 2060, //任务信息 1次 S->C

        SM_QUEST_LIVE = 2061, //任务状态更新

        SM_REWARDQUEST_STAR = 2062,   //悬赏任务的列表 S->C+

        //聊天协议
        SM_CHAT = 2100, //聊天信息 

        SM_SELL_SUCCEED = 2018,

        SM_PLAYER_LIVESKILL = 2300,  //玩家生活技能协议S->C

        SM_PLAYER_COLLECT = 2301,  //玩家采集协议 S->C

        SM_EQUIPMENT_ENHANCE = 2402,  //装备强化结果 S->C

        SM_TRANSACTION = 2500, //交易请求

        SM_REQUEST_TRANSACTION = 2501, //交易请求

        SM_TARGET_INFO = 10801, //目标brief S->C

        //精灵协议 S->C
        SM_OPEN_GRID = 4008, //开启栏位

        //竞技场
        SM_REQUEST_NORMALPVPROOM = 6006,

        SM_PLAYER_SKILLLIST = 6501, //角色技能列表 S->C

        SM_PET_SKILLLIST = 6502, //精灵技能列表 S->C

        SM_MAIL_LIST = 10002, //邮件列表 S->C 不发送json

        SM_MAIL_VIEW = 10003, //查看邮件 S->C 发送json

        SM_MAIL_REC = 10004, //领取附件 S->C

        SM_MAIL_SEND_SUCCESS = 10005,  //发送邮件成功返回提示

        SM_MAIL_SEND = 10001;   ///发送邮件返回
    //Friends
    public const short
        SM_FRIEND_REQUEST = 12001,  //好友请求 S->C 
        SM_FRIEND_LINESTATE = 12002,  //更新好友在线状态 S->C
        SM_FRIEND_LIST = 12003;  //好友列表 S->C 

    //仙盟
    public const short
        SM_GUILD_VIEW = 16001, //仙盟信息
        SM_GUILD_NOTICE = 16002, //仙盟公告
        SM_GUILD_LIST = 16003, //仙盟列表
        SM_GUILD_REQUEST_LIST = 16005, //未处理的申请
        SM_GUILD_EVENT_LIST = 16012, //仙盟驿记
        SM_GUILD_INVITE_BROADCAST = 16014,
        SM_GUILD_MEMBER_LIST = 16016; //成员信息

    //精灵
    public const short
        SM_PET_LIST = 4001, //精灵列表信息 S->C

        SM_UPDATE_PETSTAT = 4002, //更新精灵属性 S->C

        SM_PET_BLOOD = 4004, //精灵血统信息 S->C

        SM_PET_TRAINBAG = 4005, //精灵培养背包信息 S->C

        SM_PET_SKILLUPDATE = 4006, //精灵技能更新 S->C

        SM_PETFRAGMENT_LIST = 4010;   //精灵碎片信息 S->C

    //每日奖励
    public const short
        SM_DAILY_REWARD = 18001;
    //拍卖行
    public const short
        SM_AUCTION_LIST = 20001;
    //兰斯克雷特
    public const short
        SM_LANSQUENET_LIST = 24001;
    //邮寄铁匠铺
    public const short
        SM_EXCHANGE_REFRESH = 32001;

    //摇钱树
    public const short
        SM_MONEYTREE_STATE = 10201,   //摇钱前的状态信息
        SM_MONEYTREE_RESULT = 10202;   //折算结果
    //敬请期待
    public const short
        SM_QUESTION_INFO = 10401,
        SM_QUESTION_SELECT = 10402;

    //签到系统
    public const short
        SM_CHECKIN_INDEX = 1701;

    //挂机奖励/金币
    public const short
        SM_HANGUP_INFOR = 10601,
        CM_HANGUP = 10501,  //挂机金币
        CM_HANGUP_REWARD = 10502,  //领取挂机经验
        CM_MULEXP_STATUS = 10503;  //领取骡子经验  

    //精灵
    public const short
        //精灵协议S->C
        CM_PET_STATE = 3001,  //精灵属性信息 0->S

        CM_PET_SKILL_PICK = 3002,  //精灵技能领悟 0->S

        CM_PET_QUALITYUP = 3003,  //精灵晋级请求 0->S

        CM_PET_QUALITYUP_RESULT = 3004,  //精灵晋级结果 0->S

        CM_PET_ADVANCED = 3005,  //精灵升级 0->S协议号无时间

        CM_PET_BLOOD = 3006,  //精灵血统上升  0->S

        CM_PET_TRAIN = 3007,  //精灵确认协议 C -> S

        CM_FRAGMENT_COMPOSE = 3017;   //精灵碎片合成 C->S

    //战斗
    public const short
        //战斗命令
        CM_BATTLE_ORDER = 5001,  //0->S  战斗时候的命令

        CM_BATTLE_ASKROUND = 5002,  //0->S  战斗中第一次发送

        SM_BATTLE_ROUND = 6002,  //战斗回合通知S->0

        SM_BATTLE_FLOW = 6003,  //战斗命令流程S->0

        SM_BATTLE_START = 6004,  //战斗开始S->0

        SM_BATTLE_END = 6005,  //战斗结束S->0

        CM_REOUEST_CHANGEPOS = 5007,  //战斗阵型调换 0->S

        CM_EXIT_BATTLEROMM = 5008,  //战斗结束退出 0->S

        SM_BATTLE_QUOTATION = 6007,  //竞技场双方战斗力的信息

        SM_BATTLE_MEMBER_CHANGE = 6008,  //战斗人员变化的信息

        CM_START_ENDLESSCHANGELL = 5009,   //0->SC

        SM_ENDLESSCHALLENGE_REWARD = 6009,   //C->S

        CM_START_ARENA = 5010;   //开始竞技场

    //组队
    public const short
    CM_TEAM_REQUEST = 1200,

    CM_TEAM_APPLY = 1201,

    CM_TEAM_INVITE = 1202,

    CM_TEAM_INVITE_RESPONSE = 1203,

    CM_TEAM_LEAVE = 1204,

    CM_TEAM_PERMISSION = 1205,

    CM_TEAM_SEARCH = 1207,

    CM_TEAM_CREATE = 1208,

    CM_TEAM_SEACH_DETAIL = 1209,

    CM_TEAM_CHANGE_LEADER_RESULT = 1211,

    CM_TEAM_HOOK = 1212,

    CM_TEAM_CHOOSE_RESULT = 1213,

    CM_TEAM_BACK = 1214,

    CM_TEAM_BACKAPPLY = 1215,


    SM_TEAM_INVITE = 2201,

    SM_TEAM_INFO = 2202,

    SM_TEAM_APPLY_ADD = 2203,

    SM_TEAM_SEACH_RESULT = 2204,

    SM_TEAM_SEACH_DETAIL = 2205,

    SM_TEAM_CHANGE_LEADER_INFO = 2206,

    SM_TEAM_LEAVE = 2207,

    SM_TEAM_MOVE = 2208,

    SM_TEAM_OTHERINFO = 2209,

    SM_TEAM_CHOOSE_RESULT = 2210,

    SM_TEAM_STATE_CHANGE = 2211,

    SM_TEAM_ASKBACK = 2212,

    SM_TEAM_REFUSEBACK = 2213;
    //诚意之路
    public const short
        CM_QUEST_HONESTROAD = 21001,
        CM_QUEST_HONESTREWARD = 21002,
        CM_QUIT_HONESTROAD = 21003,
        CM_HONESTROAD_KILLRANK = 21004,
        SM_HONESTROAD_LIST = 22001,
        SM_HONESTROAD_DROPSIZE = 22002,
        SM_DROP_RESULT = 22003,
        SM_KILLRANK_RESULT = 22004;

    //开启宝藏
    public const short
        CM_TREASURE_OPEN = 25001,
        CM_ACTIVITY_LIST = 29001,
        SM_ACTIVITY_LIST = 30001;

    /// <summary>
    /// SM_TREASURE_STATE 26001 sits outside the treasure group above, but it is still a
    /// server-to-client code.
    /// </summary>
    public const short
        SM_TREASURE_STATE = 26001,
        CM_SYSTEM_TIME = 27001,
        SM_SYSTEM_TIME = 28001;

    /// <summary>
    /// SM_CHEST_INFO and SM_CHEST_REWARD share the values of CM_FRIEND_REQUEST and
    /// CM_FRIEND_RESPONSE; they are told apart only by direction.
    /// </summary>
    public const short
        CM_TRACK_CHEST = 10901,
        SM_CHEST_INFO = 11001,
        SM_CHEST_REWARD = 11002;

    public const short
        SM_ARENA_INFO = 2150,
        SM_ARENA_LIST = 2151,
        SM_ARENA_PETLIST = 2152;
    #endregion

    /// <summary>
    /// These static tables are shared by all code and live as long as the process. They are never
    /// cleared here, so switching maps or characters needs explicit cleanup elsewhere to drop stale
    /// entities.
    /// </summary>
    public static PlayerData player = new PlayerData();
    /// <summary>
    /// Other players, keyed by an int ID. The bare indexer throws for unknown IDs, so use
    /// TryGetValue when a player may have left the map.
    /// </summary>
    public static Dictionary<int, PlayerSData> PD = new Dictionary<int, PlayerSData>(); //其他玩家数据
    public static Dictionary<int, MonsterData> MD = new Dictionary<int, MonsterData>(); //怪物数据
    public static Dictionary<int, NpcData> ND = new Dictionary<int, NpcData>(); //NPC数据
    public static Dictionary<int, TreasureData> RD = new Dictionary<int, TreasureData>(); //宝藏数据
    public static Dictionary<int, FNpcData> FD = new Dictionary<int, FNpcData>(); //宝藏猎人数据(在非猎人图创建)
    public static Dictionary<int, List<int>> TD = new Dictionary<int, List<int>>(); //宝藏猎人数据(在非猎人图创建)
    /// <summary>
    /// A single shared instance reused for every "view player" lookup; each query overwrites the
    /// one before.
    /// </summary>
    public static PlayerSData ShowPD = new PlayerSData(); //用来查询目标玩家信息
}
public class PlayerData {
    public int roleID = 0;
    public int sceneID = 0;
    public StateData.pState state;
    public string name;
    public StateData.ocType oc;
    public int titleid = 0;
    public byte level = 1;
    public int exp = 0;
    public int gold = 0;
    public int bindGlod = 0;
    public int money = 0;
    public int bindMoney = 0;
    public int pace = 0;
    public int popularity = 0;
    public int baglimit = 0;
    public int storagelimit = 0;
    public int petlimit = 0;
    public float hp;
    public float mp;
    public float hpPool;
    public float mpPool;
    public int BattlePower = 0;
    public int honor = 0;
    public int petID; //携带精灵的ID号
    /// <summary>
    /// 0 means the player is in no team; any nonzero value is a team ID.
    /// </summary>
    public int teamID; //队伍ID，0代表无队
    public int teamPoint;   //队伍点数
    public List<int> teamMember = new List<int>();
    public bool teamOpen = false; //是否开启组队
    public int teamKey1; //第一次随机
    public int teamKey2; //第二次随机 
    public Dictionary<int, TeamDetail> teamDetails = new Dictionary<int, TeamDetail>();
    public byte braveMAX; //行走模式
    public byte InfinityCount;
    public byte battleSite; //战斗位置
    /// <summary>
    /// Keyed by battle position index rather than team ID. It starts as null, not an empty
    /// dictionary, so check it before using it.
    /// </summary>
    public Dictionary<byte, FighterData> teamBattle;  //发送posIndex不发送teamid
    public StateData.Battle_Award battleAward;
    public GuildData guild = new GuildData();
    public int nPKPlayerId = 0; //PK的对象
    public int nTransactionPlayerId = 0;
    public StateData.pTransaction MyTransactionInfo;
    public StateData.pTransaction OtherTransactionInfo;
    public byte tStatus = 0;
    public bool CanMove = false;
    public int onlineTime = 0; //在线时长

    public ChatBarManager chatBarManager = new ChatBarManager();  //聊天栏相关

    //公会磕磕碰碰
    public Dictionary<int, GuildData> GuildList = new Dictionary<int, GuildData>();    //工会数据
    public Dictionary<int, StateData.gGuildRequest> GuildAskList = new Dictionary<int, StateData.gGuildRequest>();   //公会的申请纪录
    /// <summary>
    /// Each entry pairs a long key with the event text. As a list it keeps arrival order and allows
    /// duplicates.
    /// </summary>
    public List<KeyValuePair<long, string>> GuildEventList = new List<KeyValuePair<long, string>>();   //公会的仙盟驿记
    public Dictionary<int, StateData.gGuildMember> GuildMemberList = new Dictionary<int, StateData.gGuildMember>(); //工会的成员信息
    public List<StateData.pChooseList> TeamChooseList = new List<StateData.pChooseList>();   //组队中角色选择的信息
    /// <summary>
    /// Maps a buff ID to its remaining time.
    /// </summary>
    public Dictionary<int, int> BuffList = new Dictionary<int, int>();    //buff信息的纪录，ID+时间
    public List<int> saveIntoTeam = new List<int>();

    public Dictionary<StateData.pAttribute, float> basicAttribute = new Dictionary<StateData.pAttribute, float>(); //角色属性总
    public Dictionary<StateData.equipType, StateData.pBag> equip = new Dictionary<StateData.equipType, StateData.pBag>(); //装备列表
    public Dictionary<short, StateData.pBag> bag = new Dictionary<short, StateData.pBag>(); //包裹列表
    public Dictionary<short, StateData.pBag> bagTask = new Dictionary<short, StateData.pBag>(); //任务包裹列表
    public Dictionary<short, StateData.pBag> storage = new Dictionary<short, StateData.pBag>(); //仓库列表
    public List<StateData.pBag> mail = new List<StateData.pBag>(); //邮箱列表
    public List<int> pet = new List<int>(); //精灵列表
    public Dictionary<int, StateData.questState> quest = new Dictionary<int, StateData.questState>(); //任务列表
    public Dictionary<int, byte> skill = new Dictionary<int, byte>();  //技能列表

    public UnityEngine.Transform statePrefab;  
    public Dictionary<int, StateData.pFriend> friend = new Dictionary<int, StateData.pFriend>(); //好友宏
    public List<string> noSayList = new List<string>(); //屏蔽列表
    public List<MailData> mailList = new List<MailData>(); //邮件列表
    public Dictionary<StateData.equipType, StateData.pStrengthenDate> strengthenList = new Dictionary<StateData.equipType, StateData.pStrengthenDate>(); //自动强化信息
    public Dictionary<StateData.equipType, StateData.pStrengthenDate> strengthenHistoryList = new Dictionary<StateData.equipType, StateData.pStrengthenDate>(); //强化历史记录
    public Dictionary<int, StateData.pTrainInfo> trainList = new Dictionary<int, StateData.pTrainInfo>(); //精灵培养列表
    public StateData.pLiveSkill collectSkill; //采集技能
    public StateData.pLiveSkill produceSkill; //制作技能

    public Transform frame;
    public Transform mod;
    public Vector3 lastPosition;
    public bool isMove = false;

    //竞技场
    public List<StateData.LansquenetListItem> lansquenetList = new List<StateData.LansquenetListItem>();   //竞技场排行列表
    public List<StateData.LansquenetListItem> lansquenetMyList = new List<StateData.LansquenetListItem>(); //竞技场的我的紧邻列表
    /// <summary>
    /// -1 means no answer has come back yet; 0 means wrong and 1 means correct.
    /// </summary>
    public int questionAnswerResult = -1;   //我的答题结果0代表错误1代表正确

    /// <summary>
    /// An untyped Hashtable, so every read needs a cast and a key check.
    /// </summary>
    public Hashtable moneyTree = new Hashtable();   //摇钱树信息

    //精灵
    public Dictionary<int, int> petPartsList = new Dictionary<int, int>();  //精灵碎片数

    /// <summary>
    /// Both check-in flags start as true, which reads as "already claimed" until the server says
    /// otherwise.
    /// </summary>
    public bool isPTGet = true; //签到普通是否领取
    public bool isVIPGet = true;  //签到VIP是否领取

    public Dictionary<int, StateData.pTargetSystem> targetSystemList = new Dictionary<int, StateData.pTargetSystem>();  //目标列表系统


    //问答活动
    public byte questionIndex;
    public int questionID;
    public byte questionMaxNum;
    public byte questionRightNum;
    public long questionAllExp;
    public long questionAllGold;
    public byte questionHelpNum;


    //签到
    public int signInDay;


    public bool haveNewMail;

    /// <summary>
    /// Builds a fresh local player state. The static NetData.player is created once when the class
    /// is first used.
    /// </summary>
    public PlayerData() {
        // Equipment slots 1 through 7 are preset in both strengthening dictionaries, so lookups by
        // those equipType values succeed before the server sends any data. Slot 0 and anything
        // above 7 are not added, so indexing them throws KeyNotFoundException.
        for (int i = 1; i <= 7; i++) {
            strengthenList.Add((StateData.equipType)((byte)i), new StateData.pStrengthenDate());
            strengthenHistoryList.Add((StateData.equipType)((byte)i), new StateData.pStrengthenDate());
        }
        // onlineTime already starts at 0 from its field initializer; a new PlayerData always
        // begins with no recorded online time.
        onlineTime = 0;
    }

    #region GetQuestList 获取已接任务
    /// <summary>
    /// Returns a new list of quest IDs from the quest dictionary whose state matches nState. An
    /// empty quest dictionary gives an empty list, never null.
    /// </summary>
    public List<int> GetQuestList(StateData.questState nState) {
        List<int> nList = new List<int>();
        foreach (int key in quest.Keys) {
            // Status value 0 is treated as "accepted": it also collects quests already in
            // COMPLETE, so callers asking for that status get both in-progress and completed
            // quests. Any other status matches exactly.
            if ((byte)nState == 0) {
                if (quest[key] == nState || quest[key] == StateData.questState.COMPLETE)
                    nList.Add(key);
            } else if (quest[key] == nState)
                nList.Add(key);
        }
        return nList;
    }
    #endregion

    #region SetQuestTrace 设置追踪任务
    /// <summary>
    /// Only the quest ID is sent to the server; the type argument is not used, so the tracking
    /// choice depends entirely on the server's reply.
    /// </summary>
    public void SetQuestTrace(int nQuestId, StateData.questState type) {
        NetWorkManager.Send_Quest_Track(nQuestId);
    }
    #endregion

    /// <summary>
    /// Per-member team snapshot stored in PlayerData.teamDetails, keyed by an int member ID.
    /// </summary>
    public class TeamDetail {
        public StateData.ocType oc; //职业类型
        public StateData.TeamState state; //战斗队伍的状态
        public string name; //名称
        public byte level;
        public int hp;
        public int hpMax;
        public int mp;
        public int mpMax;
        public int mapID;  //地图信息
        public Vector3 pos; //对方的位置
        public int petID; //精灵ID
        public Transform mod;
        public int power; //战力
    }
}
public class PlayerSData {
    public StateData.pState state;
    /// <summary>
    /// "???" is shown as the name until the real one arrives; level 0 likewise marks data that has
    /// not been filled in.
    /// </summary>
    public string name = "???";
    public StateData.ocType oc;
    public byte level = 0;
    public int titleid = 0;
    public int petID; //携带精灵的ID号
    public int hp;
    public int mp;
    /// <summary>
    /// As in PlayerData, 0 means the player is in no team.
    /// </summary>
    public int teamID; //队伍ID，0代表无队
    public int teamPoint;
    public int nMapId;    //解密的时候只能看到自己的
    public int roleID; //通过这个在测试解密
    public Dictionary<StateData.pAttribute, float> basicAttribute = new Dictionary<StateData.pAttribute, float>(); //角色属性总
    public Dictionary<StateData.equipType, StateData.pBag> equip = new Dictionary<StateData.equipType, StateData.pBag>(); //装备列表
    public Transform frame;
    public Transform mod;
    public Vector3 lastPosition;
    public bool isMove = false;
    public Transform statePrefab;
}
public class NpcData {
    public StateData.npcState state;  //NPC状态
    public int npcid; //NPCID
    public bool isMove = false; //是否移动
    public Vector3 lastPosition; //上一次的位置
    public float rotation;

    public Transform frame;
    public Transform mod;
    public Transform quest;

    /// <summary>
    /// Not initialized, so it is null until assigned; check it before reading.
    /// </summary>
    public Dictionary<int, StateData.questState> questList; //任务状态信息（接取和完成）
}
