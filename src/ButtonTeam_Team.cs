/*
 * Turns a click on a team panel button into a call on GameUITeam_Team, chosen by the style set in
 * the inspector. Most styles map one-to-one to the handler of the same name, while the five Choose
 * styles share ButtonChoose and pass a slot index.
 */
using UnityEngine;

public class ButtonTeam_Team : MonoBehaviour
{
    /// <summary>
    /// Unity stores the chosen style as its integer value, so adding members anywhere but the end
    /// changes which action already configured buttons run.
    /// </summary>
    public enum STYLE
    {
        Quit,

        Friend,

        Look,

        Kick,

        Leader,

        DeleteTeam,

        Join,

        CanelJoin,

        /// <summary>
        /// Choose0 to Choose4 must stay consecutive and in this order, because OnClick derives the
        /// slot index from their distance to Choose0; a member inserted between them would shift
        /// the indices.
        /// </summary>
        Choose0,
        Choose1,
        Choose2,
        Choose3,
        Choose4,

        Follow,

        Leave,
    }

    public STYLE style;
    public void OnClick()
    {
        switch (style)
        {
            case STYLE.Quit:
                {
                    GameUITeam_Team.Instance.ButtonQuit();
                }
                break;
            case STYLE.Friend:
                {
                    GameUITeam_Team.Instance.ButtonFriend();
                }
                break;
            case STYLE.Look:
                {
                    GameUITeam_Team.Instance.ButtonLook();
                }
                break;
            case STYLE.Kick:
                {
                    GameUITeam_Team.Instance.ButtonKick();
                }
                break;
            case STYLE.Leader:
                {
                    GameUITeam_Team.Instance.ButtonLeader();
                }
                break;
            case STYLE.DeleteTeam:
                {
                    GameUITeam_Team.Instance.ButtonDeleteTeam();
                }
                break;
            case STYLE.Join:
                {
                    GameUITeam_Team.Instance.ButtonJoin();
                }
                break;
            case STYLE.CanelJoin:
                {
                    GameUITeam_Team.Instance.ButtonCanelJoin();
                }
                break;
            case STYLE.Choose0:
            case STYLE.Choose1:
            case STYLE.Choose2:
            case STYLE.Choose3:
            case STYLE.Choose4:
                {
                    // The slot index is the offset from Choose0, so Choose0 gives 0 and Choose3
                    // gives 3, keeping the range at 0 to 4.
                    GameUITeam_Team.Instance.ButtonChoose((int)style - (int)STYLE.Choose0);
                }
                break;
            case STYLE.Follow:
                {
                    GameUITeam_Team.Instance.ButtonFollow();
                }
                break;
            case STYLE.Leave:
                {
                    GameUITeam_Team.Instance.ButtonLeave();
                }
                break;
            default:
                break;
        }
    }

}
