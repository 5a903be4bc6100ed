/*
 * One row of a friend list that shows a name and a selectable focus sprite. GameUIFriend keeps the
 * selected row in lastFocus and that row's earlier sprite in lastName.
 */
using UnityEngine;

public class Friend_One_NoSayList : MonoBehaviour
{
    public UISprite focus;
    public UILabel nameLv;

    public StateData.pFriend target;

    public void Init( string name )
    {
        target.sPlayerName = name;

        // Re-highlights the row if GameUIFriend already holds its sprite as the selection.
        if ( GameUIFriend.Instance.lastFocus != null && GameUIFriend.Instance.lastFocus.Equals( focus ) )
        {
            focus.spriteName = "ChongWuDiTuXuanZhong";
        }
        else
        {
            focus.spriteName = "ChongWuDiTu";
        }

        nameLv.text = name;
    }

    void OnClick()
    {
        // Clicking the already highlighted row does nothing.
        if ( !focus.spriteName.Equals( "ChongWuDiTuXuanZhong" ) )
        {
            if ( GameUIFriend.Instance.lastFocus != null )
            {
                GameUIFriend.Instance.lastFocus.spriteName = GameUIFriend.Instance.lastName;
            }

            GameUIFriend.Instance.lastFocus = focus;
            // Stores the sprite before it is highlighted, so the next click elsewhere can restore
            // it.
            GameUIFriend.Instance.lastName = focus.spriteName;
            focus.spriteName = "ChongWuDiTuXuanZhong";

            GameUIFriend.Instance.ButtonChoose( target );
        }
    }
}
