/*
 * Shows system notices one at a time as a scrolling banner, ordered by priority. SystemNoticeEvent
 * queues each notice in the static noticeList and starts a repeating Play timer if none is
 * running. Play alternates between taking the head notice (state 0) and sliding it left across the
 * background (state 1). Once the list is empty it stops the timer and clears isStart.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameUISystemNotice : MonoBehaviour {

    private static GameUISystemNotice mInstance;

    /// <summary>
    /// Kept sorted by ascending key, so a smaller priority value is shown first.
    /// </summary>
    static List<KeyValuePair<int, string>> noticeList = new List<KeyValuePair<int, string>>();

    public UILabel label;

    public UISprite bg;

    bool isStart;

    /// <summary>
    /// 基础UI的成员函数
    /// </summary>
    public static GameUISystemNotice Instance
    {
        get { return mInstance; }
    }

    void Awake() 
    {
        mInstance = this;
        UIManager.AddEvent(UIManager.UIEvent.SystemNotice, new UIManager.eventHandler(SystemNoticeEvent));
    }

    void Start()
    {
        // Starts playback only for notices queued before Start; with none queued, the banner stays
        // hidden until one arrives.
        if (noticeList.Count>0&&!isStart)
        {
            isStart = true;
            CancelInvoke("Play");
            InvokeRepeating("Play", 0.03f, 0.03f);
            state = 0;
        }
        else
        {
            SetShow(false);
        }
    }

    public void SetShow(bool bValue)
    {
        if (bValue)
        {
        }
        this.gameObject.SetActive(bValue);
    }
    public bool GetShow()
    {
        return (this.gameObject.activeSelf);

    }

    void SystemNoticeEvent(Message msg)
    {
        int priority = msg.arg1;
        string text = (string)msg.obj;

        // Inserts before the first entry with a larger key, or appends, so equal keys keep their
        // arrival order. Example: keys [1,3] plus 2 gives [1,2,3]; keys [1,3] plus 3 reaches the
        // last index without a larger key and appends, giving [1,3,3].
        if (noticeList.Count>0)
        {
            for (int i = 0; i < noticeList.Count;i++)
            {
                if (priority<noticeList[i].Key)
                {
                    noticeList.Insert(i, new KeyValuePair<int, string>(priority, text));
                    break;
                }
                else
                {
                    if (i==noticeList.Count-1)
                    {
                        noticeList.Add(new KeyValuePair<int, string>(priority, text));
                        break;
                    }
                }
            }
        }
        else
        {
            noticeList.Add(new KeyValuePair<int, string>(priority, text));
        }
        
        if (!isStart)
        {
            isStart = true;
            CancelInvoke("Play");
            InvokeRepeating("Play", 0.03f, 0.03f);
            state = 0;
        }
    }
    
    int state;
    float AllLength;
    float off;
    void Play()
    {
        if (state == 0)
        {
            if(noticeList.Count>0)
            {
                label.transform.localPosition = new Vector3(bg.transform.localScale.x / 2, 0, -10);
                label.text = NetData.player.chatBarManager.DecryptionText(noticeList[0].Value, StateData.ChannelType.System);
                noticeList.RemoveAt(0);
                // Total scroll distance is the text width plus the background width plus a 20-unit
                // margin; e.g. text 300 wide on a 400-wide background gives 720.
                AllLength = LBTool.GetTextWidth(label) + bg.transform.localScale.x+20;
                off = 0;
                GameUIChatPanel.Instance.ShowText(StateData.ChannelType.System, label.text);

                SetShow(true);
                state = 1;
            }
            else
            {

                CancelInvoke("Play");
                isStart = false;
            }
        }
        else if (state == 1)
        {
            label.transform.localPosition = new Vector3(bg.transform.localScale.x / 2 - off, 0, -10);
            // Play runs every 0.03 s, so 1.5 units per tick moves the text about 50 units per
            // second.
            off += 1.5f;
            if (off >= AllLength)
            {
                state = 0;
                SetShow(false);
            }
        }
    }

}
