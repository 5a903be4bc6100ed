/*
 * Timed prompt. ShowWaitAskBox picks one of two layouts and starts a TweenAlpha on WaitTemp that
 * runs from 1 to 0 over the given seconds. Update copies the tween into a fill image, counts down
 * a seconds label and closes the box at zero. Yes and No call the handler once before closing, and
 * Close also posts a NORMAL player state.
 */
using UnityEngine;

public class GameUIWaitAskBox : MonoBehaviour 
{
	[HideInInspector]
	public object data;
	public delegate void MsgBoxResultHandler(GameUIWaitAskBox box, bool bYes);
    private event MsgBoxResultHandler onMsgBoxEvent;
	
    public UILabel WaitAskMessageLabel;
    public GameObject WaitAskWaitTrue;
    public GameObject WaitAskWaitFalse;
    public GameObject WaitAskButtonYes;
    public GameObject WaitAskButtonNo;
	public GameObject WaitTemp;
	
	/// <summary>
	/// time is the full duration; curTime is the whole seconds still shown.
	/// </summary>
	private int time;
	private int curTime;
	UILabel WaitAskTimeLabel;
	UISprite WaitAskFocusImg;
	
	public void ShowWaitAskBox(string showContent, int time, bool isShowButton, MsgBoxResultHandler handler)
	{
		this.time = time;
		this.curTime = time;
		WaitAskMessageLabel.text = showContent;
		onMsgBoxEvent = handler;

		if(isShowButton)
		{
			WaitAskWaitTrue.SetActive(true);
			WaitAskWaitFalse.SetActive(false);
			// Both layouts need children named "Label" and "Focus".
			WaitAskTimeLabel = WaitAskWaitTrue.transform.FindChild("Label").GetComponent<UILabel>();
			WaitAskFocusImg = WaitAskWaitTrue.transform.FindChild("Focus").GetComponent<UISprite>();
			WaitAskButtonYes.SetActive(true);
			WaitAskButtonNo.SetActive(true);
		}
		else
		{
			WaitAskWaitTrue.SetActive(false);
			WaitAskWaitFalse.SetActive(true);
			WaitAskTimeLabel = WaitAskWaitFalse.transform.FindChild("Label").GetComponent<UILabel>();
			WaitAskFocusImg = WaitAskWaitFalse.transform.FindChild("Focus").GetComponent<UISprite>();
			WaitAskButtonYes.SetActive(false);
			WaitAskButtonNo.SetActive(false);
		}
		
		WaitAskTimeLabel.text = "剩余时间：" + time + "秒";
		WaitAskFocusImg.fillAmount = 1.0f;
		
		// Replaces any tween already on WaitTemp so the fill starts full.
		TweenAlpha ta = WaitTemp.GetComponent<TweenAlpha>();
		if(ta!=null)
		{
			Destroy(ta);
		}
		ta = WaitTemp.AddComponent<TweenAlpha>();
		ta.from = 1;
		ta.to = 0;
		ta.duration = time;
	}

	void Update()
	{
		TweenAlpha ta = WaitTemp.GetComponent<TweenAlpha>();
		if(ta!=null)
		{
			WaitAskFocusImg.fillAmount = ta.alpha;
			// Steps down one second once the tween's remaining share falls to the next whole
			// second. With time 10, alpha 0.9 gives 9 <= 9 and curTime becomes 9. It steps at most
			// once per frame.
			if(time * ta.alpha <= curTime - 1)
			{
				curTime--;
                if (curTime <= 0)
                {
                    Close();                  
				}
				else
				{
					WaitAskTimeLabel.text = "剩余时间：" + curTime + "秒";
				}
			}
		}
	}
	
	public void ButtonWaitAskYes()
	{
		if(onMsgBoxEvent != null)
        {
            onMsgBoxEvent(this, true);
            onMsgBoxEvent = null;
        }

        Close();
	}
	
    public void ButtonWaitAskNo()
    {
		if(onMsgBoxEvent != null)
        {
            onMsgBoxEvent(this, false);
            onMsgBoxEvent = null;
        }

        Close();
    }

    public void Close()
    {
        // Runs on every close: by button, by timeout or through WaitAskBox_Close.
        GControl.AddMessage(GControl.GEvent.PlayerState, NetData.player.roleID, StateData.pState.NORMAL);
        GameUIMessageBox.objList.Remove(this.gameObject);
        if (GameUIMessageBox.objList.Count <= 0)
        {
            GameUIMessageBox.Instance.SetShow(false);
        }
        Destroy(this.gameObject);
    }
}
