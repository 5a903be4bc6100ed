/*
 * Shows a panel listing teams that match a chosen target and map, plus five member slots for one
 * selected team. Init resets both selections to index 0, redraws both views from teamList and
 * team, and starts a timer that sends a search every 10 seconds. Choosing a new target or map
 * sends a search at once. Replies come back through the UIManager events registered in Awake.
 * Those handlers never read the message; they only redraw from teamList and team, and only while
 * this panel and GameUITeam are both shown. target indexes XmlData.teamKey and targetMap indexes
 * that entry's Value list, so both must stay in range.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 团队列表 界面
/// </summary>
public class GameUITeam_TeamList : MonoBehaviour {


    /// <summary>
    /// 队伍信息
    /// </summary>
    public struct TeamInfo {
        /// <summary>队伍编号</summary>
        public int teamID;
        /// <summary>队长名字</summary>
        public string LeaderName;
        /// <summary>队伍人数</summary>
        public int num;

    }

    /// <summary>
    /// 成员详细信息
    /// </summary>
    public struct TeamDetail {
        /// <summary>玩家编号</summary>
        public int id;
        /// <summary>玩家名字</summary>
        public string name;
        /// <summary>玩家职业</summary>
        public StateData.ocType oc;
        /// <summary>玩家等级</summary>
        public byte level;

    }

    /// <summary>
    /// Singleton reference assigned in Awake; it stays null until this component has woken.
    /// </summary>
    private static GameUITeam_TeamList mInstance;
    public static GameUITeam_TeamList Instance {
        get { return mInstance; }
    }

    /// <summary>队伍列表</summary>
    public List<TeamInfo> teamList = new List<TeamInfo>();
    /// <summary>one的队伍列表</summary>
    [HideInInspector]
    public List<GameObject> objList = new List<GameObject>();
    /// <summary>目前详细队伍信息</summary>
    public List<TeamDetail> team = new List<TeamDetail>();

    /// <summary>搜索目的</summary>
    private int target;
    /// <summary>搜索目的地图</summary>
    private int targetMap;

    /// <summary>one对象</summary>
    public GameObject one;
    /// <summary>父对象</summary>
    public GameObject grid;
    /// <summary>团队成员对象</summary>
    public GameObject teamGrid;

    /// <summary>向上箭头</summary>
    public UISprite up;
    /// <summary>向下箭头</summary>
    public UISprite down;

    /// <summary>目的选择标签</summary>
    public UILabel targetLabel;
    /// <summary>地图选择标签</summary>
    public UILabel targetMapLabel;

    /// <summary>
    /// Scroll-arrow state passed by ref to LBTool.RefreshArrowsVertical every frame, so it must
    /// persist between Update calls.
    /// </summary>
    private float oneTime;
    private bool oneArrowsState;

    void Awake() {
        mInstance = this;

        // Each handler below returns early unless both this panel and GameUITeam are currently
        // shown.
        UIManager.AddEvent(UIManager.UIEvent.TeamList_Search, SearchResult);
        UIManager.AddEvent(UIManager.UIEvent.TeamList_Detail, SearchDetail);
        UIManager.AddEvent(UIManager.UIEvent.Team_RefreshList, RefreshTeam);

    }

	// Use this for initialization
	void Start () {
	
	}

    /// <summary>
    /// Opening always runs Init first, so every open resets the target and map selections and
    /// restarts the search timer.
    /// </summary>
    public void SetShow(bool bValue) {
        if (bValue) {
            Init();
        }
        gameObject.SetActive(bValue);
    }
    public bool GetShow() {
        return gameObject.activeSelf;
    }

	// Update is called once per frame
	void Update () {
        // The grid's parent must carry a UIDraggablePanel; its scroll position decides which of
        // the up and down arrows are shown.
        LBTool.RefreshArrowsVertical(up, down, grid.transform.parent.GetComponent<UIDraggablePanel>(), ref oneTime, ref oneArrowsState);
	}

    public void Init() {
        // Index 0 needs XmlData.teamKey to have at least one entry, and that entry to have at
        // least one map, or GetTarget and GetTargetMap throw.
        target = 0;
        targetMap = 0;

        targetLabel.text = GetTarget();
        targetMapLabel.text = GetTargetMap();
        // Both views are emptied here, so they stay blank until the first search or detail reply
        // refills the lists.
        teamList.Clear();
        team.Clear();
        RefreshTeamList();
        RefreshTeam();
        grid.transform.parent.GetComponent<ResetScrollBar>().InitScrollBar();

        // Cancelling first keeps repeated Init calls from stacking timers; a delay of 0 sends the
        // first search immediately, then every 10 seconds.
        StopInvoke();
        InvokeRepeating("RefreshList_Timer", 0, 10);
    }

    void RefreshList_Timer() {
        // Sends the current target and map indexes; the reply arrives through the TeamList_Search
        // event and is handled by SearchResult.
        NetWorkManager.Team_Search(target, targetMap);
    }

    public void StopInvoke() {
        CancelInvoke("RefreshList_Timer");
    }

    /// <summary>
    /// 刷新列表
    /// </summary>
    public void RefreshTeamList() {
        //先删除旧有的
        foreach (var item in objList) {
            // Destroy only takes effect at the end of the frame, but the list is cleared right
            // away, so old rows are never reused.
            Destroy(item);
        }
        objList.Clear();
        //一排一排插入
        for (int i = 0; i < teamList.Count; i++) {
            TeamInfo info = teamList[i];
            // The local name hides the template field, so this.one is needed to reach the
            // template. Clones are activated below, so the template itself can stay inactive.
            GameObject one = Instantiate(this.one) as GameObject;
            one.name = i.ToString();
            one.transform.parent = grid.transform;
            // Rows are stacked 93 units apart going down: row 0 at y=0, row 2 at y=-186.
            one.transform.localPosition = new Vector3(0, -93 * i);
            one.transform.localScale = Vector3.one;
            one.gameObject.SetActive(true);
            Transform root = one.transform;
            root.FindChild("LeaderName").GetComponent<UILabel>().text = info.LeaderName;
            // Every row shows the currently selected map, not data taken from its TeamInfo.
            root.FindChild("MapTarget").GetComponent<UILabel>().text = GetTargetMap();
            // A full team is tinted red with an NGUI colour tag. For example, num 5 gives
            // "[ff0000]5/5", while num 3 gives "3/5".
            root.FindChild("TeamNum").GetComponent<UILabel>().text = (info.num >= 5 ? "[ff0000]" : string.Empty) + info.num + "/5";
            root.FindChild("ButtonAdd").GetComponent<ButtonTeamList_One>().teamID = info.teamID;
            // The team id goes on both the join button and the row itself, so either click knows
            // which team it is for.
            root.GetComponent<ButtonTeamList_One>().teamID = info.teamID;
            objList.Add(one);
        }
    }

    /// <summary>
    /// 刷新队伍
    /// </summary>
    public void RefreshTeam() {
        Transform root = teamGrid.transform;
        // There are exactly five slots, named "0" to "4" under teamGrid. Slots past team.Count are
        // blanked, and members past the fifth are not shown.
        for (int i = 0; i < 5; i++) {
            Transform current = root.FindChild(i.ToString());
            Transform ProInfo = current.FindChild("Profression");
            if (i < team.Count) {
                TeamDetail detail = team[i];
                current.FindChild("Name").GetComponent<UILabel>().text = detail.name;
                current.FindChild("Lv").GetComponent<UILabel>().text = "Lv." + detail.level;
                current.FindChild("ButtonLook").gameObject.SetActive(true);
                current.FindChild("ButtonLook").GetComponent<ButtonTeamList_One>().playerID = detail.id;
                // The look button is made visible but disabled.
                current.FindChild("ButtonLook").GetComponent<ImageButton>().isEnabled = false;
                ProInfo.FindChild("Sprite").GetComponent<UISprite>().spriteName = LBTool.GetOCBannerSpriteName(detail.oc);
                ProInfo.FindChild("Sprite").gameObject.SetActive(true);
                ProInfo.FindChild("Name").GetComponent<UISprite>().spriteName = LBTool.GetOCNameSpriteName(detail.oc);
                // MakePixelPerfect resizes the widget to the new name sprite's native size.
                ProInfo.FindChild("Name").GetComponent<UISprite>().MakePixelPerfect();
                ProInfo.FindChild("Name").gameObject.SetActive(true);
                ProInfo.FindChild("Icon").GetComponent<UISprite>().spriteName = LBTool.GetOCIconSpriteName(detail.oc);
                ProInfo.FindChild("Icon").gameObject.SetActive(true);
            } else {
                current.FindChild("Name").GetComponent<UILabel>().text = string.Empty;
                current.FindChild("Lv").GetComponent<UILabel>().text = string.Empty;
                // The id is reset to 0 so a hidden slot keeps no stale player id.
                current.FindChild("ButtonLook").GetComponent<ButtonTeamList_One>().playerID = 0;
                current.FindChild("ButtonLook").gameObject.SetActive(false);
                ProInfo.FindChild("Sprite").gameObject.SetActive(false);
                ProInfo.FindChild("Name").gameObject.SetActive(false);
                ProInfo.FindChild("Icon").gameObject.SetActive(false);
            }
        }
    }

    public void ButtonChoose(int teamID) {
        // Asks for one team's members; the reply raises TeamList_Detail, which makes SearchDetail
        // redraw the slots.
        NetWorkManager.Team_Seach_Detail(teamID);
    }

    /// <summary>
    /// 加入队伍
    /// </summary>
    public void ButtonAdd(int teamID) {
        // A teamID of 0 is treated as not being in a team; clicks made while already in a team are
        // ignored.
        if (NetData.player.teamID == 0) {
            NetWorkManager.Send_Team_Request(teamID);
        }
    }
    
    /// <summary>
    /// 查看玩家信息
    /// </summary>
    /// <param name="playerID">玩家编号</param>
    public void ButtonLook(int playerID) {
    }

    /// <summary>
    /// 创建队伍
    /// </summary>
    public void ButtonCreat() {
        if (NetData.player.teamID == 0) {
            // Creates the team with the currently selected target and map indexes.
            NetWorkManager.Team_Create(target, targetMap);
        }
    }
    /// <summary>
    /// 选择目标
    /// </summary>
    public void ButtonChooseTarget() {
        List<string> list = new List<string>();
        // Names are added in teamKey order, so the index the menu returns can be used directly as
        // target.
        for (int i = 0; i < XmlData.teamKey.Count; i++) {
            list.Add(LBTool.GetLanguage(XmlData.teamKey[i].Key));
        }
        GameUIChooseMenu.Instance.Open(list, ChooseTargetResult);
    }

    /// <summary>
    /// 目标选择结果
    /// </summary>
    /// <param name="index">排位</param>
    /// <param name="content">显示内容</param>
    private void ChooseTargetResult(int index, string content) {
        // An index of -1 means the menu closed without a choice, so the current selection is kept.
        if (index == -1) {
            return;
        }
        target = index;
        targetLabel.text = content;
        // The map resets to the first map of the new target, because the old map index may be out
        // of range for the new target's list.
        targetMap = 0;
        targetMapLabel.text = LBTool.GetLanguage( XmlData.teamKey[index].Value[0]);
        RefreshList_Timer();
    }

    /// <summary>
    /// 选择地图
    /// </summary>
    public void ButtonChooseMap() {
        List<string> list = new List<string>();
        // Only the maps of the current target are offered, so the chosen index is always valid for
        // that target.
        for (int i = 0; i < XmlData.teamKey[target].Value.Count; i++) {
            list.Add(LBTool.GetLanguage(XmlData.teamKey[target].Value[i]));
        }
        GameUIChooseMenu.Instance.Open(list, ChooseMapResult);
    }

    /// <summary>
    /// 地图选择的结果
    /// </summary>
    /// <param name="index">排位</param>
    /// <param name="content">显示内容</param>
    private void ChooseMapResult(int index, string content) {
        if (index == -1) {
            return;
        }
        targetMap = index;
        targetMapLabel.text = content;
        RefreshList_Timer();
    }

    /// <summary>
    /// 获取目标
    /// </summary>
    /// <returns>目标</returns>
    public string GetTarget() {
        return LBTool.GetLanguage(XmlData.teamKey[target].Key);
    }

    /// <summary>
    /// 获取地图
    /// </summary>
    /// <returns>地图</returns>
    public string GetTargetMap() {
        return LBTool.GetLanguage(XmlData.teamKey[target].Value[targetMap]);
    }

    //返回搜索结果
    private void SearchResult(Message msg) {
        if (GameUITeam.Instance == null || Instance == null) {
            return;
        }
        if (!GameUITeam.Instance.GetShow() || !GetShow()) {
            return;
        }
        // Redraws from teamList; the message contents are not used.
        RefreshTeamList();
    }
    //返回查看细节
    private void SearchDetail(Message msg) {
        if (GameUITeam.Instance == null || Instance == null) {
            return;
        }
        if (!GameUITeam.Instance.GetShow() || !GetShow()) {
            return;
        }
        RefreshTeam();
    }
    //刷新队伍列表
    private void RefreshTeam(Message msg) {
        if (GameUITeam.Instance == null || Instance == null) {
            return;
        }
        if (!GameUITeam.Instance.GetShow() || !GetShow()) {
            return;
        }
        // Asks GameUITeam to show itself again, which can only happen after both visibility checks
        // above have passed.
        GameUITeam.Instance.SetShow(true);
    }

}
