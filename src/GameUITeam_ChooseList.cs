/*
 * Shows the pending team applications held in NetData.player.TeamChooseList as a horizontal row of
 * clones of the one template, placed 211 units apart under grid. RefreshChooseList rebuilds the
 * whole row, and RefreshAddChoose appends a single entry when the server pushes a new application.
 * Clicking an entry (through ButtonChooseList_One) stores its data in targetInfo. ButtonYes or
 * ButtonNo then answers that application through NetWorkManager and calls Delete, which finds the
 * entry by its Name label, destroys it and closes the gap with RestorePosition. objList and
 * TeamChooseList are kept in step by every method that adds or removes entries.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class GameUITeam_ChooseList : MonoBehaviour
{
    #region Static

    /// <summary>
    /// Set in Awake, so Instance stays null until this component has woken; the event handlers
    /// check it for null before touching the UI.
    /// </summary>
    private static GameUITeam_ChooseList mInstance;
    /// <summary>队伍列表容量</summary>
    [HideInInspector]
    public static int ChooseMaxNum = 20;
    public static GameUITeam_ChooseList Instance { get { return mInstance; } }

    #endregion

    #region Field

    /// <summary>队伍列表Grid</summary>
    public GameObject grid;
    /// <summary>列表的One物体</summary>
    public GameObject one;
    /// <summary>用于保存队伍列表里面的One</summary>
    [HideInInspector]
    public List<GameObject> objList = new List<GameObject>();
    /// <summary>最近一次选中的Target</summary>
    [HideInInspector]
    public StateData.pChooseList targetInfo;
    /// <summary>最近一次选中的物体的聚焦框</summary>
    [HideInInspector]
    public UISprite lastFocus;
    /// <summary>左箭头</summary>
    public UISprite left;
    /// <summary>右箭头</summary>
    public UISprite right;
    /// <summary>
    /// Carried by ref into LBTool.RefreshArrowsHorizontal each frame, together with arrowsState, so
    /// that helper can keep its own timing and arrow visibility between frames.
    /// </summary>
    float time;
    bool arrowsState = false;
    #endregion

    #region Unity Function

    void Awake()
    {
        // Registers both handlers as soon as the object wakes. New applications are therefore
        // received even while the panel is hidden; AddChoose still answers auto-rejected ones in
        // that case.
        mInstance = this;
        UIManager.AddEvent(UIManager.UIEvent.TeamChoose_Choose, AddChoose);
        UIManager.AddEvent(UIManager.UIEvent.Team_ChangeLeader, ChangeLeader);
    }

    void Start()
    {

    }

    void Update()
    {
        // Looks up the UIDraggablePanel on the grid's parent every frame and lets LBTool decide
        // whether the left and right arrows show.
        LBTool.RefreshArrowsHorizontal(left, right, grid.transform.parent.GetComponent<UIDraggablePanel>(), ref time, ref arrowsState);
    }

    #endregion

    #region Show Or Hide

    public void SetShow(bool bValue)
    {
        // Opening the panel stops the team list's pending invokes and rebuilds the row from
        // current data. Closing it only deactivates the object and leaves objList untouched.
        if (bValue)
        {
            GameUITeam_TeamList.Instance.StopInvoke();
            Init();
        }
        gameObject.SetActive(bValue);
    }

    public bool GetShow()
    {
        return gameObject.activeSelf;
    }

    #endregion

    #region Function

    /// <summary>
    /// 初始化函数
    /// </summary>
    public void Init()
    {
        lastFocus = null;
        // Clearing the id marks the selection as empty; ButtonLook, ButtonYes and ButtonNo all
        // test for id 0 before acting.
        targetInfo.id = 0;
        RefreshChooseList();
    }

    /// <summary>
    /// 初始化队伍列表
    /// </summary>
    public void RefreshChooseList()
    {
        // Destroys every existing clone before rebuilding, so a refresh never leaves duplicates.
        // Destroy takes effect at the end of the frame, but the list is emptied at once.
        if (objList.Count>0)
        {
            foreach (var o in objList)
            {
                Destroy(o);
            }
            objList.Clear();
        }

        for (int i = 0; i < NetData.player.TeamChooseList.Count; i++)
        {
            var chooseInfo = NetData.player.TeamChooseList[i];
            GameObject obj = Instantiate(one) as GameObject;
            obj.name = i.ToString();
            obj.transform.parent = grid.transform;
            // The slot index decides the x offset, so entry 0 sits at 0, entry 1 at 211, entry 2
            // at 422, and so on.
            obj.transform.localPosition = new Vector3(211 * i, 0, 0);
            obj.transform.localScale = Vector3.one;
            obj.gameObject.SetActive(true);

            Transform t = obj.transform;
            t.FindChild("Name").GetComponent<UILabel>().text = chooseInfo.name;
            t.FindChild("Name").GetComponent<UILabel>().color = LBTool.GetNameColor(chooseInfo.name);
            // XmlData.roleTemplate is indexed by the applicant's oc value for both the profession
            // name and, further down, the head icon.
            t.FindChild("Profession").GetComponent<UILabel>().text = "职业：" + LBTool.GetLanguage(XmlData.roleTemplate[chooseInfo.oc].name);
            t.FindChild("Lv").GetComponent<UILabel>().text = "Lv." + chooseInfo.lv;
            t.FindChild("FightNum").GetComponent<UILabel>().text = "战斗力：" + chooseInfo.power;
            t.FindChild("Head").GetComponent<UISprite>().spriteName = XmlData.roleTemplate[chooseInfo.oc].icon;
            t.FindChild("Focus").gameObject.SetActive(false);

            // Hands the applicant data to the entry's button, which reports it back through
            // ButtonChoose when clicked.
            t.GetComponent<ButtonChooseList_One>().target = chooseInfo;

            objList.Add(obj);
        }

		// Resets the scrollbar on the grid's parent after all entries are in place.
		grid.transform.parent.GetComponent<ResetScrollBar>().InitScrollBar();
        lastFocus = null;
    }

    /// <summary>
    /// 刷新新添加的选择信息
    /// </summary>
    /// <param name="info"></param>
    public void RefreshAddChoose(StateData.pChooseList info)
    {
        // The new entry is placed at num - 1. That is the last slot only if info is already
        // counted in TeamChooseList; with 3 applications including it, the entry lands at x = 422.
        int num = NetData.player.TeamChooseList.Count;
        // With ChooseMaxNum at 20, a count of 21 returns here, while a count of exactly 20 still
        // creates an entry.
        if (num > ChooseMaxNum)//当队伍列表数量达到20，则不创建物体，理论上不执行到这部分代码，因为服务器不会返还给客户端信息
        {
            return;
        }

        var obj = Instantiate(one) as GameObject;
        // Named with the count rather than the index. RestorePosition renames every entry to its
        // index after the next deletion.
        obj.name = num.ToString();
        obj.transform.parent = grid.transform;
        obj.transform.localPosition = new Vector3(211 * (num - 1), 0, 0);
        obj.transform.localScale = Vector3.one;
        obj.gameObject.SetActive(true);

        Transform t = obj.transform;
        t.FindChild("Name").GetComponent<UILabel>().text = info.name;
        t.FindChild("Name").GetComponent<UILabel>().color = LBTool.GetNameColor(info.name);
        t.FindChild("Profession").GetComponent<UILabel>().text = "职业：" + LBTool.GetLanguage(XmlData.roleTemplate[info.oc].name);
        t.FindChild("Lv").GetComponent<UILabel>().text = "Lv." + info.lv;
        t.FindChild("FightNum").GetComponent<UILabel>().text = "战斗力：" + info.power;
        t.FindChild("Head").GetComponent<UISprite>().spriteName = XmlData.roleTemplate[info.oc].icon;
        t.FindChild("Focus").gameObject.SetActive(false);

        t.GetComponent<ButtonChooseList_One>().target = info;

        objList.Add(obj);
    }

    private void AddChoose(Message msg)
    {
        StateData.pChooseList info = (StateData.pChooseList)msg.obj;

        // A non-zero arg1 is sent straight back as the result for this applicant, and no entry is
        // created.
        if (msg.arg1 != 0)//如果自动拒绝，则直接发送给服务器
        {
            NetWorkManager.Team_Choose_Result(info.id, msg.arg1);
            return;
        }

        if (GameUITeam.Instance == null || Instance == null)
        {
            return;
        }
        // Only appends when both the team window and this panel are visible. Otherwise the entry
        // appears on the next Init, which rebuilds the row from TeamChooseList.
        if (GameUITeam.Instance.GetShow() == false || GetShow() == false)
        {
            return;
        }

        RefreshAddChoose(info);
    }

    /// <summary>
    /// 用于选择了其中一个对象，则会取得对应的对象信息
    /// </summary>
    /// <param name="info"></param>
    public void ButtonChoose(StateData.pChooseList info)
    {
        targetInfo = info;
    }
    /// <summary>
    /// 查看按钮事件
    /// </summary>
    public void ButtonLook()
    {
        // Only checks that a target exists; when one is selected, this method does nothing
        // further.
        if (targetInfo.id==0)
        {
            LBTool.ShowHeadInfo("请先选择目标", false);
            return;
        }
    }
    /// <summary> 同意申请 </summary>
    public void ButtonYes()
    {
        if (targetInfo.id == 0)
        {
            LBTool.ShowHeadInfo("请先选择目标", false);
            return;
        }

        // Five is the team size also used by the five slots in GameUITeam_Team.
        if (NetData.player.teamMember.Count >= 5)
        {
            LBTool.ShowHeadInfo("队伍已满", false);
            return;
        }

        NetWorkManager.Team_Apply(targetInfo.id, StateData.requestType.OK);

        // The entry is removed locally right after the request is sent, without waiting for a
        // server reply.
        Delete(targetInfo.name);
    }
    /// <summary> 拒绝申请 </summary>
    public void ButtonNo()
    {
        if (targetInfo.id == 0)
        {
            LBTool.ShowHeadInfo("请先选择目标", false);
            return;
        }
        NetWorkManager.Team_Apply(targetInfo.id, StateData.requestType.CANCEL);
        Delete(targetInfo.name);
    }

    /// <summary>
    /// 清空队伍列表
    /// </summary>
    public void DeleteAll()
    {
        // Selection and focus are reset only when there was data to clear. The clones are
        // destroyed independently, in case objList holds entries while the data list is empty.
        if (NetData.player.TeamChooseList.Count > 0)
        {
            NetData.player.TeamChooseList.Clear();
            targetInfo.id = 0;
            lastFocus = null;
        }

        if (objList.Count > 0)
        {
            foreach (var o in objList)
            {
                Destroy(o);
            }
            objList.Clear();
        }
    }

    /// <summary>
    /// 删除队伍列表中的目标
    /// </summary>
    /// <param name="name"></param>
    public void Delete(string name)
    {
        GameObject obj = null;
        // Matches on the text shown in each entry's Name label. If two entries show the same name,
        // the first one wins.
        foreach (var o in objList)
        {
            Transform t = o.transform;
            string cname = t.FindChild("Name").GetComponent<UILabel>().text;
            if (name.Equals(cname))
            {
                obj = o;
                break;
            }
        }

        if (obj != null)
        {
            // Removes targetInfo, the current selection, from the data list rather than the
            // matched entry's data. Delete is called from ButtonYes and ButtonNo with
            // targetInfo.name, so both refer to the same applicant.
            NetData.player.TeamChooseList.Remove(targetInfo);
            targetInfo.id = 0;
            lastFocus = null;

            Destroy(obj);
            objList.Remove(obj);
            // Re-indexes the remaining entries, so removing entry 1 of 3 moves the old entry 2 to
            // x = 211 with name "1".
            RestorePosition();
        }
    }

    /// <summary>
    /// 重新设置每个物体的位置
    /// </summary>
    public void RestorePosition()
    {
        for (int i = 0; i < objList.Count; i++)
        {
            var obj = objList[i];
            obj.transform.name = i.ToString();
            obj.transform.localPosition = new Vector3(211 * i, 0, 0);
        }
    }

    #endregion

    private void ChangeLeader(Message msg)
    {
        // A player who is not the leader has no applications to answer, so the data list is
        // dropped whether or not the panel is open.
        if (!LBTool.IsLeader() && NetData.player.TeamChooseList.Count > 0)
        {
            NetData.player.TeamChooseList.Clear();
        }

        if (GameUITeam.Instance == null || Instance == null)
        {
            return;
        }
        if (GameUITeam.Instance.GetShow() == false || GetShow() == false)
        {
            return;
        }
        // When the panel is open, it closes and the main team window is shown again, which
        // rebuilds it for the new leader status.
        SetShow(false);
        GameUITeam.Instance.SetShow(true);
    }
}
