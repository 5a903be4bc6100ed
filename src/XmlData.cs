/*
 * Declares the shapes of configuration tables as nested types, with one static collection per
 * table, created empty when XmlData is first used. Most tables are dictionaries keyed by an int, a
 * byte or an enum; a few are plain lists, reached by position or by scanning. All entry types are
 * structs except s_funtionOpen, so a value read from a dictionary is a copy. Changing a scalar
 * field therefore takes a read, an edit and a store back, while lists and dictionaries inside an
 * entry are shared references that change in place. A default entry has null collections and zero
 * numbers.
 */
using UnityEngine;
using System.Collections.Generic;
using StateData;

public class XmlData 
{
	/// <summary>
	/// Item ids and counts are two separate lists, and nothing in the struct keeps their lengths
	/// equal. Setting bRecived on a stored award needs a copy, the edit, and then a store back
	/// under the same key.
	/// </summary>
	public  struct s_Award
	{
		public List<int> itemId;
		public List<int> itemNum;
		public int bindGold;
		public int bindMoney;
		public bool bRecived;
	}
	
	
	/// <summary>
	/// These three award tables share one entry shape. A missing key makes the indexer throw
	/// KeyNotFoundException, while TryGetValue yields a default s_Award whose lists are null.
	/// </summary>
	public static Dictionary<int,s_Award> onlineAward=new Dictionary<int, s_Award>();
	public static Dictionary<int,s_Award> activationAward =new Dictionary<int, s_Award>();
	public static Dictionary<int,s_Award> continuousLoginAward =new Dictionary<int, s_Award>();
	
	/// <summary>
	/// Every field is a float except maxStrengthenLevel. careerTemplate is keyed by ocType, so each
	/// career has at most one entry.
	/// </summary>
	public  struct s_careerTemplate
	{
		
		public float str;
		public float _int;
		public float con;
		public float spirit;
		public float dex;
		public float ocRatio;
		public int maxStrengthenLevel;

	}
	
	
	public static Dictionary<StateData.ocType,s_careerTemplate> careerTemplate=new Dictionary<StateData.ocType,s_careerTemplate>();
	
	/// <summary>
	/// Both fields are lists, which are reference types, so adding to them through a copied struct
	/// also changes the entry stored in the dictionary.
	/// </summary>
	public  struct s_attChange
	{
		
		public List<StateData.pAttribute> changeTarget;
		public List<float> targetCoe;
		
	}

	
	public static Dictionary<StateData.pAttribute,s_attChange> attChange=new Dictionary<StateData.pAttribute,s_attChange>();
	
	
	/// <summary>
	/// name and description are stored as ints rather than strings. The only int-to-string table in
	/// this class is language.
	/// </summary>
	public  struct s_itemTemplate
	{
		
		public StateData.Item_Btype typeB;
		public byte typeS;
		public StateData.Item_Ttype typeT;
		
		public int name;
		
		public int sell;
		public int buy;
		
		public StateData.Quality quality;
		public byte bind;
		
		public StateData.ocType useoc;
		/// <summary>
		/// uselevel is a byte, so a level requirement above 255 cannot be stored.
		/// </summary>
		public byte uselevel;
		public int accumulate;
		
		public int description;
		public string MA;
		public string ME;
		public string PR;
		
		public string icon;
		
		public string equipmentEffect;
		
		public bool battle;
		public ItemLimitType objectLimit;
		
		public int nEffectId;
		public int nMaxDurableValue;
		/// <summary>
		/// bMaxRepairFailCount is a byte, limited to values from 0 to 255.
		/// </summary>
		public byte bMaxRepairFailCount;
		
		/// <summary>
		/// attr is null in a default entry, so it needs a check before enumerating. skill is a
		/// single id-to-byte pair, (0, 0) by default.
		/// </summary>
		public Dictionary<StateData.pAttribute,int> attr;
		public KeyValuePair<int,byte> skill;
		public string effectValue;
		public int petid;
		
	}
	
	public static Dictionary<int,s_itemTemplate> itemTemplate=new Dictionary<int,s_itemTemplate>();
	
	
	/// <summary>
	/// roleTemplate and careerTemplate are both keyed by ocType but are separate dictionaries, so a
	/// key found in one is not guaranteed in the other.
	/// </summary>
	public  struct s_roleTemplate
	{
		
		public int name;
		
		public float ocRatio;//职业系数，计算基础属性的时候有用
		
		public string skillTree;//技能树名字；
		public string icon;
		public string half;
		public string prefab;
		public int nCommonAttack;//普通攻击ID;
		public string ocIcon;//职业icon;
		public string backIcon;
		public string nameIcon;
		public StateData.ocType exoc;//扩展职业;
		public int about;//头像页面 职业介绍;
	}

	
	
	public static Dictionary<StateData.ocType,s_roleTemplate> roleTemplate=new Dictionary<StateData.ocType,s_roleTemplate>();
	
	
	/// <summary>
	/// Monster entries are keyed by int in monsterTemplate. Per-level stats are kept apart in
	/// monsterBinTemplate under its own int key.
	/// </summary>
	public  struct s_monsterTemplate
	{
		
		public int name;
		public int monsterType;//1小怪 2野生妖怪 3boos;
		public bool canCatch;//是否可以捕捉 boos为false;
		
		public int species;//种族 1人族 2妖族 3精灵族 4巨魔族;
		public int element_land;//大地属性;
		public int element_water;//水属性;
		public int element_fire;//火属性
		public int element_air;//风属性加值;
		
		public float pAtkR;//基础物理攻击系数;
		public float mAtkR;//基础法术攻击系数;
		public float pDefR;//基础物理防御系数;
		public float mDefR;//基础法术防御系数;
		public float speedR;//基础速度系数;
		public float hpR;//基础生命系数;
		public float mpR;//基础魔法系数;
		
		public string prefab;
		public float volume;
	
		public int commonAttack;//普通攻击  - 技能id;
		public string icon;

		public int growType;//成长方式 - 字典;

		public int petTie;//宠物的根骨;
		public int warLevel;//好战等级;
		public int petFragment;
		public int fraExc;
		public Vector2 bhw;//纸娃娃显示的长和宽;
		
		public bool isRare;
		public PetFightType fightType;
		
		public byte rareRank;//稀有等级
	}

	
	public static Dictionary<int,s_monsterTemplate> monsterTemplate=new Dictionary<int,s_monsterTemplate>();

	
	
	public  struct s_monsterBinTemplate_Basic
	{
		public int hp;
		public int mp;
		
		public int pAtk;
		public int mAtk;
		public int pDef;
		public int mDef;
		
		public int speed;
	}
	
	/// <summary>
	/// level is looked up by the level number, not by position. Gaps are therefore allowed, and the
	/// indexer throws for a level that has no entry.
	/// </summary>
	public  struct s_monsterBinTemplate
	{
		public Dictionary<int,s_monsterBinTemplate_Basic> level;//key 等级 value基础数据
	}
	
	public static Dictionary<int,s_monsterBinTemplate> monsterBinTemplate=new Dictionary<int, s_monsterBinTemplate>();
	
	
	
	/// <summary>
	/// The six collection fields (gate, npc, collect, way, drop and monsterId) are null in a
	/// default entry. gate maps an int to a position, while gateTemplate is a separate table that
	/// gives a target map and position for each int key.
	/// </summary>
	public   struct s_mapTemplate
	{
		
		public StateData.MapType type;//场景类型 1练级 2城镇 3休闲;
		public int minLevel;//地图最低等级;
		public int maxLevel;//地图最高等级;
		public int name;
		public string infor;
		public string prefab;

		public Dictionary<int,Vector3> gate;//传送门 key-值为传送门的传送点id值，value传送门的位置;
		public List<XmlData.s_npcInfo> npc;//地图出现的NPC npc位置;
		public List<XmlData.s_collectInfo> collect;//地图内的採集物 位置;
		public List<Vector3> way;//路点;
		
		public string sBattleMap;
		public Vector2 worldPosition;//世界地图的坐标;
		public int nWorldTerrainScale;//世界地图坐标系和unity坐标的比例;
		public string sAreaName;//区域名字;
		public string sWorldAreaIcon;//区域图标;
		public string nSound;//正常声音;
		public string bSound;//战斗声音
		
		public List<int> drop;//普通掉落物品
		public List<int> monsterId;
	}

	
	
	public static Dictionary<int,s_mapTemplate> mapTemplate=new Dictionary<int, s_mapTemplate>();
	
	
	public  struct s_gateTemplate
	{
		public int targetMapId;
		public Vector3 targetPosition;
		public int infor;
	}

	
	public static Dictionary<int,s_gateTemplate> gateTemplate=new Dictionary<int,s_gateTemplate>();


	/// <summary>
	/// Four separate lists. abatement and MoneyType are bytes, so their values range from 0 to 255.
	/// </summary>
	public struct s_mallTemplate
	{
		public List<int> id;
		public List<int> price;
		public List<byte> abatement;
		public List<byte> MoneyType;//价格类型 元宝 灵玉;
	}
	
	
	public static Dictionary<int,s_mallTemplate> mallTemplate=new Dictionary<int,s_mallTemplate>();
	
	
	
	/// <summary>
	/// limitType and limitValue are separate lists, and the struct sets no rule that their lengths
	/// match.
	/// </summary>
	public  struct s_npcTemplate
	{
		
		public int name;
		public StateData.NpcType type;
		public int title;
		public string prefab;
		public string icon;
		public string bigicon;
		public int talk;
		public Vector2 bhw;

		public List<int> bindTask;
		public List<questLimitType> limitType;//商店跟任务限制类型;
		public List<int> limitValue;
	}
	
	public static Dictionary<int,s_npcTemplate> npcTemplate=new Dictionary<int,s_npcTemplate>();
	
	
	
	/// <summary>
	/// Apart from isActive, type, costType, icon and target, every field is a list, so a default
	/// entry holds eleven null lists.
	/// </summary>
	public   struct s_skillTemplate
	{
		
		public List<int> name;//不同阶段技能名字，去id去表里找
		public bool isActive;//是否是主动技能
		public StateData.skillType type;
		public List<StateData.Quality> quality;//技能品质
		public List<int> level;//技能等级
		public List<int> limitlevel;//学习技能需求的人物等级
		public Battle.hurtType costType;//消耗值类型 hp mp;
		public List<int> cost;//消耗值;
		public List<int> buffId;//buffid;
		public string icon;//技能图标名;
		public List<int> describe;//技能描述的阶段;
		public StateData.targetType target;
		public List<StateData.sRange> range;
		public List<StateData.sScope> scope;
		public List<string> flow;//技能流程;
		public List<int> levelexp;//技能升级经验;
	}

	
	
	public static Dictionary<int,s_skillTemplate> skillTemplate=new Dictionary<int,s_skillTemplate>();
	
	
	public   struct s_buffTemplate_Basic
	{
		
		public StateData.buffMode mode;
		public string flow;
		public int name;
		public string icon;
		
		public List<StateData.valueType> valueType;
		public List<StateData.pAttribute> attr;
		public List<int> attrValue;
	}
	
	/// <summary>
	/// Buff levels are a List, so a level is reached by zero-based position. Monster levels, by
	/// contrast, are dictionary keys.
	/// </summary>
	public  struct s_buffTemplate
	{
		public List<XmlData.s_buffTemplate_Basic> level;
	}
	
	public static Dictionary<int,s_buffTemplate> buffTemplate=new Dictionary<int,s_buffTemplate>();
	
	
	
	/// <summary>
	/// nowTurn is stored inside the template, so updating it on a dictionary value needs a read, a
	/// change and a store back.
	/// </summary>
	public  struct s_questTemplate
	{
		
		public byte liveType;
		public int time;
		public int nowTurn;
		public int maxTurn;
		public StateData.questType type;
		public StateData.questLabel label;
		public int name;
		public int about;//描述(任务列表界面的);
		public int startTalk;
		public int endTalk;
		public int middleTalk;
		public int beforeTrack;
		public int endTrack;
		
		public int startNpc;//NPC
		public int startNpcScene;//场景;
		public int endNpc;
		public int endNpcScene;
		public int money;
		public int exp;
		
		/// <summary>
		/// limit holds at most one value per questLimitType key.
		/// </summary>
		public Dictionary<StateData.questLimitType,int> limit;
		public List<XmlData.s_questTemplate_target> target;
		
		//task reward;类型 一次性奖励 计量(玩家选择) 概率
		public StateData.rewardType reward_Type;
		public List<int> reward_ID;
		/// <summary>
		/// reward_Count holds bytes, so counts run from 0 to 255. A larger value cast back to byte
		/// in unchecked code wraps around, for example 256 becomes 0.
		/// </summary>
		public List<byte> reward_Count;
		public List<StateData.Quality> reward_Quality;//物品品质;
	}
	
	/// <summary>
	/// now and max are bytes, so progress and targets stay within 0 to 255.
	/// </summary>
	public   struct s_questTemplate_target//任务目标;
	{
		public int scene;
		public int id;
		public byte now;
		public byte max;
	}

	
	public static Dictionary<int,s_questTemplate> questTemplate=new Dictionary<int,s_questTemplate>();
	
	/// <summary>
	/// 杂杂的xml里的东西
	/// </summary>
	
	public static Dictionary<int,string> language=new Dictionary<int, string>();
	
	
	public  struct s_shopTemplate
	{
		public byte bMoneyType;
		public int nGoodValue;
		public int nGoodId;
	}
	/// <summary>
	/// Each shop key maps to a list, so one key can carry several goods entries, kept in order.
	/// </summary>
	public static Dictionary<int,List<s_shopTemplate>> shop=new Dictionary<int, List<s_shopTemplate>>();

	
	public  struct s_skillLearnTemplate
	{
		public int nExpend;
		public byte bLimitLevel;
		public byte bLevel;
		public int nExp;
	}
	
	/// <summary>
	/// Like shop, each key holds an ordered list, so several learning steps can share one key.
	/// </summary>
	public static Dictionary<int,List<s_skillLearnTemplate>> skillLearnTemplate=new Dictionary<int, List<s_skillLearnTemplate>>();
	
	
	
	public   struct s_collectTemplate
	{
		public StateData.liveSKillSubType type;
		public float workRatio;
		public int level;
		public List<int> itemIDList;
	}
	
	public static Dictionary<int,s_collectTemplate> collectTemplate=new Dictionary<int, s_collectTemplate>();
	
	
	public   struct s_liveSkillTemplate
	{
		
		public StateData.liveSKillType type;
		public List<int> maxExp;
		public int name;
		public List<int> title;
		public List<int> limitLevel;
		public int ps;
		public int cost;
		public string icon;
	}

	
	/// <summary>
	/// This table is keyed by the sub-type enum, while the type field of each entry holds a
	/// liveSKillType.
	/// </summary>
	public static Dictionary<StateData.liveSKillSubType,s_liveSkillTemplate> liveSkillTemplate=new Dictionary<StateData.liveSKillSubType,s_liveSkillTemplate>();
	
	
	public   struct s_collectInfo
	{
		public int id;
		public Vector3 vec;
		public float range;
	}

	
	public struct s_npcInfo
	{
		public int id;
		public Vector3 vec;
		public int nRotate;
	}

	
	
	public   struct s_productionItemTemp
	{
		public StateData.liveSKillSubType type;
		public int level;
		public int outid;
		public int gold;
		/// <summary>
		/// up maps an int to a byte list. rid and num are separate lists whose lengths the struct
		/// does not tie together.
		/// </summary>
		public Dictionary<int,List<byte>> up;
		public List<int> rid;
		public List<byte> num;
	}
	
	public static Dictionary<int,s_productionItemTemp> productionItemTemp=new Dictionary<int,s_productionItemTemp>();
	
	
	
	public   struct s_equipmentQuality
	{
		public float basic;
		public float durable;
	}
	
	public static Dictionary<StateData.Quality,s_equipmentQuality> equipmentQuality=new Dictionary<StateData.Quality, s_equipmentQuality>();

	public static Dictionary<int,List<int>> questBaseAward=new Dictionary<int, List<int>>();
	
	
	public   struct s_systemNoticeTemplate
	{
		public byte level;
		public byte type;//播报类型;取表格 0 ,1跑马灯 2弹窗 3字幕
	}//系统通知模板;
	
	public static Dictionary<int,s_systemNoticeTemplate> systemNoticeTemplate=new Dictionary<int, s_systemNoticeTemplate>();
	
	
	
	public  struct s_announcementTemplate
	{
		public string about;//系统公告模板
	}
	
	/// <summary>
	/// This is a single static struct rather than a table, and about is null until it is assigned.
	/// </summary>
	public static s_announcementTemplate announcementTemplate;

	/// <summary>
	/// Two independent string lists; duplicates are allowed and insertion order is kept.
	/// </summary>
	public static List<string> SensitiveWords=new List<string>();
	public static List<string> SomeSensitiveWords=new List<string>();
	
	public struct s_decomposeTemplate
	{
		public int equipLevel;
		public StateData.Quality quality;
		public StateData.equipType type;
		
		public int baseItem;
		public int baseSize;
		
		public int extItem;
		public int extSize;
		public float extRatio;
	}
	/// <summary>
	/// decomposeTemplate has no key. Finding an entry means scanning for matching fields such as
	/// equipLevel, quality and type.
	/// </summary>
	public static List<s_decomposeTemplate> decomposeTemplate=new List<s_decomposeTemplate>();
	
	
	public   struct s_strengthenTemplate
	{
		public StateData.equipType equipmentParts;
		public int strengthenLevel;
		public float strengthenEffect;
		public int strengthenMoney;
		public int strengthenItem;
		public int itemNumber;
		public int maxFrequency;
		public float critPro;
	}
	/// <summary>
	/// strengthenTemplate is likewise a keyless list, scanned on fields such as equipmentParts and
	/// strengthenLevel.
	/// </summary>
	public static List<s_strengthenTemplate> strengthenTemplate=new List<s_strengthenTemplate>();
	
	
	public   struct s_propertiesRewardTemplates_Basic
	{
		public List<pAttribute> rewardProperties;
		public List<int> rewardValues;
	}
	
	public   struct s_propertiesRewardTemplates
	{
		public Dictionary<int,XmlData.s_propertiesRewardTemplates_Basic> condition;
	}
	
	public static Dictionary<StateData.strengthenRewardType,s_propertiesRewardTemplates> propertiesRewardTemplates=new Dictionary<StateData.strengthenRewardType, s_propertiesRewardTemplates>();
	
	/// <summary>
	/// expTemplate is reached by position only, and reading past the end throws
	/// ArgumentOutOfRangeException.
	/// </summary>
	public static List<int> expTemplate=new List<int>();
	
	
	public   struct s_petAdvance
	{
		public int ratio;
		public int costItem;
		public int costNum;
		public int costGold;
		public int level;
	}

	
	/// <summary>
	/// petExp is also reached by position only, with the same out-of-range behaviour.
	/// </summary>
	public static List<int> petExp=new List<int>();
	public static Dictionary<int, s_petAdvance> petAdvance=new Dictionary<int, s_petAdvance>();
	/// <summary>
	/// petAttChange reuses s_attChange but is a separate dictionary from attChange.
	/// </summary>
	public static Dictionary<pAttribute, s_attChange> petAttChange=new Dictionary<pAttribute, s_attChange>();
	
	
	public   struct s_petGridOpen_Basic
	{
		public byte status;
		public byte level_one;
		public int gold_one;
		
		public byte level_two;
		public int money_two;
		
		public byte level_three;
		public int item_three;
		public byte itemNum_three;
	}
	
	public   struct s_petGridOpen
	{
		public List<XmlData.s_petGridOpen_Basic> gridIndex;
	}

	
	/// <summary>
	/// There is one entry per grid type. Items inside gridIndex are reached by zero-based position.
	/// </summary>
	public static Dictionary<StateData.OpenGridType, s_petGridOpen> petGridOpen=new Dictionary<OpenGridType, s_petGridOpen>();

public   struct s_petTrain
	{
		public int baseExp;
		public byte baseCostType;
		public int baseCostValue;
		public int sthExp;
		public byte sthCostType;
		public int sthCostValue;
		public int cd;
	}
	
	public static Dictionary<int,s_petTrain> petTrain=new Dictionary<int, s_petTrain>();
	
	public   struct s_levelFix
	{
		public float hitFix;
		public float dodgeFix;
		public float criticalFix;
		public float tenacityFix;
	}
	
	/// <summary>
	/// levelFix maps an int to four float corrections.
	/// </summary>
	public static Dictionary<int,s_levelFix> levelFix=new Dictionary<int, s_levelFix>();
	
	public   struct s_promotePetQualityTemplate
	{
		public int itemID;
		public int num;
		public int money;
	}

	
	public static Dictionary<int,s_promotePetQualityTemplate> promotePetQualityTemplate=new Dictionary<int, s_promotePetQualityTemplate>();
	/// <summary>
	/// teamKey is a list of pairs, not a dictionary, so the same int key can appear more than once
	/// and order is kept.
	/// </summary>
	public static List<KeyValuePair<int,List<int>>> teamKey=new List<KeyValuePair<int, List<int>>>();
	
	
	public   struct s_extractConsume
	{
		
		public StateData.MoneyType type;
		public int value;
		public int itemID;
		public int itemNum;
	}
	
	public static List<s_extractConsume> extractConsume=new List<s_extractConsume>();
	/// <summary>
	/// guildUpTemplate is declared before its entry type, which C# allows because member order
	/// within a class does not matter.
	/// </summary>
	public static Dictionary<int,s_guildUpTemplate> guildUpTemplate=new Dictionary<int, s_guildUpTemplate>();
	
	public   struct s_guildUpTemplate
	{
		public int maxNum;
		public int level;
		public int cost;
	}

	
	public static List<string> guideTemplate=new List<string>();
	/// <summary>
	/// refreshQuality is keyed by the Quality enum, so each quality has at most one entry.
	/// </summary>
	public static Dictionary<StateData.Quality, s_refreshQuality> refreshQuality=new Dictionary<StateData.Quality, s_refreshQuality>();
	

	public   struct s_refreshQuality
	{
		public int itemID;
		public int num;
		public float HPoint;
	}
	
	
	/// <summary>
	/// limit holds one int per limitType key. reward is a list that is null in a default entry.
	/// </summary>
	public static Dictionary<int,s_honestRoadTemplate> honestRoadTemplate=new Dictionary<int, s_honestRoadTemplate>();
	

	public   struct s_honestRoadTemplate
	{
		public int id;
		public Dictionary<StateData.limitType,int> limit;
		public int mapId;
		public List<int> reward;
	}

	
	public static Dictionary<int,s_roleStatusTemplate> roleStatusTemplate=new Dictionary<int, s_roleStatusTemplate>();
	
	
	
	public   struct s_roleStatusTemplate
	{
		public int name;
		public int ps;
		public string icon;
	}
	
	public static Dictionary<int,s_mercenaryTemplate> mercenaryTemplate=new Dictionary<int, s_mercenaryTemplate>();
	

	public   struct s_mercenaryTemplate
	{
		
		public int Level;
		public StateData.ocType Job;
		public StateData.Quality quality;
		public int name;
		public string mode;
		public string bwh;
		public string headImg;
		public int employPrice;
		public int employTimes;
		
		public int maxHP;
		public int maxMp;
		public int pAtk;
		public int mAtk;
		public int pDef;
		public int mDef;
		public int speed;
		public string skill;
		public int combat;
		
	}
	
	public static Dictionary<int,s_mercenaryPetTemplate> mercenaryPetTemplate=new Dictionary<int, s_mercenaryPetTemplate>();
	
	
	public   struct s_mercenaryPetTemplate
	{
		public string skill;
	}
	
	
	public static Dictionary<int,s_treasureTemplate> treasureTemplate=new Dictionary<int, s_treasureTemplate>();
	

	public   struct s_treasureTemplate
	{
		public int name;
		public string prefab;//特效文件名字 无file
	}
	
	public static Dictionary<int, s_cycleQuestTemplate> cycleQuestTemplate = new Dictionary<int, s_cycleQuestTemplate>();
	

	/// <summary>
	/// The eight DateTime fields default to DateTime.MinValue when unset. NowCount lives in the
	/// template, so a change must be written back to the dictionary.
	/// </summary>
	public   struct s_cycleQuestTemplate
	{
		public int id;
		public int Type;
		public int Title;
		public string Label;
		public int Descirbe;
		public int DateDescribe;
		public int DateType;
		public int Lv;
		public int DailyLimit;
		public int NowCount;
		public System.DateTime StartDate;
		public System.DateTime EndDate;
		public System.DateTime StartTime1;
		public System.DateTime EndTime1;
		public System.DateTime StartTime2;
		public System.DateTime EndTime2;
		public System.DateTime StartTime3;
		public System.DateTime EndTime3;
		public List<int> RewardItem;
	}
	
	public static Dictionary<int, s_endlessChallenge> endlessChallenge = new Dictionary<int, s_endlessChallenge>();
	
	
	public   struct s_endlessChallenge
	{
		public int exp;
		public int gold;
	}
	
	/// <summary>
	/// Four separate name lists; the struct-free List keeps duplicates and order.
	/// </summary>
	public static List<string> firstName_Man=new List<string>();
	public static List<string> firstName_Woman=new List<string>();
	public static List<string> lastName_Woman=new List<string>();
	public static List<string> lastName_Man=new List<string>();


	
	/// <summary>
	/// s_funtionOpen is a class, not a struct. functionOpen stores references, so editing a
	/// looked-up entry changes it in place, and TryGetValue on a missing key gives null.
	/// </summary>
	public  class s_funtionOpen
	{
		public int conditionType;
		public int conditionValue;
		public int Relevance;
	}
	
	public static Dictionary<int,s_funtionOpen> functionOpen = new Dictionary<int, s_funtionOpen>();

	
	public struct s_materialCollectTemplate
	{
		public int itemID;
		public int num;
		/// <summary>
		/// exp is a long, unlike the int exp fields elsewhere in this class.
		/// </summary>
		public long exp;
	}
	
	public static Dictionary<int,s_materialCollectTemplate> materialCollectTemplate=new Dictionary<int,s_materialCollectTemplate>();
	
	
	
	public  struct s_moneyTreeTemplate
	{
		public MoneyType costType;
		public int costValue;
		public string icon;
		public int info;
	}
	
	
	public static Dictionary<int,s_moneyTreeTemplate> moneyTreeTemplate = new Dictionary<int, s_moneyTreeTemplate>();
	
	
	public   struct s_questionsTemplate
	{
		public int content;//问题;
		public int a;
		public int b;
		public int c;
		public int d;
		public int answer;
	}
	
	public static Dictionary<int,s_questionsTemplate> questionsTemplate=new Dictionary<int, s_questionsTemplate>();
	
	
	public   struct s_petBattleTemplate
	{
		public Dictionary<byte,byte> open;
	}
	
	/// <summary>
	/// Both the table key and the keys and values of open are bytes, so each holds at most 256
	/// distinct keys.
	/// </summary>
	public static Dictionary<byte,s_petBattleTemplate> petBattleTemplate=new Dictionary<byte, s_petBattleTemplate>();
	
	
	public   struct s_targetTemplate
	{
		public int name;
		public int about;
		public int targetCount;
		public List<int> rewardItemId;
		public List<int> rewardItemCount;
		public string icon;
	}
	
	public static Dictionary<int,s_targetTemplate> targetTemplate=new Dictionary<int, s_targetTemplate>();
	
	public struct s_checkin
	{
		public int genre;
		public int awardid;
		public int parameter;
	}

	/// <summary>
	/// checkin is keyed by byte, so it can hold at most 256 entries.
	/// </summary>
	public static Dictionary<byte, s_checkin> checkin=new Dictionary<byte, s_checkin>();
	
	public static Dictionary<int, int> petbookTemplate = new Dictionary<int, int>();
	
	public struct s_rankAddQua{
		public int lvlimit;
		public float attr;
		public int maxExp;
		
		public int itemID;
		public int itemNum;
		public int costGold;
	}
	
	/// <summary>
	/// rankAddQua is also byte-keyed and limited to 256 entries.
	/// </summary>
	public static Dictionary<byte,s_rankAddQua> rankAddQua = new Dictionary<byte, s_rankAddQua>();

	/// <summary>
	/// Holds base and per-level values for five attributes. skillID and skillLv are separate lists.
	/// </summary>
	public struct s_petTemplate
	{
		public float strBase;
		public float conBase;
		public float intBase;
		public float spiritBase;
		public float dexBase;
		
		public float strUpLevel;
		public float conUpLevel;
		public float intUpLevel;
		public float spiritUpLevel;
		public float dexUpLevel;
		
		public List<int> skillID;
		public List<int> skillLv;
		
		public int warLevel;
	}

	public static Dictionary<int, s_petTemplate> petTemplate = new Dictionary<int, s_petTemplate>();
	
	public struct s_petQuaTemplate
	{
		public Quality quality;
		public int qualitylv;
		public int maxExp;
		public float quaFix;
		public int expCost;
	}
	
	public static Dictionary<int, s_petQuaTemplate> petQuaTemplate = new Dictionary<int, s_petQuaTemplate>();
	
	public struct s_hangBasic
	{
		public int exp;
		public int maxtime;
		public int awardtime;
		public int doubleitem;
		public int fiveitemMaxCount;
	}

	/// <summary>
	/// hangBasic, hangAward and hangMap are separate int-keyed tables.
	/// </summary>
	public static Dictionary<int,s_hangBasic> hangBasic = new Dictionary<int, s_hangBasic>();
	
	public struct s_hangAward
	{
		public int leveldown;
		public int levelup;
		public int itemid;
	}

	public static Dictionary<int, s_hangAward> hangAward = new Dictionary<int, s_hangAward>();
	
	public struct s_hangMap
	{
		public int leveldown;
		public int levelup;
		/// <summary>
		/// mapid and underid are strings here, while map ids in other tables are ints.
		/// </summary>
		public string mapid;
		public string underid;
	}

	public static Dictionary<int, s_hangMap> hangMap = new Dictionary<int, s_hangMap>();
	
	public struct s_arenagrid
	{
		public int rankUp;
		public int rankDown;
		public int title;
	}

	/// <summary>
	/// arenagrid and arenas are keyless lists. Any lookup by rank means scanning entries and
	/// comparing rankUp and rankDown.
	/// </summary>
	public static List<s_arenagrid> arenagrid=new List<s_arenagrid>();
	
	public struct s_arenas
	{
		public int rankUp;
		public int rankDown;
		public int award;
	}

	public static List<s_arenas> arenas=new List<s_arenas>();
	
	public struct s_robottemplate
	{
		public int level;
		public int combat;
		public int mark;
		public ocType oc;
		/// <summary>
		/// name is a string here, unlike the int name fields elsewhere.
		/// </summary>
		public string name;
		public string pet;
	}

	public static Dictionary<int, s_robottemplate> robottemplate=new Dictionary<int, s_robottemplate>();
	
	/// <summary>
	/// arenasCD is a static int that starts at 0.
	/// </summary>
	public static int arenasCD;
	
	public struct s_parzeDrawTemplate
	{
		public int iBoxTypeId;	//宝箱类型ID
		public int iResetState;	//0.不重置、1.每天重置
		public int iBoxStrNameID;//宝箱名称ID
		public string strBoxIconName;	//宝箱图标名称
		public int iBoxMaxFreeTimes;//宝箱每天最大免费次数
		public int iBoxCostType;
		public int iBoxCostValue;
		public string strCostTypeIconName;
		public float fDiscount; // 打折
	}		
	
	/// <summary>
	/// Entries are keyed by int. iBoxTypeId is a separate field, so nothing in the struct forces it
	/// to equal its key.
	/// </summary>
	public static Dictionary<int,s_parzeDrawTemplate> parzeDrawTemplateDic = new Dictionary<int, s_parzeDrawTemplate>();	//配置字典
}
