/*
 * Builds the UI for each loaded scene and carries a static message bus between game code and
 * panels. When a level loads, a root prefab is cloned and its first child is kept as the camera
 * transform. The registered handlers are then dropped, and one panel prefab is cloned for each
 * name in the enum chosen for that level. Each enum value is the panel's depth and sets its z.
 * AddEvent binds handlers to an event, AddMessage queues messages from anywhere, and Update
 * delivers the queue in order each frame. LateUpdate then shows a shared background just behind
 * the highest-depth open tracked panel.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


public class UIManager : MonoBehaviour {
    /// <summary>
    /// Local z distance between adjacent depths: depth d sits at z = (1 - d) * 200, so depth 1 is
    /// at 0 and depth 12 is at -2200.
    /// </summary>
    public const float LayerInterval = 200;
    /// <summary>
    /// Root prefab cloned on each level load. It needs at least one child, because child 0 is both
    /// the panel parent and the camera transform.
    /// </summary>
    public Transform UIPrefab;
    Transform UIRoot;
    /// <summary>
    /// This is child 0 of the cloned root, which is also the parent of every panel, so its children
    /// are the panels that ColseAll walks.
    /// </summary>
    public static Transform UIMainCamera;

    #region Event 事件

    /// <summary>
    /// Keys of the handler pool, carried in a Message as msgID. Names that share a value share one
    /// pool entry.
    /// </summary>
    public enum UIEvent : short
    {
        None = 0,
        //通用
        RefreshTime = 1,        //刷新时间 内容为s
        Suprise = 2,            //惊喜活动界面

        Create_RoleList = 3,    //请求角色列表 发给服务器
        ServerList = 4,         //请求服务器列表

        NpcShop_Open = 5,
        CloseAll = 6,           //关闭所有
        OpenSaveAll = 7,        //打开之前关闭的所有界面

        Refresh_PackageInfo = 8,        //背包变化
        Refresh_PackageMoney = 9,       //钱变化

        ChatBar = 10,       //聊天显示

        Tips = 11,            //提示框
        Charactor_Open = 12,  //打开人物界面
        Refresh_CharactorEquip = 13,  //人物界面刷新
        Refresh_CharactorInfo = 14,  //人物界面刷新
        Refresh_CharacterAttribute = 15,

        Pet = 16,       //宠物界面
        Pet_State = 17,       //宠物状态
        Pet_Refresh = 18,       //宠物界面刷新
        Pet_RefreshPetSkill = 19,
        Pet_RefreshSkillList = 20,
        Pet_RefreshPetData = 21,
        Pet_RefreshPetQuality = 22,
        Pet_RefreshPetUpQuality = 23,
        Pet_RefreshPetBlood = 24,
        Pet_RefreshPetRandomSkill = 25,
        Pet_RefreshPetTrainList = 26,
        Pet_UpQualityFail = 27,
        Pet_PartsRefresh = 28,

        Refresh_Skill = 29,  // 技能列表刷新

        Friend_MessageBox = 30,
        Refresh_FriendInfo = 31,

        Team_RefreshList = 32,
        Team_ChangeLeaderInfo = 33,

        //主界面
        Team_ChangeLeader = 34,
        Team_ChangeState = 35,

        TeamList_Search = 36,
        TeamList_Detail = 37,

        TeamChoose_Choose = 38,
        TeamChoose_Result = 39,

        //主界面
        Team_WaitAskBox_Open = 40,
        Team_WaitAskBox_Close = 41,

        Collect_Start = 42,

        Role_Refresh = 43,
        FastUse_Refresh = 44,
        Limit_Refresh = 45,

        MainView_TeamInvite = 46,
        MainView_Request_Normal_PVP_Room = 47,

        TaskView_RefreshList = 48,

        Battle_Reward_Open = 49,
        Battle_Init_Fighters_Info = 50,
        Battle_Add_Fighters_Info = 51,
        Battle_Remove_Fighters_Info = 52,

        Tip_MessageBox = 53,

        Production = 54,

        MailSmall = 55,
        Mail_Full = 56,
        MailList_Refresh = 57,
        MailList_Info = 58,
        Mail_Send = 59,

        SystemNotice = 60,
        SystemGetItem = 61,

        LookCharactor_Open = 62,
        Refresh_LookCharacterEquip = 63,

        Intensify_Result = 64,

        Refresh_Texture = 65,

        Login_Result = 66,

        Pay = 67,
        YYYUPDATER_FINISH = 68,

        EquipEnhanceRefresh = 69,

        ModRefresh = 70,

        AddName = 71,

        OnlineTimeReward_Refresh = 72,
        ContinuesLoginReward_Refresh = 73,

        CodeReward_Refresh = 74,

        ConnectOver = 75,

        Store_Sell_Succeed = 76,

        Account_Replace = 77,
        Account_DownLine = 78,

        Package_Storage_Refresh=79,

        GuildList_Refresh = 80,
        Guild_MemberRefresh = 81,
        Guild_EventRefresh = 82,
        Guild_AskRefresh = 83,
        Guild_Info = 84,
        Guild_Message = 85,
        Guild_Invite = 86,
        
        Auction_SearchList = 87,
        Auction_SearchOldList = 88,
        Auction_MyList = 89,
        Auction_Buy_Ok = 90,

        WantedTask_Rank_Refresh = 91,
        WantedTask_State_Refresh = 92,

        Instance_RecordLevel_Refresh = 93,

        Guide_Judge = 94,

        Lottery_Open = 95,
        Lottery_Award_Recive = 96,

        InstanceReward_UpdateTeamReward = 97,

        MainView_LevelupRecheck = 98,

        Instance_Rank_Refresh = 99,

        Lansquenet_GetList = 100,
        Lansquenet_GetMyList = 101,

        CanDoMsg_Check = 102,

        Activity_List_Refresh = 103,
        PlayerLevelChange = 104,

        ExchangeRefresh = 105,

        MoneyTreeState = 106,
        MoneyTreeResult = 107,

        QuestionRefresh = 108,
        QuestionAnswerRefresh = 109,

        HangRefresh = 110,

        CheckInRefresh = 111,

        ArenaMyRefresh = 112,
        ArenaRankRefresh = 113,
        ArenaInfoRefresh = 114,
        PrizeDraw_BoxBaseMsgInfo = 115,
        PrizeDraw_BoxRewardMsgInfo = 116,

        TargetSystemRefresh = 117,
        /// <summary>
        /// Because of this alias, handlers added under either name run for messages sent under
        /// either name.
        /// </summary>
        ShowHeadInfo = SystemGetItem,  // LBTool.ShowHeadInfo: the same floating notice as SystemGetItem

    }

    #endregion

    /// <summary>
    /// Every handler receives the whole Message, and its msgID selects the pool entry.
    /// </summary>
    public delegate void eventHandler(Message msg);

    //事件池
    static Dictionary<UIEvent, eventHandler> EventPool = new Dictionary<UIEvent, eventHandler>();
    /// <summary>
    /// FIFO queue filled by AddMessage and drained by Update. Unlike EventPool it is not cleared on
    /// level load, so messages queued before a load reach handlers registered after it.
    /// </summary>
    static List<Message> EventList = new List<Message>();
    //增加 事件
    public static void AddEvent(UIEvent e, eventHandler eh)
    {
        // The first handler creates the entry and later ones are combined into a multicast
        // delegate. Adding the same handler twice makes it run twice per message.
        if (EventPool.ContainsKey(e))
        {
            EventPool[e] += eh;
        }
        else
        {
            EventPool.Add(e, eh);
        }
    }
    //消除事件
    public static void RemoveEvent(UIEvent e, eventHandler eh)
    {
        if (EventPool.ContainsKey(e))
        {
            // Subtraction removes one instance of the handler. When the last one is removed, the
            // entry stays with a null value, which Update checks for. Unknown events are ignored.
            EventPool[e] -= eh;
        }
    }

    //增加消息
    public static void AddMessage(UIEvent e, int a = 0, int b = 0, object c = null)
    {
        // Nothing is dispatched here. The message waits for the next Update, so a handler
        // registered later in the same frame still receives it.
        Message m = new Message(e, a, b, c);
        EventList.Add(m);
    }


    //游戏界面名称
    enum GameUI : byte
    {
        /// <summary>
        /// Each name must match a prefab under Resources/Panel, and its value is the panel's depth.
        /// Enum.GetNames lists every alias, so each name sharing a value (many share 12) is loaded
        /// as its own panel at the same z.
        /// </summary>
        NamePanel = 0,      //取名
        MainPanel = 1,      //主面板
        /// <summary>
        /// Same depth as MainPanel (1), so it never brings up the background.
        /// </summary>
        NewBattlePanel=1,
        NewNpcPanel = 10,   //NPC
        ChatPanel=12,       //聊天 
        StorePanel = 12,    //店铺
        GuildPanel = 12,    //公会
        StoragePanel = 12,  //仓库
        RolePanel = 12,     //角色
        RoleInfoPanel = 12, //角色信息 (the avatar's and the menu's character window)
        AuctionPanel=12,    //拍卖行
        MailPanel = 12,     //邮箱
        IntensifyPanel=12,  //强化
        MallPanel=12,       //商场
        TaskViewPanel = 12, //任务
        PetPanel = 12,      //宠物
        FriendPanel = 12,   //好友
        TeamPanel = 12,     //组队
        InstancePanel=12,   //副本  
        ProductionPanel = 12,   //生活技能
        OnlineTimeRewardPanel = 12, //在线礼包 7天登陆礼包
        WantedTaskPanel = 10,

        NewFixPanel = 13,      //装备修理
        //大界面 主界面上的
        NameMenuPanel = 13,     //名字菜单面板
        NewFixAllPanel=14,      //全部装备修理
        LiveSkillLearn=14,       //生活技能学习
        
        NewBattleRewardPanel=20,//战斗结束列表
        
        MapNavPanel = 30,       //地图导航界面
        //大界面  进入战斗需关闭

        
        ChooseMenuPanel = 59,   //选项菜单GameMenu

        //一直存在
        TipsPanel = 60,         //系统提示
        SkillTipsPanel = 61,    //技能tips
      

        //弹框
        RewardPanel = 99,       //奖励面板    //其他面板才会弹出。
        MessageBoxPanel = 100,  //提示对话框
        
        //战斗完毕后
        ShowGetItemPanel = 119, //获得物品面板
        
        SurprisePanel=120,      //惊喜活动时间面板

        GuidePanel = 121,       //新手引导界面
        
        /// <summary>
        /// Depth 200 gives z = (1 - 200) * 200 = -39800. It is in IgnoreMask, so it never moves the
        /// background.
        /// </summary>
        TexturePanel = 200,     //纹理显示界面
       
        //其他界面
        SettingPanel = 12,      //设置界面
        LotteryPanel=12,        //抽奖界面
        InstanceRewardPanel=12, //副本完成统计面板
        MercenaryQuestPanel=12, //雇佣兵面版
        CanDoMsgPanel=12,
        ActivityPanel = 12, //活动
        ExchangePanel=8,    //汇率兑换
        MoneyTreePanel=12,  //摇钱树
        QuestionPanel=12,   //答题
        HangPanel=12,       //点击箱子活动挂机
        SignInPanel=12,     //每日签到
        ArenaPanel=12,      //竞技场
        TargetSystemPanel=12, //特惠
        PrizeDrawPanel=12,     //幸运抽奖
        PetMapPanel=12,     //宠物地图
        ShopPanel=16,       //商场
        ActivationCodePanel=12, //激活码
    }
    //登录界面名称
    enum LoginUI : byte
    {
        /// <summary>
        /// All three login panels share depth 1 and never show the background. SettingPanel (2) and
        /// MessageBoxPanel (3) do show it.
        /// </summary>
        LoginPanel = 1,    //登录面板
        CreatePanel = 1,    
        ServerPanel = 1,

        SettingPanel = 2,      //设置界面

        MessageBoxPanel = 3,   //提示对话框
        
        //战斗完毕后
        ShowGetItemPanel = 119, //获得物品面板
    }

    //资源加载界面名称
    enum LoadUI : byte
    {
        TexturePanel = 0,   //纹理图层
        LoadPanel=1,        //加载界面
    }



    //加载界面
    void OnLevelWasLoaded(int level)
    {
        // A new root is cloned on every load. Its child 0 becomes both the camera reference and
        // the parent for the panels created below.
        Transform tf = GameObject.Instantiate(UIPrefab) as Transform;
        
        this.UIRoot = tf;
        UIMainCamera = tf.GetChild(0);
        // Handlers from the previous scene are dropped here, so handlers must register after this
        // runs.
        EventPool.Clear();

        // Only these level values build panels. For any other value only the root is created.
        switch (level)
        {
            //登录
            case 1:
                InstanceUI(typeof(LoginUI));
                break;
            
            //资源加载界面
            case 2:
                InstanceUI(typeof(LoadUI));
                break;

            //游戏主界面
            case -1:
                // These are registered after the Clear above and before the panels are created.
                AddEvent(UIEvent.OpenSaveAll, OpenSaveAll);
                AddEvent(UIEvent.CloseAll, ColseAll);
                
                InstanceUI(typeof(GameUI));
                break;
        }
    }



    /// <summary>
    /// Maps each tracked panel clone to its enum depth. The active state and depth of these panels
    /// decide where the background goes.
    /// </summary>
    public Dictionary<GameObject, byte> Instance = new Dictionary<GameObject, byte>();
    List<string> IgnoreMask = new List<string> { "SurprisePanel", "ShowGetItemPanel" ,"NamePanel","NewBattleRewardPanel","GuidePanel", "TexturePanel"};
    /// <summary>
    /// Last maximum depth CheckOpen acted on. It starts at 0, which matches having no panel open.
    /// </summary>
    public byte layers;//当前图层

    /**使用字典
     * 1.该脚本必须挂至预制的UI根节点下
     * 2.调用UI管理时默认对应的 脚本类（gameObject）是挂在所在预制下的
     * **/
    //初始化所有UI
    void InstanceUI(Type type)
    {
        // Only the tracking is reset here. Objects from an earlier call are not destroyed.
        Instance.Clear();
        
        //把枚举转化为名称
        string[] names = Enum.GetNames(type);
        for (int i = 0; i < names.Length; i++)
        {
            //Enum.Parse() 方法从一个字符串中得到一个枚举值
            //获取枚举对象值转为byte 实例为 MainPanel 1 
            byte depth = (byte)Enum.Parse(type, names[i]);
            
            // The enum name is also the prefab path, for example MainPanel loads Panel/MainPanel.
            UnityEngine.Object obj = Resources.Load("Panel/" + names[i]);

            if (obj == null)
            {
                // Logs the path that failed to load.
                Debug.Log("Could not load obj from Panel/" + names[i]);
            }

            GameObject go = Instantiate(obj) as GameObject;

            // The prefab's local position is saved because setting transform.parent keeps world
            // position and changes the local one. x and y are restored below, while z is replaced
            // by the depth.
            Vector3 vc = new Vector3(go.transform.localPosition.x, go.transform.localPosition.y, go.transform.localPosition.z);
            go.transform.parent = UIRoot.GetChild(0);
            go.transform.localEulerAngles = Vector3.zero;
            go.transform.localScale = Vector3.one;
            go.name = names[i];   //给预制改名，并不是预制自带名称
            // Example: depth 12 gives (1 - 12) * 200 = -2200 and depth 1 gives 0. Panels with
            // equal depths share a z.
            go.transform.localPosition = new Vector3(vc.x, vc.y, (1- depth) * LayerInterval);
            // Ignored panels are still created and parented, but they stay out of Instance, so
            // CheckOpen never counts them.
            if (!IgnoreMask.Contains(names[i]))
            {
                Instance.Add(go, depth);
            }
        }
    }



    /// <summary>
    /// Panels hidden by ColseAll and later restored by OpenSaveAll. The list is cleared at each
    /// ColseAll, so a second close before a restore replaces the saved set.
    /// </summary>
    private List<GameObject> saveOpen = new List<GameObject>();
    //关闭所有界面包括主界面
    private void ColseAll(Message m)
    {
        saveOpen.Clear();
        foreach (Transform t in UIMainCamera)
        {
            //chat主城聊天框
            if (t.name == "SmallChatPanel" || t.name == "NamePanel" || t.name == "GuidePanel")
            {
                continue;
            }
            // Only panels that are open at this moment are recorded, so OpenSaveAll reopens
            // exactly these.
            if (t.gameObject.activeSelf)
            {
                saveOpen.Add(t.gameObject);
                t.gameObject.SetActive(false);
            }            
        }
        // After everything is hidden, the battle panel is opened through its static Instance.
        NewBattlePanel.Instance.Open();
    }

    //打开所有界面包括主界面
    private void OpenSaveAll(Message m)
    {
        //摄像机失效
        UIMainCamera.camera.enabled = false;
        // The camera stays disabled while all saved panels are reactivated. Panels destroyed since
        // the close compare equal to null under Unity's overloaded operator and are skipped.
        foreach (GameObject go in saveOpen)
        {
            if (go != null)
                go.gameObject.SetActive(true);
        }

        //摄像机生效
        UIMainCamera.camera.enabled = true;
        // After the restore, the lottery panel is opened through its static Instance.
        LotteryPanel.Instance.Open();

    }

    /// <summary>
    /// Created by CheckOpen from Panel/BackGround the first time it is needed, then moved and
    /// toggled rather than recreated.
    /// </summary>
    Transform BackGround;

    //遮罩
    void LateUpdate()
    {
        // Runs after Update, so the background reflects panels opened or closed by this frame's
        // message handlers.
        CheckOpen();
    }

    void Update()
    {
        // Handlers that call AddMessage append to the list being drained. Those messages are
        // delivered in the same frame, and the loop ends only when the list is empty.
        while (EventList.Count > 0)
        {
            Message m = EventList[0];
            // Null messages and events with no pool entry are dropped.
            if (m != null && EventPool.ContainsKey(m.msgID))
            {
                eventHandler e2 = EventPool[m.msgID];
                if (e2 != null)
                {
                    e2(m);
                }

            }

            // Removed after the handler runs, so messages the handler appends do not shift the one
            // being processed.
            EventList.RemoveAt(0);
        }
    }

    void CheckOpen()
    {
        // Finds the largest depth among active tracked panels. With none open it stays 0.
        byte max = 0;
        foreach (GameObject i in Instance.Keys)
        {
            if (i.activeSelf&& Instance[i]> max)
            {
                max = Instance[i];
            }
        }

        // The background is only changed when this maximum differs from the one stored in layers.
        if (layers != max)
        {
            //更换BACKGround图层  大于1开
            if (max > 1)
            {
                // Depths 0 and 1 never show the background. Example: max 12 gives (1 - 12) * 200 +
                // 100 = -2100, halfway between depth 12 at -2200 and depth 11 at -2000.
                if (BackGround != null)
                {
                    BackGround.localPosition = new Vector3(0, 0, (1 - max) * LayerInterval + 100);
                    BackGround.gameObject.SetActive(true);
                    
                }
                else
                {
                    // On first use the background is cloned and set up the same way as a panel,
                    // under the same parent.
                    GameObject go = GameObject.Instantiate(Resources.Load("Panel/BackGround")) as GameObject;
                    BackGround = go.transform;
                    BackGround.transform.parent = UIRoot.GetChild(0);
                    BackGround.transform.localEulerAngles = Vector3.zero;
                    BackGround.transform.localScale = Vector3.one;
                    BackGround.transform.localPosition = new Vector3(0, 0, (1 - max) * LayerInterval + 100);      //根据max显示
                }

            }
            //没有大于1，不开启
            else if (BackGround != null)
            {
                // Hidden rather than destroyed, so it can be reused.
                BackGround.gameObject.SetActive(false);
            }

            layers = max;
        }
    }

}
