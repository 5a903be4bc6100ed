/*
 * Drives the hang panel, which has an online view (double-experience time, item counts and maps to
 * hang on) and an offline view (a local timer that estimates accumulated time and experience).
 * Server state arrives as the static comma string HangInfo. RefreshDataOnline copies it into the
 * labels, either directly or from the HangRefresh event, while RefreshData zeroes everything when
 * HangInfo is null. Every 120 frames, Update counts down the double time from OnlineSaveTime and,
 * while an offline hang runs, recomputes totals from OfflineSaveTime, spending five-times minutes
 * first. Button handlers send requests through NetWorkManager and switch views; static flags such
 * as isHang and IsOutLine persist across panel instances.
 */
using System;
using UnityEngine;

public class HangPanel : MonoBehaviour
{
    /// <summary>
    /// 离线守秘
    /// </summary>
    public GameObject offLine;
    /// <summary>
    /// 守护之地
    /// </summary>
    public GameObject onLine;
    /// <summary>
    /// 开始挂机界面
    /// </summary>
    public GameObject offLine_Start;
    /// <summary>
    /// 正在挂机结果界面
    /// </summary>
    public GameObject offLine_Result;
    /// <summary>
    /// 裁切界面（使用五倍）
    /// </summary>
    public GameObject offLine_CutLimit;
    /// <summary>
    /// 裁切界面（不使用五倍）
    /// </summary>
    public GameObject offLine_CutNormal;
    /// <summary>
    /// 结束离线挂机
    /// </summary>
    public ImageButton offLine_End;
    /// <summary>
    /// 开始极限挂机
    /// </summary>
    public ImageButton offLine_Limit;
    //---页面Label---
    /// <summary>
    /// 多倍经验时间
    /// </summary>
    public UILabel doubleLastTime;
    /// <summary>
    /// 多倍经验数量
    /// </summary>
    public UILabel doubleCount;
    /// <summary>
    /// 剩余五倍时间
    /// </summary>
    public UILabel limitLastTime;
    /// <summary>
    /// 离线页面第二个五倍时间
    /// </summary>
    public UILabel limitLastTime2;
    /// <summary>
    /// 五倍道具数量
    /// </summary>
    public UILabel limitCount;
    /// <summary>
    /// 正常累计时间
    /// </summary>
    public UILabel normalTime;
    /// <summary>
    /// 正常累计经验
    /// </summary>
    public UILabel normalExp;
    /// <summary>
    /// 五倍累计时间
    /// </summary>
    public UILabel limitTime;
    /// <summary>
    /// 五倍累计经验
    /// </summary>
    public UILabel limitExp;
    /// <summary>
    /// 总累计时间
    /// </summary>
    public UILabel hangTime;
    /// <summary>
    /// 总累计经验
    /// </summary>
    public UILabel hangExp;
    /// <summary>
    /// 正常预计经验
    /// </summary>
    public UILabel normalPreExp;
    /// <summary>
    /// 五倍预计经验
    /// </summary>
    public UILabel limitPreExp;
    /// <summary>
    /// 当前挂机时长上限
    /// </summary>
    public UILabel HangMaxTime;
    /// <summary>
    /// 挂机奖励名字
    /// </summary>
    public UILabel AwardAbout;
    /// <summary>
    /// 挂机奖励物品
    /// </summary>
    public MyBagItem AwardIcon;
    /// <summary>
    /// 五倍名字
    /// </summary>
    public UILabel FiveAbout;
    /// <summary>
    /// 五倍时间图片
    /// </summary>
    public MyBagItem FiveIcon;
    /// <summary>
    /// 挂机累计时间
    /// </summary>
    public UILabel AwardTime;
    /// <summary>
    /// 是否冻结时间
    /// </summary>
    static bool isFreeze = false;
    /// <summary>
    /// 冻结文字
    /// </summary>
    public UILabel Frozen;

    /// <summary>
    /// Nine comma-separated fields in the order listed in RefreshDataOnline; while it is null,
    /// Start shows defaults through RefreshData.
    /// </summary>
    public static string HangInfo;
    /// <summary>
    /// 双倍经验物品ID
    /// </summary>
    public const int DOUBLE_ITEM_ID = 191001;
    /// <summary>
    /// 五倍经验物品ID
    /// </summary>
    public const int FIVEID_ITEM_ID = 191002;

    /// <summary>
    /// Set in Awake so other code can reach the live panel, for example to call StopHang.
    /// </summary>
    public static HangPanel Instance;
    /// <summary>
    /// 地图
    /// </summary>
    public GameObject[] SceneS;
    /// <summary>
    /// Slots for the second map group, filled from hangMap underid the same way SceneS is filled
    /// from mapid.
    /// </summary>
    public GameObject[] UnderS;
    /// <summary>
    /// 挂机状态
    /// </summary>
    public static bool isHang = false;
    /// <summary>
    /// True while the offline timer runs, for both normal and five-times hangs; Update accumulates
    /// only while it is set.
    /// </summary>
    bool isNormalHang = false;
    /// <summary>
    /// Selects the Update branch that spends OfflineLastTime at five times the rate before counting
    /// normal minutes.
    /// </summary>
    bool IslimitHang = false;
    /// <summary>
    /// Used counts read from HangInfo fields 4 and 6, compared with the hangBasic limits before an
    /// item is used.
    /// </summary>
    byte FiveUseCount;
    byte DoubleUseCount;
    /// <summary>
    /// Offline开始挂机时间
    /// </summary>
    float OfflineSaveTime = 0;
    /// <summary>
    /// 离线五倍时间
    /// </summary>
    int OfflineLastTime = 0;
    /// <summary>
    /// Online双倍开始挂机时间
    /// </summary>
    static float OnlineSaveTime = 0;
    /// <summary>
    /// 在线双倍时间
    /// </summary>
    static int OnlineLastTime = 0;
    /// <summary>
    /// 是否从离线挂机界面挂机
    /// </summary>
    public static bool IsOutLine;
    /// <summary>
    /// Never reassigned in this class, so every hangBasic lookup uses entry 1.
    /// </summary>
    int HangLevel = 1;
    void Awake()
    {
        Instance = this;
        // isHang is static, so an online hang started before this panel existed still shows the
        // matching icon.
        if (isHang)
        {
            MainPanel.Instance.HangIcon.spriteName = "ZhuJieMianJieShuGuangJI";
        }
        // RefreshDataOnline receives a Message only through this event, which is what lets it
        // restart the double-time clock.
        UIManager.AddEvent(UIManager.UIEvent.HangRefresh,RefreshDataOnline);
        if (IsOutLine)
        {
            offLine.SetActive(true);
            onLine.SetActive(false);
            offLine_Result.SetActive(true);
            offLine_Start.SetActive(false);
            // The end button being enabled is what Close checks to refuse hiding during an offline
            // hang.
            offLine_End.isEnabled = true;
        }
        else
        {
            SetShow(false);
        }
    }
    void Start()
    {
        // Without server data, the labels are filled with zeros and table defaults.
        if (HangInfo != null)
        {
            RefreshDataOnline();
        }
        else
        {
            RefreshData();
        }
    }
    
    void Update()
    {
        // Runs once every 120 frames, about every two seconds at 60 frames per second; the values
        // shown are whole minutes.
        if (Time.frameCount % 120 == 0)
        {
            //在线双倍经验时间
            if (!isFreeze && doubleLastTime.text != "0")
            {
                // Whole minutes since OnlineSaveTime: 125 seconds gives 2, so an OnlineLastTime of
                // 60 shows 58, and the result is floored at 0 below. This is skipped while frozen
                // or once the label reads 0.
                int less = (int)(Time.realtimeSinceStartup - OnlineSaveTime) / 60;
                int lastminute = OnlineLastTime - less;
                if (lastminute < 0)
                {
                    lastminute = 0;
                }
                doubleLastTime.text = lastminute + string.Empty;
            }
            if (isNormalHang)
            {
                int cutMinute = (int)(Time.realtimeSinceStartup - OfflineSaveTime) / 60;
                // Elapsed minutes since a Begin call, capped at hangBasic maxtime. Example with
                // exp 10, player level 20 and 30 five-times minutes left: at 45 minutes, the else
                // branch books 30 minutes as 30*10*20*5 = 30000 and 15 normal minutes as 15*10*20
                // = 3000. It then adds the two labels back to a total of 33000.
                cutMinute = Mathf.Clamp(cutMinute, 0, XmlData.hangBasic[HangLevel].maxtime);
                //总时间
                hangTime.text = cutMinute + string.Empty;
                //离线挂机，时间刷新
                if (IslimitHang)
                {
                    //剩余五倍足够挂机
                    if (OfflineLastTime >= cutMinute)
                    {
                        // The five-times minutes cover all the elapsed time, so everything counts
                        // at five times and normalTime keeps the zero set by RefreshHang.
                        limitLastTime.text = (OfflineLastTime - cutMinute) + string.Empty;
                        //五倍累积时间
                        limitTime.text = cutMinute + string.Empty;
                        //五倍累积经验
                        limitExp.text = (cutMinute * XmlData.hangBasic[HangLevel].exp * NetData.player.level * 5) + string.Empty;
                        //总累积经验
                        hangExp.text = (cutMinute * XmlData.hangBasic[HangLevel].exp * NetData.player.level * 5) + string.Empty;
                    }
                    else
                    {
                        //五倍时间为0
                        limitLastTime.text = "0";
                        //离线页面的时间
                        int surplusminute = cutMinute - OfflineLastTime;
                        //五倍累积时间
                        limitTime.text = OfflineLastTime + string.Empty;
                        //五倍累积经验
                        limitExp.text = (OfflineLastTime * XmlData.hangBasic[HangLevel].exp * NetData.player.level * 5) + string.Empty;
                        //普通累积时间
                        normalTime.text = surplusminute + string.Empty;
                        //普通累积经验
                        normalExp.text = (surplusminute * XmlData.hangBasic[HangLevel].exp * NetData.player.level) + string.Empty;
                        //总累积经验
                        hangExp.text = (int.Parse(limitExp.text) + int.Parse(normalExp.text)) + string.Empty;
                    }
                }
                else//离线挂机，时间刷新
                {
                    //普通累积时间
                    normalTime.text = cutMinute + string.Empty;
                    //普通累积经验
                    normalExp.text = (cutMinute * XmlData.hangBasic[HangLevel].exp * NetData.player.level) + string.Empty;
                    //总累积经验
                    hangExp.text = (cutMinute * XmlData.hangBasic[HangLevel].exp * NetData.player.level) + string.Empty;
                }
            }
        }
    }
    /// <summary>
    /// Opening is refused while teamPoint is non-zero; otherwise the player state is set to NORMAL
    /// and GoEnd(true) runs before showing. Hiding has no checks.
    /// </summary>
    public void SetShow(bool b)
    {
        if (b)
        {
            if (NetData.player.teamPoint != 0)
            {
                LBTool.ShowHeadInfo("组队跟随中。。。", false);
                return;
            }
            GControl.AddMessage(GControl.GEvent.PlayerState, NetData.player.roleID, StateData.pState.NORMAL);
            NetData.player.frame.GetComponent<InputControl>().GoEnd(true);
        }
        gameObject.SetActive(b);
    }
    /// <summary>
    /// All of hang[0] to hang[8] must exist and the numeric fields must parse, or this throws
    /// partway with some labels already updated.
    /// </summary>
    public void RefreshDataOnline(Message m = null)
    {
        //0.普通挂机时间1.普通挂机经验2.极限挂机时间3.极限挂机经验4.剩余五倍使用次数5.剩余五倍时间6.剩余双倍使用次数7剩余双倍时间8.是否冻结

        string[] hang = HangInfo.Split(',');
        normalTime.text = hang[0];
        normalExp.text = hang[1];
        limitTime.text = hang[2];
        limitExp.text = hang[3];
        // Totals are sums of the normal and limit fields; for example, 10 and 5 minutes show 15.
        hangTime.text = (int.Parse(hang[0]) + int.Parse(hang[2])) + string.Empty;
        hangExp.text = (int.Parse(hang[1]) + int.Parse(hang[3])) + string.Empty;

        limitCount.text = LBTool.GetLanguage(XmlData.itemTemplate[FIVEID_ITEM_ID].name) + "(" + hang[4] + "/" + XmlData.hangBasic[HangLevel].fiveitemMaxCount+")";
        FiveUseCount = byte.Parse(hang[4]);
        limitLastTime.text = hang[5];
        limitLastTime2.text = hang[5];
        // Kept as a number so Update can spend it during an offline five-times hang.
        OfflineLastTime = int.Parse(hang[5]);
        // The five-times hang button is usable only while the remaining five-times time is
        // non-zero.
        if (limitLastTime.text == "0")
        {
            offLine_Limit.isEnabled = false;
        }
        else
        {
            offLine_Limit.isEnabled = true;
        }
        doubleCount.text = "双倍经验(" + hang[6] + "/" + XmlData.hangBasic[HangLevel].doubleitem+")";
        DoubleUseCount = byte.Parse(hang[6]);
        doubleLastTime.text = hang[7];
        // Starting value for the countdown in Update.
        OnlineLastTime = int.Parse(hang[7]);

        normalPreExp.text = (XmlData.hangBasic[HangLevel].exp * NetData.player.level) + string.Empty;
        limitPreExp.text = (XmlData.hangBasic[HangLevel].exp * NetData.player.level * 5) + string.Empty;

        HangMaxTime.text = "累计挂机时间（最大时间" + XmlData.hangBasic[HangLevel].maxtime + "分钟)";

        string freeze = hang[8];
        if (freeze == "0")
        {
            // Only a call from the HangRefresh event restarts the clock. Calls from Start or
            // OnEnable keep the static OnlineSaveTime, so reopening the panel does not reset the
            // countdown.
            if (m != null)
            {
                OnlineSaveTime = Time.realtimeSinceStartup;
            }
            isFreeze = false;
            Frozen.text = "冻结";
        }
        else
        {
            // Any value other than "0" counts as frozen, which stops the Update countdown.
            isFreeze = true;
            Frozen.text = "开启";
        }
        FiveIcon.itemID = FIVEID_ITEM_ID;
        FiveAbout.text = LBTool.GetLanguage(XmlData.itemTemplate[FIVEID_ITEM_ID].description);
        // The award item follows the player level through GetAward and must exist in itemTemplate.
        int now = GetAward();
        AwardIcon.itemID = now;
        AwardAbout.text = LBTool.GetLanguage(XmlData.itemTemplate[now].description);
        AwardTime.text = "累计挂机" + XmlData.hangBasic[HangLevel].awardtime+"分钟可获得";
        // Map slots are refilled on every refresh, so a change of level can select a different
        // hangMap entry.
        RefreshMap();
    }
    /// <summary>
    /// 刷新数据_离线
    /// </summary>
    void RefreshData()
    {
        normalTime.text = "0";
        normalExp.text = "0";
        limitTime.text = "0";
        limitExp.text = "0";
        hangTime.text = "0";
        hangExp.text = "0";
        limitCount.text = LBTool.GetLanguage(XmlData.itemTemplate[FIVEID_ITEM_ID].name) + "(0/" + XmlData.hangBasic[HangLevel].fiveitemMaxCount + ")";
        limitLastTime.text = "0";
        limitLastTime2.text = "0";
        doubleCount.text = "多倍经验(0/" + XmlData.hangBasic[HangLevel].doubleitem + ")";
        doubleLastTime.text = "0";

        normalPreExp.text = (XmlData.hangBasic[HangLevel].exp * NetData.player.level) + string.Empty;
        limitPreExp.text = (XmlData.hangBasic[HangLevel].exp * NetData.player.level * 5) + string.Empty;

        HangMaxTime.text = "累计挂机时间（最大时间" + XmlData.hangBasic[HangLevel].maxtime + "分钟)";

        // With no server data, nothing is frozen, so the countdown state starts cleared.
        isFreeze = false;
        Frozen.text = "冻结";
        FiveIcon.itemID = FIVEID_ITEM_ID;
        FiveAbout.text = LBTool.GetLanguage(XmlData.itemTemplate[FIVEID_ITEM_ID].description);
        int now = GetAward();
        AwardIcon.itemID = now;
        AwardAbout.text = LBTool.GetLanguage(XmlData.itemTemplate[now].description);
        AwardTime.text = "累计挂机" + XmlData.hangBasic[HangLevel].awardtime + "分钟可获得";
        RefreshMap();
    }
    void RefreshHang()
    {
        // Clears only the accumulation labels; remaining times and item counts stay.
        hangExp.text = "0";
        hangTime.text = "0";
        limitTime.text = "0";
        limitExp.text = "0";
        normalTime.text = "0";
        normalExp.text = "0";
    }
    /// <summary>
    /// 改变地图开关-世界
    /// </summary>
    /// <param name="v"></param>
    public void ChangMap(bool v)
    {
        // Acts only when v is true, so only the toggle being switched on changes which group is
        // visible; each group is shown by the parent of its slot 0.
        if (v)
        {
            SceneS[0].transform.parent.gameObject.SetActive(true);
            UnderS[0].transform.parent.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// 改变地图开关-幽冥
    /// </summary>
    /// <param name="v"></param>
    public void ChangUnder(bool v)
    {
        if (v)
        {
            SceneS[0].transform.parent.gameObject.SetActive(false);
            UnderS[0].transform.parent.gameObject.SetActive(true);
        }
    }
    void RefreshMap()
    {
        // The mapid and underid strings are comma-separated map IDs, and a null string leaves its
        // group with no entries.
        int now = GetMap();
        string sceneIDS = XmlData.hangMap[now].mapid;
        string underIDS = XmlData.hangMap[now].underid;
        string[] sceneID = new string[0];
        if (sceneIDS != null)
        {
            sceneID = sceneIDS.Split(',');
        }
        string[] underID = new string[0];
        if (underIDS != null)
        {
            underID = underIDS.Split(',');
        }
        for (int i = 0; i < SceneS.Length; i++)
        {
            // Slots beyond the ID list are hidden. Each shown slot is renamed to its map ID, which
            // OutOnLineHang parses back when the slot is clicked.
            if (sceneID.Length > i)
            {
                int thisid = int.Parse(sceneID[i]);
                SceneS[i].SetActive(true);
                UISprite icon = SceneS[i].transform.Find("Icon").GetComponent<UISprite>();
                UILabel name = SceneS[i].transform.Find("Name").GetComponent<UILabel>();
                UILabel level = SceneS[i].transform.Find("Level").GetComponent<UILabel>();
                SceneS[i].name = thisid + string.Empty;
                LBTool.SetIcon(icon, XmlData.mapTemplate[thisid].sWorldAreaIcon);
                name.text = LBTool.GetLanguage(XmlData.mapTemplate[thisid].name);
                level.text = "Lv" + XmlData.mapTemplate[thisid].minLevel + "~Lv" + XmlData.mapTemplate[thisid].maxLevel;
            }
            else
            {
                SceneS[i].SetActive(false);
            }
        }

        for (int i = 0; i < UnderS.Length; i++)
        {
            if (underID.Length > i)
            {
                int thisid = int.Parse(underID[i]);
                UnderS[i].SetActive(true);
                UnderS[i].name = thisid + string.Empty;
                UISprite icon = UnderS[i].transform.Find("Icon").GetComponent<UISprite>();
                UILabel name = UnderS[i].transform.Find("Name").GetComponent<UILabel>();
                UILabel level = UnderS[i].transform.Find("Level").GetComponent<UILabel>();
                LBTool.SetIcon(icon, XmlData.mapTemplate[thisid].sWorldAreaIcon);
                name.text = LBTool.GetLanguage(XmlData.mapTemplate[thisid].name);
                level.text = "Lv" + XmlData.mapTemplate[thisid].minLevel + "~Lv" + XmlData.mapTemplate[thisid].maxLevel;
            }
            else
            {
                UnderS[i].SetActive(false);
            }
        }
    }
    int GetMap()
    {
        // Returns the first key, in dictionary order, whose leveldown to levelup range contains
        // the player level; if none matches, it returns key 1.
        foreach (int i in XmlData.hangMap.Keys)
        {
            if (NetData.player.level <= XmlData.hangMap[i].levelup && NetData.player.level >= XmlData.hangMap[i].leveldown)
            {
                return i;
            }
        }
        return 1;
    }
    int GetAward()
    {
        // Same search over hangAward; with no match, it falls back to the entry under key 0, which
        // must exist.
        foreach (int i in XmlData.hangAward.Keys)
        {
            if (XmlData.hangAward[i].leveldown <= NetData.player.level && XmlData.hangAward[i].levelup >= NetData.player.level)
            {
                return XmlData.hangAward[i].itemid;
            }
        }
        return XmlData.hangAward[0].itemid;
    }
    void OnEnable()
    {
        // Each enable outside an offline hang returns to the online view with the end button
        // disabled.
        if (!IsOutLine)
        {
            offLine.SetActive(false);
            onLine.SetActive(true);
            offLine_End.isEnabled = false;
            if (HangInfo != null)
            {
                RefreshDataOnline();
            }
        }
    }

//--------离线挂机

    //--------打开//初始化
    void OpenOffLine()
    {
        // Offline hang cannot start while the player has a team.
        if (NetData.player.teamID != 0)
        {
            LBTool.ShowHeadInfo("组队中无法离线挂机", false);
            return;
        }
        onLine.SetActive(false);
        offLine.SetActive(true);
        InitOffLineData();
    }
    void InitOffLineData()
    {
        // A fresh offline view shows the start page with the five-times choice selected.
        offLine_End.isEnabled = false;
        offLine_Start.SetActive(true);
        offLine_Result.SetActive(false);
        offLine_CutLimit.SetActive(true);
        offLine_CutNormal.SetActive(false);
    }
    void CutLimit(bool v)
    {
        // As with the map toggles, only the call with true switches the visible choice.
        if (v)
        {
            offLine_CutLimit.SetActive(true);
            offLine_CutNormal.SetActive(false);
        }
    }
    void CutNormal(bool v)
    {
        if (v)
        {
            offLine_CutLimit.SetActive(false);
            offLine_CutNormal.SetActive(true);
        }
    }
    //--------按钮事件
    //冻结时间
    void FrozenTime()
    {
        // Works only while double time remains, sending 0 to unfreeze or 1 to freeze. isFreeze
        // itself changes only when RefreshDataOnline reads field 8.
        if (doubleLastTime.text != "0")
        {
            if (isFreeze)
            {
                NetWorkManager.HangFrozen(0);
            }
            else
            {
                NetWorkManager.HangFrozen(1);
            }
        }
        else
        {
            LBTool.ShowHeadInfo("没有双倍经验时间!", false);
        }
    }
    //飞行符开始极限挂机
    void BeginHangLimit()
    {
        // Relies on the label text, so a remaining five-times time of "0" blocks the start.
        if (limitLastTime.text != "0")
        {
            NetWorkManager.HangUp(1);
            offLine_Result.SetActive(true);
            offLine_Start.SetActive(false);
            offLine_End.isEnabled = true;
            RefreshHang();
            IslimitHang = true;
            // isNormalHang is the timer flag for both kinds of hang, so it is set here too;
            // OfflineSaveTime marks minute zero.
            isNormalHang = true;
            OfflineSaveTime = Time.realtimeSinceStartup;
        }
        else
        {
            LBTool.ShowHeadInfo("没有极限挂机时间!", false);
        }
    }
    //开始普通挂机
    void BeginHangNormal()
    {
        // Same as BeginHangLimit, but sends 0, needs no five-times time and leaves IslimitHang
        // false.
        NetWorkManager.HangUp(0);
        offLine_Result.SetActive(true);
        offLine_Start.SetActive(false);
        offLine_End.isEnabled = true;
        RefreshHang();
        IslimitHang = false;
        isNormalHang = true;
        OfflineSaveTime = Time.realtimeSinceStartup;
    }
    //使用五倍物品
    void UseLimitItem()
    {
        // Uses the first bag entry holding the five-times item, by its fid, and returns; the
        // message shows only when no entry matches. The limit test is an inequality with
        // fiveitemMaxCount.
        if (FiveUseCount != XmlData.hangBasic[HangLevel].fiveitemMaxCount)
        {
            foreach (short i in NetData.player.bag.Keys)
            {
                //找到FID
                if (NetData.player.bag[i].itemid == FIVEID_ITEM_ID)
                {
                    NetWorkManager.Item_Use(NetData.player.bag[i].fid, StateData.fighterType.PLAYER, NetData.player.roleID);
                    return;
                }
            }
            LBTool.ShowHeadInfo("背包里没有" + LBTool.GetLanguage(XmlData.itemTemplate[FIVEID_ITEM_ID].name), false);
        }
        else
        {
            LBTool.ShowHeadInfo("达到使用上限！", false);
        }
    }
    //使用双倍物品
    void UseDoubleItem()
    {
        // Same search as UseLimitItem, for the double item against the doubleitem limit.
        if (DoubleUseCount != XmlData.hangBasic[HangLevel].doubleitem)
        {
            foreach (short i in NetData.player.bag.Keys)
            {
                //找到FID
                if (NetData.player.bag[i].itemid == DOUBLE_ITEM_ID)
                {
                    NetWorkManager.Item_Use(NetData.player.bag[i].fid, StateData.fighterType.PLAYER, NetData.player.roleID);
                    return;
                }
            }
            LBTool.ShowHeadInfo("背包里没有" + LBTool.GetLanguage(XmlData.itemTemplate[DOUBLE_ITEM_ID].name), false);
        }
        else
        {
            LBTool.ShowHeadInfo("达到使用上限！", false);
        }
    }
    //结束离线挂机
    void EndOffLineHang()
    {
        // Clearing IsOutLine makes the next Awake or OnEnable open the online view.
        IsOutLine = false;
        NetWorkManager.HandDown();
        offLine_Result.SetActive(false);
        offLine_Start.SetActive(true);
        offLine_End.isEnabled = false;
        // Stops Update from accumulating; the labels are then zeroed by RefreshHang.
        isNormalHang = false;
        RefreshHang();
    }
//-------在线挂机

    void StandOnLineHang()
    {
        // Hangs on the map the player is already in.
        StartOnLineHang(NetData.player.sceneID);
    }
    void OutOnLineHang(GameObject n)
    {
        // The slot's name was set to its map ID by RefreshMap.
        StartOnLineHang(int.Parse(n.name));
    }
    void StartOnLineHang(int sceneID)
    {
        // Close runs first, then a map whose mapTemplate way is null is rejected, which leaves
        // isHang unchanged.
        Close();
        if (XmlData.mapTemplate[sceneID].way == null)
        {
            LBTool.ShowHeadInfo("此地图无法挂机。。。", false);
            return;
        }
        isHang = true;
        MainPanel.Instance.HangIcon.spriteName = "ZhuJieMianJieShuGuangJI";
        InputControl.Instance.FunctionMove(sceneID, StateData.gameType.MONSTER, 0);
    }
    void Close()
    {
        // An enabled end button marks a running offline hang, which blocks hiding the panel.
        if (!offLine_End.isEnabled)
        {
            SetShow(false);
        }
        else
        {
            LBTool.ShowHeadInfo("离线挂机中，无法退出！", false);
        }
    }
    public void StopHang()
    {
        // Does nothing unless an online hang is active. Otherwise it resets the player state and
        // movement the same way SetShow does, and restores the start icon.
        if (isHang)
        {
            GControl.AddMessage(GControl.GEvent.PlayerState, NetData.player.roleID, StateData.pState.NORMAL);
            NetData.player.frame.GetComponent<InputControl>().GoEnd(true);
            MainPanel.Instance.HangIcon.spriteName = "ZhuJieMianKaiShiGuangJI";
            isHang = false;
        }
    }
}
