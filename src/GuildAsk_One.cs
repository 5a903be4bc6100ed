/*
 * Shows one pending guild join request as a row and lets the player answer it. Init stores the
 * request and fills the labels and icon from its name, class and level. ButtonYes and ButtonNo act
 * only when the player's guild job is HuiZhang. Each removes the request from
 * NetData.player.GuildAskList by requestId, refreshes the list through GameUIGuild, then sends the
 * answer as true or false. Init must run before either button, since both read guildAsk.
 */
using UnityEngine;

public class GuildAsk_One : MonoBehaviour {

    public UILabel name;
    public UILabel oc;
    public UILabel lv;
    public UILabel fight;
    public UISprite icon;

    public StateData.gGuildRequest guildAsk;

    public void Init(StateData.gGuildRequest guildAsk)
    {
        this.guildAsk = guildAsk;
        name.text = guildAsk.requestName;
        oc.text = "[F5F5AC]职业:[-]" + LBTool.GetOcName(guildAsk.oc);
        oc.color = LBTool.GetOcColor(guildAsk.oc);
        lv.text = "[F5F5AC]等级:[-]Lv." + guildAsk.level;
        fight.text = string.Empty;
        icon.spriteName = LBTool.GetOCHeadSpriteName(guildAsk.oc);
    }

    public void ButtonYes()
    {
        if (NetData.player.guild.job == StateData.GuildJob.HuiZhang)
        {
            if (NetData.player.GuildAskList.ContainsKey(guildAsk.requestId))
            {
                NetData.player.GuildAskList.Remove(guildAsk.requestId);
                GameUIGuild.Instance.RefreshGuildAskList();
            }
            // The answer is sent even if the id was already missing from the local list; the list
            // is refreshed only when an entry was actually removed.
            NetWorkManager.Send_Guild_Apply_Result(NetData.player.guild.id, guildAsk.requestId, true);
        }
    }

    public void ButtonNo()
    {
        if (NetData.player.guild.job == StateData.GuildJob.HuiZhang)
        {
            if (NetData.player.GuildAskList.ContainsKey(guildAsk.requestId))
            {
                NetData.player.GuildAskList.Remove(guildAsk.requestId);
                GameUIGuild.Instance.RefreshGuildAskList();
            }
            NetWorkManager.Send_Guild_Apply_Result(NetData.player.guild.id, guildAsk.requestId, false);
        }
    }
}
