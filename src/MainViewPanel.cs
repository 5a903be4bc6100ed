/*
 * Manages the main HUD panel. It turns mouse clicks on its own collider into player click
 * handling, keeps badge counts for unclaimed online rewards and continuous-login rewards, and
 * answers PVP and team invitations through yes/no boxes. It can also hide its children and later
 * restore them. Start registers UIManager handlers and runs the first reward check.
 * SetComponentHide snapshots each child's active flag into ComponentActiveList and
 * RecoverComponentHide replays it, so the two must be paired with the child list unchanged in
 * between; TargetAvatar refuses to show while the list is non-null.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MainViewPanel : MonoBehaviour
{
	private static MainViewPanel mInstance;

    public UISprite MainviewBut;
    public UIImageButton MainviewButIB;

	public GameObject AnnouncementGroup;
	public GameObject RewardGroup;
	/// <summary>
	/// Number of online-reward thresholds reached but not yet received; CheckOnlineReward
	/// recomputes it.
	/// </summary>
	public int RewardCount = 0;
    public GameObject TestCountGroup;
    public  int TestCount = 0;
    /// <summary>
    /// Setting this above zero makes Update call CheckContinuousLogReward on the next frame; the
    /// badge shows the static RealContinuousLogCount, not this value.
    /// </summary>
    public int ContinuousLogCount = 0;
    public static int RealContinuousLogCount = 0;
    public GameObject AvatarGroup;
	public GameObject PetAvatarGroup;
	public GameObject TargetAvatarGroup;
    public GameObject TargetMenuGroup;
    public GameObject TeamGroup;
    public GameObject ChatGroup;
    public GameObject FunctionButGroup;
    public GameObject TaskTraceGroup;
    public GameObject MiniMapGroup;
    public GameObject InstanceGroup;
    public GameObject MainMenuGroup;
	public static MainViewPanel Instance
	{
		get { return mInstance; }
	}
	
    /// <summary>
    /// Collider of the object named MainViewPanel, looked up once on the first handled click and
    /// then reused.
    /// </summary>
    private Collider cli = null;
    /// <summary>
    /// Realtime of the last handled click, used for the 0.5 second repeat while the mouse is held.
    /// </summary>
    private float saveTime = 0;

    public GameObject CanDoMsgButton;
    /// <summary>
    /// Null except between SetComponentHide and RecoverComponentHide; Awake clears it.
    /// </summary>
    public List<bool> ComponentActiveList = null;
	void Awake()
	{
		mInstance = this;
        ComponentActiveList = null;
	}

	void Start () 
	{
		mInstance = this;
		SetShow( true );

		UIManager.AddEvent( UIManager.UIEvent.MainView_Request_Normal_PVP_Room , Request_Normal_PVP_Room );
		UIManager.AddEvent( UIManager.UIEvent.RefreshTime , CheckOnlineReward );
		UIManager.AddEvent( UIManager.UIEvent.MainView_TeamInvite , Team_Invite_Add );
		UIManager.AddEvent( UIManager.UIEvent.CanDoMsg_Check , CanDoMsg_Check );
		CheckOnlineReward();

        TestCountGroup.SetActive( false );
        TestCount = 0;
	}

	void Update ()
	{
		CharactorMove();

        if ( ContinuousLogCount > 0 )
        {
            CheckContinuousLogReward();
        }
	}

    public void CheckContinuousLogReward()
    {
        // Copied in and then reset to 0 so that each trigger updates the badge once. When
        // RealContinuousLogCount is 0 the group is left as it is, not hidden.
        ContinuousLogCount = RealContinuousLogCount; 
        if ( RealContinuousLogCount > 0 )
        {
            TestCountGroup.SetActive( true );
            UILabel label = TestCountGroup.GetComponentInChildren<UILabel>();
            if ( label != null )
            {
                label.text = "" + RealContinuousLogCount;
            }
        }
        ContinuousLogCount = 0;
    }

	public void SetShow( bool bValue )
	{
		if( bValue )
		{
			// Reloads task info only when the trace list has no children, so showing an already
			// filled panel does not rebuild it.
			if( TaskTracePanel.Instance != null && TaskTracePanel.Instance.ScrollPanel.transform.childCount == 0 )
			{
				TaskTracePanel.Instance.ReLoadTaskInfo();
			}
		}
		else
		{
		}
		gameObject.SetActive( bValue );
	}
	
	public bool GetShow()
	{
		return gameObject.activeSelf;
	}

    public IEnumerator ButRotate( bool Out )
    {
        // Waits one frame and does nothing else; callers run it with StartCoroutine.
        yield return null;
    }

	public void Request_Normal_PVP_Room( Message msg = null )
	{
		// The prompt is the name of the NetData.PD entry keyed by nPKPlayerId plus a localized
		// suffix; Normal_PVP_Room answers for that same id.
		string str = NetData.PD[ NetData.player.nPKPlayerId ].name + LBTool.GetLanguage( -120003 );

		GameUIYesNoBox box = GameUIMessageBox.Instance.ShowYesNoBox( str , Instance.Normal_PVP_Room );
	}
	
	public void Normal_PVP_Room( GameUIYesNoBox box , bool y )
	{
		if( y )
		{
			NetWorkManager.Send_NormalPVPRoom_Response( NetData.player.nPKPlayerId , StateData.requestType.OK );
		}
		else
		{	
			NetWorkManager.Send_NormalPVPRoom_Response( NetData.player.nPKPlayerId , StateData.requestType.CANCEL );
		}
	}

	public void Transaction( bool y )
	{
		if( y )
		{
			// Answers with OK or CANCEL for the stored nTransactionPlayerId.
			NetWorkManager.Send_Transaction_Response( NetData.player.nTransactionPlayerId , StateData.requestType.OK );
		}
		else
		{	
			NetWorkManager.Send_Transaction_Response( NetData.player.nTransactionPlayerId , StateData.requestType.CANCEL );
		}
	}

	public void Reload_Task_Info( Message msg = null )
	{
		TaskTracePanel.Instance.ReLoadTaskInfo();
	} 

	public void Team_Invite_Add( Message m )
	{
		// m.obj must be a string and m.arg1 an int. arg1 travels in box.data so that Team_Invite
		// can send it back.
		string str = (string)m.obj + LBTool.GetLanguage( -120000 );

		GameUIYesNoBox box = GameUIMessageBox.Instance.ShowYesNoBox( str , Instance.Team_Invite );
		box.data = m.arg1;
	}

	public void Team_Invite ( GameUIYesNoBox box , bool y )
	{
		if( y )
		{
			NetWorkManager.Team_Invite_Response( (int)box.data , StateData.requestType.OK );
		}
		else
		{
			NetWorkManager.Team_Invite_Response( (int)box.data , StateData.requestType.CANCEL );
		}
	}

	public void CheckOnlineReward( Message msg = null )
	{
        RewardCount = 0;
		// Counts thresholds reached and not yet received. Example: keys 60, 300 and 900, with
		// onlineTime 400 and 60 already received, give RewardCount 1, for the 300 threshold.
		foreach( int time in XmlData.onlineAward.Keys )
		{
			if( NetData.player.onlineTime >= time )
			{
				if( !XmlData.onlineAward[ time ].bRecived )
				{
					RewardCount++;
				}
			}
		}

        if ( RewardCount > 0 )
        {
            RewardGroup.SetActive( true );
            UILabel label = RewardGroup.GetComponentInChildren<UILabel>();
            if ( label != null )
            {
                label.text = "" + RewardCount;
            }
        }
        else
        {
            RewardGroup.SetActive( false );
        }
    }

	public void CharactorMove()
	{
        {
            // Fires on the press frame or, while the button is held, at most once per 0.5 s of
            // realtime. Holding from 10.0 fires at 10.0 and again on the first frame after 10.5.
            if ( Input.GetKeyDown( KeyCode.Mouse0 ) || (Input.GetKey( KeyCode.Mouse0 ) && saveTime < Time.realtimeSinceStartup - 0.5f) )
            {
                saveTime = Time.realtimeSinceStartup;

                if ( cli == null )
                {
                    GameObject go = GameObject.Find( "MainViewPanel" );
                    cli = go.GetComponent<Collider>();
                }
                // Only clicks whose last UI hit is this panel's own collider, not a child
                // widget's, are passed to the player's input handling.
                if ( UICamera.lastHit.collider == cli )
                {
                    NetData.player.frame.GetComponent<InputControl>().ClickJuage();
                }
            }
        }
	}

    // The can-do button shows while any of the hints' functions can be used.
    void CanDoMsg_Check( Message msg = null )
    {
        SetButtonCanDoMsg( GameUICanDoMsg.Instance.CanDoMsgCheck( msg ) );
    }

    public void SetButtonCanDoMsg( bool value )
    {
        CanDoMsgButton.SetActive( value );
    }

    public void SetButtonEffect( bool value )
    {
        // Needs children named Panel and then effect under the button; if either is missing,
        // FindChild returns null and this line throws.
        CanDoMsgButton.transform.FindChild( "Panel" ).FindChild( "effect" ).gameObject.SetActive( value );
    }

    public bool IsCanDoMsgShow()
    {
        return CanDoMsgButton.activeSelf;
    }

    public void ButtonOpenCanDoMsg()
    {
        GameUICanDoMsg.Instance.SetShow( true );
    }

    public void SetComponentHide( List<string> ActiveChildName )
    {
        if ( ActiveChildName == null )
        {
            return;
        }

        // Each call takes a new snapshot, so a second call before RecoverComponentHide records the
        // already hidden states.
        ComponentActiveList = new List<bool>();
        for ( int i = 0; i < transform.childCount; ++i )
        {
            GameObject o = transform.GetChild( i ).gameObject;
            ComponentActiveList.Add( o.activeSelf );
            // Names must match exactly; listed children keep their current state and every other
            // child is disabled.
            if ( !ActiveChildName.Contains( o.name ) )
            {
                o.SetActive( false );
            }
        }

        // The main menu is closed as well, and RecoverComponentHide does not reopen it.
        MainMenuPanel.Instance.SetShow( false );
    }

    public void RecoverComponentHide()
    {
        if ( ComponentActiveList == null )
        {
            return;
        }
        for ( int i = 0; i < transform.childCount; ++i )
        {
            GameObject o = transform.GetChild( i ).gameObject;

            // Index-aligned with the snapshot; if children were added in between, this index runs
            // past the list and throws ArgumentOutOfRangeException.
            if ( ComponentActiveList[i] )
            {
                o.SetActive( true );
            }
            else
            {
                o.SetActive( false );
            }
        }
        ComponentActiveList.Clear();
        // Setting the list to null lets TargetAvatar.SetShow show the target again.
        ComponentActiveList = null;
    }
}
