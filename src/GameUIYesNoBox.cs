/*
 * Two-button popup. ShowYesNoBox stores the text and handler, and each button calls the handler
 * once with true or false. The button then removes the box from GameUIMessageBox.objList, hides
 * the shared root when none remain and destroys the box.
 */
using UnityEngine;

public class GameUIYesNoBox : MonoBehaviour 
{
	/// <summary>
	/// Value set by the caller after ShowYesNoBox and read back by the handler, such as an id.
	/// </summary>
	[HideInInspector]
	public object data;
	public delegate void MsgBoxResultHandler(GameUIYesNoBox box, bool bYes);
    private event MsgBoxResultHandler onMsgBoxEvent;

    public UILabel YesNoMessageLabel;
	
    public void ShowYesNoBox(string showContent, MsgBoxResultHandler handler)
    {
        YesNoMessageLabel.text = showContent;
        onMsgBoxEvent = handler;	
    }
	
	public void ButtonYesNoYes()
	{
		if(onMsgBoxEvent != null)
        {
            onMsgBoxEvent(this, true);
            onMsgBoxEvent = null;
        }
		GameUIMessageBox.objList.Remove(this.gameObject);
        if (GameUIMessageBox.objList.Count <= 0)
        {
            GameUIMessageBox.Instance.SetShow(false);
        }
		Destroy(this.gameObject);
    }
	
    public void ButtonYesNoNo()
    {
		if(onMsgBoxEvent != null)
        {
            onMsgBoxEvent(this, false);
            onMsgBoxEvent = null;
        }

        GameUIMessageBox.objList.Remove(this.gameObject);
        if (GameUIMessageBox.objList.Count <= 0)
        {
            GameUIMessageBox.Instance.SetShow(false);
        }
		Destroy(this.gameObject);
    }
}
