/*
 * Handles a click on one choose-list entry: it moves the single focus highlight, shared through
 * GameUITeam_ChooseList.lastFocus, to this entry and passes its target on to ButtonChoose.
 */
using UnityEngine;

public class ButtonChooseList_One : MonoBehaviour 
{
    public StateData.pChooseList target;
    public UISprite focus;

    public void OnClick()
    {
        // A click on the entry that already has focus does nothing.
        if (!focus.gameObject.activeSelf)
        {
            if (GameUITeam_ChooseList.Instance.lastFocus != null)
            {
                GameUITeam_ChooseList.Instance.lastFocus.gameObject.SetActive(false);
            }
            GameUITeam_ChooseList.Instance.lastFocus = focus;


            focus.gameObject.SetActive(true); 
            
            GameUITeam_ChooseList.Instance.ButtonChoose(target);

        }
    }
}
