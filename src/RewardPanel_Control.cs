/*
 * Routes clicks from reward panel buttons by ID: Exit hides the whole reward panel,
 * Send_RewardCode sends the typed code, and ExitActivity closes the activity list.
 */
using UnityEngine;

public class RewardPanel_Control : MonoBehaviour 
{
	public enum eID
	{
		Exit,

		Activity,
		OnlineTime,			// 未使用
		ContinuesLogin,
		CodeReward,

		Temp,

		UpdateReadme,
		Offline,			// 未使用
		
		Send_RewardCode,
		ExitActivity
	}

	public eID ID;

	public void OnClick()
	{
		switch(ID)
		{
//--------------------------------------------------------------------
		case eID.Exit:
		{
			RewardPanel.Instance.SetShow(false);
			break;
		}
		case eID.Activity:
		{
			break;
		}
		case eID.OnlineTime:
		{
			break;
		}
		case eID.ContinuesLogin:
		{
			break;
		}
		case eID.CodeReward:
		{
			break;
		}

		case eID.Temp:
		{
			break;
		}

		case eID.UpdateReadme:
		{
			break;
		}
		case eID.Offline:
		{
			break;
		}
		case eID.Send_RewardCode:
		{
			// The code is sent only while the code tab is visible, so a click while that tab is
			// hidden sends nothing.
			if(RewardPanel_CodeRewardGroup.Instance.GetShow())
			{
				RewardPanel_CodeRewardGroup.Instance.SendRewardCode();
			}
			break;
		}
		case eID.ExitActivity:
		{
			RewardPanel_ActivityGroup.Instance.Close();
			break;
		}
//--------------------------------------------------------------------
		}
	}
}
