namespace StateData
{
	// Values travel as single bytes in packets and XML attributes (the loader unboxes some of them
	// as byte), so every enum here is byte-based. Where several names stand for one state, the
	// later names are set equal to the member that the switches handle.

	/// <summary>
	/// Attribute codes of 2003 Attribute_Change.
	/// </summary>
	public enum attType : byte
	{
		HP = 1, HPMAX, MP, MPMAX, HPPOOL, MPPOOL, EXP, LEVEL, OC, BRAVEROAD, INFINITY, QUALITYID, QUALITYEXP, SUBLEVEL, SUBLEVELEXP
	}

	/// <summary>
	/// 6005 Battle_End: state 1 is followed by the rewards, so SUCCESS is 1.
	/// </summary>
	public enum BattleResultType : byte
	{
		INVALID, SUCCESS, FAIL, RUN
	}

	public enum buffMode : byte
	{
	}

	/// <summary>
	/// GameUICanDoMsg shows a row whose state is 2 (Enough) at full opacity.
	/// </summary>
	public enum CanDoMsgState : byte
	{
		ConditionError, UseError, Enough
	}

	/// <summary>
	/// 2100 reads a receiver only for channel 5, the private channel.
	/// </summary>
	public enum ChannelType : byte
	{
		All, World, Guild, Team, Locate, Private, System, Record
	}

	public enum EquipEnhance : byte
	{
	}

	/// <summary>
	/// Slots 1 to 7 can be strengthened (PlayerData presets them) and slot 1 is the weapon, the
	/// only slot that changes the model (2020). RolePanel shows slot n in Equip[n - 1] and
	/// CRYSTAL in Equip[7], one place down. Body is the coat, the slot the suit level starts from.
	/// </summary>
	public enum equipType : byte
	{
		EQUIP_NONE, WEAPON, COAT, HELMET, NECKLACE, RING, SHOE, WAISTBAND, CRYSTAL = 9, Body = COAT
	}

	public enum fighterType : byte
	{
		PLAYER = 1, PET, MONSTER, NPC, MERCENARYPET, ROBOT
	}

	public enum fsState : byte
	{
		MENU, TARGET, SKILL, ITEM, CALL
	}

	public enum fState : byte
	{
		WAIT, ROLEPART, PETPART, ROUNDFLOW, WAVE, END
	}

	/// <summary>
	/// Keys of the functionOpen table.
	/// </summary>
	public enum FunctionOfOpen : byte
	{
		EQUIPSTRENGTH = 1
	}

	/// <summary>
	/// DownloadManager, InstanceManager and DestroyManager switch on ROLE to QUEST; the other
	/// names are what callers queue for those kinds. MONSTER is 2: a model refresh carries the
	/// type as a byte and GameUIBaseInline takes 2 as a pet model.
	/// </summary>
	public enum gameType : byte
	{
		NONE, ROLE, MONSTER, NPC, MERCENARY, ROBOT, MAP, TREASURE, EQUIP, EFFECT, SOUND, TEXTURE, GATE, COLLECT, QUEST,
		PLAYER = ROLE, PLAYER_MAIN = ROLE, BOSS = NPC, HALFSTORY = NPC, BATTLE = NPC, WAR_SCENE = MAP, INSTANCE = MAP,
		BOOK = TREASURE, AVATAR = EQUIP, SpecialAffects = EFFECT, BACK = EFFECT, AUDIO = SOUND, SCENE = TEXTURE,
		Texture = TEXTURE, Icon = TEXTURE, AREA_MAP = TEXTURE, load = TEXTURE, PLAYER_HALF = TEXTURE, QUENPC = QUEST
	}

	public enum GuildJob : byte
	{
		HuiZhang = 1, FuHuiZhang, HuiYuan
	}

	/// <summary>
	/// The managers handle NONE to EMPLOY. A texture's state picks its slot: BIND the half-body
	/// portrait, EMPLOY the area map of the current scene, NORMAL the shared slot that raises
	/// Refresh_Texture. NONE plays an effect through SurprisePanel.
	/// </summary>
	public enum instanceState : byte
	{
		NONE, NORMAL, SHOW, BATTLE, BIND, EMPLOY,
		Each = NORMAL, Global = NORMAL, IMPORTANTE = NORMAL, area = NORMAL, FINISH = SHOW, NORMAL_2 = BATTLE,
		LOAD = BATTLE, GETAWAY = BATTLE, NOLOAD = BIND, MAP = EMPLOY, GUI = NONE
	}

	/// <summary>
	/// Item big types; the auction sub-type menus and the type names (-100000 - 100 * big - small)
	/// follow them: equipment has sub-types 1 to 9, the equipType values.
	/// </summary>
	public enum Item_Btype : byte
	{
		Equip = 1, Medicine, Materia, Gem, Quest, PetSkillBox
	}

	/// <summary>
	/// A missing tType is 0, "none".
	/// </summary>
	public enum Item_Ttype : byte
	{
		None, Food, Necklace, Ring, armor_Clothes, armor_Heaver, armor_Yellow, armor_Medium, _无_ = None
	}

	public enum leaveType : byte
	{
		downline = 1, gate, move
	}

	public enum limitType : byte
	{
	}

	/// <summary>
	/// 0 is the compound recipes everyone may make (GameUIProduction); the collect skills follow,
	/// named by GameUICollectPanel with key -132002 - n.
	/// </summary>
	public enum liveSKillSubType : byte
	{
		compound, herb, ore, wood, forge, alchemy, gem, clothes, shoe
	}

	public enum liveSKillType : byte
	{
		collect = 1, produce
	}

	/// <summary>
	/// 1 is read with the attachments still there.
	/// </summary>
	public enum MailState : byte
	{
		NEW, READED_GETED = 2
	}

	public enum MailType : byte
	{
		PRIVATE = 1, SYSTEM, GUILD
	}

	/// <summary>
	/// 0 is an ordinary map.
	/// </summary>
	public enum MapType : byte
	{
		Brave = 1, Under
	}

	/// <summary>
	/// The refresh kind of a ModRefresh message is the byte of the model's gameType.
	/// </summary>
	public enum MODRefresh : byte
	{
		PetModel = (byte)gameType.MONSTER
	}

	/// <summary>
	/// None (0) searches every currency at the auction; 1 is gold and 2 money as in the pay box;
	/// PrizeDrawDataMgr has a message for each of 1 to 4.
	/// </summary>
	public enum MoneyType : byte
	{
		None, Gold, Money, BindGold, BindMoney, Honor
	}

	/// <summary>
	/// Avatar owner ids that are no role id.
	/// </summary>
	public enum myID
	{
		SHOW = -1
	}

	public enum noticeLink : byte
	{
		Normal = 1, Color, Location, NPC, Num, Map, AutoMap, Treasure
	}

	public enum noticeType : byte
	{
		Chat = 1, Message, System
	}

	public enum NpcType : byte
	{
		NORMAL = 1, SHOP, STORAGE, MAIL, MEDICINE, LIVESKILL, UNION, GATE, ENEMY, COLLECT, TRIGGER, INFINITY
	}

	/// <summary>
	/// Classes in four schools of six: warrior 6-11, mage 12-17, gunner 18-23, priest 24-29 (the
	/// ranges of GameUIProduction and GetOcColor, the auction's n * 6 + 5). A new role is the
	/// school's second class (7, 13, 19, 25: CreatePanel's preview effects) and is sent as oc - 1.
	/// NONE, the root of every exoc chain, is also the any-class value _有_. GUNNER to SUPERBREAKER
	/// get female names.
	/// </summary>
	public enum ocType : byte
	{
		NONE, _有_ = NONE,
		_龙_ = 6, PRIMARYWARRIOR, APPRENTICESOLDIER, _兔_ = 11,
		_大枭_ = 12, ENCHANTER, MAGICAPPRENTICE, _白沙_ = 17,
		_鬼魅_ = 18, GUNNER = 18, PRIMARY, FIEARMS, _巨蜂_ = 23,
		_女王_ = 24, JUNIORMINISTER, APPRENTICE, _荆棘_ = 29, SUPERBREAKER = 29
	}

	public enum OpenGridType : byte
	{
		Pet = 1, PetSkill, PetStorage, PetTrain
	}

	/// <summary>
	/// Names of the Animator parameters.
	/// </summary>
	public enum pAct : byte
	{
		Idle, Run, Fight, Hit, FallDown, Speak, Show1
	}

	/// <summary>
	/// LBTool builds the stat tables under the _d names; the panels read them under their own
	/// names, set equal here. 11 and 12 are the maximum hp and mp (the role panels read them by
	/// number).
	/// </summary>
	public enum pAttribute : byte
	{
		_dStr = 1, _dCon, _dInt, _dSpi, _dDex, _dPhysicHit, _dPhysicDodge, _dCriticalT, _dCriticalTToughen, _dDef,
		_dHp, MAXMP, _dAttPhysic, _dAttMagic, _dDefPhy, _dDefMag, _dSpeed, _dHit, _dDodge, _dCritical, _dToughen,
		_dUpStrPercent, _dUpConPercent, _dUpIntPercent, _dUpSpiPercent, _dUpDexPercent, _dUpPAttPercent, _dUpMAttPercent,
		_dUpPdefPercent, _dUpMdefPercent, _dUpHpPercent, _dUpDefPercent, _dUpSpeedPercent,
		LANDELEMENT, WATERELEMENT, FIREELEMENT, AIRELEMENT,
		FIGHT, UNARMCLOSE, STRIKE, CON_FLUN, CON_AIR, CON_HEAL, CON_ASSAULT, CON_MANIPU, BODY_STR, STRENGTH_APT,
		AGILITY_APT, PHY_BLOCK, MAGIC_BLOCK, SPIRIT_MAX, CRIT_PHY_POINT, CRIT_MAGIC_POINT, PHY_HURT_POINT, MAGIC_HURT_POINT,
		STR = _dStr, str = _dStr, CON = _dCon, VIT = _dCon, vital = _dCon, INT = _dInt, _INT = _dInt, INTELLECT = _dInt,
		SPIRIT = _dSpi, DEX = _dDex, dex = _dDex, AGILITY = _dDex, HP = _dHp, MAXHP = _dHp, HPMax = _dHp, MP = MAXMP,
		ATTACK = _dAttPhysic, Attack = _dAttPhysic, MAG_ATT = _dAttMagic, DEF = _dDefPhy, def = _dDefPhy,
		MAG_DEF = _dDefMag, mDef = _dDefMag, DEFENSE = _dDef, Defence = _dDef, SPEED = _dSpeed, Speed = _dSpeed,
		HIT_RATE = _dHit, Hit = _dHit, hit = _dHit, DODGE_RATE = _dDodge, Dodge = _dDodge, CRIT_RATE = _dCritical,
		crit = _dCritical, ANGRY_PROTESTS_RATE = _dToughen,
		EARTH = LANDELEMENT, WATER = WATERELEMENT, FIRE = FIREELEMENT, GRASS = AIRELEMENT
	}

	public enum PetElement : byte
	{
		Land = 1, Water, Fire, Wind
	}

	public enum PetFightType : byte
	{
		Fight = 1, Defense
	}

	public enum petState : byte
	{
		READY = 1, FIGHT, ASSIST, SLEEP
	}

	public enum pState : byte
	{
		NORMAL, GATE, WAIT, TEAMWAIT, FIGHT, COLLECT, TASKCOLLECT, AUTOMOVE
	}

	/// <summary>
	/// 1 to 5 from white to orange: the auction's quality menu and the quality names
	/// (-135025 - quality) count them so.
	/// </summary>
	public enum Quality : byte
	{
		NONE, WHITE, GREEN, BLUE, PURPLE, ORANGE
	}

	/// <summary>
	/// The label's name is key -91100 - label (UIDataShare lists main -91101 to mercenary -91112).
	/// </summary>
	public enum questLabel : byte
	{
		main = 1, activity, branch, oc, master, love, race, daily, transfer, turn, escort, mercenary, wanted
	}

	public enum questLimitType : byte
	{
		level = 1, item, L_MINILEVEL = level
	}

	/// <summary>
	/// 0 is a quest under way: 2060 sends it as WAITING (progress follows), the panels read it as
	/// DOING, ACCEPT, ONGOING or NONE, and GetQuestList and MainPanel take 0 as accepted. A cycle
	/// quest offered by 2061 is added as receive, one that can be taken.
	/// </summary>
	public enum questState : byte
	{
		WAITING, CANDO, COMPLETE, FAIL, FINISH, AUTOFINISH, RECEIVED, COMPLETEOVERTIME, RECEIVEDOVERTIME, NEEDREPEATE01, DELETE,
		NONE = WAITING, DOING = WAITING, ACCEPT = WAITING, ONGOING = WAITING, receive = CANDO, CANCOMPLETE = COMPLETE
	}

	public enum questType : byte
	{
		talk = 1, npcTalk, kill, killBoss, killCollect, item, itemCollect, questCollect, trigger, skill, intensify,
		EquipBore, EquipInlay, PetCatch, PetTrain, PetStrengthen, PetSkillLearn, PlayerReachLv, PlayerSkillReachLv,
		WinBattleCanFinish, WinBattleCanRecive
	}

	/// <summary>
	/// A friend online (12002, 12003) is OK.
	/// </summary>
	public enum requestType : byte
	{
		CANCEL, OK
	}

	/// <summary>
	/// NoChoose is a quest with no reward to pick.
	/// </summary>
	public enum rewardType : byte
	{
		None, All, One, AutoAll, AutoOne, NoChoose = None
	}

	public enum Sex : byte
	{
		Man, Woman
	}

	/// <summary>
	/// The mall tabs are Hot to Gem, tab n showing mallTemplate group n.
	/// </summary>
	public enum ShopType : byte
	{
		Hot = 1, Medicine, Equip, Box, Gem, NpcShop, VipShop, HonorShop
	}

	public enum skillType : byte
	{
		EARTH = 1, WATER, FIRE, AIR
	}

	/// <summary>
	/// Spaces of 2020 Item_Bag.
	/// </summary>
	public enum spaceType : byte
	{
		EQUIP = 1, BAG, BAGTASK, STORAGE, MAIL, QUERY
	}

	public enum sRange : byte
	{
	}

	public enum sScope : byte
	{
	}

	public enum strengthenRewardType : byte
	{
		Strengthen_All = 1, Suit
	}

	/// <summary>
	/// 10801 keeps only PART (under way) and OVER (reached, reward not taken) targets.
	/// </summary>
	public enum TargetSystemState : byte
	{
		PART = 1, OVER, YiWanCheng, JinXingZhong = PART, WeiLingJiang = OVER
	}

	public enum targetType : byte
	{
		ENEMY = 1
	}

	public enum TeamLeave : byte
	{
		Leave = 1, KickOut
	}

	public enum TeamPermission : byte
	{
		KickOut = 1, Appoint, Dissolve, InList
	}

	public enum TeamState : byte
	{
		Follow = 1, Hook, Downline
	}

	/// <summary>
	/// GameUITips shows the buttons Back to Get; the other panels ask for them under their own
	/// names. 0 (None) shows none.
	/// </summary>
	public enum TipsButtonType : byte
	{
		None, Back, Add, Split, Equip, Use, Drop, Look, UnEquip, Decompose, Store, Get,
		Sell, Supit, lock_, HideAll, Item, Make, Source, QueDing, View,
		none = None, Cancel = Back, Close = Back, Exit = Back, Wear = Equip, TakeOff = UnEquip, cancelTakeOff = UnEquip,
		Discard = Drop, WithdrawItem = Get, SingleSell = Sell
	}

	public enum TrainState : byte
	{
		Lock, Empty, Exist
	}

	public enum TransactionStateType : byte
	{
	}

	public enum treasureState : byte
	{
		Show = 1, Protect, Opened, Kill
	}

	public enum valueType : byte
	{
	}
}
