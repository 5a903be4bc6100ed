/*
 * Shows seven daily sign-in rows and four VIP rows, each driven by a SignInSeven component. Start
 * opens the window for players at level 4 or above whose isPTGet is false. Showing the window
 * rebuilds the rows and sends a refresh request. The reply arrives as the CheckInRefresh event,
 * which either rebuilds the rows or, when isUserClick is set, plays a stamp animation on the day's
 * row and rebuilds once the scale tween ends.
 */
using UnityEngine;

public class GameUISignIn : MonoBehaviour
{
    private static GameUISignIn mInstance = null;
    public static GameUISignIn Instance
    {
        get
        {
            return mInstance;
        }
    }

    /// <summary>
    /// Decides whether CheckInRefreshEvent simply rebuilds or plays the stamp animation. Init
    /// resets it to false, so the animation plays at most once for each time it is set.
    /// </summary>
    [HideInInspector]
    public bool isUserClick = false;
    public GameObject grid;
    public GameObject vipGrid;

    void Awake()
    {
        mInstance = this;
        UIManager.AddEvent(UIManager.UIEvent.CheckInRefresh, CheckInRefreshEvent);
    }

    // Use this for initialization
    void Start()
    {
        if (NetData.player.level >= 4)
        {
            if (NetData.player.isPTGet == false)
            {
                SetShow(true);
            }
            else
            {
                SetShow(false);
            }
        }
        else
        {
            SetShow(false);
        }
    }

    public void SetShow(bool bValue)
    {
        if (bValue == true)
        {
            // Init runs before the request is sent, so the rows show the current data while the
            // reply is pending.
            Init();
            NetWorkManager.Send_SignIn_Refresh();
        }

        gameObject.SetActive(bValue);
    }

    public bool GetShow()
    {
        return gameObject.activeSelf;
    }

    public void ButtonExit()
    {
        SetShow(false);
    }

    public void Init()
    {
        isUserClick = false;

        RefreshSevenDay();
        RefreshVIP();
    }

    /// <summary>
    /// Expects children named "0" to "6". Child i receives day number i + 1.
    /// </summary>
    public void RefreshSevenDay()
    {
        for (int i = 0; i < 7; i++)
        {
            grid.transform.FindChild(i.ToString()).GetComponent<SignInSeven>().Init((byte)(i + 1));
        }
    }

    /// <summary>
    /// Expects children named "0" to "3".
    /// </summary>
    public void RefreshVIP()
    {
        for (int i = 0; i < 4; i++)
        {
            vipGrid.transform.FindChild(i.ToString()).GetComponent<SignInSeven>().InitVIP();
        }
    }

    private void CheckInRefreshEvent(Message msg)
    {
        if (Instance == null || GetShow() == false)
        {
            return;
        }

        if (isUserClick == false)
        {
            Init();
        }
        else
        {
            // The row index is signInDay - 1, so day 1 maps to child "0". Its button is disabled
            // at once so the day cannot be claimed again while the animation runs.
            SignInSeven sign = grid.transform.FindChild((NetData.player.signInDay - 1).ToString()).GetComponent<SignInSeven>();
            sign.buttonGet.isEnabled = false;
            GameObject signObj = sign.signObj;
            signObj.GetComponent<UIPanel>().alpha = 0f;
            signObj.gameObject.SetActive(true);
            // Each tween left from an earlier stamp is destroyed before a fresh one is added, so
            // the stamp starts again from its from values.
            TweenAlpha ta = signObj.GetComponent<TweenAlpha>();
            if (ta != null)
            {
                Destroy(ta);
                ta = null;
            }
            ta = signObj.AddComponent<TweenAlpha>();
            ta.from = 0f;
            ta.to = 1f;
            ta.duration = 0.3f;
            ta.enabled = true;

            TweenScale ts = signObj.GetComponent<TweenScale>();
            if (ts != null)
            {
                Destroy(ts);
                ts = null;
            }
            ts = signObj.AddComponent<TweenScale>();
            ts.from = new Vector3(6f, 6f, 1f);
            ts.to = new Vector3(1f, 1f, 1f);
            ts.duration = 0.5f;
            ts.eventReceiver = gameObject;
            ts.callWhenFinished = "ScaleFinish";
            ts.enabled = true;

            TweenPosition tp = signObj.GetComponent<TweenPosition>();
            if (tp != null)
            {
                Destroy(tp);
                tp = null;
            }
            tp = signObj.AddComponent<TweenPosition>();
            // The start offset is (245, −230) minus the row's local position. A row at (100, −50)
            // gives a start of (145, −180), and the stamp moves to (0, 0) over 0.5 s while keeping
            // its z.
            tp.from = new Vector3(245 - sign.gameObject.transform.localPosition.x, -230 - sign.gameObject.transform.localPosition.y, signObj.transform.localPosition.z);
            tp.to = new Vector3(0, 0, signObj.transform.localPosition.z);
            tp.duration = 0.5f;
            tp.enabled = true;
        }
    }

    /// <summary>
    /// Called when the scale tween ends. Init clears isUserClick and refreshes every row.
    /// </summary>
    void ScaleFinish(UITweener tween)
    {
        Init();
    }
}
