/*
 * Routes a click on a HUD widget by its style: it opens the role info panel on its basic page,
 * opens the target menu or the map navigation panel, or sends an enemy update request.
 */
using UnityEngine;

public class AvatarControl : MonoBehaviour
{
	public enum STYLE
	{
		AvatarButton,
		TargetAvatarButton,
		Map,
		Guai
	}
	public AvatarControl.STYLE style;
	public void OnClick()
	{
		switch (this.style)
		{
		case AvatarControl.STYLE.AvatarButton:            
			RoleInfoPanel.Instance.SetShow (true);
            RoleInfoPanel.Instance.ChangeState(RoleInfoPanel.eState.BasicInfo, RoleInfoPanel.eState.Ignore);
			break;
		case AvatarControl.STYLE.TargetAvatarButton:
			// Only a focused role that is not the player opens the target menu; other focus types
			// do nothing.
			if (InputControl.focusType == StateData.gameType.ROLE && InputControl.focusID != NetData.player.roleID)
			{
                TargetMenuPanel.Instance.SetShow(true);
			}
			break;
		case AvatarControl.STYLE.Map:
			MapNavPanel.Instance.SetShow(true);
			break;
		case AvatarControl.STYLE.Guai:
			NetWorkManager.Send_Enemy_Update();
			break;
		}
	}
}
