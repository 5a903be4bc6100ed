/*
 * Shows the player's team as five fixed slots, which are grid children named "0" to "4". Init
 * fills each slot from NetData.player.teamMember, a list of role ids with index 0 as the leader,
 * and from the teamDetails lookup. targetPosition holds the selected slot. RefreshFocus and
 * RefreshButton derive the focus frame and the visible or enabled buttons from that slot, from
 * LBTool.IsLeader and from the player's own team state. Button handlers turn the selection into
 * team, friend and profile requests through NetWorkManager. Event handlers registered in Awake
 * refresh parts of the panel, but only while both this panel and GameUITeam are visible.
 */
using UnityEngine;


public class GameUITeam_Team : MonoBehaviour
{
    #region Static

    private static GameUITeam_Team mInstance;
    public static GameUITeam_Team Instance { get { return mInstance; } }

    #endregion

    #region Field

    /// <summary>Grid</summary>
    public GameObject grid;
    /// <summary>退出队伍</summary>
    public GameObject button_Quit;
    /// <summary>踢出队伍</summary>
    public GameObject button_Kick;
    /// <summary>加为好友</summary>
    public GameObject button_Friend;
    /// <summary>任命队长</summary>
    public GameObject button_Leader;
    /// <summary>加入队伍列表</summary>
    public GameObject button_Join;
    /// <summary>取消加入队伍列表</summary>
    public GameObject button_CanelJoin;
    /// <summary>跟随</summary>
    public GameObject button_Follow;
    /// <summary>暂离</summary>
    public GameObject button_Leave;
    ///<summary>查看</summary>
    public GameObject button_Look;
    ///<summary>解散队伍</summary>
    public GameObject button_DeleteTeam;

    /// <summary>最近一次选择的位置</summary>
    int targetPosition = -1;
    #endregion

    #region Unity Function

    void Awake()
    {
        // Instance is only available after Awake. The four handlers stay registered while the
        // panel is hidden and return early in that case.
        mInstance = this;
        UIManager.AddEvent(UIManager.UIEvent.ModRefresh, RefreshMoedel);
        UIManager.AddEvent(UIManager.UIEvent.Team_RefreshList, RefreshTeam);
        UIManager.AddEvent(UIManager.UIEvent.Refresh_FriendInfo, RefreshFriendInfo);
        UIManager.AddEvent(UIManager.UIEvent.Team_ChangeState, RefreshState);
    }

    void Start()
    {

    }

    #endregion

    #region Show Or Hide

    public void SetShow(bool bValue)
    {
        if (bValue)
        {
            // Each opening starts with no slot selected, so Init shows no focus frame and
            // RefreshButton disables the selection-based buttons.
            targetPosition = -1;
            Init();
            GameUITeam_TeamList.Instance.StopInvoke();
        }
        gameObject.SetActive(bValue);
    }

    public bool GetShow()
    {
        return gameObject.activeSelf;
    }

    #endregion

    #region Function
    public void Init()
    {
        var list = NetData.player.teamMember;

        // Loops over all five slots even when the team is smaller. Every slot is first reset to
        // its empty state (no model, no labels, "ComePlayer" hint shown) and is then filled only
        // if a member exists at that index.
        for (int i = 0; i < 5; i++)
        {
            Transform localPlayer = grid.transform.FindChild(i.ToString());

            UISprite side = localPlayer.FindChild("Other").GetComponent<UISprite>();
            UILabel name = localPlayer.FindChild("Name").GetComponent<UILabel>();
            UISprite nameBg = localPlayer.FindChild("NameBg").GetComponent<UISprite>();
            UILabel comePlayer = localPlayer.FindChild("ComePlayer").GetComponent<UILabel>();
            UISprite focus = localPlayer.FindChild("Focus").GetComponent<UISprite>();
            UILabel map = localPlayer.FindChild("Map").GetComponent<UILabel>();
            UILabel num = localPlayer.FindChild("FightNum").GetComponent<UILabel>();
            UILabel pro = localPlayer.FindChild("Profession").GetComponent<UILabel>();
            UILabel lv = localPlayer.FindChild("Lv").GetComponent<UILabel>();
            Transform model = localPlayer.FindChild("Model");

            side.gameObject.SetActive(false);
            nameBg.gameObject.SetActive(false);
            focus.gameObject.SetActive(false);
            model.gameObject.SetActive(false);
            comePlayer.gameObject.SetActive(true);

            name.text = string.Empty;
            map.text = string.Empty;
            num.text = string.Empty;
            pro.text = string.Empty;
            lv.text = string.Empty;

            if (list != null && i < list.Count)
            {
                // Index 0 of teamMember is treated as the leader and gets the "DuiZhang" marker.
                if (i == 0)//如果是队长
                {
                    side.spriteName = "DuiZhang";
                    side.MakePixelPerfect();
                    side.gameObject.SetActive(true);
                }

                int roleId = list[i];
                // A member whose id has no entry in teamDetails keeps the empty-slot look apart
                // from the leader marker, because all labels and the model are only set inside
                // this block.
                if (NetData.player.teamDetails.ContainsKey(roleId))
                {
                    var detail = NetData.player.teamDetails[roleId];
                    nameBg.gameObject.SetActive(true);
                    name.text = detail.name;
                    name.color = LBTool.GetNameColor(detail.name);
                    lv.text = "Lv." + detail.level;
                    pro.text = "职业：" + LBTool.GetLanguage(XmlData.roleTemplate[detail.oc].name);
                    map.text = LBTool.GetLanguage(XmlData.mapTemplate[detail.mapID].name);
                    num.text = "战斗力：" + detail.power;

                    // Builds the member's role model under the slot's Model node and scales it to
                    // 200, the same scale RefreshMoedel uses when it rebuilds a model.
                    Transform trans = InstanceManager.InstanceTemp(roleId, StateData.gameType.ROLE, model, string.Empty);
                    if (trans != null)
                    {
                        trans.localScale = new Vector3(200, 200, 200);
                    }
                    model.gameObject.SetActive(true);
                    comePlayer.gameObject.SetActive(false);

                    // Members other than the leader in the Hook state get the "ZanLi" marker in
                    // the same side sprite the leader uses.
                    if (i != 0 && detail.state == StateData.TeamState.Hook)
                    {
                        side.spriteName = "ZanLi";
                        side.MakePixelPerfect();
                        side.gameObject.SetActive(true);
                    }
                }
            }
        }

        // The focus is refreshed before the buttons because RefreshFocus can reset targetPosition
        // to -1 when the selection is the player's own slot.
        RefreshFocus();
        RefreshButton();
    }

    /// <summary>
    /// 刷新按钮
    /// </summary>
    private void RefreshButton()
    {
        // roleId stays 0 when nothing is selected or the selected slot is past the end of the
        // team, and 0 disables the selection-based buttons below.
        int roleId = 0;
        if (targetPosition != -1 && targetPosition < NetData.player.teamMember.Count)
        {
            roleId = NetData.player.teamMember[targetPosition];
        }

        //退出（Quit）
        button_Quit.SetActive(true);

        //申请（Friend）
        if (roleId != 0 && NetData.player.teamDetails.ContainsKey(roleId))
        {
            // Only reached when teamDetails holds the selected member.
            if (UIData.IsMyFriend(NetData.player.teamDetails[roleId].name))
            {
                // Friend requests are disabled for members already on the friend list;
                // RefreshFriendInfo applies the same rule when the friend list changes.
                button_Friend.GetComponent<ImageButton>().isEnabled = false;
            }
            else
            {
                button_Friend.GetComponent<ImageButton>().isEnabled = true;
            }
        }
        else
        {
            button_Friend.GetComponent<ImageButton>().isEnabled = false;
        }
        button_Friend.SetActive(true);

        //查看（Look）
        if (roleId != 0)
        {
            button_Look.GetComponent<ImageButton>().isEnabled = false;
        }
        else
        {
            button_Look.GetComponent<ImageButton>().isEnabled = false;
        }
        button_Look.SetActive(true);

        //操作（Kick And Leader）
        if (roleId != 0)
        {
            // Kick and Leader are enabled whenever any member is selected. ButtonKick and
            // ButtonLeader still check leader status, self and state before sending anything.
            button_Kick.GetComponent<ImageButton>().isEnabled = true;
            button_Leader.GetComponent<ImageButton>().isEnabled = true;
        }
        else
        {
            button_Kick.GetComponent<ImageButton>().isEnabled = false;
            button_Leader.GetComponent<ImageButton>().isEnabled = false;
        }
        if (LBTool.IsLeader())
        {
            button_Follow.SetActive(false);
            button_Leave.SetActive(false);
            button_Kick.SetActive(true);
            button_Leader.SetActive(true);
            button_DeleteTeam.SetActive(true);

            // teamOpen decides which of the Join/CancelJoin pair shows. Both buttons send the same
            // InList permission request.
            if (NetData.player.teamOpen)
            {
                button_Join.SetActive(false);
                button_CanelJoin.SetActive(true);
            }
            else
            {
                button_Join.SetActive(true);
                button_CanelJoin.SetActive(false);
            }
        }
        else
        {
            button_Kick.SetActive(false);
            button_Leader.SetActive(false);
            button_DeleteTeam.SetActive(false);
            button_CanelJoin.SetActive(false);
            button_Join.SetActive(false);

            // For a member, Follow and Leave swap with the player's own state: Follow shows Leave,
            // Hook shows Follow. Any other state leaves both buttons as they were.
            if (NetData.player.teamDetails.ContainsKey(NetData.player.roleID))
            {
                var teamState = NetData.player.teamDetails[NetData.player.roleID].state;
                if (teamState == StateData.TeamState.Follow)
                {
                    button_Follow.SetActive(false);
                    button_Leave.SetActive(true);
                }
                else if (teamState == StateData.TeamState.Hook)
                {
                    button_Follow.SetActive(true);
                    button_Leave.SetActive(false);
                }
            }
            else
            {
                button_Follow.SetActive(false);
                button_Leave.SetActive(false);
            }
        }

        // Buttons were toggled on and off above, so the parent UIGrid is repositioned at once to
        // close the gaps.
        button_Quit.transform.parent.GetComponent<UIGrid>().repositionNow = true;
        button_Quit.transform.parent.GetComponent<UIGrid>().Reposition();
    }

    void RefreshMoedel(Message msg)
    {
        if (GameUITeam.Instance == null || Instance == null)
        {
            return;
        }
        if (GameUITeam.Instance.GetShow() == false || GetShow() == false)
        {
            return;
        }

        // A teamID of 0 means no team, so there are no slots to update.
        if (NetData.player.teamID == 0)
        {
            return;
        }

        var list = NetData.player.teamMember;
        for (int i = 0; i < 5; i++)
        {
            // Only a sex change (arg2 as ModType.Sex, compared as bytes) of a current member (arg1
            // as role id) rebuilds that member's model. The loop stops at the first match.
            if (list != null && i < list.Count && msg.arg1 != 0 && list[i] == msg.arg1 && (byte)msg.arg2 == (byte)ModType.Sex)
            {
                Transform localPlayer = grid.transform.FindChild(i.ToString());

                Transform model = localPlayer.FindChild("Model");

                Transform trans = InstanceManager.InstanceTemp(list[i], StateData.gameType.ROLE, model, string.Empty);
                if (trans != null)
                {
                    trans.localScale = new Vector3(200, 200, 200);
                }
                break;
            }
        }
    }

    /// <summary>
    /// 刷新聚焦框
    /// </summary>
    private void RefreshFocus()
    {
        for (int i = 0; i < 5; i++)
        {
            Transform localPlayer = grid.transform.FindChild(i.ToString());
            UISprite focus = localPlayer.FindChild("Focus").GetComponent<UISprite>();
            // Only the selected slot can show focus. Selecting the player's own slot cancels the
            // selection instead, which is why RefreshFocus changes targetPosition as a side
            // effect.
            if (i == targetPosition)//如果当前和选中的目标是相同的
            {
                if (i < NetData.player.teamMember.Count)
                {
                    //如果选中的对象不是玩家自己
                    if (NetData.player.teamMember[i] != NetData.player.roleID)
                    {
                        focus.gameObject.SetActive(true);
                    }
                    else
                    {
                        targetPosition = -1;
                        focus.gameObject.SetActive(false);
                    }
                }
                else
                {
                    // A selected index past the team size still shows focus. ButtonChoose never
                    // stores such an index, because an empty slot opens the friend panel instead.
                    focus.gameObject.SetActive(true);
                }
            }
            else
            {
                focus.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 获取目标的Id，返回0代表目标不存在
    /// </summary>
    /// <returns></returns>
    private int GetTargetID()
    {
        // No selection shows a prompt and returns 0. A selection past the team size returns 0
        // silently, and every caller skips id 0.
        if (targetPosition == -1)
        {
            LBTool.ShowHeadInfo("请先选择目标", false);
            return 0;
        }

        if (targetPosition < NetData.player.teamMember.Count)
        {
            return NetData.player.teamMember[targetPosition];
        }

        return 0;
    }

    /// <summary>
    /// 退出队伍
    /// </summary>
    public void ButtonQuit()
    {
        NetWorkManager.Team_Leave();
    }

    /// <summary>
    /// 好友申请
    /// </summary>
    public void ButtonFriend()
    {
        int target =    GetTargetID();
        // Sends a request only for a member known in teamDetails who is not already a friend,
        // matching the enable rule in RefreshButton.
        if (target != 0 && NetData.player.teamDetails.ContainsKey(target))
        {
            string name = NetData.player.teamDetails[target].name;
            if (!UIData.IsMyFriend(name))
            {
                NetWorkManager.Send_Friend_Request(name);
            }
        }
    }

    /// <summary>
    /// 查看
    /// </summary>
    public void ButtonLook()
    {
        int target = GetTargetID();
        if (target!=0)
        {
            NetWorkManager.Get_OtherPlayer_Infor(target);
        }

    }

    /// <summary>
    /// 踢出队伍
    /// </summary>
    public void ButtonKick()
    {
        int target = GetTargetID();
        // The checks repeat the button state rules, so a call that bypasses the disabled buttons
        // still cannot kick the player themself or kick while not leader.
        if (target != 0 && LBTool.IsLeader() && target != NetData.player.roleID)
        {
            NetWorkManager.Team_Permission(StateData.TeamPermission.KickOut, target);
        }
    }

    public void ButtonLeader()
    {
        int target = GetTargetID();
        if (target != 0 && LBTool.IsLeader()&& target != NetData.player.roleID && NetData.player.teamDetails.ContainsKey(target))
        {
            // Only a member in the Follow state can be appointed leader; anyone else gets a prompt
            // and no request is sent.
            if (NetData.player.teamDetails[target].state != StateData.TeamState.Follow)
            {
                LBTool.ShowHeadInfo("暂离玩家无法被任命为队长。", false);
            }
            else
            {
                NetWorkManager.Team_Permission(StateData.TeamPermission.Appoint, target);
            }
        }
    }

    public void ButtonDeleteTeam()
    {
        if (LBTool.IsLeader())
        {
            // Dissolving needs no target, so 0 is passed as the id.
            NetWorkManager.Team_Permission(StateData.TeamPermission.Dissolve, 0);
        }
    }

    public void ButtonJoin()
    {
        if (LBTool.IsLeader())
        {
            NetWorkManager.Team_Permission(StateData.TeamPermission.InList, 0);
        }
    }

    public void ButtonCanelJoin()
    {
        if (LBTool.IsLeader())
        {
            NetWorkManager.Team_Permission(StateData.TeamPermission.InList, 0);
        }
    }

    /// <summary>
    /// 跟随（非队长的时候，如果是暂离状态）
    /// </summary>
    public void ButtonFollow()
    {
        if (!LBTool.IsLeader() && NetData.player.teamDetails[NetData.player.roleID].state != StateData.TeamState.Follow)
        {
            // If the leader's id has no entry in NetData.PD, the player is put into TEAMWAIT and a
            // wait box is shown. The Team_Back request is sent in both cases.
            if (!NetData.PD.ContainsKey(NetData.player.teamMember[0]))
            {
                GControl.AddMessage(GControl.GEvent.PlayerState, NetData.player.roleID, StateData.pState.TEAMWAIT);
                GameUIMessageBox.Instance.ShowWaitAskBox("正在申请跟随队伍，\n请等待...", 10, false, null);
            }
            NetWorkManager.Team_Back();
        }
    }

    /// <summary>
    /// 离队（非队长的时候，如果自己是跟随状态）
    /// </summary>
    public void ButtonLeave()
    {
        // Leaving only applies to a member currently following, and it requests the Hook state.
        if (!LBTool.IsLeader() && NetData.player.teamDetails[NetData.player.roleID].state == StateData.TeamState.Follow)
        {
            NetWorkManager.Team_Hook(StateData.TeamState.Hook);
        }
    }

    /// <summary>
    /// 选择
    /// </summary>
    /// <param name="position"></param>
    public void ButtonChoose(int position)
    {
        // Clicking the player's own slot changes nothing. Clicking an empty slot (position 3 in a
        // team of 3) swaps this panel for the friend panel.
        if (position < NetData.player.teamMember.Count)
        {
            if (NetData.player.teamMember[position] != NetData.player.roleID)
            {
                targetPosition = position;
                RefreshFocus();
                RefreshButton();
            }
        }
        else
        {
            SetShow(false);
            GameUIFriend.Instance.SetShow(true);
        }
    }
    #endregion


    private void RefreshTeam(Message msg)
    {
       
        if (GameUITeam.Instance == null || Instance == null)
        {
            return;
        }
        if (GameUITeam.Instance.GetShow() == false || GetShow() == false)
        {
            return;
        }

        // Reopening the team window rebuilds it from the new member data.
        GameUITeam.Instance.SetShow(true);
    }

    
    /// <summary>
    /// 刷新好友信息
    /// </summary>
    private void RefreshFriendInfo(Message msg)
    {
        if (GameUITeam.Instance == null || Instance == null)
        {
            return;
        }
        if (GameUITeam.Instance.GetShow() == false || GetShow() == false)
        {
            return;
        }

        //刷新颜色
        var list = NetData.player.teamMember;
        // Recolours all five names from their current label text, so empty slots are recoloured
        // too.
        for (int i = 0; i < 5; i++)
        {
            Transform localPlayer = grid.transform.FindChild(i.ToString());
            UILabel name = localPlayer.FindChild("Name").GetComponent<UILabel>();
            name.color = LBTool.GetNameColor(name.text);
        }

        int target = 0;
        if (targetPosition != -1 && targetPosition < NetData.player.teamMember.Count)
        {
            target = NetData.player.teamMember[targetPosition];
        }

        // This handler can only disable the friend button for a selected member who became a
        // friend. It never enables it; that happens on the next RefreshButton.
        if (target != 0&& NetData.player.teamDetails.ContainsKey(target))
        {
            if (UIData.IsMyFriend(NetData.player.teamDetails[target].name))
            {
                if (button_Friend.GetComponent<ImageButton>().isEnabled)
                {
                    button_Friend.GetComponent<ImageButton>().isEnabled = false;
                }
            }
        }

    }


	private void RefreshState(Message msg)
	{
		if (GameUITeam.Instance == null || Instance == null)
		{
			return;
		}
		if (GameUITeam.Instance.GetShow() == false || GetShow() == false)
		{
			return;
		}

        // A team state change can swap the Follow/Leave or Join/CancelJoin buttons, so the full
        // button layout is recomputed.
        RefreshButton();
	}
}
