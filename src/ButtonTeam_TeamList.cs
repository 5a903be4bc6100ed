/*
 * Forwards clicks on the team list window's buttons to GameUITeam_TeamList: Target opens target
 * selection, MapTarget opens map selection and Creat creates a team.
 */
using UnityEngine;

public class ButtonTeam_TeamList : MonoBehaviour 
{
    public enum STYLE
    {
        Exit,

        Target,         //目标选择

        MapTarget,      //地图选择

        Creat,          //创建队伍
    }
    
    /// <summary>
    /// Set per button in the inspector; it alone decides which handler a click reaches.
    /// </summary>
    public STYLE style;

    public void OnClick()
    {
        switch (style)
        {
            case STYLE.Target:
                {
                    GameUITeam_TeamList.Instance.ButtonChooseTarget();
                }
                break;
            case STYLE.MapTarget:
                {
                    GameUITeam_TeamList.Instance.ButtonChooseMap();
                }
                break;
            case STYLE.Creat:
                {
                    GameUITeam_TeamList.Instance.ButtonCreat();
                }
                break;
            default:
                break;
        }
    }

}
