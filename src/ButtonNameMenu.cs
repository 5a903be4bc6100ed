/*
 * Forwards a click on one of the name menu's buttons to the matching GameUINameMenu handler,
 * chosen by the style set on this component in the scene.
 */
using UnityEngine;

public class ButtonNameMenu : MonoBehaviour
{
    public STYLE style = new STYLE();
    public enum STYLE
    {
        Exit,
        Look,
        Team,
        Oneself,
        Friend,
        NoSay
    }
    /// <summary>
    /// Relies on GameUINameMenu.Instance having been set by that menu's Awake; a style value
    /// outside the enum does nothing.
    /// </summary>
    public void OnClick()
    {
        switch (this.style)
        {
            case STYLE.Exit: GameUINameMenu.Instance.ButtonExit(); break;
            case STYLE.Look: GameUINameMenu.Instance.ButtonLook(); break;
            case STYLE.Team: GameUINameMenu.Instance.ButtonTeam(); break;
            case STYLE.Oneself: GameUINameMenu.Instance.ButtonOneself(); break;
            case STYLE.Friend: GameUINameMenu.Instance.ButtonFriend(); break;
            case STYLE.NoSay: GameUINameMenu.Instance.ButtonNoSay(); break;
        }
    }
}
