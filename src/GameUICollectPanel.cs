/*
 * Runs the gathering progress panel in two modes. In skill collection (repeatNum 0) a start button
 * is shown; once the Collect_Start event arrives, a bar fills and the server is told on each
 * completion. In quest collection (repeatNum above 0) the panel skips the start step and runs the
 * bar repeatNum times, sending a quest message each pass. A TweenAlpha on tempRoot serves as the
 * timer: Ing starts it, Update copies its alpha into the bar or slider, and its finish callback
 * IngFinish decides whether to repeat or close. Fades use fresh TweenAlpha components, and
 * CloseFinish strips them all once the panel hides.
 */
using UnityEngine;

public class GameUICollectPanel : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so the most recently awakened panel is the one Instance returns.
    /// </summary>
    private static GameUICollectPanel mInstance;

    public static GameUICollectPanel Instance
    {
        get { return mInstance; }
    }

    public GameObject startRoot;
    public GameObject ingRoot;
    public GameObject startMsgRoot;
    public GameObject tempRoot;
    public GameObject questionRoot;
    public UISprite ing;
    public UISlider qestionIng;

    /// <summary>
    /// Duration in seconds of the next progress tween started by Ing.
    /// </summary>
    private float time;
    /// <summary>
    /// Value the progress tween starts from, between 0 and 1. It is non-zero only when the server
    /// resumes a collection part-way.
    /// </summary>
    private float initTime;
    private int repeatNum;
    private int id;
    private int questID;
    private int questIndex;
    /// <summary>
    /// Cleared by CloseCollect and ButtonStop so that a progress tween finishing later does nothing
    /// in IngFinish.
    /// </summary>
    private bool isCollect;
    /// <summary>
    /// Passes left in quest collection. IngFinish counts it down from repeatNum.
    /// </summary>
    private int saveNum;

    private void Awake()
    {
        mInstance = this;

        // The server's collection start reply reaches this panel only through this handler.
        UIManager.AddEvent(UIManager.UIEvent.Collect_Start, new UIManager.eventHandler(StartCollectEvent));
    }
    void Start()
    {
        SetShow(false);
    }

    void SetShow(bool bValue)
    {
        this.gameObject.SetActive(bValue);
    }
    public bool GetShow()
    {
        return this.gameObject.activeSelf;
    }
    /// <summary>
    /// Ignored while the panel is already showing. With repeatNum 0, the panel stays hidden unless
    /// the player has a collect skill of the template's type. The start button is disabled, with a
    /// red level message, when the skill level is below the template level. With repeatNum above 0,
    /// the question view fades in, and its Bg fade calls OpenFinish to start the first pass.
    /// </summary>
    public void OpenCollect(int id,int repeatNum,int questID=0,int questIndex=0)
    {
        if (!GetShow())
        {
            this.id = id;
            this.repeatNum = repeatNum;
            this.questID = questID;
            this.questIndex = questIndex;
            startRoot.SetActive(false);
            ingRoot.SetActive(false);
            startMsgRoot.SetActive(false);
            questionRoot.SetActive(false);
            if (repeatNum == 0)
            {
                if (NetData.player.collectSkill.level != 0)
                {
                    if (XmlData.collectTemplate[id].type == NetData.player.collectSkill.type)
                    {
                        startRoot.SetActive(true);
                        ingRoot.SetActive(false);
                        // One second is added to the template's workRatio. A workRatio of 4 gives
                        // a 5-second bar.
                        time = XmlData.collectTemplate[id].workRatio + 1;
                        initTime = 0;
                        if (NetData.player.collectSkill.level >= XmlData.collectTemplate[id].level)
                        {
                            startRoot.GetComponent<ImageButton>().isEnabled = true;
                            startMsgRoot.SetActive(false);
                        }
                        else
                        {
                            startRoot.GetComponent<ImageButton>().isEnabled = false;
                            startMsgRoot.SetActive(true);
                            // The language key moves down one per skill type value: type 1 gives
                            // -132003 and type 2 gives -132004.
                            startMsgRoot.transform.FindChild("Label").GetComponent<UILabel>().text = "[FF0000]" +
                                                                                                     LBTool.GetLanguage(-132003 - (byte)NetData.player.collectSkill.type + 1) +
                                                                                                     "\nLv." + XmlData.collectTemplate[id].level;
                        }
                        // Any old TweenAlpha is destroyed before a new one is added, so the fade
                        // always restarts from alpha 0 and no half-finished tween is left
                        // competing on the object.
                        TweenAlpha startTa = startRoot.GetComponent<TweenAlpha>();
                        if (startTa != null)
                        {
                            Destroy(startTa);
                        }
                        startTa = startRoot.AddComponent<TweenAlpha>();
                        startTa.from = 0;
                        startTa.to = 1;
                        startTa.duration = 0.5f;
                        startTa.enabled = true;
                        startTa = startRoot.transform.FindChild("Sprite").gameObject.GetComponent<TweenAlpha>();
                        if (startTa != null)
                        {
                            Destroy(startTa);
                        }
                        startTa = startRoot.transform.FindChild("Sprite").gameObject.AddComponent<TweenAlpha>();
                        startTa.from = 0;
                        startTa.to = 1;
                        startTa.duration = 0.5f;
                        startTa.enabled = true;
                        if (startMsgRoot.activeSelf)
                        {
                            startTa = startMsgRoot.GetComponent<TweenAlpha>();
                            if (startTa != null)
                            {
                                Destroy(startTa);
                            }
                            startTa = startMsgRoot.AddComponent<TweenAlpha>();
                            startTa.from = 0;
                            startTa.to = 1;
                            startTa.duration = 0.5f;
                            startTa.enabled = true;
                        }
                    }
                    else
                    {
                        return;
                    }
                }
                else
                {
                    return;
                }

            }
            else
            {
                questionRoot.SetActive(true);
                TweenAlpha questionTa = questionRoot.transform.FindChild("Bg").gameObject.GetComponent<TweenAlpha>();
                if (questionTa != null)
                {
                    Destroy(questionTa);
                }
                questionTa = questionRoot.transform.FindChild("Bg").gameObject.AddComponent<TweenAlpha>();
                questionTa.from = 0;
                questionTa.to = 1;
                questionTa.eventReceiver = this.gameObject;
                questionTa.callWhenFinished = "OpenFinish";
                questionTa.duration = 0.5f;
                questionTa.enabled = true;
                questionTa = questionRoot.transform.FindChild("Loading").gameObject.GetComponent<TweenAlpha>();
                if (questionTa != null)
                {
                    Destroy(questionTa);
                }
                questionTa = questionRoot.transform.FindChild("Loading").gameObject.AddComponent<TweenAlpha>();
                questionTa.from = 0;
                questionTa.to = 1;
                questionTa.duration = 0.5f;
                questionTa.enabled = true;
                questionTa = questionRoot.transform.FindChild("Text").gameObject.GetComponent<TweenAlpha>();
                if (questionTa != null)
                {
                    Destroy(questionTa);
                }
                questionTa = questionRoot.transform.FindChild("Text").gameObject.AddComponent<TweenAlpha>();
                questionTa.from = 0;
                questionTa.to = 1;
                questionTa.duration = 0.5f;
                questionTa.enabled = true;

                isCollect = true;
                saveNum = repeatNum;
                // The first quest pass is a fixed 1.5 seconds. Later passes use workRatio + 1,
                // which IngFinish sets.
                time = 1.5f;
                initTime = 0;
                GControl.AddMessage(GControl.GEvent.PlayerState, NetData.player.roleID, StateData.pState.TASKCOLLECT);

            }

            // Runs only when one of the branches above did not return, so an unusable skill never
            // shows the panel.
            SetShow(true);

        }

    }
    void OpenFinish()
    {
        Ing();
    }
    /// <summary>
    /// isCollect is cleared first so a progress tween that finishes during the fade-out does not
    /// send anything. Each visible root fades from 1 to 0, and its top-level tween calls
    /// CloseFinish, which hides the panel. The player state goes back to NORMAL even when the panel
    /// was not showing.
    /// </summary>
    public void CloseCollect()
    {
        isCollect = false;
        if (GetShow())
        {
            if (startRoot.activeSelf)
            {
                TweenAlpha startTa = startRoot.GetComponent<TweenAlpha>();
                if (startTa != null)
                {
                    Destroy(startTa);
                }
                startTa = startRoot.AddComponent<TweenAlpha>();
                startTa.from = 1;
                startTa.to = 0;
                startTa.duration = 0.5f;
                startTa.eventReceiver = this.gameObject;
                startTa.callWhenFinished = "CloseFinish";
                startTa.enabled = true;

                startTa = startRoot.transform.FindChild("Sprite").gameObject.GetComponent<TweenAlpha>();
                if (startTa != null)
                {
                    Destroy(startTa);
                }
                startTa = startRoot.transform.FindChild("Sprite").gameObject.AddComponent<TweenAlpha>();
                startTa.from = 1;
                startTa.to = 0;
                startTa.duration = 0.5f;
                startTa.enabled = true;
            }
            if (startMsgRoot.activeSelf)
            {
                TweenAlpha startTa = startMsgRoot.GetComponent<TweenAlpha>();
                if (startTa != null)
                {
                    Destroy(startTa);
                }
                startTa = startMsgRoot.AddComponent<TweenAlpha>();
                startTa.from = 1;
                startTa.to = 0;
                startTa.duration = 0.5f;
                startTa.eventReceiver = this.gameObject;
                startTa.callWhenFinished = "CloseFinish";
                startTa.enabled = true;
            }
            if (ingRoot.activeSelf)
            {
                TweenAlpha ingTa = ingRoot.GetComponent<TweenAlpha>();
                if (ingTa != null)
                {
                    Destroy(ingTa);
                }
                ingTa = ingRoot.AddComponent<TweenAlpha>();
                ingTa.from = 1;
                ingTa.to = 0;
                ingTa.duration = 0.5f;
                ingTa.eventReceiver = this.gameObject;
                ingTa.callWhenFinished = "CloseFinish";
                ingTa.enabled = true;

                ingTa = ingRoot.transform.FindChild("Loading").gameObject.GetComponent<TweenAlpha>();
                if (ingTa != null)
                {
                    Destroy(ingTa);
                }
                ingTa = ingRoot.transform.FindChild("Loading").gameObject.AddComponent<TweenAlpha>();
                ingTa.from = 1;
                ingTa.to = 0;
                ingTa.duration = 0.5f;
                ingTa.enabled = true;

                ingTa = ingRoot.transform.FindChild("Text").gameObject.GetComponent<TweenAlpha>();
                if (ingTa != null)
                {
                    Destroy(ingTa);
                }
                ingTa = ingRoot.transform.FindChild("Text").gameObject.AddComponent<TweenAlpha>();
                ingTa.from = 1;
                ingTa.to = 0;
                ingTa.duration = 0.5f;
                ingTa.enabled = true;
            }
            if (questionRoot.activeSelf)
            {
                TweenAlpha questionTa = questionRoot.transform.FindChild("Bg").gameObject.GetComponent<TweenAlpha>();
                if (questionTa != null)
                {
                    Destroy(questionTa);
                }
                questionTa = questionRoot.transform.FindChild("Bg").gameObject.AddComponent<TweenAlpha>();
                questionTa.from = 1;
                questionTa.to = 0;
                questionTa.duration = 0.5f;
                questionTa.eventReceiver = this.gameObject;
                questionTa.callWhenFinished = "CloseFinish";
                questionTa.enabled = true;

                questionTa = questionRoot.transform.FindChild("Loading").gameObject.GetComponent<TweenAlpha>();
                if (questionTa != null)
                {
                    Destroy(questionTa);
                }
                questionTa = questionRoot.transform.FindChild("Loading").gameObject.AddComponent<TweenAlpha>();
                questionTa.from = 1;
                questionTa.to = 0;
                questionTa.duration = 0.5f;
                questionTa.enabled = true;

                questionTa = questionRoot.transform.FindChild("Text").gameObject.GetComponent<TweenAlpha>();
                if (questionTa != null)
                {
                    Destroy(questionTa);
                }
                questionTa = questionRoot.transform.FindChild("Text").gameObject.AddComponent<TweenAlpha>();
                questionTa.from = 1;
                questionTa.to = 0;
                questionTa.duration = 0.5f;
                questionTa.enabled = true;
            }


        }
        GControl.AddMessage(GControl.GEvent.PlayerState, NetData.player.roleID, StateData.pState.NORMAL);

    }
    /// <summary>
    /// Besides hiding, removes every TweenAlpha under the panel so the next open starts from clean
    /// components.
    /// </summary>
    void CloseFinish()
    {
        SetShow(false);
        CleanTween(this.transform);
    }
    /// <summary>
    /// Recursive and depth-first. It visits the panel's children and their descendants, not the
    /// panel's own object.
    /// </summary>
    void CleanTween(Transform t)
    {
        foreach (Transform i in t)
        {
            TweenAlpha ta = i.GetComponent<TweenAlpha>();
            if (ta != null)
            {
                Destroy(ta);
            }
            CleanTween(i);
        }

    }

    /// <summary>
    /// The level check repeats the one in OpenCollect because the button's enabled state is only
    /// cosmetic here.
    /// </summary>
    public void ButtonStart()
    {
        if (NetData.player.collectSkill.level >= XmlData.collectTemplate[id].level)
        {
            NetWorkManager.Send_Collect_Ask(id);
        }
    }
    /// <summary>
    /// In skill collection, Stop returns to the start view and tells the server the collection was
    /// cancelled. In quest collection it closes the whole panel through CloseCollect.
    /// </summary>
    public void ButtonStop()
    {
        if (repeatNum == 0)
        {
            isCollect = false;
            ingRoot.SetActive(false);
            startRoot.SetActive(true);
            NetWorkManager.Send_Collect_Cancel();
            GControl.AddMessage(GControl.GEvent.PlayerState, NetData.player.roleID, StateData.pState.NORMAL);
        }
        else
        {
            CloseCollect();
        }
    }
    /// <summary>
    /// tempRoot's TweenAlpha alpha serves as the progress value, from 0 to 1. Without a tween the
    /// bar or slider reads empty.
    /// </summary>
    void Update()
    {
        if (ingRoot.activeSelf)
        {
            TweenAlpha ta = tempRoot.GetComponent<TweenAlpha>();
            if (ta != null)
            {
                ing.fillAmount = ta.alpha;
            }
            else
            {
                ing.fillAmount = 0;
            }
        }
        if (questionRoot.activeSelf)
        {
            TweenAlpha ta = tempRoot.GetComponent<TweenAlpha>();
            if (ta != null)
            {
                qestionIng.sliderValue = ta.alpha;
            }
            else
            {
                qestionIng.sliderValue = 0;
            }
        }

    }
    /// <summary>
    /// Restarts the timer tween from initTime to 1 over time seconds. IngFinish is called when it
    /// ends.
    /// </summary>
    void Ing()
    {
        TweenAlpha ta = tempRoot.GetComponent<TweenAlpha>();
        if (ta != null)
        {
            Destroy(ta);
        }
        ta = tempRoot.AddComponent<TweenAlpha>();
        ta.from = initTime;
        ta.to = 1;
        ta.duration = time;
        ta.eventReceiver = this.gameObject;
        ta.callWhenFinished = "IngFinish";
        ta.enabled = true;

    }
    /// <summary>
    /// In skill collection, each completed bar sends Collect_Done and starts the same tween again,
    /// so the loop runs until Stop or close. In quest collection each pass sends one quest message.
    /// For repeatNum 3 the passes leave saveNum at 2, 1, then 0, so three messages are sent and the
    /// third pass closes the panel.
    /// </summary>
    void IngFinish()
    {
        if (!isCollect)
        {
            return; 
        }
        if (repeatNum == 0)
        {
            NetWorkManager.Send_Collect_Done(id);
        }
        else
        {
            saveNum--;
            if (saveNum <= 0)
            {
                // A questID of 0 means a field collection: the focused object's frame and its mod
                // are removed from the same index of NetData.FD[id], which keeps the two lists
                // aligned, and then the object is destroyed.
                if (questID == 0)
                {
                    NetWorkManager.Send_Quest_Collect(id);
                    for (int i = 0; i < NetData.FD[id].frame.Count; i++)
                    {
                        if (NetData.FD[id].frame[i] == InputControl.focus.parent)
                        {
                            NetData.FD[id].mod.RemoveAt(i);
                            NetData.FD[id].frame.RemoveAt(i);
                            Destroy(InputControl.focus.parent.gameObject);
                            break;
                        }
                    }
                    InputControl.FocusClear();
                }
                else
                {
                    NetWorkManager.Send_Quest_Set(questID, (byte)questIndex);
                    InputControl.FocusClear();
                }
                CloseCollect();
                return;
            }
            else
            {
                if (questID == 0)
                {
                    NetWorkManager.Send_Quest_Collect(id);
                    for (int i = 0; i < NetData.FD[id].frame.Count; i++)
                    {
                        if (NetData.FD[id].frame[i] == InputControl.focus.parent)
                        {
                            NetData.FD[id].mod.RemoveAt(i);
                            NetData.FD[id].frame.RemoveAt(i);
                            Destroy(InputControl.focus.parent.gameObject);
                            break;
                        }
                    }
                    InputControl.FocusClear();
                }
                else
                {
                    NetWorkManager.Send_Quest_Set(questID, (byte)questIndex);
                    InputControl.FocusClear();
                }
                // Every pass after the first uses the full template duration from zero.
                initTime = 0;
                time = XmlData.collectTemplate[id].workRatio + 1;
            }
        }

        Ing();

    }
    /// <summary>
    /// Only a byte value of 1 in msg.obj starts collection. arg1 is the collect id and arg2 the
    /// time left. initTime is 1 minus arg2 over workRatio, so a full time left (arg2 equal to
    /// workRatio) starts the bar at 0. When the panel is hidden, ingRoot fades in first and
    /// OpenFinish starts the bar after the fade.
    /// </summary>
    void StartCollectEvent(Message msg)
    {
        if (Instance != null)
        {
            if ((byte)msg.obj == 1)
            {
                GControl.AddMessage(GControl.GEvent.PlayerState, NetData.player.roleID, StateData.pState.COLLECT);
                isCollect = true;
                id = msg.arg1;
                repeatNum = 0;
                time = msg.arg2 + 1;
                initTime = 1 - msg.arg2 / XmlData.collectTemplate[id].workRatio;
                startRoot.SetActive(false);
                startMsgRoot.SetActive(false);
                ingRoot.SetActive(true);
                if (GetShow())
                {
                    Ing();
                }
                else
                {
                    TweenAlpha ingTa = ingRoot.GetComponent<TweenAlpha>();
                    if (ingTa != null)
                    {
                        Destroy(ingTa);
                    }
                    ingTa = ingRoot.AddComponent<TweenAlpha>();
                    ingTa.from = 0;
                    ingTa.to = 1;
                    ingTa.duration = 0.5f;
                    ingTa.eventReceiver = this.gameObject;
                    ingTa.callWhenFinished = "OpenFinish";
                    ingTa.enabled = true;

                    ingTa = ingRoot.transform.FindChild("Loading").gameObject.GetComponent<TweenAlpha>();
                    if (ingTa != null)
                    {
                        Destroy(ingTa);
                    }
                    ingTa = ingRoot.transform.FindChild("Loading").gameObject.AddComponent<TweenAlpha>();
                    ingTa.from = 0;
                    ingTa.to = 1;
                    ingTa.duration = 0.5f;
                    ingTa.enabled = true;

                    ingTa = ingRoot.transform.FindChild("Text").gameObject.GetComponent<TweenAlpha>();
                    if (ingTa != null)
                    {
                        Destroy(ingTa);
                    }
                    ingTa = ingRoot.transform.FindChild("Text").gameObject.AddComponent<TweenAlpha>();
                    ingTa.from = 0;
                    ingTa.to = 1;
                    ingTa.duration = 0.5f;
                    ingTa.enabled = true;

                    SetShow(true);
                }
            }

        }

    }


}
