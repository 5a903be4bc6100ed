/*
 * Runs the friend window with two tabs that share one row list and one selection. The friend tab
 * lists NetData.player.friend, optionally online only, using Friend_One rows. The no-say tab lists
 * the locally stored name list. Rows report clicks through ButtonChoose, which stores the target
 * and refreshes the action buttons. The actions then act on that target. Each action that removes
 * or refilters entries clears target, lastFocus and lastName, so no later action can reach a stale
 * row.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class GameUIFriend : MonoBehaviour
{
    private static GameUIFriend mInstance = null;
    public static GameUIFriend Instance
    {
        get
        {
            return mInstance;
        }
    }

    /// <summary>
    /// The highlighted row's focus sprite. Friend_One compares and replaces it.
    /// </summary>
    [HideInInspector]
    public UISprite lastFocus;
    /// <summary>
    /// Sprite name the highlighted row had before highlighting, restored when another row is
    /// picked.
    /// </summary>
    [HideInInspector]
    public string lastName;

    /// <summary>
    /// Current selection. An nPlayerId of 0 (friend tab) or an empty name (no-say tab) means
    /// nothing is selected.
    /// </summary>
    public StateData.pFriend target;

    public GameObject root_Friend;
    public GameObject root_NoSayList;

    public GameObject grid;
    public GameObject one;

    public GameObject grid_NoSayList;

    public GameObject one_NoSayList;

    public UILabel inputLabel;

    public ImageButton buttonDeleteFriend;
    public ImageButton buttonJoinGuild;

    public ImageButton buttonTeam;
    public ImageButton buttonLook;
    public ImageButton buttonOneself;

    public ImageButton buttonDelete;

    /// <summary>
    /// Shared by both tabs, so rebuilding either tab destroys whatever rows were shown before.
    /// </summary>
    [HideInInspector]
    public List<GameObject> objList = new List<GameObject>();

    void Awake()
    {
        mInstance = this;

        // The in-memory list is cleared and then replaced with the stored no-say list.
        NetData.player.noSayList.Clear();

        NetData.player.noSayList = LBTool.GetNoSayList();

        UIManager.AddEvent( UIManager.UIEvent.Refresh_FriendInfo, RefreshFriendInfo );
    }

    void Start()
    {
        SetShow( false );
    }

    /// <summary>
    /// Opening is refused below function level 16. The online-only toggle is restored per role from
    /// PlayerPrefs, where "1" means on. Opening always selects the friend tab and runs Init through
    /// OnChoose0.
    /// </summary>
    public void SetShow( bool bValue )
    {
        if ( bValue )
        {
            if ( !LBTool.checkFunctionOpenLevel( 16 ) )
            {
                return;
            }

            if ( NetData.player.noSayList.Count <= 0 )
            {
                NetData.player.noSayList = LBTool.GetNoSayList();
            }

            string showOnline = PlayerPrefs.GetString( "ShowOnlinePlayer" + NetData.player.roleID );

            GameObject focus = this.transform.FindChild( "Root" ).FindChild( "Friend" ).FindChild( "ButtonShowOnline" ).FindChild( "Focus" ).gameObject;

            if ( showOnline != null )
            {
                focus.SetActive( ( showOnline == "1" ) ? true : false );
            }
            else
            {
                focus.SetActive( false );
                PlayerPrefs.SetString( "ShowOnlinePlayer" + NetData.player.roleID, "0" );
            }

            UICheckbox c0 = this.transform.FindChild( "Root" ).FindChild( "Choose" ).FindChild( "0" ).GetComponent<UICheckbox>();

            c0.isChecked = true;
            OnChoose0( true );
        }

        this.gameObject.SetActive( bValue );
    }

    public bool GetShow()
    {
        return this.gameObject.activeSelf;
    }

    public void ButtonChoose( StateData.pFriend target )
    {
        this.target = target;

        if ( root_Friend.activeSelf )
        {
            RefreshButton();
        }
        else
        {
            RefreshButton2();
        }
    }

    /// <summary>
    /// Clears the selection and rebuilds the active tab. The friend tab draws the local data at
    /// once and also asks the server for a fresh list, whose reply arrives through
    /// RefreshFriendInfo.
    /// </summary>
    public void Init()
    {
        lastFocus = null;
        lastName = string.Empty;

        target.nPlayerId = 0;
        target.sPlayerName = string.Empty;

        if ( root_Friend.activeSelf )
        {
            RefreshButton();

            inputLabel.text = "请输入好友名称";

            RefreshFriendList();
            NetWorkManager.Send_Friend_List();
        }
        else
        {
            RefreshButton2();
            RefreshNoSayList();
        }
    }

    /// <summary>
    /// Rows are laid out in two columns 347 units apart and 97 units per row. order counts only the
    /// rows drawn, so with the online filter on, the skipped friends leave no gaps: the fourth
    /// drawn row lands at (347, -97).
    /// </summary>
    public void RefreshFriendList()
    {
        foreach ( GameObject obj in objList )
        {
            Destroy( obj );
        }
        objList.Clear();

        List<KeyValuePair<int, StateData.pFriend>> l = new List<KeyValuePair<int, StateData.pFriend>>();

        foreach ( KeyValuePair<int, StateData.pFriend> fri in NetData.player.friend )
        {
            KeyValuePair<int, StateData.pFriend> kvp = new KeyValuePair<int, StateData.pFriend>( fri.Key, fri.Value );

            l.Add( kvp );
        }

        if ( l.Count > 0 )
        {
            GameObject focus = this.transform.FindChild( "Root" ).FindChild( "Friend" ).FindChild( "ButtonShowOnline" ).FindChild( "Focus" ).gameObject;

            int order = 0;
            foreach ( KeyValuePair<int, StateData.pFriend> fri in l )
            {
                if ( focus.activeSelf )
                {
                    // With the online-only toggle active, friends whose online state is CANCEL are
                    // skipped.
                    if ( fri.Value.online == StateData.requestType.CANCEL )
                    {
                        continue;
                    }
                }

                GameObject o = Instantiate( one ) as GameObject;
                o.name = order.ToString();
                o.transform.parent = grid.transform;
                o.transform.localPosition = new Vector3( ( order % 2 ) * 347, ( -( order / 2 ) * 97 ), 0 );
                o.transform.localScale = Vector3.one;
                o.gameObject.SetActive( true );

                o.transform.GetComponent<Friend_One>().Init( fri.Value );

                objList.Add( o );

                order++;
            }
        }
    }

    /// <summary>
    /// Same two-column layout as the friend list, with one row per stored name.
    /// </summary>
    public void RefreshNoSayList()
    {
        foreach ( GameObject obj in objList )
        {
            Destroy( obj );
        }
        objList.Clear();

        int order = 0;
        foreach ( string str in NetData.player.noSayList )
        {
            GameObject o = Instantiate( one_NoSayList ) as GameObject;
            o.name = order.ToString();
            o.transform.parent = grid_NoSayList.transform;
            o.transform.localPosition = new Vector3( ( order % 2 ) * 347, ( -( order / 2 ) * 97 ), 0 );
            o.transform.localScale = Vector3.one;
            o.gameObject.SetActive( true );

            o.transform.GetComponent<Friend_One_NoSayList>().Init( str );

            objList.Add( o );

            order++;
        }
    }

    /// <summary>
    /// An empty input does nothing. A name already in the friend list shows a head message instead
    /// of sending a request. The input clears only after a request is sent.
    /// </summary>
    public void ButtonAddFriend()
    {
        string name = inputLabel.text;

        if ( !name.Equals( string.Empty ) )
        {
            if ( UIData.IsMyFriend( name ) )
            {
                LBTool.ShowHeadInfo( "已经是您的好友。", false );
            }
            else
            {
                NetWorkManager.Send_Friend_Request( name );

                inputLabel.text = string.Empty;
            }
        }
    }

    /// <summary>
    /// A friend must be selected and must not be CANCEL (offline). Then the window closes and
    /// private chat opens with that name.
    /// </summary>
    public void ButtonOneself()
    {
        if ( target.nPlayerId == 0 )
        {
            LBTool.ShowHeadInfo( "请先选择目标。", false );
        }
        else if ( target.online == StateData.requestType.CANCEL )
        {
            LBTool.ShowHeadInfo( LBTool.GetLanguage( -801015 ), false );
        }
        else
        {
            SetShow( false );

            GameUIChatPanel.Instance.OpenPrivate( target.sPlayerName );
        }
    }

    public void ButtonLook()
    {
        if ( target.nPlayerId == 0 )
        {
            LBTool.ShowHeadInfo( "请先选择目标。", false );
        }
        else if ( target.online == StateData.requestType.CANCEL )
        {
            LBTool.ShowHeadInfo( LBTool.GetLanguage( -801015 ), false );
        }
        else
        {
        }
    }

    public void ButtonTeam()
    {
        if ( target.nPlayerId == 0 )
        {
            LBTool.ShowHeadInfo( "请先选择目标。", false );
        }
        else if ( target.online == StateData.requestType.CANCEL )
        {
            LBTool.ShowHeadInfo( LBTool.GetLanguage( -801015 ), false );
        }
        else
        {
            NetWorkManager.Send_Team_Invite( target.nPlayerId, 0, 0 );
        }
    }

    /// <summary>
    /// The invite is sent only when the player belongs to a guild.
    /// </summary>
    public void ButtonGuild()
    {
        if ( target.nPlayerId == 0 )
        {
            LBTool.ShowHeadInfo( "请先选择目标。", false );
        }
        else if ( target.online == StateData.requestType.CANCEL )
        {
            LBTool.ShowHeadInfo( LBTool.GetLanguage( -801015 ), false );
        }
        else
        {
            if ( NetData.player.guild.id != 0 )
            {
                NetWorkManager.Send_Guild_Invite( target.nPlayerId );
            }
        }
    }

    /// <summary>
    /// Only the selection is cleared here. The row stays until the friend list is refreshed.
    /// </summary>
    public void ButtonDelete()
    {
        if ( target.nPlayerId == 0 )
        {
            LBTool.ShowHeadInfo( "请先选择目标。", false );
        }
        else
        {
            NetWorkManager.Send_Friend_Del( target.sPlayerName );

            lastFocus = null;
            lastName = string.Empty;

            target.nPlayerId = 0;
            target.sPlayerName = string.Empty;
        }
    }

    public void ButtonExit()
    {
        SetShow( false );
    }

    /// <summary>
    /// Server friend updates are ignored while the window is closed.
    /// </summary>
    public void RefreshFriendInfo( Message m )
    {
        if ( Instance == null || !GetShow() )
        {
            return;
        }

        RefreshFriendList();
    }

    /// <summary>
    /// Flips the online-only toggle, saves it as "1" or "0" for this role, and clears the selection
    /// before rebuilding, because the selected row may be filtered out.
    /// </summary>
    public void ButtonOnline()
    {
        GameObject focus = this.transform.FindChild( "Root" ).FindChild( "Friend" ).FindChild( "ButtonShowOnline" ).FindChild( "Focus" ).gameObject;

        if ( focus.activeSelf )
        {
            focus.SetActive( false );
        }
        else
        {
            focus.SetActive( true );
        }

        PlayerPrefs.SetString( "ShowOnlinePlayer" + NetData.player.roleID, ( focus.activeSelf ? "1" : "0" ) );

        lastFocus = null;
        lastName = string.Empty;

        target.nPlayerId = 0;
        target.sPlayerName = string.Empty;

        RefreshFriendList();
    }

    private void OnChoose0( bool value )
    {
        if ( value )
        {
            root_Friend.SetActive( true );
            root_NoSayList.SetActive( false );

            Init();
        }
    }

    private void OnChoose1( bool value )
    {
        if ( value )
        {
            root_Friend.SetActive( false );
            root_NoSayList.SetActive( true );

            Init();
        }
    }

    /// <summary>
    /// No-say rows are identified by name alone, so the check is on sPlayerName. The updated list
    /// is saved before the rows are rebuilt.
    /// </summary>
    public void ButtonDeleteNoSay()
    {
        if ( target.sPlayerName.Equals( string.Empty ) )
        {
            LBTool.ShowHeadInfo( "请先选择目标。", false );
        }
        else
        {
            if ( NetData.player.noSayList.Contains( target.sPlayerName ) )
            {
                NetData.player.noSayList.Remove( target.sPlayerName );

                LBTool.SaveNoSayList();
            }

            lastFocus = null;
            lastName = string.Empty;

            target.nPlayerId = 0;
            target.sPlayerName = string.Empty;

            RefreshNoSayList();
            RefreshButton2();
        }
    }

    /// <summary>
    /// With no target, every friend action is disabled. With a target, the guild button is enabled
    /// only for a player in a guild.
    /// </summary>
    public void RefreshButton()
    {
        if ( target.nPlayerId == 0 )
        {
            buttonDeleteFriend.isEnabled = false;
            buttonJoinGuild.isEnabled = false;

            buttonTeam.isEnabled = false;
            buttonLook.isEnabled = false;
            buttonOneself.isEnabled = false;
        }
        else
        {
            if ( NetData.player.guild.id != 0 )
            {
                buttonJoinGuild.isEnabled = true;
            }

            buttonDeleteFriend.isEnabled = true;

            buttonTeam.isEnabled = true;
            buttonOneself.isEnabled = true;
        }
    }

    /// <summary>
    /// The no-say delete button is enabled only when a name is selected.
    /// </summary>
    public void RefreshButton2()
    {
        if ( target.sPlayerName.Equals( string.Empty ) )
        {
            buttonDelete.isEnabled = false;
        }
        else
        {
            buttonDelete.isEnabled = true;
        }
    }
}
