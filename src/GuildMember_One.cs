/*
 * Shows one guild member row with name, class, job, level and contribution. For online members,
 * Init colours each field and shows a green online label. For offline members, it greys every
 * field and shows how long ago lastOnlineTime was, using the largest whole unit. OnClick opens
 * GameUIGuild's rootButton panel for any member other than the player.
 */
using UnityEngine;
using System;

public class GuildMember_One : MonoBehaviour {

    public UILabel name;
    public UILabel oc;
    public UILabel work;
    public UILabel lv;
    public UILabel gongXian;
    public UILabel time;

    public StateData.gGuildMember member;

    public void Init(StateData.gGuildMember member)
    {
        this.member = member;
        name.text = member.memberName;
        oc.text = LBTool.GetOcName(member.oc);
        work.text = LBTool.GetGuildJob(member.job);
        lv.text = "Lv." + member.level;
        gongXian.text = member.devote.ToString();
        if (member.online)
        {
            name.color = new Color32(245, 245, 172, 255);
            oc.color = LBTool.GetOcColor(member.oc);
            work.color = LBTool.GetGuildJobColor(member.job);
            lv.color = new Color32(245, 245, 172, 255);
            gongXian.color = Color.magenta;
            time.text = "在线";
            time.color = Color.green;
        }
        else
        {
            name.color = Color.gray;
            oc.color = Color.gray;
            work.color = Color.gray;
            lv.color = Color.gray;
            gongXian.color = Color.gray;

            // Both values are treated as milliseconds; a zero or negative gap leaves the time
            // label empty.
            long tTime = LBTool.GetMilliseconds(DateTime.Now);
            time.text = string.Empty;
            long subTime = tTime - member.lastOnlineTime;
            if (subTime > 0)
            {
                // Each unit truncates the one above it, with months counted as 30 days and years
                // as 12 such months. For a gap of 90,000,000 ms this gives 90,000 s, 1,500 min, 25
                // h, 1 day and 0 months, so the day branch is used with 1.
                long temp0 = subTime / 1000;//秒
                long temp1 = temp0 / 60;//分钟
                long temp2 = temp1 / 60;//小时
                long temp3 = temp2 / 24;//天
                long temp4 = temp3 / 30;//月
                long temp5 = temp4 / 12;//年
                if (temp5 > 0)
                {
                    time.text = temp5 + "年前";
                }
                else if (temp4 > 0)
                {
                    time.text = temp4 + "月前";
                }
                else if (temp3 > 0)
                {
                    time.text = temp3 + "天前";
                }
                else if (temp2 > 0)
                {
                    time.text = temp2 + "小时前";
                }
                else if (temp1 > 0)
                {
                    time.text = temp1 + "分钟前";
                }
                else if (temp0 > 0)
                {
                    time.text = temp0 + "秒前";
                }
            }
            time.color = Color.gray;
        }
    }

    //点击到此成员
    public void OnClick()
    {
        // Clicking the player's own row does nothing; for other members, InitButton receives that
        // member's name and id.
        if (NetData.player.roleID != member.memberId)
        {
            GameUIGuild.Instance.rootButton.SetActive(true);
            GameUIGuild.Instance.InitButton(member.memberName, member.memberId);
        }
    }
}
