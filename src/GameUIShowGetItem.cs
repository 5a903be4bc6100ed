/*
 * Queues item-gain notices and plays them one at a time as floating labels. Messages arrive
 * through the SystemGetItem UI event or through ShowMessage and wait in a static list. Play runs
 * every refreshTime seconds from Start and takes one message per tick, except while the main view
 * panel exists and is hidden. Each label is a copy of demo that fades in, rises by offset, fades
 * out and is destroyed, and AlphaFinish and PositonFinish chain these tweens through callbacks.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameUIShowGetItem : MonoBehaviour
{
    private static GameUIShowGetItem mInstance = null;
    public static GameUIShowGetItem Instance
    {
        get
        {
            return mInstance;
        }
    }

    public GameObject panel;
    public GameObject demo;
    /// <summary>
    /// The z value for the next label. It drops by 5 for each label, so later labels get lower z,
    /// and returns to 0 once no label is left.
    /// </summary>
    private int position = 0;
    /// <summary>
    /// Holds the labels that are still animating. AlphaFinish checks it to know when all of them
    /// are gone.
    /// </summary>
    private List<GameObject> objList = new List<GameObject>();
    /// <summary>
    /// A new label starts every 0.3 s and each lives about 1.5 s (three 0.5 s tweens), so up to
    /// five labels can overlap while the queue is busy.
    /// </summary>
    private float refreshTime = 0.3f;
    private float duration = 0.5f;
    private int offset = 84;
    /// <summary>
    /// Static, so queued messages outlive a single instance. OnDestroy clears it.
    /// </summary>
    static List<string> strList = new List<string>();

    void Awake()
    {
        mInstance = this;
        UIManager.AddEvent(UIManager.UIEvent.SystemGetItem, GetItemEvent);
    }

    void Start()
    {
        position = 0;
        InvokeRepeating("Play", 0.01f, refreshTime);
    }

    void OnDestroy()
    {
        CancelInvoke("Play");
        strList.Clear();
        objList.Clear();
    }

    public void SetShow(bool bValue)
    {
        gameObject.SetActive(bValue);
    }

    public bool GetShow()
    {
        return gameObject.activeSelf;
    }

    public void ShowMessage(string str)
    {
        strList.Add(str);
    }

    /// <summary>
    /// While MainViewPanel exists but is hidden, messages stay in the queue and are not dropped.
    /// </summary>
    private void Play()
    {
        if (MainViewPanel.Instance != null && MainViewPanel.Instance.GetShow() == false)
        {
            return;
        }

        if (strList.Count > 0)
        {
            AddLabel();
        }
    }

    private void AddLabel()
    {
        string msg = strList[0];
        strList.RemoveAt(0);

        GameObject go = Instantiate(demo) as GameObject;
        objList.Add(go);
        go.transform.parent = panel.transform;
        go.transform.localScale = Vector3.one;
        go.transform.localPosition = new Vector3(0f, 0f, position);
        go.SetActive(true);
        position -= 5;

        go.transform.FindChild("Demo").GetComponent<UILabel>().text = msg;

        TweenAlpha tweenAlpha = go.AddComponent<TweenAlpha>();
        tweenAlpha.duration = duration;
        tweenAlpha.from = 0;
        tweenAlpha.to = 1;
        tweenAlpha.eventReceiver = gameObject;
        tweenAlpha.callWhenFinished = "AlphaFinish";
        tweenAlpha.enabled = true;
    }

    /// <summary>
    /// tweener.to shows which fade ended. A value of 1 means the fade-in ended, so the label starts
    /// rising. Otherwise the fade-out ended and the label is removed. Destroy is deferred, so
    /// tweener.gameObject can still be read after Destroy(tweener).
    /// </summary>
    private void AlphaFinish(TweenAlpha tweener)
    {
        if (tweener.to.Equals(1))
        {
            Destroy(tweener);

            GameObject go = tweener.gameObject;
            TweenPosition tweenPosition = go.AddComponent<TweenPosition>();
            tweenPosition.duration = duration;
            tweenPosition.from = go.transform.localPosition;
            // The label rises by offset (84) from where it stands, keeping its x and z.
            tweenPosition.to = new Vector3(go.transform.localPosition.x, go.transform.localPosition.y + offset, go.transform.localPosition.z);
            tweenPosition.eventReceiver = gameObject;
            tweenPosition.callWhenFinished = "PositonFinish";
            tweenPosition.enabled = true;
        }
        else
        {
            objList.Remove(tweener.gameObject);
            Destroy(tweener.gameObject);
            // Checked against objList, since Destroy takes effect later and the child count would
            // still include the notice just removed.
            if (objList.Count <= 0)
            {
                position = 0;
            }
        }
    }

    /// <summary>
    /// After the rise, starts the fade-out. AlphaFinish handles its end in the else branch.
    /// </summary>
    private void PositonFinish(TweenPosition tweener)
    {
        Destroy(tweener);

        TweenAlpha tweenAlpha = tweener.gameObject.AddComponent<TweenAlpha>();
        tweenAlpha.duration = duration;
        tweenAlpha.from = 1;
        tweenAlpha.to = 0;
        tweenAlpha.eventReceiver = gameObject;
        tweenAlpha.callWhenFinished = "AlphaFinish";
        tweenAlpha.enabled = true;
    }

    /// <summary>
    /// msg.obj must be a string. When arg1 is 1 and the chat panel exists, the text is also copied
    /// into its Record channel.
    /// </summary>
    private void GetItemEvent(Message msg)
    {
        if (msg == null)
        {
            return;
        }

        ShowMessage((string)msg.obj);

        if (msg.arg1 == 1 && GameUIChatPanel.Instance != null)
        {
            GameUIChatPanel.Instance.ShowText(StateData.ChannelType.Record, (string)msg.obj, string.Empty, string.Empty);
        }
    }

}
