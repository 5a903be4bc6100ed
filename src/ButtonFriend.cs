/*
 * Lets the friend panel's UI elements hand clicks to the GameUIFriend singleton. ButtonFriend maps
 * its inspector-chosen STYLE to one panel method. Friend_One draws one friend row: online state,
 * name and level, and its highlight. Row clicks move the highlight by swapping sprite names
 * through the lastFocus/lastName pair, and the friend panel is then told which friend is selected.
 * These rows also serve the mail panel: while GameUIMail is shown, it owns the highlight instead
 * of the friend panel.
 */
using UnityEngine;
using Random = UnityEngine.Random;

public class ButtonFriend : MonoBehaviour
{
    public enum STYLE
    {
        Oneself,
        Look,
        Team,
        Guild,
        Delete,
        Add,
        Exit,
        DeleteNoSay,
        Online
    }
    public STYLE style;

    /// <summary>
    /// Each STYLE value calls exactly one GameUIFriend method, so a new style needs both an enum
    /// member and a case here. A style with no case does nothing.
    /// </summary>
    public void OnClick()
    {
        switch (style)
        {
            case STYLE.Oneself:
                GameUIFriend.Instance.ButtonOneself();
                break;
            case STYLE.Look:
                GameUIFriend.Instance.ButtonLook();
                break;
            case STYLE.Team:
                GameUIFriend.Instance.ButtonTeam();
                break;
            case STYLE.Guild:
                GameUIFriend.Instance.ButtonGuild();
                break;
            case STYLE.Delete:
                GameUIFriend.Instance.ButtonDelete();
                break;
            case STYLE.Add:
                GameUIFriend.Instance.ButtonAddFriend();
                break;
            case STYLE.Exit:
                GameUIFriend.Instance.ButtonExit();
                break;
            case STYLE.DeleteNoSay:
                GameUIFriend.Instance.ButtonDeleteNoSay();
                break;
            case STYLE.Online:
                GameUIFriend.Instance.ButtonOnline();
                break;
        }

    }
}

/// <summary>
/// One friend row. The name colour, online sprite, background sprite and occupation icons all come
/// from the pFriend passed to Init.
/// </summary>
public class Friend_One : MonoBehaviour
{
    public UISprite focus;
    public UILabel nameLv;
    public UISprite online;

    public UISprite pIcon;
    public UISprite pName;
    public UISprite pQi;
    /// <summary>
    /// Kept so OnClick can pass the row's friend to GameUIFriend.ButtonChoose.
    /// </summary>
    public StateData.pFriend target;

    /// <summary>
    /// A friend counts as "online" for display when the server state is OK or the mail panel is
    /// shown, so the mail list never greys out rows. The background is the highlight sprite only if
    /// this row's focus sprite is the one the active panel remembers in lastFocus. Otherwise online
    /// rows use "ChongWuDiTu" and offline rows use "ZuDuiLie4".
    /// </summary>
    public void Init(StateData.pFriend target)
    {
        this.target = target;
        if (target.online == StateData.requestType.OK || GameUIMail.Instance.GetShow())
        {
            nameLv.color = LBTool.GetNameColor(target.sPlayerName);

            if (online != null)
                online.spriteName = "ZaiXian";
            if (GameUIMail.Instance.GetShow())
            {
                if (GameUIMail.Instance.lastFocus != null && GameUIMail.Instance.lastFocus.Equals(focus))
                {
                    focus.spriteName = "ChongWuDiTuXuanZhong";
                }
                else
                {
                    focus.spriteName = "ChongWuDiTu";
                }
            }
            else
            {
                if (GameUIFriend.Instance.lastFocus != null && GameUIFriend.Instance.lastFocus.Equals(focus))
                {
                    focus.spriteName = "ChongWuDiTuXuanZhong";
                }
                else
                {
                    focus.spriteName = "ChongWuDiTu";
                }
            }
            // The occupation icon, name and banner sprites are all chosen from target.oc.
            // MakePixelPerfect resizes the name sprite to its new image.
            pIcon.spriteName = LBTool.GetOCIconSpriteName(target.oc);
            pIcon.gameObject.SetActive(true);
            pName.spriteName = LBTool.GetOCNameSpriteName(target.oc);
            pName.gameObject.SetActive(true);
            pName.MakePixelPerfect();
            pQi.spriteName = LBTool.GetOCBannerSpriteName(target.oc);
        }
        else
        {
            nameLv.color = Color.gray;

            if (online != null)
                online.spriteName = "LiXian";
            if (GameUIMail.Instance.GetShow())
            {
                if (GameUIMail.Instance.lastFocus != null && GameUIMail.Instance.lastFocus.Equals(focus))
                {
                    focus.spriteName = "ChongWuDiTuXuanZhong";
                }
                else
                {
                    focus.spriteName = "ZuDuiLie4";
                }
            }
            else
            {
                if (GameUIFriend.Instance.lastFocus != null && GameUIFriend.Instance.lastFocus.Equals(focus))
                {
                    focus.spriteName = "ChongWuDiTuXuanZhong";
                }
                else
                {
                    focus.spriteName = "ZuDuiLie4";
                }
            }


            // Offline rows hide the occupation icon and name and fall back to a fixed banner
            // sprite.
            pIcon.gameObject.SetActive(false);
            pName.gameObject.SetActive(false);
            pQi.spriteName = "ZhiYeQiHui";
        }

        // Produces two lines, e.g. a level-35 friend shows the name and then "Lv.35".
        nameLv.text = target.sPlayerName + "\nLv." + target.bLevel;


    }

    /// <summary>
    /// Clicking a row that is already highlighted does nothing. Otherwise the previous row's sprite
    /// is restored from lastName, this row's current sprite is saved so it can be restored later,
    /// and then this row is highlighted. The steps must run in this order or the saved name would
    /// be the highlight sprite itself.
    /// </summary>
    void OnClick()
    {
        if (!focus.spriteName.Equals("ChongWuDiTuXuanZhong"))
        {
            if (GameUIMail.Instance.GetShow())
            {
                if (GameUIMail.Instance.lastFocus != null)
                {
                    GameUIMail.Instance.lastFocus.spriteName = GameUIMail.Instance.lastName;
                }
                GameUIMail.Instance.lastFocus = focus;
                GameUIMail.Instance.lastName = focus.spriteName;
                focus.spriteName = "ChongWuDiTuXuanZhong";
            }
            else
            {

                if (GameUIFriend.Instance.lastFocus != null)
                {
                    GameUIFriend.Instance.lastFocus.spriteName = GameUIFriend.Instance.lastName;
                }
                GameUIFriend.Instance.lastFocus = focus;
                GameUIFriend.Instance.lastName = focus.spriteName;
                focus.spriteName = "ChongWuDiTuXuanZhong";
                // Only the friend panel is told about the choice. In the mail panel the click just
                // moves the highlight.
                GameUIFriend.Instance.ButtonChoose(target);
            }

        }
    }
}
