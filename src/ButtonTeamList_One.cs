/*
 * Forwards a click on a team list row to GameUITeam_TeamList, picking the handler from the style
 * set in the inspector.
 */
using UnityEngine;

public class ButtonTeamList_One : MonoBehaviour
{
    public enum STYLE
    {
        Add,
        Look,
        Choose,
    }

    public STYLE style;
    /// <summary>
    /// teamID and playerID are hidden from the inspector and must be filled in by code; Add and
    /// Choose pass teamID, and Look passes playerID.
    /// </summary>
    [HideInInspector]public int teamID;
    [HideInInspector]public int playerID;

    public void OnClick()
    {
        switch (style)
        {
            case STYLE.Add:
                {
                    GameUITeam_TeamList.Instance.ButtonAdd(teamID);
                }
                break;
            case STYLE.Look:
                {
                    GameUITeam_TeamList.Instance.ButtonLook(playerID);
                }
                break;
            case STYLE.Choose:
                {
                    GameUITeam_TeamList.Instance.ButtonChoose(teamID);
                }
                break;
            default:
                break;
        }
    }
}
