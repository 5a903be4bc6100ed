/*
 * Routes each mail-screen button click to the mail window: the button's STYLE field, set per
 * button, picks which GameUIMail.Instance action runs or which attachment slot of the focused mail
 * is shown.
 */
using UnityEngine;

public class ButtonMail : MonoBehaviour 
{
	public STYLE style;
	public enum STYLE
	{	Exit,			Choose,	
		GetItem0,			GetItem1,			GetItem2,			GetItem3,			GetItem4,
		Delete,			DeleteAll,			Write,			Up,			Down,
		ReBack,			GetItem,			ChooseAll,			OK,			FriendBack,
		Send,SendBack,Friend
	}
	public void OnClick()
	{
		switch(style)
		{
		case STYLE.Exit:
			GameUIMail.Instance.SetShow(false);
			break;
		case STYLE.Choose:
			{
				// Choose relies on this button's parent object carrying a Mail_One component.
				transform.parent.GetComponent<Mail_One>().Choose();
			}break;
		case STYLE.GetItem0:
		case STYLE.GetItem1:
		case STYLE.GetItem2:
		case STYLE.GetItem3:
		case STYLE.GetItem4:
			// With no focused mail the click does nothing, because the item slot has no mail to
			// read from.
			if(GameUIMail.Instance.mailList_focus!=null)
				GameUIMail.Instance.mailList_focus.transform.parent.GetComponent<Mail_One>().ShowItem((int)style-2);
			break;
		case STYLE.Delete:
			GameUIMail.Instance.ButtonDelete();
			break;
		case STYLE.DeleteAll:
			GameUIMail.Instance.ButtonDeleteAll();
			break;
		case STYLE.Write:
			GameUIMail.Instance.ButtonWrite();
			break;
		case STYLE.Up:
			GameUIMail.Instance.ButtonUp();
			break;
		case STYLE.Down:
			GameUIMail.Instance.ButtonDown();
			break;
		case STYLE.ReBack:
			GameUIMail.Instance.ButtonReBack();
			break;
		case STYLE.GetItem:
			GameUIMail.Instance.ButtonGetItem();
			break;
		case STYLE.ChooseAll:
			GameUIMail.Instance.ButtonChooseAll();
			break;
		case STYLE.OK:
			GameUIMail.Instance.ButtonOk();
			break;
		case STYLE.FriendBack:
			GameUIMail.Instance.ButtonFriendBack();
			break;
		case STYLE.Send:
			GameUIMail.Instance.ButtonSend();
			break;
		case STYLE.SendBack:
			GameUIMail.Instance.ButtonBack();
			break;
		case STYLE.Friend:
			GameUIMail.Instance.ButtonFriend();
			break;
		}
	}
}
