/*
 * Single-button popup. ShowOKBox sets the text and handler, and ButtonOKOK runs the handler once,
 * drops the box from GameUIMessageBox.objList, hides the shared root when none remain and destroys
 * the box.
 */
using UnityEngine;

public class GameUIOKBox : MonoBehaviour 
{
	[HideInInspector]
	public object data;
    public UILabel OKMessageLabel;

	public delegate void OkBoxResultHandler(GameUIOKBox box);
    private event OkBoxResultHandler onOkBoxEvent;		
	
    public void ShowOKBox(string showContent, OkBoxResultHandler handler)
    {
        OKMessageLabel.text = showContent;
        onOkBoxEvent = handler;	
    }
	
	public void ButtonOKOK()
    {	
		if (onOkBoxEvent != null)
        {									
			onOkBoxEvent(this);
			onOkBoxEvent=null;
		}
		
        GameUIMessageBox.objList.Remove(this.gameObject);
        if (GameUIMessageBox.objList.Count <= 0)
		{
			GameUIMessageBox.Instance.SetShow(false);
		}
		Destroy(this.gameObject);
	}
}
