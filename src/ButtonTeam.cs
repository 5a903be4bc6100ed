/*
 * Forwards a click to the team window; its only style, Exit, calls GameUITeam.ButtonExit.
 */
using UnityEngine;

public class ButtonTeam : MonoBehaviour 
{
    public enum STYLE
    {
        Exit,
    }

    public STYLE style;

    public void OnClick()
    {
        switch (style)
        {
            case STYLE.Exit:
                {
                    GameUITeam.Instance.ButtonExit();
                }
                break;
        }
    }
}
