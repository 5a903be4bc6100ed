/*
 * Drives the in-game main HUD: the minimap, the player and pet bars, the team list, the quest or
 * trial tracker, a quick-use item slot, the target bar, a chat preview and two sliding button
 * bars. Awake hooks the refresh methods to UIManager events. Start runs Init first, which
 * snapshots button positions and picks the task area or the trial area, and then runs each refresh
 * once. Update moves the minimap window and checks clicks for path-finding every frame. Data is
 * read from NetData.player and the XmlData tables. Static flags and the two quick-use lists live
 * outside any one panel instance. Slide animations use iTween, which calls back into this
 * component by method name.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 主界面UI
/// </summary>
public class MainPanel : MonoBehaviour {
    /// <summary>
    /// Kinds of red-dot tips that RefreshTip can switch; its switch handles only Mail.
    /// </summary>
    public enum TipType {
        /// <summary>
        /// 信件
        /// </summary>
        Mail,
    }
    /// <summary>
    /// Duration in seconds shared by every iTween slide and scale in this panel.
    /// </summary>
    private const float delayTime = 0.6f;

    /// <summary>
    /// Set in Awake to the latest instance. Other code reaches the panel through it, so a second
    /// MainPanel would replace the first.
    /// </summary>
    public static MainPanel Instance;

    //地图
    public UITexture MapTexture;
    /// <summary>
    /// Filled by RefreshMap with the localized map name; MapX and MapY are rewritten every frame by
    /// MapUpdate.
    /// </summary>
    public UILabel MapName;
    public UILabel MapX, MapY;
    //擂台
    public UISprite HangIcon;

    //聊天
    public Transform SmallChat;
    /// <summary>
    /// Chat preview list. RefreshSmallChat appends one pushed line, or rebuilds it from the last
    /// five channel messages.
    /// </summary>
    public UITextList SmallChatText;

    //功能栏
    public Transform FunctionToggle;
    /// <summary>
    /// Buttons of the expandable function bar. Each name must begin with an integer unlock level
    /// followed by an underscore, which RefreshFunctionOpen parses.
    /// </summary>
    public Transform[] FunctionButtons;
    /// <summary>
    /// Local positions captured in Init before any animation runs; ToggleButton slides the buttons
    /// back to these when opening.
    /// </summary>
    private Vector3[] FunctionButtonOrginPostion;
    /// <summary>
    /// Static, so the expanded state outlives this instance and RefreshHang can restore it on the
    /// next Start.
    /// </summary>
    private static bool isOpen = false;
    //自由栏
    public Transform FreeToggle;
    public Transform[] FreeButtons;
    /// <summary>
    /// Same role as FunctionButtonOrginPostion, used by OpenFree.
    /// </summary>
    private Vector3[] FreeButtonOrginPostion;
    //目标栏
    public Transform TargetToggle;
    /// <summary>
    /// Grid of target action buttons, shown by OpenTargetFunction. Its UIGrid is asked to
    /// reposition after buttons are toggled.
    /// </summary>
    public Transform TargetGird;
    /// <summary>
    /// Indexed by position in OpenTargetFunction: 1 is always hidden, 2 depends on guild
    /// membership, 3 on map type, 4 on friendship and 5 on team membership.
    /// </summary>
    public GameObject[] TargetButtons;

    //左上
    public UISprite HP;
    /// <summary>
    /// Bars are resized through localScale.x in RefreshLeftUp, not through fill amount.
    /// </summary>
    public UISprite MP;
    public UISprite EXP;
    public UILabel LV;
    public UISprite ICON;
    /// <summary>
    /// Marker shown when the local player's teamPoint is 0; RefreshTeam hides it only when there is
    /// no team.
    /// </summary>
    public GameObject Leader;
    //左上部分
    public GameObject UpPart;
    public GameObject PetPart;
    /// <summary>
    /// Placeholder shown instead of PetPart when the player has no pet (petID 0).
    /// </summary>
    public GameObject PetHide;
    public UISprite PetICON;
    public UISprite PetEXP;
    public UILabel PetLV;
    public UISprite PetQuality;

    ////左边
    public GameObject TeamToggle;
    /// <summary>
    /// Slid in and out by ShowZD and HideZD. RefreshTeam also snaps it to the origin.
    /// </summary>
    public GameObject TeamPart;

    //右边
    public GameObject TaskToggle;
    public GameObject TaskPart;
    public GameObject BraveToggle;
    public GameObject BravePart;
    public UILabel BraveAbout;
    public Transform TaskRoot;
    /// <summary>
    /// Row template cloned once per tracked quest by RefreshTask. Each clone is renamed to its
    /// quest ID.
    /// </summary>
    public Transform TaskPrefab;
    /// <summary>
    /// Quick-use slot, shown only while FastUseList has entries. It always displays the last entry.
    /// </summary>
    public Transform FastUsePrefab;
    /// <summary>
    /// TaskArea and BraveArea are mutually exclusive; Init picks one by map type and the matching
    /// refresh returns early when its area is inactive.
    /// </summary>
    public GameObject TaskArea;
    public GameObject BraveArea;
    public GameObject MailTip;
    /// <summary>
    /// Realtime stamp of the last path-finding click. MoveJuage compares against it to space out
    /// repeats while the button is held.
    /// </summary>
    private float saveTime;
    /// <summary>
    /// Static collapse flags for the team, task and trial panels. Show and hide methods set them,
    /// and refreshes read them so a rebuilt panel keeps the user's choice.
    /// </summary>
    public static bool IsTeamOpen = true;
    public static bool isTaskOpen = true;
    public static bool isBraveOpen = true;

    /// <summary>
    /// Parallel to FastUseBag: index i of both lists refers to the same bag entry, with the unique
    /// fid stored here. Every add and remove must touch both lists, and Clear empties them.
    /// </summary>
    public static List<int> FastUseList = new List<int>();
    public static List<StateData.pBag> FastUseBag = new List<StateData.pBag>();

    /// <summary>
    /// Events are registered here rather than in Start so they are hooked before the first refresh
    /// pass.
    /// </summary>
    private void Awake() {
        Instance = this;
        UIManager.AddEvent(UIManager.UIEvent.ChatBar, RefreshSmallChat);
        UIManager.AddEvent(UIManager.UIEvent.Role_Refresh, RefreshLeftUp);
        UIManager.AddEvent(UIManager.UIEvent.Team_RefreshList, RefreshTeam);
        UIManager.AddEvent(UIManager.UIEvent.TaskView_RefreshList, RefreshTask);
        UIManager.AddEvent(UIManager.UIEvent.FastUse_Refresh, RefreshFastUse);
        UIManager.AddEvent(UIManager.UIEvent.PlayerLevelChange, RefreshFunctionOpen);
        UIManager.AddEvent(UIManager.UIEvent.Instance_RecordLevel_Refresh, RefreshBrave);
    }
    /// <summary>
    /// Init must run first, because RefreshHang may call ToggleButton, which reads the origin
    /// arrays Init fills.
    /// </summary>
    private void Start() {
        Init();
        RefreshMap();
        RefreshHang();
        RefreshLeftUp();
        RefreshTeam();
        RefreshTask();
        RefreshFastUse();
        RefreshFunctionOpen();
        RefreshBrave();
    }
    /// <summary>
    /// Positions must be read while the buttons still sit at their designed spots, before any
    /// iTween moves them.
    /// </summary>
    private void Init() {
        //暂存所有原始位置
        FunctionButtonOrginPostion = new Vector3[FunctionButtons.Length];
        for (int i = 0; i < FunctionButtons.Length; i++) {
            FunctionButtonOrginPostion[i] = FunctionButtons[i].localPosition;
        }
        FreeButtonOrginPostion = new Vector3[FreeButtons.Length];
        for (int i = 0; i < FreeButtons.Length; i++) {
            FreeButtonOrginPostion[i] = FreeButtons[i].localPosition;
        }
        //右边
        if (XmlData.mapTemplate[NetData.player.sceneID].type == StateData.MapType.Brave) {
            // Trial maps (MapType.Brave) show the trial area; every other map type shows the quest
            // tracker.
            BraveArea.SetActive(true);
            TaskArea.SetActive(false);
        } else {
            BraveArea.SetActive(false);
            TaskArea.SetActive(true);
        }
    }
    /// <summary>
    /// Rebuilds the chat preview each time the panel is reactivated, since lines pushed while it
    /// was disabled were not shown.
    /// </summary>
    private void OnEnable() {
        RefreshSmallChat();
    }
    /// <summary>
    /// MapUpdate returns early when the player or its frame is not yet present.
    /// </summary>
    private void Update() {
        MapUpdate();
        MoveJuage();
    }
    /// <summary>
    /// 展示隐藏主界面
    /// </summary>
    public void SetShow(bool b) {
        gameObject.SetActive(b);
    }
    /// <summary>
    /// 寻路判定
    /// </summary>
    private void MoveJuage() {
        // Acts only when the last UI raycast hit this panel's own collider, meaning the click fell
        // through to the empty HUD background.
        if (UICamera.lastHit.collider == collider) {
            // A fresh press always triggers. A held button repeats at most about every half second
            // of realtime.
            if (Input.GetKeyDown(KeyCode.Mouse0) || Input.GetKey(KeyCode.Mouse0) && saveTime < Time.realtimeSinceStartup - 0.5f) {
                saveTime = Time.realtimeSinceStartup;
                NetData.player.frame.GetComponent<InputControl>().ClickJuage();
            }
        }
    }
    /// <summary>
    /// 展示简洁界面
    /// </summary>
    public void ShowSimple(bool b) {
        transform.Find("Left").gameObject.SetActive(b);
        transform.Find("LeftUp").gameObject.SetActive(b);
        transform.Find("RightDown").gameObject.SetActive(b);
        transform.Find("RightUp").gameObject.SetActive(b);
        transform.Find("Up").gameObject.SetActive(b);
    }
    /// <summary>
    /// 检测快捷使用里面的道具是否装备了
    /// </summary>
    private bool CheckFastItem(short site) {
        // The site is a bag slot key. The item's template decides use level, type and class
        // restrictions.
        int itemID = NetData.player.bag[site].itemid;
        XmlData.s_itemTemplate itemData = XmlData.itemTemplate[itemID];
        StateData.pBag bag = NetData.player.bag[site];
        // Items above the player's level never qualify.
        if (itemData.uselevel > NetData.player.level) {
            return false;
        }
        if (itemData.typeB == StateData.Item_Btype.Equip) {//装备类
            // A useoc of 0 means any class. Any other value must equal the player's oc.
            if ((byte)itemData.useoc != 0 && itemData.useoc != NetData.player.oc) {//使用职业不适用于当前职业
                return false;
            }
            // With nothing equipped in that slot, any usable equipment qualifies.
            if (NetData.player.equip.ContainsKey((StateData.equipType)itemData.typeS)) {
                // The candidate is rejected if its use level is lower than the equipped item's, or
                // its quality is lower, or both are equal. For example, a level 40 blue piece
                // against an equipped level 40 blue piece returns false, while level 40 against 30
                // at the same quality passes.
                StateData.pBag equipOld = NetData.player.equip[(StateData.equipType)itemData.typeS];
                XmlData.s_itemTemplate equipOldItemData = XmlData.itemTemplate[equipOld.itemid];
                if (itemData.uselevel < equipOldItemData.uselevel || (byte)bag.quality < (byte)equipOld.quality
                    || (itemData.uselevel == equipOldItemData.uselevel && bag.quality == equipOld.quality)) {
                    return false;
                }
            }
        }
        // Non-equipment items that meet the level check also return true.
        return true;
    }
    //离场重置
    public static void Clear() {
        // Static lists are not tied to the panel's lifetime, so they must be emptied explicitly
        // when leaving the scene.
        FastUseBag.Clear();
        FastUseList.Clear();
    }
    /// <summary>
    /// 展示隐藏tip红点
    /// </summary>
    public void RefreshTip(TipType t, bool b) {
        // Tip types without a case are ignored.
        switch (t) {
            case TipType.Mail:
                MailTip.SetActive(b);
                break;
        }
    }
    #region 刷新主界面
    /// <summary>
    /// 刷新左上:血蓝经验百分比,等级 头像
    /// </summary>
    private void RefreshLeftUp(Message m = null) {
        //百分比计算
        HP.transform.localScale = new Vector3(Mathf.Clamp(70f * NetData.player.hp / NetData.player.basicAttribute[StateData.pAttribute.MAXHP], 0, 70f), HP.transform.localScale.y, HP.transform.localScale.z);
        // Each bar's width is its ratio times its full width, clamped so values over the maximum
        // never overflow: HP 350 of 1000 gives 70 × 0.35 = 24.5. HP and MP use 70, and EXP uses
        // 138 against the expTemplate entry for the current level (index level − 1).
        MP.transform.localScale = new Vector3(Mathf.Clamp(70f * NetData.player.mp / NetData.player.basicAttribute[StateData.pAttribute.MAXMP], 0, 70f), MP.transform.localScale.y, MP.transform.localScale.z);
        EXP.transform.localScale = new Vector3(Mathf.Clamp(138f * NetData.player.exp / XmlData.expTemplate[NetData.player.level - 1], 0, 138f), EXP.transform.localScale.y, EXP.transform.localScale.z);
        //等级头像
        LV.text = NetData.player.level + string.Empty;
        ICON.spriteName = XmlData.roleTemplate[NetData.player.oc].icon;
        //宠物
        int id = NetData.player.petID;
        // petID 0 means no pet. Otherwise the pet's MonsterData supplies its level, exp (60-wide
        // bar against petExp[level − 1]), icon and quality frame.
        if (id != 0) {
            MonsterData petdata = NetData.MD[id];
            PetPart.SetActive(true);
            PetHide.SetActive(false);
            PetLV.text = petdata.level + string.Empty;
            PetEXP.transform.localScale = new Vector3(Mathf.Clamp(60f * petdata.exp / XmlData.petExp[petdata.level - 1], 0, 60f), PetEXP.transform.localScale.y, PetEXP.transform.localScale.z);
            PetICON.spriteName = XmlData.monsterTemplate[petdata.rid].icon;
            LBTool.SetQuality(PetQuality, XmlData.petQuaTemplate[(int)NetData.MD[id].qualityID].quality);
        } else {
            PetPart.SetActive(false);
            PetHide.SetActive(true);
        }
    }
    /// <summary>
    /// 刷新快捷使用
    /// </summary>
    private void RefreshFastUse(Message m = null) {
        // Two message modes: with arg1 0 the message carries a list of bag slot keys to test as
        // equipment; with any other arg1 the whole bag is scanned for Medicine items of sub type
        // 9. A null message skips both and only redraws the slot.
        List<short> itemIDList;
        if (m != null) {
            if (m.arg1 == 0) {
                //这个消息过来 全是装备
                itemIDList = (List<short>)m.obj;
                for (int i = 0; i < itemIDList.Count; i++) {
                    // Slots no longer in the bag are skipped. Duplicates are detected by the
                    // unique fid, so the same bag entry is never queued twice.
                    if (NetData.player.bag.ContainsKey(itemIDList[i])) {
                        int itemID = NetData.player.bag[itemIDList[i]].fid;
                        if (FastUseList.Contains(itemID)) {
                            continue;
                        }
                        if (CheckFastItem(itemIDList[i])) {
                            FastUseList.Add(itemID);
                            FastUseBag.Add(NetData.player.bag[itemIDList[i]]);
                        }
                    }
                }
            } else {
                // Medicine entries are queued only once the player meets their use level. They are
                // also deduplicated by fid.
                foreach (short site in NetData.player.bag.Keys) {
                    int itemID = NetData.player.bag[site].itemid;
                    int uniqueID = NetData.player.bag[site].fid;
                    if (XmlData.itemTemplate[itemID].typeB == StateData.Item_Btype.Medicine) {
                        if (XmlData.itemTemplate[itemID].typeS == 9) {
                            if (NetData.player.level >= XmlData.itemTemplate[itemID].uselevel && !FastUseList.Contains(uniqueID)) {
                                FastUseList.Add(uniqueID);
                                FastUseBag.Add(NetData.player.bag[site]);
                            }
                        }
                    }
                }
            }
        }
        // The slot shows the most recently added entry. The uid read here is not used further; the
        // bag entry at the same index is handed to MyBagItem.
        if (FastUseList.Count != 0) {
            FastUsePrefab.gameObject.SetActive(true);
            int uid = FastUseList[FastUseList.Count - 1];
            StateData.pBag bag = FastUseBag[FastUseList.Count - 1];
            FastUsePrefab.Find("MyItem").GetComponent<MyBagItem>().bag = bag;
        } else {
            FastUsePrefab.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// 刷新功能按钮列表 动态解锁
    /// </summary>
    private void RefreshFunctionOpen(Message m = null) {
        // Parses the prefix before the first underscore as an unlock level. A name such as
        // "20_Bag" yields 20, and the button shows only when LBTool.IsFunctionOpen(20) allows. A
        // name without an integer prefix throws.
        for (int i = 0; i < FunctionButtons.Length; i++) {
            int lv = int.Parse(FunctionButtons[i].name.Split('_')[0]);
            FunctionButtons[i].gameObject.SetActive(LBTool.IsFunctionOpen(lv));
        }
    }
    /// <summary>
    /// 组队系统
    /// </summary>
    private void RefreshTeam(Message m = null) {
        // teamID 0 means not in a team, which hides the whole team block.
        if (NetData.player.teamID != 0) {
            if (IsTeamOpen) {
                TeamToggle.SetActive(false);
                TeamPart.SetActive(true);
            } else {
                TeamToggle.SetActive(true);
                TeamPart.SetActive(false);
            }
            // Snaps the panel home in case a hide animation left it offset.
            TeamPart.transform.localPosition = Vector3.zero;
            if (NetData.player.teamPoint == 0) {
                Leader.SetActive(true);
            }
            List<int> teamArr = NetData.player.teamMember;
            Dictionary<int, PlayerData.TeamDetail> teamDetailDic = NetData.player.teamDetails;
            // Next free slot number. Member cards are children named T1 to T4, filled in list
            // order skipping the local player.
            int obj = 1;
            for (int i = 0; i < teamArr.Count; i++) {
                int mid = teamArr[i];
                if (mid != NetData.player.roleID) {//别人
                    Transform TeamMessage = TeamPart.transform.Find("T" + obj);
                    TeamMessage.gameObject.SetActive(true);
                    // The first entry of teamMember is treated as the leader, so its card shows
                    // the Leader mark.
                    if (i == 0) {
                        TeamMessage.Find("Leader").gameObject.SetActive(true);
                    }
                    TeamMessage.Find("Name").GetComponent<UILabel>().text = teamDetailDic[mid].name;
                    TeamMessage.Find("LV").GetComponent<UILabel>().text = teamDetailDic[mid].level + string.Empty;
                    TeamMessage.Find("Icon").GetComponent<UISprite>().spriteName = XmlData.roleTemplate[teamDetailDic[mid].oc].icon;
                    obj++;
                } else if (i == 0) {
                    Transform t0 = TeamPart.transform.Find("T" + obj);
                    t0.Find("Leader").gameObject.SetActive(false);
                }
            }
            // Hides the remaining slots up to T4. With three members including self, two cards
            // fill T1 and T2, obj becomes 3, and the loop runs i = 2 and 3 to hide T3 and T4.
            for (int i = obj-1; i < 4; i++) {
                Transform TeamMessage = TeamPart.transform.Find("T" + obj);
                TeamMessage.gameObject.SetActive(false);
                obj++;
            }
        } else {
            TeamToggle.SetActive(false);
            TeamPart.SetActive(false);
            Leader.SetActive(false);
        }
    }
    /// <summary>
    /// 勇者试炼界面
    /// </summary>
    private void RefreshBrave(Message m = null) {
        // Skips all work on maps where Init hid the trial area.
        if (!BraveArea.activeSelf) {
            return;
        }
        if (isBraveOpen) {
            BraveToggle.SetActive(false);
            BravePart.SetActive(true);
        } else {
            BraveToggle.SetActive(true);
            BravePart.SetActive(false);
        }
        bool next = false;
        int n = 0;
        // Finds the trial stage whose map is the current scene. Next is enabled when a stage with
        // key + 1 exists in the table.
        foreach (int key in XmlData.honestRoadTemplate.Keys) {
            if (XmlData.honestRoadTemplate[key].mapId == NetData.player.sceneID) {
                n = key;
                if (XmlData.honestRoadTemplate.ContainsKey(key + 1)) {
                    next = true;
                }
            }
        }
        if (next) {
            BraveArea.transform.Find("ShowPart/Next").GetComponent<ImageButton>().isEnabled = true;
        } else {
            BraveArea.transform.Find("ShowPart/Next").GetComponent<ImageButton>().isEnabled = false;
        }
        BraveAbout.text = "可获得奖励次数\n";
    }
    /// <summary>
    /// 任务界面
    /// </summary>
    private void RefreshTask(Message m = null) {
        // Skips all work on maps where Init hid the quest tracker.
        if (!TaskArea.activeSelf) {
            return;
        }
        if (isTaskOpen) {
            TaskToggle.SetActive(false);
            TaskPart.SetActive(true);
        } else {
            TaskToggle.SetActive(true);
            TaskPart.SetActive(false);
        }
        // Clears old rows before rebuilding; Destroy takes effect at the end of the frame.
        foreach (Transform task in TaskRoot) {
            Destroy(task.gameObject);
        }
        // Tracks quests that are CANDO, COMPLETE, or whose state value is 0. IDs are sorted
        // ascending so row order is stable.
        List<int> taskIDList = new List<int>();
        foreach (int tid in NetData.player.quest.Keys) {
            if (NetData.player.quest[tid] == StateData.questState.CANDO 
                || NetData.player.quest[tid] == StateData.questState.COMPLETE 
                || (byte)NetData.player.quest[tid] == 0) {
                    taskIDList.Add(tid);
            }
        }
        taskIDList.Sort();
        // The scroll part is shown only when more than two rows exist.
        if (taskIDList.Count <= 2) {
            TaskPart.transform.Find("Scroll").gameObject.SetActive(false);
        } else {
            TaskPart.transform.Find("Scroll").gameObject.SetActive(true);
        }
        for (int i = 0; i < taskIDList.Count; i++) {
            // Rows stack downward 110 units apart. Each row's name is the quest ID, which FindWay
            // later parses from the clicked object's parent.
            Transform Task = Instantiate(TaskPrefab) as Transform;
            Task.gameObject.SetActive(true);
            Task.parent = TaskRoot;
            Task.localScale = Vector3.one;
            Task.localPosition = new Vector3(0, 0 - 110 * i, 0);
            Task.name = taskIDList[i] + string.Empty;
            Task.Find("Task/Content").GetComponent<UILabel>().text = GetTaskAbout(taskIDList[i]);
        }
    }
    /// <summary>
    /// 获取Task字符串
    /// </summary>
    private string GetTaskAbout(int tid) {
        // Builds a rich-text line: a color tag by quest label, the label text, the quest name,
        // then progress or guidance depending on state.
        string str = string.Empty;
        XmlData.s_questTemplate tTemp = XmlData.questTemplate[tid];
        // Labels without a case (such as mercenary) add no color tag.
        switch (tTemp.label) {
            case StateData.questLabel.main:
                str += UIData.ColorToString(new Color32(255, 207, 0, 255));
                break;
            case StateData.questLabel.branch:
                str += UIData.ColorToString(new Color32(255, 210, 145, 255));
                break;
            case StateData.questLabel.activity:
                str += UIData.ColorToString(new Color32(255, 184, 184, 255));
                break;
        }
        // Label text IDs count down from -91100 by the label's byte value, so a label with value 2
        // reads language entry -91102.
        str += LBTool.GetLanguage(-91100 - (byte)tTemp.label);
        str += LBTool.GetLanguage(tTemp.name);
        switch (NetData.player.quest[tid]) {
            //任务未接受
            case StateData.questState.CANDO:
                break;
            //任务已接受
            case StateData.questState.DOING:
                str += "\n[FFFFFF]" + LBTool.CheckSpecialString(LBTool.GetLanguage(tTemp.beforeTrack));
                // One target shows raw progress, e.g. (3/10). Several targets show how many are
                // finished, e.g. two of three done gives (2/3). No targets adds nothing.
                if (tTemp.target.Count == 1) {
                    str = str + "(" + tTemp.target[0].now + "/" + tTemp.target[0].max + ")";
                } else if (tTemp.target.Count > 1) {
                    int m = 0;
                    for (int n = 0; n < tTemp.target.Count; n++) {
                        if (tTemp.target[n].now == tTemp.target[n].max) {
                            m++;
                        }
                    }
                    str = str + "(" + m + "/" + tTemp.target.Count + ")";
                }
                break;
            //任务已完成
            case StateData.questState.COMPLETE:
                str = str + "(完成)";
                str += "\n[FFFFFF]" + LBTool.CheckSpecialString(LBTool.GetLanguage(tTemp.endTrack));
                break;
            //任务已领取
            case StateData.questState.RECEIVED:
                break;
            //任务完成有效期已过
            case StateData.questState.COMPLETEOVERTIME:
                break;
            //任务放弃有效期已过
            case StateData.questState.RECEIVEDOVERTIME:
                break;
            //任务需要重新领取
            case StateData.questState.NEEDREPEATE01:
                break;
        }
        // For states other than DOING and COMPLETE, the starting NPC's name is appended when the
        // quest has one (startNpc not 0).
        if (NetData.player.quest[tid] != StateData.questState.DOING && NetData.player.quest[tid] != StateData.questState.COMPLETE) {
            if(tTemp.startNpc!=0){
                str += "\n[FFFFFF]" + LBTool.GetLanguage(XmlData.npcTemplate[tTemp.startNpc].name);
            }
        }
        return str;
    }
    /// <summary>
    /// 刷新地图
    /// </summary>
    private void RefreshMap() {
        MapName.text = LBTool.GetLanguage(XmlData.mapTemplate[NetData.player.sceneID].name);
        // Expects DownloadManager.areaMap to be loaded before Start, since its main asset is cast
        // to Texture2D.
        MapTexture.mainTexture = DownloadManager.areaMap.mainAsset as Texture2D;
    }
    /// <summary>
    /// 刷新功能栏展开状态
    /// </summary>
    private void RefreshHang() {
        // Only restores an expanded bar. When closed, the buttons stay at their designed
        // positions.
        if (MainPanel.isOpen) {
            FunctionToggle.GetComponent<UICheckbox>().isChecked = MainPanel.isOpen;
            ToggleButton(MainPanel.isOpen);
        } 
    }
    /// <summary>
    /// 更新地图
    /// </summary>
    private void MapUpdate() {
        // Runs every frame, so it bails out until the player and its frame are present.
        if (NetData.player == null || NetData.player.frame == null) {
            return;
        }
        int mID = NetData.player.sceneID;
        float posX = NetData.player.frame.position.x;
        float posZ = NetData.player.frame.position.z;
        //预留边界
        float uvx = posX / XmlData.mapTemplate[mID].nWorldTerrainScale - 0.145f;
        // Normalizes the world position by the map's terrain scale and shows a 0.29-wide window
        // starting 0.145 below it, which centers the player. For example, x 500 on scale 1000
        // gives 0.5 − 0.145 = 0.355, a window from 0.355 to 0.645.
        float uvy = posZ / XmlData.mapTemplate[mID].nWorldTerrainScale - 0.145f;
        MapTexture.uvRect = new Rect(uvx, uvy, 0.29f, 0.29f);
        MapX.text = "X:" + posX.ToString("F0");
        MapY.text = "Y:" + posZ.ToString("F0");
    }
    /// <summary>
    /// 刷新小聊天
    /// </summary>
    private void RefreshSmallChat(Message m = null) {
        // A pushed line is appended directly. Without a message the list is rebuilt from the
        // current channel.
        if (m != null) { //推入当前频道
            SmallChatText.Add((string)m.obj);
        } else { //刷新当前频道消息
            SmallChatText.Clear();
            List<string> cl = NetData.player.chatBarManager.GetCurChannelList();
            List<string> al = new List<string>();
            //增加可见消息数量
            if (cl.Count >= 5) {
                // Keeps only the last five messages: with 8 messages, indices 3 to 7 are shown.
                for (int i = cl.Count - 5; i < cl.Count; i++) {
                    al.Add(cl[i]);
                }
            } else {
                al = cl;
            }
            for (int i = 0; i < al.Count; i++) {
                SmallChatText.Add(al[i]);
            }
        }
    }
    /// <summary>
    /// 刷新目标栏
    /// </summary>
    public void TargetRefresh() {
        // NPC targets always show level 1. Role targets read icon, level and name from NetData.PD,
        // which must contain the focused ID.
        TargetToggle.gameObject.SetActive(true);
        if (InputControl.focusType == StateData.gameType.NPC) {
            XmlData.s_npcTemplate nt = XmlData.npcTemplate[InputControl.focusID];
            TargetToggle.Find("TargetIcon").GetComponent<UISprite>().spriteName = nt.icon;
            TargetToggle.Find("TargetLevel").GetComponent<UILabel>().text = 1 + string.Empty;
            TargetToggle.Find("TargetName").GetComponent<UILabel>().text = LBTool.GetLanguage(nt.name);
        } else if (InputControl.focusType == StateData.gameType.ROLE) {
            PlayerSData pt = NetData.PD[InputControl.focusID];
            TargetToggle.Find("TargetIcon").GetComponent<UISprite>().spriteName = XmlData.roleTemplate[pt.oc].icon;
            TargetToggle.Find("TargetLevel").GetComponent<UILabel>().text = pt.level + string.Empty;
            TargetToggle.Find("TargetName").GetComponent<UILabel>().text = pt.name;
        }
    }
    /// <summary>
    /// 关闭目标栏
    /// </summary>
    public void TargetClose() {
        // Unchecking OpenTarget as well as hiding the grid keeps the checkbox in step for the next
        // open.
        TargetToggle.Find("OpenTarget").GetComponent<UICheckbox>().isChecked = false;
        TargetToggle.gameObject.SetActive(false);
        TargetGird.gameObject.SetActive(false);
    }
    #endregion

    #region 功能按钮
    /// <summary>
    /// 展开主界面功能栏
    /// </summary>
    public void ToggleButton(bool open) {
        // Keeps the checkbox in step when this is called from code, such as RefreshHang.
        FunctionToggle.GetComponent<UICheckbox>().isChecked = open;
        if (open) {
            for (int i = 0; i < FunctionButtons.Length; i++) {
                // Opening slides each button to its saved origin. OniTweenStart runs as it starts,
                // so colliders and backgrounds are active during the move.
                iTween.MoveTo(FunctionButtons[i].gameObject, iTween.Hash("position", FunctionButtonOrginPostion[i], "easetype", iTween.EaseType.easeOutBack, "time", delayTime, "onstart", "OniTweenStart", "onstartparams", FunctionButtons[i], "onstarttarget", gameObject, "islocal", true));
            }
        } else {
            for (int i = 0; i < FunctionButtons.Length; i++) {
                // Closing slides every button onto the toggle's position. OniTweenEnd runs when
                // each finishes, disabling its collider so stacked buttons cannot be clicked.
                iTween.MoveTo(FunctionButtons[i].gameObject, iTween.Hash("position", new Vector3(FunctionToggle.localPosition.x, FunctionToggle.localPosition.y, 0), "easetype", iTween.EaseType.easeInBack, "time", delayTime, "oncomplete", "OniTweenEnd", "oncompleteparams", FunctionButtons[i], "oncompletetarget", gameObject, "islocal", true));
            }
        }
        // Stored statically so a recreated panel can reopen the bar.
        isOpen = open;
    }
    /// <summary>
    /// 展开自由栏
    /// </summary>
    public void OpenFree(bool open) {
        // Same slide scheme as ToggleButton for the free bar, with expo easing and no stored open
        // state.
        if (open) {
            for (int i = 0; i < FreeButtons.Length; i++) {
                iTween.MoveTo(FreeButtons[i].gameObject, iTween.Hash("position", FreeButtonOrginPostion[i], "easetype", iTween.EaseType.easeOutExpo, "time", delayTime, "onstart", "OniTweenStart", "onstartparams", FreeButtons[i], "onstarttarget", gameObject, "islocal", true));
            }
        } else {
            for (int i = 0; i < FreeButtons.Length; i++) {
                iTween.MoveTo(FreeButtons[i].gameObject, iTween.Hash("position", new Vector3(FreeToggle.localPosition.x, FreeToggle.localPosition.y, 0), "easetype", iTween.EaseType.easeInExpo, "time", delayTime, "oncomplete", "OniTweenEnd", "oncompleteparams", FreeButtons[i], "oncompletetarget", gameObject, "islocal", true));
            }
        }
    }
    //功能栏子物体上下移动后关闭碰撞
    private void OniTweenEnd(object tf) {
        // Named as a string in iTween's oncomplete, so renaming it stops the callback. Each button
        // must have a child named BackGound.
        Transform t = (Transform)tf;
        t.collider.enabled = false;
        t.Find("BackGound").gameObject.SetActive(false);
    }
    //功能栏子物体开始移动的时候打开碰撞
    private void OniTweenStart(object tf) {
        // Called through iTween's onstart by name, like OniTweenEnd.
        Transform t = (Transform)tf;
        t.collider.enabled = true;
        t.Find("BackGound").gameObject.SetActive(true);
    }
    #region 功能栏
    /// <summary>
    /// 任务界面
    /// </summary>
    private void OpenTask() {
        TaskViewPanel.Instance.ChangeState(TaskViewPanel.eState.ListFadeIn);
    }
    /// <summary>
    /// 拍卖行界面
    /// </summary>
    private void OpenAuction() {
        GameUIAuction.Instance.SetShow(true);
    }
    /// <summary>
    /// 设置
    /// </summary>
    private void OpenSetting() {
        GameUISetting.Instance.SetShow(true);
    }
    /// <summary>
    /// 公会
    /// </summary>
    private void OpenUnion() {
        GameUIGuild.Instance.SetShow(true);
    }
    /// <summary>
    /// 组队界面
    /// </summary>
    private void OpenTeam() {
        GameUITeam.Instance.SetShow(true);
    }
    /// <summary>
    /// 背包界面
    /// </summary>
    private void OpenPackage() {
        RolePanel.Instance.SetShow(true, 2);
    }
    /// <summary>
    /// 好友界面
    /// </summary>
    private void OpenFriend() {
        GameUIFriend.Instance.SetShow(true);
    }
    /// <summary>
    /// 强化界面
    /// </summary>
    private void OpenIntensify() {
        GameUIEquipUp.Instance.SetShow(true);
    }
    /// <summary>
    /// 生产界面
    /// </summary>
    private void OpenProduction() {
        GameUIProduction.Instance.SetShow(true);
    }
    /// <summary>
    /// 宠物培养界面
    /// </summary>
    private void OpenPet() {
        GameUIPetPanel.Instance.SetShow(true);
    }
    /// <summary>
    /// 技能界面
    /// </summary>
    private void OpenSkill() {
        // Shows the role info panel and then switches it to its Skill state.
        RoleInfoPanel.Instance.SetShow(true);
        RoleInfoPanel.Instance.ChangeState(RoleInfoPanel.eState.Skill, RoleInfoPanel.eState.Ignore);
    }
    /// <summary>
    /// 地图界面
    /// </summary>
    private void OpenMap() {
        MapNavPanel.Instance.SetShow(true);
    }
    /// <summary>
    /// 材料兑换界面 (functionOpen type 15, the type that GameUIExchange checks)
    /// </summary>
    private void OpenExchange() {
        GameUIExchange.Instance.SetShow(true);
    }
    /// <summary>
    /// 打字界面
    /// </summary>
    public void OpenChat(){
        GameUIChatPanel.Instance.SetShow(true);
        // Collapses the chat preview's parent to zero scale while the full chat panel is open;
        // CloseChat restores it.
        iTween.ScaleTo(SmallChatText.transform.parent.gameObject, iTween.Hash("scale", new Vector3(0, 0, 0), "easetype", iTween.EaseType.easeInBack, "time", delayTime));
    }
    /// <summary>
    /// 收起聊天
    /// </summary>
    public void CloseChat() {
        // Rebuilds the preview before it scales back up, so it reflects messages seen in the full
        // panel.
        RefreshSmallChat();
        iTween.ScaleTo(SmallChatText.transform.parent.gameObject, iTween.Hash("scale", new Vector3(1,1,1), "easetype", iTween.EaseType.easeOutBack, "time", delayTime));
    }
    #endregion

    #region 自由栏
    /// <summary>
    /// 宠物图鉴（抓宠地图）
    /// </summary>
    private void OpenPetMap() {
        GameUIPetMap.Instance.SetShow(true);
    }
    /// <summary>
    /// 打开竞技场
    /// </summary>
    private void OpenArena() {
        // Below level 31 this only shows a head notice and returns.
        if (NetData.player.level < 31) {
            LBTool.ShowHeadInfo("竞技场31级开放", false);
            return;
        }
        ArenaPanel.Instance.SetShow(true);
    }
    /// <summary>
    /// 打开活动
    /// </summary>
    private void OpenActivity() {
        RewardPanel_ActivityGroup.Instance.Open();
    }
    /// <summary>
    /// 打开邮件
    /// </summary>
    private void OpenMail() {
        GameUIMail.Instance.SetShow(true);
    }
    /// <summary>
    /// 打开商城
    /// </summary>
    private void OpenMall() {
        GameUIShop.Instance.Open(false);
    }
    /// <summary>
    /// 打开挂机
    /// </summary>
    private void OpenHang() {
        // Doubles as a toggle: while hanging, it stops; otherwise it opens the hang panel.
        if (HangPanel.isHang) {
            HangPanel.Instance.StopHang();
        } else {
            HangPanel.Instance.SetShow(true);
        }
    }
    /// <summary>
    /// 目标功能开关
    /// </summary>
    private void OpenTarget() {
        GameUITargetSystem.Instance.SetShow(true);
    }
    /// <summary>
    /// 摇钱树界面
    /// </summary>
    private void OpenMoneyTree() {
        GameUIMoneyTree.Instance.SetShow(true);
    }
    /// <summary>
    /// 打开抽奖界面
    /// </summary>
    private void OpenPrizeDraw() {
        // Below level 15 this only shows a head notice and returns.
        if (NetData.player.level < 15) {
            LBTool.ShowHeadInfo("抽宝箱15级开放", false);
            return;
        }
        PrizeDrawPanel.Instance.SetShow(true);
    }
    /// <summary>
    /// 在线奖励
    /// </summary>
    private void OpenOnlineReward() {
        OnlineTimeRewardPanel.Instance.SetShow(true);
    }
    /// <summary>
    /// 签到界面
    /// </summary>
    private void OpenSignIn() {
        GameUISignIn.Instance.SetShow(true);
    }
    /// <summary>
    /// 打开个人界面
    /// </summary>
    private void OpenRole() {
        RolePanel.Instance.SetShow(true, 1);
    }
    /// <summary>
    /// 打开激活码界面
    /// </summary>
    private void OpenActivationCode() {
        ActivationCodePanel.Instance.SetShow(true);
    }
    /// <summary>
    /// 打开提示
    /// </summary>
    private void OpenUp(GameObject g) {
        // Needs a child named Site. Its world position anchors the popup.
        Transform t = g.transform.Find("Site");
        GameUICanDoMsg.Instance.SetShow(true, t.position.x, t.position.y);
    }
    #endregion

    #region 目标栏
    /// <summary>
    /// 展开目标栏功能
    /// </summary>
    private void OpenTargetFunction(bool b) {
        // For an NPC focus, opening the menu instead walks to that NPC in the current scene and
        // unchecks the toggle, so no menu is shown.
        if (b) {
            if (InputControl.focusType == StateData.gameType.NPC) {//NPC点击触发移动
                InputControl.Instance.FunctionMove(NetData.player.sceneID, StateData.gameType.NPC, InputControl.focusID, null);
                TargetToggle.Find("OpenTarget").GetComponent<UICheckbox>().isChecked = false;
                return;
            }
            int pid = InputControl.focusID;
            // Each button is shown only when its action applies to the focused player. Grid
            // repositioning closes gaps left by hidden buttons.
            TargetButtons[1].SetActive(false);
            TargetButtons[2].SetActive(!NetData.player.GuildMemberList.ContainsKey(pid));
            TargetButtons[3].SetActive(XmlData.mapTemplate[NetData.player.sceneID].type == StateData.MapType.Under);
            TargetButtons[4].SetActive(!NetData.player.friend.ContainsKey(pid));
            TargetButtons[5].SetActive(!NetData.player.teamMember.Contains(pid));
            TargetGird.GetComponent<UIGrid>().repositionNow = true;
            TargetGird.gameObject.SetActive(true);
        } else {
            TargetGird.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// 收起
    /// </summary>
    private void CloseTargetFunction() {
        // Called after every target action so the menu closes once its action is sent.
        TargetGird.gameObject.SetActive(false);
        TargetToggle.Find("OpenTarget").GetComponent<UICheckbox>().isChecked = false;
    }
    //私聊按钮
    private void PrivateChat() {
        // Looks up the focused player's name in NetData.PD; the focus must be a role present
        // there.
        GameUIChatPanel.Instance.OpenPrivate(NetData.PD[InputControl.focusID].name);
        CloseTargetFunction();
    }
    //邀请进入公会
    private void AddUnion() {
        // The invite, PK, spar and team actions send the focused ID directly.
        NetWorkManager.Send_Guild_Invite(InputControl.focusID);
        CloseTargetFunction();
    }
    //PK按钮
    private void PK() {
        NetWorkManager.Send_Request_ForcePVPRoom(InputControl.focusID);
        CloseTargetFunction();
    }
    //切磋按钮
    private void Try() {
        NetWorkManager.Send_Request_NormalPVPRoom(InputControl.focusID);
        CloseTargetFunction();
    }
    //组队按钮
    private void AddTeam() {
        NetWorkManager.Send_Team_Invite(InputControl.focusID, 0, 0);
        CloseTargetFunction();
    }
    //好友按钮
    private void AddFriend() {
        // Friend requests go by name, not ID, so the focused player must be in NetData.PD.
        NetWorkManager.Send_Friend_Request(NetData.PD[InputControl.focusID].name);
        CloseTargetFunction();
    }
    //查看按钮
    private void CheckInfo() {
        // Only closes the menu.
        CloseTargetFunction();
    }
    #endregion
    #endregion

    /// <summary>
    /// 展开组队
    /// </summary>
    private void ShowZD() {
        // The panel is activated before sliding in from its hidden offset.
        TeamToggle.SetActive(false);
        TeamPart.SetActive(true);

        IsTeamOpen = true;
        iTween.MoveTo(TeamPart, iTween.Hash("position", Vector3.zero, "easetype", iTween.EaseType.easeOutExpo, "time", delayTime, "islocal", true));
    }
    /// <summary>
    /// 收起组队
    /// </summary>
    private void HideZD() {
        IsTeamOpen = false;
        // Slides left by 242 units. The panel stays active until TeamHideComplete swaps it for the
        // toggle, so it stays visible during the slide.
        iTween.MoveTo(TeamPart, iTween.Hash("position", new Vector3(-242, 0, 0), "easetype", iTween.EaseType.easeInExpo, "time", delayTime, "oncomplete", "TeamHideComplete", "oncompletetarget", gameObject, "islocal", true));
    }
    //组队动画播放完毕
    private void TeamHideComplete() {
        // Called by iTween through its method name.
        TeamToggle.SetActive(true);
        TeamPart.SetActive(false);
    }
    /// <summary>
    /// 展开任务
    /// </summary>
    private void ShowRW() {
        // Task and trial panels hide to the right (+242), mirroring the team panel.
        isTaskOpen = true;
        TaskToggle.SetActive(false);
        TaskPart.SetActive(true);
        iTween.MoveTo(TaskPart, iTween.Hash("position", Vector3.zero, "easetype", iTween.EaseType.easeOutExpo, "time", delayTime, "islocal", true));
    }
    /// <summary>
    /// 收起任务
    /// </summary>
    private void HideRW() {
        isTaskOpen = false;
        iTween.MoveTo(TaskPart, iTween.Hash("position", new Vector3(242, 0, 0), "easetype", iTween.EaseType.easeInExpo, "time", delayTime, "oncomplete", "TaskHideComplete", "oncompletetarget", gameObject, "islocal", true));
    }
    /// <summary>
    /// 展开勇者牌子
    /// </summary>
    private void ShowYZ() {
        isBraveOpen = true;
        BraveToggle.SetActive(false);
        BravePart.SetActive(true);
        iTween.MoveTo(BravePart, iTween.Hash("position", Vector3.zero, "easetype", iTween.EaseType.easeOutExpo, "time", delayTime, "islocal", true));
    }
    /// <summary>
    /// 收起勇者牌子
    /// </summary>
    private void HideYZ() {
        isBraveOpen = false;
        iTween.MoveTo(BravePart, iTween.Hash("position", new Vector3(242, 0, 0), "easetype", iTween.EaseType.easeInExpo, "time", delayTime, "oncomplete", "BraveHideComplete", "oncompletetarget", gameObject, "islocal", true));
    }
    //任务动画播放完毕
    private void TaskHideComplete() {
        // Called by iTween through its method name from HideRW.
        TaskToggle.SetActive(true);
        TaskPart.SetActive(false);
    }
    //先锋进度动画播放完毕
    private void BraveHideComplete() {
        // Called by iTween through its method name from HideYZ.
        BraveToggle.SetActive(true);
        BravePart.SetActive(false);
    }
    /// <summary>
    /// 前往
    /// </summary>
    private void FindWay(bool b) {
        // Reacts only to the pressed state. The quest ID comes from the clicked object's parent,
        // the row RefreshTask named with the ID.
        if (b) {
            int questID = int.Parse(UICamera.lastHit.transform.parent.name);
            XmlData.s_questTemplate qt = XmlData.questTemplate[questID];
            int sid = 0;
            StateData.gameType gtype = StateData.gameType.NONE;
            int gid = 0;
            // An unaccepted quest walks to its start NPC, and a completed one to its end NPC.
            // Mercenary quests open their own panel instead and return.
            if (NetData.player.quest[questID] == StateData.questState.CANDO) {
                switch (qt.label) {
                    case StateData.questLabel.mercenary:
                        MercenaryQuestPanel.Instance.Open();
                        return;
                }
                sid = qt.startNpcScene;
                gid = qt.startNpc;
                gtype = StateData.gameType.NPC;
                NetWorkManager.Send_AutoWalkInfo(questID, 0);
            } else if (NetData.player.quest[questID] == StateData.questState.COMPLETE) {
                switch (qt.label) {
                    case StateData.questLabel.mercenary:
                        MercenaryQuestPanel.Instance.Open();
                        return;
                }
                sid = qt.endNpcScene;
                gid = qt.endNpc;
                gtype = StateData.gameType.NPC;
                NetWorkManager.Send_AutoWalkInfo(questID, 0);
            } else {
                // In-progress quests route by quest type. When nothing matches, sid and gid stay 0
                // and gtype stays NONE before FunctionMove.
                switch (qt.type) {
                    case StateData.questType.talk:
                    case StateData.questType.questCollect:
                    case StateData.questType.npcTalk:
                    case StateData.questType.trigger:
                        if (qt.label == StateData.questLabel.main) {
                            NetWorkManager.Send_AutoWalkInfo(questID, 0);
                        }
                        for (int i = 0; i < qt.target.Count; i++) {
                            // Talk-style quests stop at the first unfinished target. Collect
                            // quests walk to the scene NPC whose bindTask lists this quest; other
                            // types walk to the target's own ID.
                            if (qt.target[i].now != qt.target[i].max) {
                                sid = qt.target[i].scene;
                                if (qt.type == StateData.questType.questCollect) {
                                    for (int n = 0; n < XmlData.mapTemplate[sid].npc.Count;n++ ) {
                                        int itemNpcID = XmlData.mapTemplate[sid].npc[n].id;
                                        if (XmlData.npcTemplate[itemNpcID].bindTask != null) {
                                            if (XmlData.npcTemplate[itemNpcID].bindTask.Contains(questID)) {
                                                gid = itemNpcID;
                                                break;
                                            }
                                        }
                                    }
                                } else {
                                    gid = qt.target[i].id;
                                }
                                gtype = StateData.gameType.NPC;
                                break;
                            }
                        }
                        break;
                    case StateData.questType.itemCollect:
                    case StateData.questType.killBoss: 
                        if (qt.label == StateData.questLabel.main) {
                            NetWorkManager.Send_AutoWalkInfo(questID, 0);
                        }
                        for (int i = 0; i < qt.target.Count; i++) {
                            // The outer loop has no break here, so when several targets are
                            // unfinished the last one decides sid and gid. The NPC is found
                            // through bindTask in that target's scene.
                            if (qt.target[i].now != qt.target[i].max) {
                                sid = qt.target[i].scene;
                                gtype = StateData.gameType.NPC;
                                for (int n = 0; n < XmlData.mapTemplate[sid].npc.Count; n++) {
                                    int itemNpcID = XmlData.mapTemplate[sid].npc[n].id;
                                    if (XmlData.npcTemplate[itemNpcID].bindTask != null) {
                                        if (XmlData.npcTemplate[itemNpcID].bindTask.Contains(questID)) {
                                            gid = itemNpcID;
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                        break;
                    //这2种怪物不是固定,不做寻路
                    case StateData.questType.kill:
                    case StateData.questType.killCollect:
                        // Only the first target's scene is used, with type MONSTER and gid 0, as
                        // the comment above notes.
                        for (int i = 0; i < qt.target.Count; i++) {
                            sid = qt.target[i].scene;
                            gtype = StateData.gameType.MONSTER;
                            break;
                        }
                        break;
                }
            }
            InputControl.Instance.FunctionMove(sid, gtype, gid, null);
        }
    }
    //快捷使用道具
    private void FastUse() {
        // Uses the last queued entry, the one the slot displays. The list must be non-empty, which
        // holds while the slot is visible.
        int UseID = FastUseList[FastUseList.Count - 1];
        NetWorkManager.Item_Use(UseID, StateData.fighterType.PLAYER, NetData.player.roleID);
    }
    //快捷展示TIPS
    private void FastShow() {
        // Shows the item's tips with only the HideAll button; the UseID read here is not used
        // further.
        int UseID = FastUseList[FastUseList.Count - 1];
        StateData.pBag bag = FastUseBag[FastUseList.Count - 1];
        List<StateData.TipsButtonType> btnType = new List<StateData.TipsButtonType>();
        btnType.Add(StateData.TipsButtonType.HideAll);
        GameUITips.Instance.ShowTips(bag, btnType);
    }
    //快捷使用关闭
    private void FastClose() {
        // Pops the shown entry from both parallel lists, then redraws. A null message only
        // redraws, so the previous entry or an empty, hidden slot appears.
        FastUseList.RemoveAt(FastUseList.Count - 1);
        FastUseBag.RemoveAt(FastUseBag.Count - 1);
        RefreshFastUse();
    }
    /// <summary>
    /// Sends a request to enter stage key + 1, cast to a byte, for each stage whose map is the
    /// current scene. RefreshBrave enables this button only when such a stage exists.
    /// </summary>
    private void NextBrave() {
        foreach (int key in XmlData.honestRoadTemplate.Keys) {
            if (XmlData.honestRoadTemplate[key].mapId == NetData.player.sceneID) {
                NetWorkManager.Brave_Enter((byte)(key + 1));
            }
        }
    }
    //离开试炼场
    private void BraveLeave() {
        // Asks the server to leave the trial; the map change is left to the server's reply.
        NetWorkManager.Brave_Leave();
    }
    //打开先锋试炼
    private void OpenBrave() {
        // Opens the instance panel listing trial stages.
        InstancePanel.Instance.Open();
    }
}
