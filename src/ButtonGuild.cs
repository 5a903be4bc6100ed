/*
 * Routes a button click to the guild screen action picked by the style set on the button. Most
 * styles call a method on the GameUIGuild singleton. Join, CanelJoin, AskYes and AskNo instead
 * look up a GuildList_One or GuildAsk_One component on the button's immediate parent, so those
 * buttons must sit directly under such a row object.
 */
using UnityEngine;

public class ButtonGuild : MonoBehaviour
{
    public enum STYLE
    {
        Exit,
        Join,
        Creat,
        AskYes,
        AskNo,
        FixNotice,
        DeleteGuild,
        LeaveGuild,
        ButtonLook,
        ButtonFriend,
        ButtonOneself,
        ButtonChange,
        ButtonDrop,
        ButtonBack,
        CanelJoin,
    }

    /// <summary>
    /// An unset button keeps the enum default, which is Exit, the first value.
    /// </summary>
    public STYLE style;

    public void OnClick()
    {
        // A style with no matching case does nothing.
        switch ( style )
        {
            case STYLE.Exit:
                GameUIGuild.Instance.ButtonExit();
                break;
            case STYLE.Join:
                // GetComponent checks only the parent object itself, so a parent without
                // GuildList_One gives null here.
                this.transform.parent.GetComponent<GuildList_One>().ButtonJoin();
                break;
            case STYLE.Creat:
                GameUIGuild.Instance.ButtonCreat();
                break;
            case STYLE.AskYes:
                this.transform.parent.GetComponent<GuildAsk_One>().ButtonYes();
                break;
            case STYLE.AskNo:
                this.transform.parent.GetComponent<GuildAsk_One>().ButtonNo();
                break;
            case STYLE.FixNotice:
                GameUIGuild.Instance.ButtonFixNotice();
                break;
            case STYLE.DeleteGuild:
                GameUIGuild.Instance.ButtonDeleteGuild();
                break;
            case STYLE.LeaveGuild:
                GameUIGuild.Instance.ButtonLeaveGuild();
                break;
            case STYLE.ButtonLook:
                GameUIGuild.Instance.ButtonLook();
                break;
            case STYLE.ButtonFriend:
                GameUIGuild.Instance.ButtonFriend();
                break;
            case STYLE.ButtonOneself:
                GameUIGuild.Instance.ButtonOneself();
                break;
            case STYLE.ButtonChange:
                GameUIGuild.Instance.ButtonChange();
                break;
            case STYLE.ButtonDrop:
                GameUIGuild.Instance.ButtonDrop();
                break;
            case STYLE.ButtonBack:
                GameUIGuild.Instance.ButtonBack();
                break;
            case STYLE.CanelJoin:
                this.transform.parent.GetComponent<GuildList_One>().ButtonCanelJoin();
                break;
        }
    }
}
