/*
 * Drives the arena screen, which has a personal summary, a ten-page ranking of 100 slots and a
 * lineup detail view. Server replies arrive as three UIManager events, and each one parses its
 * message into static fields that outlive the panel object. Calling the same handler with no
 * message just redraws from that cached state. The ranking list starts as 100 robot entries from
 * XmlData.robottemplate, and server-sent players then overwrite their slots. Each ranking row's
 * GameObject name holds its rank, which is how a row click becomes SelectRank. ClearData must be
 * called to reset the static state between sessions.
 */
using UnityEngine;

using System.Collections.Generic;

public class ArenaPanel : MonoBehaviour
{
    public static ArenaPanel Instance;

    /// <summary>
    /// Cap shown beside the honor-reward challenge counter as "challage/15".
    /// </summary>
    private const int ArenaHonorMaxCount = 15;

    #region UI公共
    public GameObject Arena;
    public GameObject Hero;
    public GameObject Info;
    public UILabel Fighting;
    public UILabel HitCount;
    public UILabel HitCountHistory;
    public UILabel Honor;
    public UILabel HonorCount;
    public UILabel HonorPre;
    public UILabel LastTime;
    public UILabel Rule;
    public UILabel Title;
    public UILabel PlayerName;
    public Transform Player;
    public GameObject Rank;
    public GameObject RankNum;
    public GameObject Rank0;
    public GameObject Mark;
    public GameObject MarkNum;
    public UILabel Page;
    public ImageButton LastPageButton;
    public ImageButton NextPageButton;
    public ImageButton CheckButton;
    public ImageButton HonorButton;
    GameUIWaitBox gb;
    #endregion
    #region 全局变量
    /// <summary>
    /// One-based page number with range 1 to 10; RefreshPage disables the buttons at both ends so
    /// it stays in range.
    /// </summary>
    static int NowPage = 1;     //当前页数
    /// <summary>
    /// Always 100 entries once built, where index = rank - 1; null until InitHeroRank runs from
    /// OpenRank.
    /// </summary>
    static List<HeroStruct> HeroRankList;        //英雄榜列表
    /// <summary>
    /// One-based rank of the chosen row, with 0 meaning nothing is selected; RefreshInfo indexes
    /// HeroRankList with SelectRank - 1.
    /// </summary>
    static int SelectRank;      //当前挑战名次

    public enum RankType : byte
    {
        Robot = 1,
        Player = 2
    }
    public struct HeroStruct
    {
        public int id;              //玩家ID
        public RankType type;
        public string name;
        public int level;
        public StateData.ocType oc;
        public int combat;
        public int mark;
        public int honor;
        public string pet;
    }

    /// <summary>
    /// Absolute deadline in Time.realtimeSinceStartup seconds, not a duration, so the countdown
    /// keeps going while the panel is hidden.
    /// </summary>
    static int ColdTime;               //挑战冷却时间

    static bool GetMyInfo;
    static bool GetRankList;     //是否获取过综合英雄列表
    static bool GetReward;       //是否获取过奖励
    #endregion
    #region 个人相关
    public Transform[] HeroInfo;
    public Transform[] PetInfo;
    static int myrank;
    static int honor;
    static int mark;
    static byte hcount;
    static byte count;
    static byte challage;
    static int totaltime;
    static bool getReward;

    #endregion

    /// <summary>
    /// Registers the three server-reply handlers and then hides the panel. In Unity, Start
    /// therefore runs only the first time the panel is shown.
    /// </summary>
    void Awake()
    {
        Instance = this;
        RankNum.SetActive(false);
        MarkNum.SetActive(false);
        UIManager.AddEvent(UIManager.UIEvent.ArenaMyRefresh, Refresh);
        UIManager.AddEvent(UIManager.UIEvent.ArenaRankRefresh, RefreshHeroRank);
        UIManager.AddEvent(UIManager.UIEvent.ArenaInfoRefresh, RefreshInfo);
        SetShow(false);
    }

    /// <summary>
    /// Asks for the personal data only on the first open of a session, then draws whatever is
    /// cached; the reply redraws through Refresh(m).
    /// </summary>
    void Start()
    {
        if (!GetMyInfo)
        {
            NetWorkManager.Open_Arena(0);
        }
        Refresh();
    }

    /// <summary>
    /// Each time the panel is shown, it comes back on the summary view, whichever sub-view was open
    /// before.
    /// </summary>
    void OnEnable()
    {
        Arena.SetActive(true);
        Hero.SetActive(false);
        Info.SetActive(false);
    }

    public void SetShow(bool b)
    {
        gameObject.SetActive(b);
    }

    #region 个人相关
    #region 更新界面显示
    /// <summary>
    /// With a message, reads the fields in the exact order the server writes them, which are four
    /// ints, three bytes, an int and a reward flag byte. Without a message, it only redraws from
    /// the cached statics.
    /// </summary>
    void Refresh(Message m = null)
    {
        if (m != null)
        {
            ReceiveParse rp = (ReceiveParse)m.obj;
            myrank = rp.getInt();
            honor = rp.getInt();
            mark = rp.getInt();
            hcount = rp.getByte();
            count = rp.getByte();
            challage = rp.getByte();
            totaltime = rp.getInt();
            byte reward = rp.getByte();
            if (reward == 1)
            {
                getReward = true;
            }
            else
            {
                getReward = false;
            }
            GetMyInfo = true;
        }

        HitCount.text = "连胜次数：" + count;
        HitCountHistory.text = "历史连胜次数：" + hcount;
        Honor.text = "荣誉值：" + honor;
        HonorCount.text = "荣誉奖励挑战次数：" + challage + "/"+ArenaHonorMaxCount;
        HonorPre.text = GetHonorPer(myrank) + string.Empty;
        Rule.text = LBTool.GetLanguage(2000021);
        Title.text = LBTool.GetLanguage(GetTitle(myrank));
        if (m != null)
        {
            // Turns the server's remaining seconds into a deadline. For example, totaltime 120
            // received at realtime 1000 gives ColdTime 1120, and at realtime 1050 the label shows
            // 70 seconds (passed as 70000).
            ColdTime = totaltime + (int)Time.realtimeSinceStartup;
        }
        // The remaining time is clamped at 0, so a deadline that has passed shows zero instead of
        // a negative time.
        long left = ColdTime - (int)Time.realtimeSinceStartup;
        LastTime.text = LBTool.FormatTime((left < 0 ? 0 : left) * 1000);
        BuildMark(mark);
        BuildRank(myrank);
        Fighting.text = NetData.player.BattlePower + string.Empty;
        PlayerName.text = NetData.player.name;
        Transform t = InstanceManager.InstanceTemp(NetData.player.roleID, StateData.gameType.ROLE, Player, string.Empty);

        if (getReward)
        {
            HonorButton.isEnabled = true;
        }
        else
        {
            HonorButton.isEnabled = false;
        }
    }

    /// <summary>
    /// Fixes the page label to "N/10" and enables the arrows for pages 1 to 10. The check button
    /// starts disabled, and RefreshHeroRank enables it again only if the selected rank is on the
    /// page now shown.
    /// </summary>
    void RefreshPage()
    {
        Page.text = NowPage + "/10";
        if (NowPage == 1)
        {
            LastPageButton.isEnabled = false;
            NextPageButton.isEnabled = true;
        }
        else if (NowPage == 10)
        {
            LastPageButton.isEnabled = true;
            NextPageButton.isEnabled = false;
        }
        else
        {
            LastPageButton.isEnabled = true;
            NextPageButton.isEnabled = true;
        }
        CheckButton.isEnabled = false;
        RefreshHeroRank();
    }

    #region 排名相关

    /// <summary>
    /// Fills all 100 slots with robot templates 1 to 100, in rank order, with each slot's honor
    /// taken from its rank.
    /// </summary>
    void InitHeroRank()
    {
        if (HeroRankList == null)
        {
            HeroRankList = new List<HeroStruct>();
            for (int i = 1; i <= 100; i++)
            {
                HeroStruct temp = new HeroStruct();
                XmlData.s_robottemplate s = XmlData.robottemplate[i];
                temp.id = i;
                temp.type = RankType.Robot;
                temp.name = s.name;
                temp.level = s.level;
                temp.oc = s.oc;
                temp.combat = s.combat;
                temp.mark = s.mark;
                temp.honor = GetHonorPer(i);
                temp.pet = s.pet;
                HeroRankList.Add(temp);
            }
        }
    }

    /// <summary>
    /// Needs InitHeroRank to have run first. The message holds a count and then that many player
    /// records. Each record's rank is one-based, so it is shifted to a list index.
    /// </summary>
    void RefreshHeroRank(Message m = null)
    {
        if (m != null)
        {
            ReceiveParse rp = (ReceiveParse)m.obj;
            byte temp = rp.getByte();
            if (temp != 0)
            {
                for (int i = 0; i < temp; i++)
                {
                    int id = rp.getInt();
                    int rank = rp.getInt() - 1;
                    string name = rp.getString();
                    byte level = rp.getByte();
                    byte oc = rp.getByte();
                    int combat = rp.getInt();
                    int mark = rp.getInt();
                    // The struct is copied out, changed and written back, because List indexing
                    // returns a copy of a value type. The record gives no honor or pet, so the
                    // slot keeps the values it already had.
                    HeroStruct temp2 = HeroRankList[rank];
                    temp2.id = id;
                    temp2.name = name;
                    temp2.level = level;
                    temp2.oc = (StateData.ocType)oc;
                    temp2.combat = combat;
                    temp2.mark = mark;
                    temp2.type = RankType.Player;
                    HeroRankList[rank] = temp2;

                }

                //重置机器人
                int currentrobot = 1;
                // Renumbers the robots so they fill the remaining slots in order. For example,
                // with a player at rank 1, slot 0 is skipped and robot template 1 goes into slot 1
                // (rank 2).
                for (int i = 0; i < 100; i++)
                {
                    HeroStruct temp3 = HeroRankList[i];
                    if (temp3.type == RankType.Robot)
                    {
                        XmlData.s_robottemplate s = XmlData.robottemplate[currentrobot];
                        temp3.id = currentrobot;
                        temp3.type = RankType.Robot;
                        temp3.name = s.name;
                        temp3.level = s.level;
                        temp3.oc = s.oc;
                        temp3.combat = s.combat;
                        temp3.mark = s.mark;
                        temp3.honor = GetHonorPer(i + 1);
                        temp3.pet = s.pet;
                        HeroRankList[i] = temp3;
                        currentrobot++;
                    }
                }
            }
            // Marks the list as fetched even when the count is 0, so OpenRank does not ask again.
            GetRankList = true;
        }


        for (int i = 0; i < HeroInfo.Length; i++)
        {
            Transform t = HeroInfo[i];
            // Maps a row to a list index. For example, page 3, row 0 gives index 20, which is rank
            // 21.
            int n = NowPage * 10 - 10 + i;
            t.Find("Fight").GetComponent<UILabel>().text = HeroRankList[n].combat + string.Empty;
            t.Find("Honor").GetComponent<UILabel>().text = HeroRankList[n].honor + string.Empty;
            t.Find("Level").GetComponent<UILabel>().text = HeroRankList[n].level + string.Empty;
            t.Find("Mark").GetComponent<UILabel>().text = HeroRankList[n].mark + string.Empty;
            t.Find("Name").GetComponent<UILabel>().text = HeroRankList[n].name + string.Empty;
            t.Find("OC").GetComponent<UILabel>().text = LBTool.GetLanguage(XmlData.roleTemplate[HeroRankList[n].oc].name);
            t.Find("Rank").GetComponent<UILabel>().text = (n + 1) + string.Empty;
            // The row is named after its rank so that HeroSelect can read it back from the
            // checkbox's parent.
            t.name = (n + 1) + string.Empty;
            if (n == SelectRank - 1)
            {
                CheckButton.isEnabled = true;
                t.Find("HeroSelect").GetComponent<UICheckbox>().isChecked = true;
            }
            else
            {
                t.Find("HeroSelect").GetComponent<UICheckbox>().Set(false);
            }
        }
    }
    #endregion
    /// <summary>
    /// Updates the countdown label every tenth frame rather than every frame.
    /// </summary>
    void Update()
    {
        if (Time.frameCount % 10 == 0)
        {
            long s = ColdTime - (int)Time.realtimeSinceStartup;
            if (s < 0)
            {
                s = 0;
            }
            LastTime.text = LBTool.FormatTime(s * 1000);
        }
    }

    /// <summary>
    /// Fills slot 0 with the selected entry's own data and slots 1 to 9 with its lineup. How the
    /// lineup is found depends on whether the entry is a robot, the local player or another player.
    /// </summary>
    void RefreshInfo(Message m = null)
    {
        HeroStruct t = HeroRankList[SelectRank - 1];

        PetInfo[0].Find("Name").GetComponent<UILabel>().text = t.name;
        PetInfo[0].Find("Level").GetComponent<UILabel>().text = t.level + string.Empty;
        PetInfo[0].Find("Icon").GetComponent<UISprite>().spriteName = XmlData.roleTemplate[t.oc].icon;

        if (t.type == RankType.Robot)
        {
            // A robot's pet string is a list of "monsterId,quality" pairs separated by ';'. Each
            // pair fills the next slot from 1 upward and shows the robot's own level. Any slots
            // left up to 9 are then blanked.
            string[] m1 = t.pet.Split(';');
            for (int i = 0; i < m1.Length; i++)
            {
                string[] m2 = m1[i].Split(',');
                int m3 = int.Parse(m2[0]);
                StateData.Quality m4 = (StateData.Quality)byte.Parse(m2[1]);

                PetInfo[i + 1].Find("Name").GetComponent<UILabel>().text = LBTool.GetLanguage(XmlData.monsterTemplate[m3].name);
                PetInfo[i + 1].Find("Level").GetComponent<UILabel>().text = t.level + string.Empty;
                PetInfo[i + 1].Find("Icon").GetComponent<UISprite>().spriteName = XmlData.monsterTemplate[m3].icon;
                PetInfo[i + 1].Find("Quality").gameObject.SetActive(true);
                PetInfo[i + 1].Find("Lv").gameObject.SetActive(true);
                PetInfo[i + 1].Find("Lvb").gameObject.SetActive(true);
                LBTool.SetQuality(PetInfo[i + 1].Find("Quality").GetComponent<UISprite>(), m4);
            }

            if (m1.Length != 9)
            {
                for (int i = m1.Length; i < 9; i++)
                {
                    PetInfo[i + 1].Find("Name").GetComponent<UILabel>().text = string.Empty;
                    PetInfo[i + 1].Find("Level").GetComponent<UILabel>().text = string.Empty;
                    PetInfo[i + 1].Find("Icon").GetComponent<UISprite>().spriteName = "FuZhanJieMianKongGe";
                    PetInfo[i + 1].Find("Quality").gameObject.SetActive(false);
                    PetInfo[i + 1].Find("Lv").gameObject.SetActive(false);
                    PetInfo[i + 1].Find("Lvb").gameObject.SetActive(false);
                }
            }
        }
        else if (t.type == RankType.Player)
        {
            if (t.id == NetData.player.roleID)
            {
                // Takes pets with a battleSite other than 0 or 255 and puts each at slot
                // battleSite + 1. If two pets share a battleSite, Dictionary.Add throws.
                Dictionary<int, int> temp = new Dictionary<int, int>();
                List<int> l = new List<int>();
                for (int i = 0; i < NetData.player.pet.Count; i++)
                {
                    if (NetData.MD[NetData.player.pet[i]].battleSite != 0 && NetData.MD[NetData.player.pet[i]].battleSite != 255)
                    {
                        l.Add(NetData.MD[NetData.player.pet[i]].battleSite + 1);
                        temp.Add(NetData.MD[NetData.player.pet[i]].battleSite + 1, NetData.player.pet[i]);
                    }
                }
                if (l.Count != 0)
                {
                    l.Sort();
                }

                //宠物
                if (NetData.player.petID == 0)
                {
                    PetInfo[1].Find("Name").GetComponent<UILabel>().text = string.Empty;
                    PetInfo[1].Find("Level").GetComponent<UILabel>().text = string.Empty;
                    PetInfo[1].Find("Icon").GetComponent<UISprite>().spriteName = "FuZhanJieMianKongGe";
                    PetInfo[1].Find("Quality").gameObject.SetActive(false);
                    PetInfo[1].Find("Lv").gameObject.SetActive(false);
                    PetInfo[1].Find("Lvb").gameObject.SetActive(false);
                }
                else
                {
                    // The active pet takes slot 1, and slot 1 is blanked only when there is none.
                    temp[1] = NetData.player.petID;
                }

                // Blanks every slot from 2 to 9 that no deployed pet fills, then draws the pets in
                // the dictionary.
                for (int i = 2; i < 10; i++)
                {
                    if (!l.Contains(i))
                    {
                        PetInfo[i].Find("Name").GetComponent<UILabel>().text = string.Empty;
                        PetInfo[i].Find("Level").GetComponent<UILabel>().text = string.Empty;
                        PetInfo[i].Find("Icon").GetComponent<UISprite>().spriteName = "FuZhanJieMianKongGe";
                        PetInfo[i].Find("Quality").gameObject.SetActive(false);
                        PetInfo[i].Find("Lv").gameObject.SetActive(false);
                        PetInfo[i].Find("Lvb").gameObject.SetActive(false);
                    }
                }
                foreach (KeyValuePair<int, int> p in temp)
                {
                    MonsterData pet = NetData.MD[p.Value];
                    PetInfo[p.Key].Find("Name").GetComponent<UILabel>().text = LBTool.GetLanguage(XmlData.monsterTemplate[pet.rid].name);
                    PetInfo[p.Key].Find("Level").GetComponent<UILabel>().text = pet.level + string.Empty;
                    PetInfo[p.Key].Find("Icon").GetComponent<UISprite>().spriteName = XmlData.monsterTemplate[pet.rid].icon;
                    PetInfo[p.Key].Find("Quality").gameObject.SetActive(true);
                    PetInfo[p.Key].Find("Lv").gameObject.SetActive(true);
                    PetInfo[p.Key].Find("Lvb").gameObject.SetActive(true);
                    LBTool.SetQuality(PetInfo[p.Key].Find("Quality").GetComponent<UISprite>(), XmlData.petQuaTemplate[pet.qualityID].quality);
                }

            }
            else
            {
                // For another player, the first call (from ShowInfo) blanks all pet slots and asks
                // the server for the lineup. The reply comes back through ArenaInfoRefresh as
                // RefreshInfo(m).
                if (m == null)
                {
                    for (int i = 1; i < 10; i++)
                    {
                        PetInfo[i].Find("Name").GetComponent<UILabel>().text = string.Empty;
                        PetInfo[i].Find("Level").GetComponent<UILabel>().text = string.Empty;
                        PetInfo[i].Find("Icon").GetComponent<UISprite>().spriteName = "FuZhanJieMianKongGe";
                        PetInfo[i].Find("Quality").gameObject.SetActive(false);
                        PetInfo[i].Find("Lv").gameObject.SetActive(false);
                        PetInfo[i].Find("Lvb").gameObject.SetActive(false);
                    }

                    NetWorkManager.Ask_ArenaInfo(t.id);
                }
                else
                {

                    ReceiveParse rp = (ReceiveParse)m.obj;
                    // The reply holds a count, then for each pet a monster id, quality, level and
                    // site; each pet is drawn at slot site + 1.
                    byte c = rp.getByte();

                    for (int i = 0; i < c; i++)
                    {
                        int id = rp.getInt();
                        StateData.Quality v = (StateData.Quality)rp.getByte();
                        byte level = rp.getByte();
                        byte site = rp.getByte();
                        PetInfo[site+1].Find("Name").GetComponent<UILabel>().text = LBTool.GetLanguage(XmlData.monsterTemplate[id].name);
                        PetInfo[site + 1].Find("Level").GetComponent<UILabel>().text = level + string.Empty;
                        PetInfo[site + 1].Find("Icon").GetComponent<UISprite>().spriteName = XmlData.monsterTemplate[id].icon;
                        PetInfo[site + 1].Find("Quality").gameObject.SetActive(true);
                        PetInfo[site + 1].Find("Lv").gameObject.SetActive(true);
                        PetInfo[site + 1].Find("Lvb").gameObject.SetActive(true);
                        LBTool.SetQuality(PetInfo[site + 1].Find("Quality").GetComponent<UISprite>(), v);
                    }
                }
            }
        }
    }
    #endregion

    #region 按钮事件
    //开启快捷商店
    void OpenShop()
    {
        GameUIShop.Instance.Open(true);
    }

    //选择英雄
    void HeroSelect(GameObject g)
    {
        // The checkbox's parent row carries the rank as its name, which RefreshHeroRank set.
        SelectRank = int.Parse(g.transform.parent.name);
        CheckButton.isEnabled = true;
    }

    //获得当前跑马灯称号

    int GetTitle(int rank)
    {
        // Returns the title of the first arenagrid row whose rankDown to rankUp range contains the
        // rank. If no row matches, including rank 0, it uses the last row's title.
        for (int i = 0; i < XmlData.arenagrid.Count; i++)
        {
            if (rank <= XmlData.arenagrid[i].rankUp)
            {
                if (rank >= XmlData.arenagrid[i].rankDown)
                {
                    return XmlData.arenagrid[i].title;
                }
            }
        }
        return XmlData.arenagrid[XmlData.arenagrid.Count - 1].title;

    }
    //领取奖励
    void GetHonor()
    {
        NetWorkManager.Get_Honor();
    }
    //查询荣耀奖励
    int GetHonorPer(int rank)
    {
        // Rank 0 means unranked and gives no honor. A rank outside every arenas band also gives 0.
        if (rank == 0)
        {
            return 0;
        }
        for (int i = 0; i < XmlData.arenas.Count; i++)
        {
            if (rank <= XmlData.arenas[i].rankUp)
            {
                if (rank >= XmlData.arenas[i].rankDown)
                {
                    return XmlData.arenas[i].award;
                }
            }
        }
        return 0;
    }

    //显示当前排名
    void BuildRank(int num)
    {
        // Shows the Rank0 placeholder for rank 0 and leaves any old digit sprites as they are.
        if (num == 0)
        {
            Rank0.SetActive(true);
            return;
        }
        Rank0.SetActive(false);
        // Deletes the digits made last time but keeps the hidden template. Destroy is deferred to
        // the end of the frame, so this loop over the children is not affected.
        foreach (Transform t in Rank.transform)
        {
            if (RankNum.transform != t)
            {
                Destroy(t.gameObject);
            }
        }
        string s = num.ToString();
        // Makes one sprite per decimal digit, left-aligned 22 units apart and half size. For
        // example, 123 gives x = 0, 22 and 44.
        for (int i = 0; i < s.Length; i++)
        {
            Transform t = (Transform)Instantiate(RankNum.transform);
            t.parent = Rank.transform;
            t.gameObject.SetActive(true);
            t.localPosition = new Vector3(22 * i, 0, 0);
            t.GetComponent<UISprite>().spriteName = "ShangHaiZiTiHuang" + s[i];
            t.GetComponent<UISprite>().MakePixelPerfect();
            t.localScale *= 0.5f;
        }
    }

    //显示当前积分
    void BuildMark(int num)
    {

        foreach (Transform t in Mark.transform)
        {
            if (t != MarkNum.transform)
            {
                Destroy(t.gameObject);
            }
        }
        string s = num.ToString();
        for (int i = 0; i < s.Length; i++)
        {
            Transform t = (Transform)Instantiate(MarkNum.transform);
            t.parent = Mark.transform;
            t.gameObject.SetActive(true);
            //取中后零点位置
            int value = 0;
            // Centers the digits, which are 40 units apart, around x = 0. Three digits give value
            // 40 and x = -40, 0, 40. Four digits give value 60 and x = -60, -20, 20, 60.
            if (s.Length % 2 != 0)
            {
                value = s.Length / 2 * 40;
            }
            else
            {
                value = (s.Length / 2 - 1) * 40 + 20;
            }
            t.localPosition = new Vector3(40 * i-value, 0, 0);
            t.GetComponent<UISprite>().spriteName = "ShangHaiZiTiHuang" + s[i];
            t.GetComponent<UISprite>().MakePixelPerfect();

        }
    }

    //跳转到自己所在位置
    void JumpMyRank()
    {
        // Only ranks 1 to 100 are on the board. For example, rank 37 gives page index 3, so
        // NowPage is 4, and rank 37 is row 6 of that page.
        if (myrank <= 100 && myrank!=0)
        {
            int page = (myrank - 1) / 10;
            NowPage = page+1;
            SelectRank = myrank;
            RefreshPage();
        }
        else
        {
            // Ranks above 100, or 0, are not on the board, so only a head message is shown.
            LBTool.ShowHeadInfo("少年还需努力！不在英雄榜范围内。。。", false);
        }
        

    }

    //上一页
    void LastPage()
    {
        NowPage--;
        RefreshPage();
    }

    //下一页
    void NextPage()
    {
        NowPage++;
        RefreshPage();
    }

    //打开排行榜
    void OpenRank()
    {
        Arena.SetActive(false);
        Hero.SetActive(true);
        // Draws the robot list at once; if the list has not been fetched, the player overwrites
        // arrive later through ArenaRankRefresh.
        if (HeroRankList == null)
        {
            InitHeroRank();
        }

        if (!GetRankList)
        {
            NetWorkManager.Open_Arena(1);
        }

        RefreshPage();
    }

    //由主界面状态重置
    public static void ClearData()
    {
        GetRankList = false;
        GetMyInfo = false;
        GetReward = false;
        HeroRankList = null;
        NowPage = 1;
        SelectRank = 0;
        myrank = 0;
        honor = 0;
        mark = 0;
        hcount = 0;
        count = 0;
        challage = 0;
        totaltime = 0;
        ColdTime = 0;
        getReward = false;

    }

    //开启战斗
    void StartChallenge()
    {
        // Challenging is blocked while the player is in a team.
        if (NetData.player.teamID != 0)
        {
            LBTool.ShowHeadInfo("组队中，无法挑战。。。", false);
            return;
        }
        
        // s is the cooldown in seconds still to run. A challenge is allowed while s is under
        // arenasCD minutes. For example, with arenasCD 10 and s 700, the player is told to wait
        // 100 seconds.
        long s = ColdTime - (int)Time.realtimeSinceStartup;
        if (s < XmlData.arenasCD * 60)
        {

            NetWorkManager.Start_Arena();
            // The wait box is kept in gb so that OnDisable can close it if the panel is hidden
            // first.
            gb = GameUIMessageBox.Instance.ShowWaitBox("寻找对手中。。。", 15);
        }
        else
        {
            LBTool.ShowHeadInfo("超过挑战时限，" + (s - XmlData.arenasCD * 60) + "秒后才可继续挑战", false);
        }

    }

    void OnDisable()
    {
        if (gb != null)
        {
            gb.ButtonExit();
            gb = null;
        }
    }

    void ShowInfo()
    {
        Info.SetActive(true);
        RefreshInfo();
    }



    #endregion

    #region 返回按钮
    /// <summary>
    /// Back navigation checks the sub-views in priority order. From the summary it hides the panel.
    /// From the info overlay it closes only the overlay. From the ranking it goes back to the
    /// summary.
    /// </summary>
    void Close()
    {
        if (Arena.activeSelf)
        {
            SetShow(false);
        }
        else if (Info.activeSelf)
        {
            Info.SetActive(false);
        }
        else if (Hero.activeSelf)
        {
            Arena.SetActive(true);
            Hero.SetActive(false);
        }


    }
    #endregion
    #endregion
}
