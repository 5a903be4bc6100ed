/*
 * Routes clicks on main-view buttons. Each button carries an eID set in the inspector, and OnClick
 * switches on it to open the matching panel through that panel's static Instance. The MainMenu
 * case toggles the main menu and swaps the toggle button's sprites on MainViewPanel. The Auto case
 * either opens the hang-up panel or stops hang-up through FunctionBtn, depending on the shared
 * FunctionBtn.bHangup flag.
 */
using UnityEngine;

public class MainViewControl : MonoBehaviour
{
	/// <summary>
	/// Unity serializes the chosen member as its integer value, so inserting or reordering members
	/// changes what existing buttons do; add new members at the end.
	/// </summary>
	public enum eID
	{
		MainMenu,
		Activity,
		PetAva,
		Daily,
		OnlineReward,
		Mail,
		Mall,
		MercenaryQuest,
		Auto,
        fuli,
        Arena,
        Prize,
	}
	public eID ID;

	public void OnClick()
	{
		switch( ID )
		{
		case eID.Arena:
            // Level gate: at level 30 only the head message appears, and from level 31 the arena
            // opens.
            if ( NetData.player.level >= 31 )
            {
                ArenaPanel.Instance.SetShow( true );
            }
            else
            {
                LBTool.ShowHeadInfo( "31级开放竞技场", false );
            }
			break;
		case eID.MainMenu:
			// The menu's current visibility decides the direction; openState mirrors it with 0 for
			// closed and 1 for open.
			if( MainMenuPanel.Instance.GetShow() )
			{
				MainMenuPanel.Instance.Close();
				MainMenuPanel.openState = 0;
                // The coroutine runs on this component, not on MainViewPanel, so it stops if this
                // button object is disabled.
                StartCoroutine( MainViewPanel.Instance.ButRotate( false ) );
                // All five sprite fields are set together so the button keeps one image in every
                // state except pressed; the open branch below does the same with the other pair of
                // sprites.
                MainViewPanel.Instance.MainviewBut.spriteName = "zhujiemiankuozhananniuzhankaiputongzhuangtai";
                MainViewPanel.Instance.MainviewButIB.normalSprite = "zhujiemiankuozhananniuzhankaiputongzhuangtai";
                MainViewPanel.Instance.MainviewButIB.hoverSprite = "zhujiemiankuozhananniuzhankaiputongzhuangtai";
                MainViewPanel.Instance.MainviewButIB.pressedSprite = "zhujiemiankuozhananniuzhankaidianjizhuangtai";
                MainViewPanel.Instance.MainviewButIB.disabledSprite = "zhujiemiankuozhananniuzhankaiputongzhuangtai";
			}
			else
			{
				MainMenuPanel.Instance.Open();
				MainMenuPanel.openState = 1;
                StartCoroutine( MainViewPanel.Instance.ButRotate( true ) );
                MainViewPanel.Instance.MainviewBut.spriteName = "zhujiemiankuozhananniushousuoputongzhuangtai";
                MainViewPanel.Instance.MainviewButIB.normalSprite = "zhujiemiankuozhananniushousuoputongzhuangtai";
                MainViewPanel.Instance.MainviewButIB.hoverSprite = "zhujiemiankuozhananniushousuoputongzhuangtai";
                MainViewPanel.Instance.MainviewButIB.pressedSprite = "zhujiemiankuozhananniushousuodianjizhuangtai";
                MainViewPanel.Instance.MainviewButIB.disabledSprite = "zhujiemiankuozhananniushousuoputongzhuangtai";
			}
			break;
		case eID.Activity:
            RewardPanel_ActivityGroup.Instance.Open();
			break;
		case eID.PetAva:
			GameUIPetPanel.Instance.SetShow( true );
			break;
		case eID.Daily:
			LBTool.ShowHeadInfo( LBTool.GetLanguage( -315 ), false );
			break;
		case eID.OnlineReward:
			break;
		case eID.Mail:
			GameUIMail.Instance.SetShow( true );
			break;
		case eID.Mall:
			GameUIShop.Instance.Open( false );
			break;
		case eID.MercenaryQuest:
			MercenaryQuestPanel.Instance.Open();
			break;
		case eID.Auto:
			// Toggle: when not hanging up, it opens the panel from which hang-up is started;
			// otherwise it stops hang-up directly.
			if( !FunctionBtn.bHangup )
			{
				HangPanel.Instance.SetShow( true );
			}
			else
			{
				FunctionBtn.Instance.StopHangup();
			}
			break;
        case eID.fuli:
            RewardPanel.Instance.SetShow(true);
            break;
        case eID.Prize:
            PrizeDrawPanel.Instance.SetShow(true);
            break;

		}
	}
}
