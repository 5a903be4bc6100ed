/*
 * Opens the panel chosen by the inspector-set ID when the menu button is clicked. The Menu entry
 * instead toggles the main menu between its two layouts. After any click, including IDs with no
 * action, direct children with that fixed marker name are hidden.
 */
using UnityEngine;

public class MainMenuControl : MonoBehaviour {

	/// <summary>
	/// Unity serialises enum fields as their integer values, so renumbering these would change
	/// which panel existing buttons open.
	/// </summary>
	public enum eID
	{
		Pet = 0,
		Production = 1,
		Adv = 2,
		Skill = 3,
		Auction = 4,
		Menu = 5,
		Package = 6,
		Team = 7,
		Charactor = 8,
		Union = 9,
		Task = 10,
		Setting = 11,
		Mail = 12,
		Friend = 13,
	}
	public eID ID;
	public void OnClick()
	{
		switch (ID)
		{
		// Charactor opens nothing. Skill and Package both open RoleInfoPanel, in different states.
		case eID.Charactor:
			break;
		case eID.Skill:
			RoleInfoPanel.Instance.SetShow(true);
			RoleInfoPanel.Instance.ChangeState(RoleInfoPanel.eState.Skill, RoleInfoPanel.eState.Ignore);
			break;
		case eID.Task:
			TaskViewPanel.Instance.ChangeState(TaskViewPanel.eState.ListFadeIn);
			break;
		case eID.Pet:
			GameUIPetPanel.Instance.SetShow(true);
			break;
		case eID.Production:
			GameUIProduction.Instance.SetShow(true);
			break;
		case eID.Adv:
			GameUIEquipUp.Instance.SetShow(true);
			break;
		case eID.Friend:
			GameUIFriend.Instance.SetShow(true);
			break;
		case eID.Menu:
			// Switches between Menu and Menu2 through the fade states. In any other state the
			// click changes nothing.
			if (MainMenuPanel.Instance.State == MainMenuPanel.eState.Menu)
			{
				MainMenuPanel.Instance.ChangeState(MainMenuPanel.eState.FadeIn2, MainMenuPanel.eState.Menu2);
			}
			else if(MainMenuPanel.Instance.State == MainMenuPanel.eState.Menu2)
			{
				MainMenuPanel.Instance.ChangeState(MainMenuPanel.eState.FadeOut2, MainMenuPanel.eState.Menu);
			}
			break;
		case eID.Package:
			RoleInfoPanel.Instance.SetShow(true);
			RoleInfoPanel.Instance.ChangeState(RoleInfoPanel.eState.Equipment, RoleInfoPanel.eState.Ignore);
			break;
		case eID.Team:
			GameUITeam.Instance.SetShow(true);
			break;
		case eID.Mail:
			GameUIMail.Instance.SetShow(true);
			break;
		case eID.Union:
			GameUIGuild.Instance.SetShow(true);
			break;
		case eID.Setting:
			GameUISetting.Instance.SetShow(true);
			break;
		case eID.Auction:
			GameUIAuction.Instance.SetShow(true);
			break;
		}
		//当按钮被点击后角标消失
		int childCount = this.transform.childCount;
		for(int i = 0; i < childCount; i++)
		{
			GameObject noteObj = this.transform.GetChild(i).gameObject;
			if(noteObj.name.Equals("efC1_034"))
			{
				noteObj.SetActive(false);
			}
		}
	}
	/// <summary>
	/// 点击事件
	/// </summary>
	/// <param name="IsPress">If set to <c>true</c> is press.</param>
	void OnPress(bool IsPress)
	{

	}
}
