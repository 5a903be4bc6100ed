/*
 * Runs the role window, which has three tabs: character attributes, bag with equipment, and skill
 * tree. Awake registers refresh events, publishes the singleton, builds the bag pages and hides
 * the window. SetShow and ChangeOption turn on one panel in Funcitons and run that tab's refresh
 * methods, and RefreshAll repeats this for whichever panel is active when a refresh event arrives.
 * Click handlers find out what was pressed from the name of UICamera.lastHit, so object names such
 * as numeric slot names, "S" skill slots and filter names must stay in step with the methods that
 * set them. Data is read from NetData.player and XmlData templates, and requests go out through
 * NetWorkManager.
 */
using UnityEngine;
using System.Collections.Generic;

//角色菜单界面

public class RolePanel : MonoBehaviour
{
    /// <summary>
    /// Duration in seconds of the iTween move that BattleSiteChange plays on the BattleSite marker.
    /// </summary>
    const float delayTime=0.3f;
    /// <summary>
    /// Bag filter: "All", "Item" or "Task". RefreshBag and ShowBagInfo both branch on it, and it is
    /// static, so the chosen filter is shared across instances.
    /// </summary>
    static string nowPage = "All";
    /// <summary>
    /// Assigned in Awake, so it is only valid after the panel object has woken.
    /// </summary>
    public static RolePanel Instance;
    /// <summary>
    /// Options and Funcitons share indexes: tab number s (starting at 1) maps to Funcitons[s-1] and
    /// Options[s-1].
    /// </summary>
    public UICheckbox[] Options;
    public GameObject[] Funcitons;
    /// <summary>
    /// RefreshRole writes fixed indexes 0 to 22 here, so the array needs at least 23 labels.
    /// RefreshRole2 writes indexes 0 to 16 of Attribute2.
    /// </summary>
    public UILabel[] Attribute;
    public UILabel[] Attribute2;
    public Transform BattleSite;
    /// <summary>
    /// RefreshRole tints index 0 for GRASS, 1 for EARTH, 2 for FIRE and 3 for WATER.
    /// </summary>
    public UISprite[] Element;
    public Transform Player;
    public Transform Player2;
    public UISprite Icon;
    public UISprite Exp;
    public UISprite Mp;
    public UISprite Hp;
    /// <summary>
    /// Slot index is the equipType byte value minus 1, or minus 2 for CRYSTAL, as RefreshEquip
    /// computes it.
    /// </summary>
    public MyBagItem[] Equip;
    /// <summary>
    /// Template page. It is always MyPageS[0], and InitBag clones it for every further page.
    /// </summary>
    public Transform BagPage;
    Transform[] MyPageS;

    /// <summary>
    /// One entry per role type in the skill chain. RefreshSkill renames each to its ocType byte
    /// value so that ChooseSkill can parse the parent name back.
    /// </summary>
    public Transform[] OCs;
    /// <summary>
    /// Index 0 is the detail panel for an unlearned skill, 1 for a learned skill that can still
    /// rise, and 2 for a skill at its last level. RefreshSkillAbout keeps exactly one of them
    /// active.
    /// </summary>
    public Transform[] SkillAbouts;
    /// <summary>
    /// Id of the selected skill. 0 means nothing is chosen yet, and RefreshSkill then picks the
    /// first skill of the root tree.
    /// </summary>
    int CheckSkill;

    //====================== 初始 ========================
    void Awake()
    {
        // Limit_Refresh passes a message to InitBag, so the pages are rebuilt and then refilled.
        // The call from Awake below passes none and only builds them.
        UIManager.AddEvent(UIManager.UIEvent.Role_Refresh, RefreshAll);
        UIManager.AddEvent(UIManager.UIEvent.Limit_Refresh, InitBag);
        Instance = this;
        InitBag();
        // Hides the window until SetShow(true, n) is called.
        SetShow(false, 0);
    }
    //=================== 界面的显示对选项 ===================
    public void SetShow(bool b, byte s = 0)
    {
        gameObject.SetActive(b);
        if (b)
        {
            // With the default s of 0, s-1 is -1, so every panel is switched off and no refresh
            // case runs. SetShow(true, 2) turns on Funcitons[1], checks Options[1] and refreshes
            // the bag, equipment and second attribute page.
            for (int i = 0; i < Funcitons.Length; i++)
            {
                if (i != s - 1) { Funcitons[i].SetActive(false); }
                else { Funcitons[i].SetActive(true); Options[s - 1].isChecked = b; }
            }
            switch (s)
            {
                case 1: RefreshRole(); break;
                case 2: RefreshBag(); RefreshEquip(); RefreshRole2(); break;
                case 3: RefreshSkill(); break;
            }
        }
    }

    //==================== 改变选项方法 ======================
    void ChangeOption(bool b)
    {
        if (b)
        {
            if (UICamera.lastHit.transform != null)//可能是延时调用，所以可能报null
            {
                if (UICamera.lastHit.transform.GetComponent<UICheckbox>() != null)
                {
                    // Drops the first character of the checkbox name and parses the rest as the
                    // tab number, so a name ending in "3" gives k = 3. A non-numeric remainder
                    // throws. The clicked checkbox is already checked, so Options are not touched
                    // here.
                    byte k = byte.Parse(UICamera.lastHit.transform.name.Substring(1));
                    for (int i = 0; i < Funcitons.Length; i++)
                    { 
                        if (i != k - 1) { Funcitons[i].SetActive(false); }
                        else { Funcitons[i].SetActive(true); }
                    }
                    // Runs the same refresh calls as SetShow for each tab.
                    switch (k)
                    {
                        case 1: RefreshRole(); break;
                        case 2: RefreshEquip(); RefreshBag(); RefreshRole2(); break;
                        case 3: RefreshSkill(); break;
                    }
                }
            }
        }
    }
    //=================== 窗口关闭回调 =======================
    void Close() { SetShow(false); }
    //=================== 发送升级请求 ========================
    void LevelUp() { NetWorkManager.LevelUp(); }
    void SkillUp()   //技能升级
    {
        // Current level, or 0 if unlearned. skillLearnTemplate is indexed by level minus 1 (see
        // RefreshSkillAbout), so index [level] holds the requirements of the next level. For
        // example, a skill at level 2 reads entry 2, which describes level 3.
        int level = 0;
        if (NetData.player.skill.ContainsKey(CheckSkill)) { level = NetData.player.skill[CheckSkill]; }
        XmlData.s_skillLearnTemplate st = XmlData.skillLearnTemplate[CheckSkill][level];
        if (st.bLimitLevel > NetData.player.level)  //需求等级不足
        { LBTool.ShowHeadInfo("等级不足！", false); return; }
        // Gold and bound gold are pooled when checking the cost, the same as in RefreshSkillAbout.
        if (st.nExpend > NetData.player.gold + NetData.player.bindGlod)  //需要金钱不足
        { LBTool.ShowHeadInfo("金钱不足！", false); return; }
        if (st.nExp > NetData.player.exp)           //需要经验不足
        { LBTool.ShowHeadInfo("经验不足！", false); return; }
        // A button named "Auto" sends 0 as the level argument. Otherwise the detail panel that
        // RefreshSkillAbout left visible decides: the learn panel sends 1, the upgrade panel sends
        // current level + 1, and the max-level panel sends nothing.
        if (UICamera.lastHit.transform.name == "Auto") { NetWorkManager.Send_Player_LearnSkill(CheckSkill, 0); }
        else if (SkillAbouts[0].gameObject.activeSelf) { NetWorkManager.Send_Player_LearnSkill(CheckSkill, 1); }  //学习
        else if (SkillAbouts[1].gameObject.activeSelf) { NetWorkManager.Send_Player_LearnSkill(CheckSkill, (byte)(NetData.player.skill[CheckSkill] + 1)); }  //升级
    }
    //=================== 改变角色站位 ========================
    void BattleSiteChange()
    {
        // Toggles battleSite between 0 and 1 and animates the marker to the same local positions
        // that RefreshRole sets without animation. The new value is stored locally first, then
        // sent to the server.
        if (NetData.player.battleSite == 0)
        {
            NetData.player.battleSite = 1;
            iTween.MoveTo(BattleSite.gameObject, iTween.Hash("position", new Vector3(-368f, -285f, 0f), "easetype", iTween.EaseType.easeInExpo, "time", delayTime, "islocal", true));
        }
        else
        {
            NetData.player.battleSite = 0;
            iTween.MoveTo(BattleSite.gameObject, iTween.Hash("position", new Vector3(-82f, -285f, 0f), "easetype", iTween.EaseType.easeInExpo, "time", delayTime, "islocal", true));
        }
        NetWorkManager.Battle_Site_Change(NetData.player.battleSite);
    }
    //================== 包裹内物品整理 ========================
    void Tidy() { NetWorkManager.Item_Tidy(true, 2); }
    //添加血瓶
    void AddHp() { UseHPMp(17); }
    //添加蓝瓶
    void AddMp() { UseHPMp(18); }
    //使用回复药品的方法
    void UseHPMp(int eid)
    {
        // Picks the matching Medicine/Food item with the lowest uselevel that the player may use.
        // 999 works as a "none yet" ceiling, and a uselevel of 0 ends the search early because
        // nothing can be lower. Ties keep the first key in enumeration order. For example, with
        // matching potions at uselevel 10 and 30 and a player at level 40, the one at 10 is used.
        int uselevel = 999;
        int id = -1;
        foreach (short k in NetData.player.bag.Keys)
        {
            XmlData.s_itemTemplate st = XmlData.itemTemplate[NetData.player.bag[k].itemid];
            if (st.uselevel <= NetData.player.level && st.typeB == StateData.Item_Btype.Medicine && st.typeT == StateData.Item_Ttype.Food && st.nEffectId == eid && st.uselevel < uselevel)
            { uselevel = st.uselevel; id = k; if (uselevel == 0) { break; } }
        }
        // An id of -1 means no potion was found.
        if (id != -1) { NetWorkManager.Item_Use(NetData.player.bag[(short)id].fid, StateData.fighterType.PLAYER, NetData.player.roleID); }
        else
        {
            // Only effect ids 17 and 18 have a message here, so any other id fails silently.
            if (eid == 17) { LBTool.ShowHeadInfo(LBTool.GetLanguage(-50140), false); }
            else if (eid == 18) { LBTool.ShowHeadInfo(LBTool.GetLanguage(-50141), false); }
        }
    }
    //================== 显示包裹内物品信息方法 ===============
    void ShowEquipInfo()
    {
        // The clicked slot's object name is its numeric equipType value.
        StateData.equipType et = (StateData.equipType)(byte)int.Parse(UICamera.lastHit.transform.name);
        List<StateData.TipsButtonType> tb = new List<StateData.TipsButtonType>();
        tb.Add(StateData.TipsButtonType.TakeOff);
        tb.Add(StateData.TipsButtonType.lock_);
        tb.Add(StateData.TipsButtonType.Cancel);
        GameUITips.Instance.ShowTips(NetData.player.equip[et], tb);
    }
    //==================== 显示物品信息 ========================
    void ShowBagInfo()
    {
        // Cell names come from RefreshBag: the bag key, or "-1" for an empty filtered cell. No bag
        // holds key -1, so such clicks fall through to the return below.
        short id = short.Parse(UICamera.lastHit.transform.name);
        int itemId = 0;
        if (id >= NetData.player.baglimit) { Debug.Log("1"); }
        // The "All" and "Item" views read the main bag, and "Task" reads bagTask. A key that is
        // not present shows no tips.
        if ((nowPage == "Item" || nowPage == "All") && NetData.player.bag.ContainsKey(id)) { itemId = NetData.player.bag[id].itemid; }
        else if (nowPage == "Task" && NetData.player.bagTask.ContainsKey(id)) { itemId = NetData.player.bagTask[id].itemid; }
        else { return; }
        List<StateData.TipsButtonType> tb = new List<StateData.TipsButtonType>();
        XmlData.s_itemTemplate it = XmlData.itemTemplate[itemId];
        // Chooses the tip buttons. Equipment gets Wear, lock and sell. Quest items get Use only if
        // they have an effect id above 0. Everything else gets lock and sell, plus Use when it is
        // Medicine. Cancel is always added last.
        if (it.typeB == StateData.Item_Btype.Equip)
        { tb.Add(StateData.TipsButtonType.Wear); tb.Add(StateData.TipsButtonType.lock_); tb.Add(StateData.TipsButtonType.SingleSell); }
        else if (it.typeB == StateData.Item_Btype.Quest)
        { if (it.nEffectId > 0) { tb.Add(StateData.TipsButtonType.Use); } }
        else
        {
            if (it.typeB == StateData.Item_Btype.Medicine) { tb.Add(StateData.TipsButtonType.Use); }
            tb.Add(StateData.TipsButtonType.lock_); tb.Add(StateData.TipsButtonType.SingleSell);
        }
        tb.Add(StateData.TipsButtonType.Cancel);
        GameUITips.Instance.ShowTips(nowPage == "Task" ? NetData.player.bagTask[id] : NetData.player.bag[id], tb);
    }

    //================== 技能升级可行性判断方法 ===============
    public StateData.CanDoMsgState CheckSkillAdvAvailable()
    {
        // The result starts as ConditionError and stays that way if function 1 is closed or no
        // next level meets the level requirement. It becomes UseError once some next level meets
        // the level but lacks exp or gold, and Enough is returned as soon as one meets all three.
        StateData.CanDoMsgState csms = StateData.CanDoMsgState.ConditionError;
        if (!LBTool.IsFunctionOpen(1)) { return csms; }
        List<StateData.ocType> oclist = new List<StateData.ocType>();
        // The list holds the ancestor role types from the root down, followed by the current role
        // type.
        AddOcList(oclist, NetData.player.oc, false); oclist.Add(NetData.player.oc);
        for (int m = 0; m < oclist.Count; m++)
        {
            if (XmlData.roleTemplate.ContainsKey(oclist[m]))
            {
                string[] skill = XmlData.roleTemplate[oclist[m]].skillTree.Split(',');
                // A tree is expected to have four comma-separated groups. A different count is
                // only logged, and the loop goes on.
                if (skill.Length != 4) { Debug.Log(oclist[m] + " Skill tree count Error: Count=" + skill.Length); }
                string[] skilla = skill[0].Split('-');
                foreach (string ss in skill)
                {
                    string[] skillA = ss.Split('-');
                    // Each dash-separated group is read up to the number of ids in the first
                    // group.
                    for (int i = 0; i < skilla.Length; i++)
                    {
                        int skillid = int.Parse(skillA[i]); byte needLevel = 0; int needGold = 0; int needExp = 0;
                        // Checks the next level: the current level + 1, or level 1 for an
                        // unlearned skill.
                        UIData.GetNextSkillInfo(skillid, (byte)((NetData.player.skill.ContainsKey(skillid) ? NetData.player.skill[skillid] : 0) + 1), ref needGold, ref needLevel, ref needExp);
                        if (NetData.player.level >= needLevel)
                        { csms = StateData.CanDoMsgState.UseError; if (NetData.player.exp >= needExp && LBTool.IsGoldEnough(needGold)) { return StateData.CanDoMsgState.Enough; } }
                    }
                }
            }
        }
        return csms;
    }
    //===================== 刷新 ===========================
    void RefreshAll(Message m)
    {
        // Refresh events are ignored while the window is hidden.
        if (!gameObject.activeSelf) { return; }
        // o is the tab number (starting at 1) of the first active panel. It stays 0 if none is
        // active, and then nothing is refreshed.
        int o = 0; for (int i = 0; i < Funcitons.Length; i++) { if (Funcitons[i].activeSelf) { o = i + 1; break; } }
        switch (o)
        {
            case 1: RefreshRole(); break;
            case 2: RefreshEquip(); RefreshBag(); RefreshRole2(); break;
            case 3: RefreshSkill(); break;
        }
    }
    //================== 刷新玩家属性界面 ======================
    void RefreshRole()
    {
        Transform role = InstanceManager.InstanceTemp(NetData.player.roleID, StateData.gameType.ROLE, Player);
        if (NetData.player.battleSite == 0) { BattleSite.localPosition = new Vector3(-82f, -285f, 0f); }
        else { BattleSite.localPosition = new Vector3(-368f, -285f, 0f); }
        Attribute[0].text = NetData.player.basicAttribute[StateData.pAttribute.FIGHT].ToString("F0");
        // expTemplate is indexed by level minus 1, so this shows exp against the amount listed for
        // the current level.
        Attribute[1].text = NetData.player.exp + "/" + XmlData.expTemplate[NetData.player.level - 1];
        Attribute[2].text = NetData.player.BattlePower.ToString("F0");
        Attribute[3].text = NetData.player.basicAttribute[StateData.pAttribute.UNARMCLOSE].ToString("F0");
        Attribute[4].text = NetData.player.basicAttribute[StateData.pAttribute.INT].ToString("F0");
        Attribute[5].text = NetData.player.level.ToString("F0");
        Attribute[6].text = NetData.player.basicAttribute[StateData.pAttribute.MP].ToString("F0");
        Attribute[7].text = NetData.player.basicAttribute[StateData.pAttribute.STRIKE].ToString("F0");
        Attribute[8].text = NetData.player.basicAttribute[StateData.pAttribute.CON_FLUN].ToString("F0");
        Attribute[9].text = NetData.player.name;
        Attribute[10].text = NetData.player.basicAttribute[StateData.pAttribute.CON_AIR].ToString("F0");
        Attribute[11].text = NetData.player.basicAttribute[StateData.pAttribute.CON_HEAL].ToString("F0");
        Attribute[12].text = NetData.player.basicAttribute[StateData.pAttribute.CON_ASSAULT].ToString("F0");
        Attribute[13].text = "暂无开放";
        Attribute[14].text = NetData.player.basicAttribute[StateData.pAttribute.AGILITY].ToString("F0");
        Attribute[15].text = NetData.player.basicAttribute[StateData.pAttribute.STR].ToString("F0");
        Attribute[16].text = NetData.player.basicAttribute[StateData.pAttribute.CON_MANIPU].ToString("F0");
        Attribute[17].text = NetData.player.basicAttribute[StateData.pAttribute.INTELLECT].ToString("F0");
        Attribute[18].text = NetData.player.basicAttribute[StateData.pAttribute.BODY_STR].ToString("F0");
        if (NetData.player.guild.name != string.Empty) { Attribute[19].text = NetData.player.guild.name; }
        else { Attribute[19].text = "未加入工会"; }
        Attribute[20].text = NetData.player.basicAttribute[StateData.pAttribute.VIT].ToString("F0");
        Attribute[21].text = NetData.player.basicAttribute[StateData.pAttribute.HP].ToString("F0");
        Attribute[22].text = LBTool.GetLanguage(XmlData.roleTemplate[NetData.player.oc].name);
        // Bar width is exp / required × 378, clamped to 0..378. For example, 50 of 200 gives 94.5.
        Exp.transform.localScale = new Vector3(Mathf.Clamp(((float)NetData.player.exp / (float)XmlData.expTemplate[NetData.player.level - 1]) * 378, 0, 378), 28, 1);
        Icon.spriteName = XmlData.roleTemplate[NetData.player.oc].icon;

        // Each element sprite is tinted by whether the attribute key exists in basicAttribute, not
        // by its value.
        if (NetData.player.basicAttribute.ContainsKey(StateData.pAttribute.EARTH))
        { Element[1].color = new Color(1, 0, 1, 1); } else { Element[1].color = new Color(0, 1, 1, 1); }
        if (NetData.player.basicAttribute.ContainsKey(StateData.pAttribute.FIRE))
        { Element[2].color = new Color(1, 0, 1, 1); } else { Element[2].color = new Color(0, 1, 1, 1); }
        if (NetData.player.basicAttribute.ContainsKey(StateData.pAttribute.GRASS))
        { Element[0].color = new Color(1, 0, 1, 1); } else { Element[0].color = new Color(0, 1, 1, 1); }
        if (NetData.player.basicAttribute.ContainsKey(StateData.pAttribute.WATER))
        { Element[3].color = new Color(1, 0, 1, 1); } else { Element[3].color = new Color(0, 1, 1, 1); }
    }
    //===================== 初始化背包 ======================
    void InitBag(Message m = null)
    {
        // Pages hold 24 cells each. Integer division plus one gives pageCount, so baglimit 30
        // gives 2 pages and 48 gives 3.
        int pageCount = (NetData.player.baglimit / 24 + 1);
        // Destroys the clones from the previous build. Index 0 is the BagPage template and is
        // kept.
        if (MyPageS != null) { for (int i = 1; i < MyPageS.Length; i++) { if (MyPageS[i] != null) { Destroy(MyPageS[i].gameObject); } } }
        MyPageS = new Transform[pageCount];
        MyPageS[0] = BagPage;
        for (int i = 1; i < pageCount; i++)
        {
            Transform page = Instantiate(BagPage) as Transform;
            page.parent = BagPage.parent;
            // Clones stack downward 335 units apart and are named with their page number, starting
            // at "2".
            page.localPosition = new Vector3(0, -335 * i, 0);
            page.name = (i + 1).ToString();
            MyPageS[i] = page;
        }
        // Only an event call (m not null) refills the cells. The call from Awake just builds the
        // pages.
        if (m != null) { RefreshBag(); }
    }
    //====================== 刷新背包 ==========================
    void RefreshBag()
    {
        List<short> s = new List<short>();
        // "All" view: every page is shown, and cells are named with a running slot number across
        // pages. Filled slots get their bag entry, empty ones get id 0, and isOpen marks slots
        // below baglimit.
        if (nowPage == "All")
        {
            foreach (short k in NetData.player.bag.Keys) { s.Add(k); }
            short i = 0;
            for (int m = 0; m < MyPageS.Length; m++)
            {
                MyPageS[m].gameObject.SetActive(true);
                foreach (Transform n in MyPageS[m].Find("Grid"))
                {
                    n.GetComponent<MyBagItem>().transform.name = i.ToString();
                    if (s.Contains(i)) { n.GetComponent<MyBagItem>().bag = NetData.player.bag[i]; }
                    else { n.GetComponent<MyBagItem>().id = 0; }
                    if (NetData.player.baglimit > i) { n.GetComponent<MyBagItem>().isOpen = true; } else { n.GetComponent<MyBagItem>().isOpen = false; }
                    i++;
                }
            }
        }
        else if (nowPage == "Item")
        {
            // "Item" view: only Medicine items, with keys sorted and packed into cells in order.
            // con pages are shown and the rest hidden. For example, 30 items give con = 2, and
            // cells 30 to 47 on page 2 are cleared and named "-1".
            foreach (short k in NetData.player.bag.Keys) { if (XmlData.itemTemplate[NetData.player.bag[k].itemid].typeB == StateData.Item_Btype.Medicine) { s.Add(k); } }
            s.Sort();
            int con = s.Count / 24 + 1;
            short n = 0;
            for (int m = 0; m < MyPageS.Length; m++)
            {
                if (m < con)
                {
                    MyPageS[m].gameObject.SetActive(true);
                    foreach (Transform t in MyPageS[m].Find("Grid"))
                    {
                        if (n < s.Count) { t.GetComponent<MyBagItem>().bag = NetData.player.bag[s[n]]; t.GetComponent<MyBagItem>().transform.name = s[n].ToString(); }
                        else { t.GetComponent<MyBagItem>().transform.name = "-1"; t.GetComponent<MyBagItem>().id = 0; }
                        n++;
                    }
                }
                else { MyPageS[m].gameObject.SetActive(false); }
            }
        }
        else if (nowPage == "Task")
        {
            // Same packing as the "Item" view, but over every key in bagTask.
            foreach (short k in NetData.player.bagTask.Keys) { s.Add(k); }
            s.Sort();
            int con = s.Count / 24 + 1;
            short n = 0;
            for (int m = 0; m < MyPageS.Length; m++)
            {
                if (m < con)
                {
                    MyPageS[m].gameObject.SetActive(true);
                    foreach (Transform t in MyPageS[m].Find("Grid"))
                    {
                        if (n < s.Count) { t.GetComponent<MyBagItem>().bag = NetData.player.bagTask[s[n]]; t.GetComponent<MyBagItem>().transform.name = s[n].ToString(); }
                        else { t.GetComponent<MyBagItem>().transform.name = "-1"; t.GetComponent<MyBagItem>().id = 0; }
                        n++;
                    }
                }
                else { MyPageS[m].gameObject.SetActive(false); }
            }
        }
    }
    //=============== 改变背包所显示的列表类型 ==================
    void ChangBag(bool b)
    {
        if (b)
        {
            // Only the three filter buttons switch the view. The scroll container's position and
            // clip range are reset to fixed values before the cells are refilled.
            if (UICamera.lastHit.transform.name == "All" || UICamera.lastHit.transform.name == "Item" || UICamera.lastHit.transform.name == "Task")
            {
                BagPage.parent.parent.localPosition = new Vector3(270, 82, 0);
                BagPage.parent.parent.GetComponent<UIPanel>().clipRange = new Vector4(5f, -0.5f, 510f, 335f);
                nowPage = UICamera.lastHit.transform.name; RefreshBag();
            }
        }
    }
    //============= 刷新玩家的第二页属性界面 ===================
    void RefreshRole2()
    {
        Attribute2[0].text = NetData.player.basicAttribute[StateData.pAttribute.INTELLECT].ToString("F0"); Attribute2[1].text = NetData.player.bindGlod + "";
        Attribute2[2].text = NetData.player.gold + ""; Attribute2[3].text = NetData.player.basicAttribute[StateData.pAttribute.HP].ToString("F0");
        Attribute2[4].text = NetData.player.basicAttribute[StateData.pAttribute.CON_FLUN].ToString("F0"); Attribute2[5].text = NetData.player.hp.ToString("F0");
        Attribute2[6].text = NetData.player.basicAttribute[StateData.pAttribute.STR].ToString("F0"); Attribute2[7].text = NetData.player.mpPool + "";
        Attribute2[8].text = NetData.player.basicAttribute[StateData.pAttribute.MP].ToString("F0"); Attribute2[9].text = NetData.player.hpPool + "";
        Attribute2[10].text = NetData.player.basicAttribute[StateData.pAttribute.BODY_STR].ToString("F0"); Attribute2[11].text = NetData.player.bindMoney + "";
        Attribute2[12].text = NetData.player.money + ""; Attribute2[13].text = NetData.player.basicAttribute[StateData.pAttribute.AGILITY].ToString("F0");
        Attribute2[14].text = NetData.player.basicAttribute[StateData.pAttribute.HP].ToString("F0"); Attribute2[15].text = NetData.player.mp + "";
        Attribute2[16].text = NetData.player.basicAttribute[StateData.pAttribute.MP].ToString("F0");
        // Bar width is 178 × current / maximum, clamped to 0..178. The MP bar below uses the same
        // rule.
        Hp.transform.localScale = new Vector3(Mathf.Clamp(178 * (NetData.player.hp / NetData.player.basicAttribute[StateData.pAttribute.HP]), 0, 178), 22, 1);
        Mp.transform.localScale = new Vector3(Mathf.Clamp(178 * (NetData.player.mp / NetData.player.basicAttribute[StateData.pAttribute.MP]),0,178), 22, 1);
    }
    //==================== 刷新装备显示 ========================
    void RefreshEquip()
    {
        Transform role = InstanceManager.InstanceTemp(NetData.player.roleID, StateData.gameType.ROLE, Player2);
        List<int> list = new List<int>();
        // Maps each equipped type to its slot index (byte value minus 1, or minus 2 for CRYSTAL),
        // shows and fills that slot, and records it. For example, type value 3 fills Equip[2].
        // Slots that were not recorded are hidden afterwards.
        foreach (StateData.equipType k in NetData.player.equip.Keys)
        { int wz = 0; if (k == StateData.equipType.CRYSTAL) { wz = (byte)k - 2; } else { wz = (byte)k - 1; } Equip[wz].gameObject.SetActive(true); Equip[wz].bag = NetData.player.equip[k]; list.Add(wz); }
        for (int i = 0; i < Equip.Length; i++)
        { if (!list.Contains(i)) { Equip[i].gameObject.SetActive(false); } }

    }
    //====================== 刷新技能 ==========================
    void RefreshSkill()
    {
        //技能树加载 ============================================
        List<StateData.ocType> oclist = new List<StateData.ocType>();
        // The order is the root role type first and the current one last, which gives the index
        // order of OCs.
        AddOcList(oclist, NetData.player.oc, false); oclist.Add(NetData.player.oc);
        // With no selection yet, picks the first id in the root role type's tree.
        if (CheckSkill == 0) { CheckSkill = int.Parse(XmlData.roleTemplate[oclist[0]].skillTree.Split(',')[0]); }
        for (int i = 0; i < OCs.Length; i++)
        {
            if (i < oclist.Count)
            {
                OCs[i].gameObject.SetActive(true);
                string[] skill = XmlData.roleTemplate[oclist[i]].skillTree.Split(',');
                // ChooseSkill parses this name back from the clicked slot's parent.
                OCs[i].name = ((byte)oclist[i]).ToString();
                for (int j = 0; j < skill.Length; j++)
                {
                    int id = int.Parse(skill[j]);
                    OCs[i].Find("MZ").GetComponent<UISprite>().spriteName = XmlData.roleTemplate[oclist[i]].nameIcon;
                    OCs[i].Find("MZ").GetComponent<UISprite>().MakePixelPerfect();
                    OCs[i].Find("QZ").GetComponent<UISprite>().spriteName = XmlData.roleTemplate[oclist[i]].backIcon;
                    OCs[i].Find("TB").GetComponent<UISprite>().spriteName = XmlData.roleTemplate[oclist[i]].ocIcon;
                    // Slot children are named "S1", "S2" and so on, in tree order.
                    Transform action = OCs[i].Find("S" + (j + 1));
                    action.Find("Icon").GetComponent<UISprite>().spriteName = XmlData.skillTemplate[id].icon;
                    if (NetData.player.skill.ContainsKey(id))
                    {
                        action.Find("LI").gameObject.SetActive(true);
                        action.Find("LV").gameObject.SetActive(true);
                        action.Find("LV").GetComponent<UILabel>().text = NetData.player.skill[id] + "";
                        action.Find("CL").gameObject.SetActive(false);
                    }
                    else
                    {
                        action.Find("LI").gameObject.SetActive(false);
                        action.Find("LV").gameObject.SetActive(false);
                        action.Find("CL").gameObject.SetActive(true);
                        // An unlearned skill's CL sprite is tinted by whether the player meets the
                        // level needed for its first level.
                        if (XmlData.skillLearnTemplate[id][0].bLimitLevel > NetData.player.level)
                        { action.Find("CL").GetComponent<UISprite>().color = new Color(0, 1, 1, 1); }
                        else
                        { action.Find("CL").GetComponent<UISprite>().color = new Color(1, 1, 1, 1); }
                    }
                    // Only checks the selected slot and does not uncheck others.
                    if (CheckSkill == id) { action.GetComponent<UICheckbox>().isChecked = true; }
                }
                // With the default argument this re-reads UICamera.lastHit, so a click on a skill
                // slot updates CheckSkill here.
                ChooseSkill();
            }
            else
            { OCs[i].gameObject.SetActive(false); }
        }
        RefreshSkillAbout();
    }
    //=================== 选择技能方法 ==========================
    void ChooseSkill(bool b = true)
    {
        // Acts only when the last hit is named "S" plus more characters and has a parent, which is
        // an OCs entry named by its ocType number.
        if (b && UICamera.lastHit.transform != null && UICamera.lastHit.transform.parent != null && UICamera.lastHit.transform.name.Length > 1 && UICamera.lastHit.transform.name.Substring(0, 1) == "S")
        {
            int ocId, slot;
            // Only the one character after "S" is read, so slots S1 to S9 are reachable. Names
            // that fail to parse are ignored.
            if (!int.TryParse(UICamera.lastHit.transform.parent.name, out ocId) || !int.TryParse(UICamera.lastHit.transform.name.Substring(1, 1), out slot)) { return; }
            StateData.ocType oc = (StateData.ocType)(byte)ocId;
            // The slot number starts at 1 and indexes the comma-separated tree. For example,
            // parent "5" with name "S2" selects the second id in role type 5's tree.
            CheckSkill = int.Parse(XmlData.roleTemplate[oc].skillTree.Split(',')[slot - 1]);
            RefreshSkillAbout();
        }
    }
    //===================== 技能刷新 =========================
    void RefreshSkillAbout()
    {
        Transform tempTran = null;
        if (NetData.player.skill.ContainsKey(CheckSkill))
        {
            // The per-level arrays start at 0, so level 1 reads index 0.
            int sl_level = NetData.player.skill[CheckSkill] - 1;
            XmlData.s_skillLearnTemplate slt = XmlData.skillLearnTemplate[CheckSkill][sl_level];
            XmlData.s_skillTemplate st = XmlData.skillTemplate[CheckSkill];
            // At the last level (index = count - 1) only the current level is shown, since no
            // next-level data is read.
            if (sl_level == st.level.Count - 1)
            {
                tempTran = SkillAbouts[2];
                tempTran.Find("Mp").GetComponent<UILabel>().text = st.cost[sl_level] + "";
                tempTran.Find("Name").GetComponent<UILabel>().text = LBTool.GetLanguage(st.name[sl_level]);
                tempTran.Find("Level").GetComponent<UILabel>().text = (sl_level + 1) + "";
                tempTran.Find("About").GetComponent<UILabel>().text = LBTool.GetLanguage(st.describe[sl_level]);
            }
            else
            {
                tempTran = SkillAbouts[1];
                tempTran.Find("Level").GetComponent<UILabel>().text = (sl_level + 1) + "";
                tempTran.Find("Mp").GetComponent<UILabel>().text = st.cost[sl_level] + "";
                tempTran.Find("Name").GetComponent<UILabel>().text = LBTool.GetLanguage(st.name[sl_level]);
                tempTran.Find("About").GetComponent<UILabel>().text = LBTool.GetLanguage(st.describe[sl_level]);
                // Next-level requirements sit at index + 1. Each one turns red when the player
                // falls short. For example, level 2 of 5 shows index 1 and its requirements come
                // from index 2.
                XmlData.s_skillLearnTemplate stn = XmlData.skillLearnTemplate[CheckSkill][sl_level + 1];
                UILabel exp = tempTran.Find("Exp").GetComponent<UILabel>(); exp.text = stn.nExp + "";
                if (NetData.player.exp < stn.nExp) { exp.color = Color.red; } else { exp.color = Color.white; }
                UILabel gold = tempTran.Find("Gold").GetComponent<UILabel>(); gold.text = stn.nExpend + "";
                if (NetData.player.gold + NetData.player.bindGlod < stn.nExpend) { gold.color = Color.red; } else { gold.color = Color.white; }
                UILabel limit = tempTran.Find("limit").GetComponent<UILabel>(); limit.text = stn.bLimitLevel + "";
                if (NetData.player.level < stn.bLimitLevel) { limit.color = Color.red; } else { limit.color = Color.white; }
                tempTran.Find("NextAbout").GetComponent<UILabel>().text = LBTool.GetLanguage(st.describe[sl_level + 1]);
            }
        }
        else
        {
            // Unlearned skills show level 1 data from index 0 on the learn panel.
            tempTran = SkillAbouts[0];
            int sl_level = 0;
            XmlData.s_skillLearnTemplate slt = XmlData.skillLearnTemplate[CheckSkill][sl_level];
            XmlData.s_skillTemplate st = XmlData.skillTemplate[CheckSkill];
            tempTran.Find("Level").GetComponent<UILabel>().text = (sl_level + 1) + "";
            UILabel exp = tempTran.Find("Exp").GetComponent<UILabel>(); exp.text = slt.nExp + "";
            if (NetData.player.exp < slt.nExp) { exp.color = Color.red; } else { exp.color = Color.white; }
            UILabel gold = tempTran.Find("Gold").GetComponent<UILabel>(); gold.text = slt.nExpend + "";
            if (NetData.player.gold + NetData.player.bindGlod < slt.nExpend) { gold.color = Color.red; } else { gold.color = Color.white; }
            UILabel limit = tempTran.Find("limit").GetComponent<UILabel>(); limit.text = slt.bLimitLevel + "";
            if (NetData.player.level < slt.bLimitLevel) { limit.color = Color.red; } else { limit.color = Color.white; }
            tempTran.Find("Name").GetComponent<UILabel>().text = LBTool.GetLanguage(st.name[sl_level]);
            tempTran.Find("About").GetComponent<UILabel>().text = LBTool.GetLanguage(st.describe[sl_level]);
            tempTran.Find("Mp").GetComponent<UILabel>().text = st.cost[sl_level] + "";
        }
        // Leaves only the chosen panel active. SkillUp reads this to decide between learn and
        // upgrade.
        for (int i = 0; i < SkillAbouts.Length; i++)
        {
            if (tempTran != SkillAbouts[i]) { SkillAbouts[i].gameObject.SetActive(false); }
            else { tempTran.gameObject.SetActive(true); }
        }
    }
    //================= 获取其他角色的技能树信息 ================
    void AddOcList(List<StateData.ocType> oclist, StateData.ocType oc, bool up)
    {
        // With up false, follows exoc toward the root until it reaches 0, adding the deepest first
        // so the list runs root-first. The starting role type is not added. For example, C → B → A
        // (A with exoc 0) yields [A, B], and callers then append C.
        if (!up)
        {
            if ((byte)XmlData.roleTemplate[oc].exoc != 0)
            { AddOcList(oclist, XmlData.roleTemplate[oc].exoc, up); oclist.Add(XmlData.roleTemplate[oc].exoc); }
        }
        else
        {
            // With up true, adds every role type whose exoc is oc and recurses into it
            // depth-first. Both callers here pass false.
            foreach (StateData.ocType os in XmlData.roleTemplate.Keys)
            { if (XmlData.roleTemplate[os].exoc == oc) { oclist.Add(os); AddOcList(oclist, os, up); } }
        }
    }
}
