/*
 * Click handler whose style selects the action: A styles change the team info target, B styles and
 * TeamView open the team view if a team exists, and Switch toggles team info.
 */
using UnityEngine;

public class TeamInfoControl : MonoBehaviour
{
	public enum STYLE
	{
		A1,
		A2,
		A3,
		A4,
		B1,
		B2,
		B3,
		B4,
		Switch,
		TeamView,
	};
	public TeamInfoControl.STYLE style;
	
	public void OnClick()
	{
		switch(style)
		{
		case STYLE.A1:
		case STYLE.A2:
		case STYLE.A3:
		case STYLE.A4:
			// A1 to A4 are the first four enum members, so the id is 0 to 3.
			int id = (int)style;
			TeamInfoPanel.Instance.ChangeTarget(id);
			break;
		case STYLE.B1:
		case STYLE.B2:
		case STYLE.B3:
		case STYLE.B4:
		case STYLE.TeamView:
			if(TeamInfoPanel.Instance.bHaveTeam)
			{
				GameUITeam.Instance.SetShow(true);
			}
			break;
		case STYLE.Switch:
			TeamInfoPanel.Instance.SetTeamInfoVisable(!TeamInfoPanel.Instance.bShowTeam);
			break;
		}
	}
}
