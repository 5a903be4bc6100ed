/*
 * Drives the function-button strip of the main view. It fills the labels with localized text,
 * shows or hides the mail button, tracks the hang-up toggle in a static flag, and keeps the
 * money-tree caption and the sign-in effect in step with player data. Awake registers three
 * UIManager handlers and publishes the static Instance, so MainViewControl can call StopHangup.
 * Start then sets the captions and hides the mail button.
 */
using UnityEngine;
using System.Collections.Generic;

public class FunctionBtn : MonoBehaviour
{
    static public FunctionBtn Instance;

	public UILabel Store;
	public UILabel Activity;
	public UILabel OnlineReward;
	public ImageButton MailBut;

    public ImageButton MoneyTreeBut;

	public UILabel AutoLB;
    /// <summary>
    /// Static, so one value is shared by every instance and kept when this object is rebuilt, which
    /// is why Awake picks the auto label from it instead of assuming the default.
    /// </summary>
    static public bool bHangup = false;
    public GameObject SignInEffect;

	void Start ()
	{
		OnlineReward.text = LBTool.GetLanguage( -92002 );
		Activity.text = LBTool.GetLanguage( -92006 );
		Store.text = LBTool.GetLanguage( -92005 );

        SetMoneyTree();

		MailBut.gameObject.SetActive( false );
	}
	
	void Awake()
	{
		UIManager.AddEvent( UIManager.UIEvent.RefreshTime , RefreshTimeEvent );
		UIManager.AddEvent( UIManager.UIEvent.MoneyTreeState , MoneyTreeState_Event );
        UIManager.AddEvent( UIManager.UIEvent.CheckInRefresh , CheckInRefreshEvent );

		Instance = this;
		if( bHangup )
		{ 
			AutoLB.text = LBTool.GetLanguage( -60030 );
		}
		else
		{
			AutoLB.text = LBTool.GetLanguage( -60029 );
		}
	}
	
	public void ShowMailBut( Message msg = null )
	{
		MailBut.gameObject.SetActive( true );
	}
	public void HideMailBut( Message msg = null )
	{
		MailBut.gameObject.SetActive( false );
	}
	
	/// <summary>
	/// Only swaps the label and sets the flag; unlike StopHangup it sends no player-state message.
	/// </summary>
	public void StartHangup()
	{
		AutoLB.text = LBTool.GetLanguage( -60030 );
		bHangup = true;
	}
	public void StopHangup()
	{
		// Guard so that a call while not hanging up sends no NORMAL state message and no GoEnd;
		// the flag is cleared only after both have run.
		if( bHangup )
		{
			AutoLB.text = LBTool.GetLanguage( -60029 );

			GControl.AddMessage( GControl.GEvent.PlayerState , NetData.player.roleID , StateData.pState.NORMAL );
			NetData.player.frame.GetComponent<InputControl>().GoEnd( true );

			bHangup = false;
		}
	}

    public void ButtonOpenMoneyTree()
    {
        GameUIMoneyTree.Instance.SetShow( true );
    }

    public void ButtonOpenSignIn()
    {
        GameUISignIn.Instance.SetShow( true );
    }

    public void ButtonOpenSystem()
    {
        GameUITargetSystem.Instance.SetShow( true );
    }

    public void ButtonOpenPetMap()
    {
        GameUIPetMap.Instance.SetShow(true);
    }

	void RefreshTimeEvent( Message msg )
	{

	}
    /// <summary>
    /// Reads entry key 1 of the money-tree data as a pair whose Key is a count and whose Value is a
    /// time. With a count above 0, a positive time shows the formatted time and a zero or negative
    /// time shows the text with an NGUI color tag. Otherwise the default caption is shown. Example:
    /// (2, 0) gives the colored text; (0, 500) gives the default caption because the count is 0.
    /// </summary>
    public void SetMoneyTree()
    {
        bool bOpen = false;
        if ( NetData.player.moneyTree.Count > 0 )
        {
            if ( NetData.player.moneyTree.ContainsKey( 1 ) )
            {
                // The stored value must be a boxed KeyValuePair<int, long>; any other type makes
                // this cast throw InvalidCastException.
                KeyValuePair<int, long> data = (KeyValuePair<int, long>)NetData.player.moneyTree[1];
                int nNoCostCount = data.Key;
                long nNextFreeTime = data.Value;
                if ( nNoCostCount > 0 )
                {
                    bOpen = true;
                    if ( nNextFreeTime > 0 )
                    {
                        MoneyTreeBut.name.text = LBTool.FormatTime( nNextFreeTime );
                    }
                    else
                    {
                        MoneyTreeBut.name.text = "[00FF00]可领取";
                    }
                }
            }
        }

        // Catches every path that set no caption above: an empty map, no key 1, or a count of 0 or
        // less.
        if ( !bOpen )
        {
            MoneyTreeBut.name.text = "摇钱树";
        }
    }
    void MoneyTreeState_Event( Message msg )
    {
        SetMoneyTree();
    }
    void CheckInRefreshEvent( Message msg )
    {
        // The effect is visible exactly while isPTGet is false.
        SignInEffect.SetActive( !NetData.player.isPTGet );
    }

}
