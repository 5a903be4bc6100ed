/*
 * Shows a context menu for another player, given by ID and name, with actions for a team invite,
 * private chat, a friend request and blocking chat. ButtonNameMenu routes each button click here.
 * OpenMenu must run first, since every action uses the stored playerID or playerName. Most actions
 * hide the menu before acting.
 */
using UnityEngine;

public class GameUINameMenu : MonoBehaviour
{
    private static GameUINameMenu mInstance = null;

    public UILabel name;

    [HideInInspector]
    public int playerID = 0;
    [HideInInspector]
    public string playerName = string.Empty;

    /// <summary>
    /// 实例
    /// </summary>
    public static GameUINameMenu Instance
    {
        get { return mInstance; }
    }

    void Awake()
    {
        mInstance = this;
    }

    void Start()
    {
        this.SetShow(false);
    }

    void SetShow(bool bValue)
    {
        this.gameObject.SetActive(bValue);
    }

    public bool GetShow()
    {
        return this.gameObject.activeSelf;
    }

    public void OpenMenu(int playerID, string playerName)
    {
        this.playerName = playerName;
        this.playerID = playerID;

        this.name.text = playerName;
        this.InitButton();

        this.SetShow(true);
    }

    /// <summary>
    /// Finds the buttons by child name under Root/Grid, so renaming them in the scene breaks this
    /// lookup. Look is always disabled; friend and block are disabled when the name is already a
    /// friend or already blocked.
    /// </summary>
    void InitButton()
    {
        Transform grid = this.transform.FindChild("Root").FindChild("Grid");
        Transform Button;

        Button = grid.FindChild("0-ButtonLook");
        Button.GetComponent<ImageButton>().isEnabled = false;

        Button = grid.FindChild("3-ButtonFriend");
        if (UIData.IsMyFriend(this.playerName))
        {
            Button.GetComponent<ImageButton>().isEnabled = false;
        }
        else
        {
            Button.GetComponent<ImageButton>().isEnabled = true;
        }

        Button = grid.FindChild("4-ButtonNoSay");
        if (NetData.player.noSayList.Contains(this.playerName))
        {
            Button.GetComponent<ImageButton>().isEnabled = false;
        }
        else
        {
            Button.GetComponent<ImageButton>().isEnabled = true;
        }
    }

    public void ButtonLook()
    {
        this.SetShow(false);
    }

    public void ButtonTeam()
    {
        this.SetShow(false);
        // Refuses when the player is in a team whose first member is someone else; with no team,
        // or as the first member, the invite is sent.
        if (NetData.player.teamID != 0 && NetData.player.teamMember.Count > 0 && NetData.player.teamMember[0] != NetData.player.roleID)
        {
            LBTool.ShowHeadInfo(LBTool.GetLanguage(-801802));
            return;
        }

        NetWorkManager.Send_Team_Invite(this.playerID, 0,0);
    }

    public void ButtonOneself()
    {
        this.SetShow(false);
        GameUIChatPanel.Instance.OpenPrivate(this.playerName);
    }

    public void ButtonFriend()
    {
        this.SetShow(false);
        NetWorkManager.Send_Friend_Request(this.playerName);
    }

    public void ButtonNoSay()
    {
        // The limit is checked before hiding, so a full list of 50 keeps the menu open; a name
        // already in the list is not added twice.
        if (NetData.player.noSayList.Count >= 50)
        {
            LBTool.ShowHeadInfo("屏蔽列表已满");
            return;
        }

        this.SetShow(false);
        if (!NetData.player.noSayList.Contains(this.playerName))
        {
            NetData.player.noSayList.Add(this.playerName);
            LBTool.SaveNoSayList();
            // The name is wrapped in NGUI color tags in the system chat line.
            GameUIChatPanel.Instance.ShowText(StateData.ChannelType.System, string.Format("已将 {0} 加入屏蔽列表。", "[00A0EE]" + this.playerName + "[-]"));
        }
    }

    public void ButtonExit()
    {
        this.SetShow(false);
    }
}
