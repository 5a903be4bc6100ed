/*
 * Shows one guild in the list of guilds to join, and lets a player with no guild request to join
 * or withdraw that request. Init fills the labels, reads the member cap from
 * XmlData.guildUpTemplate indexed by guild level, and shows either the join or the cancel button
 * depending on data.isSend. Both handlers act only when the player's guild id is 0. Each sends
 * Send_Guild_View with code 2 or 4, flips isSend locally, and calls Init again to swap the
 * buttons.
 */
using UnityEngine;

public class GuildList_One : MonoBehaviour {

    public UILabel guildName;
    public UILabel guildLv;
    public UILabel leaderName;
    public UILabel num;
    public GameObject buttonJoin;
    public GameObject buttonCanelJoin;

    public GuildData data;

    public void Init(GuildData data)
    {
        this.data = data;

        guildName.text = data.name;
        guildLv.text = data.level + "级";
        leaderName.text = data.guilderName;
        int maxNum = XmlData.guildUpTemplate[(int)data.level].maxNum;
        // With 12 members and a cap of 20, this gives "[00FF00]12[-]/20"; at 20 of 20 the count
        // turns red.
        num.text = (data.num < maxNum ? "[00FF00]" : "[FF0000]") + data.num + "[-]/" + maxNum;

        if (data.isSend)
        {
            buttonJoin.SetActive(false);
            buttonCanelJoin.SetActive(true);
        }
        else
        {
            buttonJoin.SetActive(true);
            buttonCanelJoin.SetActive(false);
        }
    }

    public void ButtonJoin()
    {
        if (NetData.player.guild.id == 0)
        {
            if (data.num < XmlData.guildUpTemplate[(int)data.level].maxNum)
            {
                // Counts pending requests across every guild in NetData.player.GuildList, so a new
                // request is refused once three are already pending.
                int num = 0;
                foreach (GuildData gd in NetData.player.GuildList.Values)
                {
                    if (gd.isSend)
                        num++;
                }
                if (num < 3)
                {
                    NetWorkManager.Send_Guild_View(data.id, 2);
                    data.isSend = true;
                    Init(data);
                }
                else
                {
                    LBTool.ShowHeadInfo("已经申请了3个公会，请撤销申请后再进行操作。", false);
                }
            }
            else
            {
                LBTool.ShowHeadInfo("公会人员已满。", false);
            }
        }
    }

    public void ButtonCanelJoin()
    {
        if (NetData.player.guild.id == 0)
        {
            NetWorkManager.Send_Guild_View(data.id, 4);
            data.isSend = false;
            Init(data);
        }
    }
}
