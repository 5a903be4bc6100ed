/*
 * Routes clicks on the choose list's toolbar buttons to GameUITeam_ChooseList, picking the call
 * from the style set in the inspector.
 */
using UnityEngine;

public class ButtonTeam_ChooseList : MonoBehaviour
{
    public enum STYLE
    {
        Clear,

        Choose,

        Look,

        Yes,

        No,
    }

    public STYLE style;
    public void OnClick()
    {
        switch (style)
        {
            // Clear empties the whole choose list through DeleteAll, not through a handler named
            // after the style.
            case STYLE.Clear:
                {
                    GameUITeam_ChooseList.Instance.DeleteAll();   
                }
                break;
            case STYLE.Look:
                {
                    GameUITeam_ChooseList.Instance.ButtonLook();
                }
                break;
            case STYLE.Yes:
                {
                    GameUITeam_ChooseList.Instance.ButtonYes();
                }
                break;
            case STYLE.No:
                {
                    GameUITeam_ChooseList.Instance.ButtonNo();
                }
                break;
            default:
                break;
        }
    }

}
