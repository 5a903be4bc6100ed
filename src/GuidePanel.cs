/*
 * Runs step-by-step tutorial overlays. Load parses every XmlData.guideTemplate string into
 * guideData records, each holding a trigger type and value plus an ordered list of guideFlow steps
 * made of showData items. GuideJudge, registered for Guide_Judge events, starts the first record
 * whose trigger matches and keeps the step list and index in static fields, so they outlive this
 * instance. BuildShow instantiates one prefab per item of the current step under this transform,
 * and ClearShow destroys them; NextStep runs the two in turn and calls Close after the last step.
 * Button and Trigger steps advance through TriggerStep, and Hint steps through any key in Update.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class GuidePanel : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so it points at whichever panel woke last; other code reaches TriggerStep
    /// through it.
    /// </summary>
    public static GuidePanel Instance = null;
    /// <summary>
    /// Name given to the full-screen object built for Hint and Trigger steps; ClearShow removes it
    /// along with the other children.
    /// </summary>
    public const string GuideResist = "GuideResist";
    /// <summary>
    /// One guide: its triggleList runs when a Guide_Judge message carries the same triggleType and
    /// triggleValue.
    /// </summary>
    public class guideData
    {
        public guideTriggle triggleType = guideTriggle.Level;
        public int triggleValue = 0;
        public List<guideFlow> triggleList = new List<guideFlow>();
    }
    /// <summary>
    /// One step. correction is cast to UIAnchor.Side in BuildShowDetail, and any value other than
    /// Center shifts item heights for the screen's aspect.
    /// </summary>
    public class guideFlow
    {
        public guideType type = guideType.Hint;
        public byte correction = 0;
        public List<showData> showList = new List<showData>();
    }
    /// <summary>
    /// turn 1 mirrors Hand and Head horizontally; size scales Frame, Touch and the Label
    /// background; ps is the Label text.
    /// </summary>
    public class showData
    {
        public showType type;
        public Vector2 pos = Vector2.zero;
        public Vector2 size = Vector2.zero;
        public byte turn = 0;
        public string ps = string.Empty;
    }
    public enum guideTriggle : int
    {
        None, Level, Battle, UI, Task
    }
    /// <summary>
    /// Parsed from a number, so with Hint = 1 the value 2 is Button and 3 is Trigger.
    /// </summary>
    public enum guideType : int
    {
        Hint = 1, Button, Trigger
    }
    /// <summary>
    /// The type is read from a single character, so only the digits 1 to 5 map to members.
    /// </summary>
    public enum showType : int
    {
        Hand = 1, Frame, Label, Touch, Head
    }

    #region 根本
    List<guideData> Guide;
    void Awake()
    {
        Instance = this;
        // Load runs before the Count check, so Guide is always built.
        Load();
        if (Guide.Count != 0)
        {
            UIManager.AddEvent(UIManager.UIEvent.Guide_Judge, GuideJudge);
        }
        else
        {
            // With no guides the component removes itself and never listens for triggers.
            Destroy(this);
        }
        // isGuide, nowFlowList and nowStep are static, so a guide that was running when the panel
        // was recreated has its current step rebuilt here.
        if (isGuide)
        {
            BuildShow();
        }
        // The panel starts inactive; GuideJudge activates it when a guide begins.
        gameObject.SetActive(false);
    }
    //-----------------
    void Load()
    {
        // Each template is "flows|triggerType|triggerValue"; the two numbers must parse, or Load
        // throws.
        Guide = new List<guideData>();
        for (int i = 0; i < XmlData.guideTemplate.Count; i++)
        {
            string[] info = XmlData.guideTemplate[i].Split('|');
            guideData gd = new guideData();
            getFlowList(gd.triggleList, info[0]);
            gd.triggleType = (guideTriggle)(byte.Parse(info[1]));
            gd.triggleValue = int.Parse(info[2]);
            Guide.Add(gd);
        }
    }
    //-----------------
    void getFlowList(List<guideFlow> gfl, string n)
    {
        string[] info = n.Split('#');
        // Flows are consumed in triples of type, correction and show string, so the '#' part count
        // must be a multiple of three. For example, "1#0#@1$10,20" is one Hint step with
        // correction 0.
        for (int i = 0; i < info.Length; i += 3)
        {
            guideFlow gf = new guideFlow();
            gf.type = (guideType)(byte.Parse(info[i]));
            gf.correction = byte.Parse(info[i + 1]);
            getShowList(gf.showList, info[i + 2]);
            gfl.Add(gf);
        }
    }
    //-----------------
    void getShowList(List<showData> sdl, string n)
    {
        string[] info = n.Split('@');
        // The show string begins with '@', so element 0 is the empty text before it and is
        // skipped.
        for (int i = 1; i < info.Length; i++)
        {
            showData sd = new showData();
            sd.type = (showType)(byte.Parse(info[i].Substring(0, 1)));
            getShowDetail(sd, info[i].Substring(1, info[i].Length - 1));
            sdl.Add(sd);
        }
    }
    //-----------------
    void getShowDetail(showData sd, string n)
    {
        // For "1$10,20$1", the first character gave Hand and this method gets "$10,20$1". Split
        // gives "", "10,20", "1", so pos becomes (10,20) and turn becomes 1. Element 0 is always
        // ignored, and fields that are missing keep their defaults.
        string[] info = n.Split('$');
        if (sd.type == showType.Hand || sd.type == showType.Head)
        {
            if (info.Length > 1)
            {
                string[] temp = info[1].Split(',');
                sd.pos = new Vector2(float.Parse(temp[0]), float.Parse(temp[1]));
            }
            if (info.Length > 2)
            {
                sd.turn = byte.Parse(info[2]);
            }
        }
        else if (sd.type == showType.Frame || sd.type == showType.Touch)
        {
            if (info.Length > 1)
            {
                string[] temp = info[1].Split(',');
                sd.pos = new Vector2(float.Parse(temp[0]), float.Parse(temp[1]));
            }
            if (info.Length > 2)
            {
                string[] temp = info[2].Split(',');
                sd.size = new Vector2(float.Parse(temp[0]), float.Parse(temp[1]));
            }
        }
        else if (sd.type == showType.Label)
        {
            if (info.Length > 1)
            {
                string[] temp = info[1].Split(',');
                sd.pos = new Vector2(float.Parse(temp[0]), float.Parse(temp[1]));
            }
            if (info.Length > 2)
            {
                string[] temp = info[2].Split(',');
                sd.size = new Vector2(float.Parse(temp[0]), float.Parse(temp[1]));
            }
            if (info.Length > 3)
            {
                sd.ps = info[3];
            }
        }
    }
    #endregion

    public Transform FrameP;
    public Transform TouchP;
    public Transform HandP;
    public Transform LabelP;
    public Transform HeadP;
    public Transform AllP;
    public static bool isGuide;
    void GuideJudge(Message m)
    {
        // m.obj must hold a boxed int and arg1 carries the value that triggerValue is compared
        // with.
        guideTriggle gtt = (guideTriggle)(int)m.obj;
        int value = m.arg1;
        if (gtt != guideTriggle.None)
        {
            for (int i = 0; i < Guide.Count; i++)
            {
                guideData gd = Guide[i];
                if (gd.triggleType == gtt && gd.triggleValue == value)
                {
                    gameObject.SetActive(true);
                    isGuide = true;
                    nowStep = 0;
                    nowFlowList = gd.triggleList;
                    // Items from a previous guide are cleared before step 0 is built.
                    ClearShow();
                    BuildShow();
                    MainPanel.Instance.ToggleButton(true);
                    break;
                }
            }
        }
    }

    #region 指引流程
    static List<guideFlow> nowFlowList;
    static guideFlow nowFlow;
    public static int nowStep = 0;
    /// <summary>
    /// Hint steps ignore this call and advance only through a key press in Update.
    /// </summary>
    public void TriggerStep()
    {
        if (isGuide&&nowFlowList!=null)
        {
            if (nowFlowList[nowStep].type == guideType.Trigger || nowFlowList[nowStep].type == guideType.Button)
            {
                NextStep();
            }
        }
    }
    void NextStep()
    {
        nowStep++;
        ClearShow();
        // Close runs when the index passes the last step, so BuildShow never indexes past the
        // list.
        if (nowStep == nowFlowList.Count)
        {
            Close();
        }
        else
        {
            BuildShow();
        }
    }
    void Close()
    {
        isGuide = false;
        nowFlow = null;
        nowFlowList = null;
        nowStep = 0;
        gameObject.SetActive(false);
    }
    #endregion

    #region 显示
    void BuildShow()
    {
        // nowFlow is cached so Update can check the step type each frame.
        nowFlow = nowFlowList[nowStep];
        for (int i = 0; i < nowFlow.showList.Count; i++)
        {
            BuildShowDetail(nowFlow.showList[i], nowFlow.correction);
        }
        if (nowFlow.type == guideType.Hint || nowFlow.type == guideType.Trigger)
        {
            Transform g = Instantiate(AllP) as Transform;
            g.parent = transform;
            g.name = GuideResist;
            g.localPosition = Vector3.zero;
            // A scale of 5000 spreads this object over the whole panel.
            g.localScale = new Vector3(5000, 5000, 0);
        }
    }
    void Update()
    {
        // Update runs only while the panel is active, and only Hint steps advance on a key press.
        if (isGuide && nowFlow != null && nowFlow.type == guideType.Hint)
        {
            if (Input.anyKeyDown)
            {
                NextStep();
            }
        }
    }
    void BuildShowDetail(showData sd, byte correct)
    {
        Transform t = null;
        UIAnchor.Side cs = (UIAnchor.Side)correct;
        if (cs != UIAnchor.Side.Center)
        {
            // Offset for screens taller than 1280:720. Example: 1280x960 gives 1280*960/1280 =
            // 960, then (960-720)*0.5 = 120, so a y of 100 becomes 220 and -100 becomes -220. A y
            // of 0 stays put, and wider screens give a negative offset that pulls items inward.
            float correctY = (((1280 * Screen.height / (float)Screen.width) - 720) * 0.5f);
            sd = new showData { type = sd.type, pos = sd.pos, size = sd.size, turn = sd.turn, ps = sd.ps };
            if (sd.pos.y > 0)
            {
                // This writes into a local copy, so the shared showData keeps its loaded position.
                sd.pos = new Vector2(sd.pos.x, sd.pos.y + correctY);
            }
            else if (sd.pos.y < 0)
            {
                sd.pos = new Vector2(sd.pos.x, sd.pos.y - correctY);
            }
        }
        switch (sd.type)
        {
            case showType.Hand:
                t = Instantiate(HandP) as Transform;
                t.parent = transform;
                t.localScale = Vector3.one;
                t.localPosition = sd.pos;
                if (sd.turn == 1)
                {
                    // Negating the x scale mirrors the hand to point the other way.
                    t.localScale = new Vector3(-t.localScale.x, t.localScale.y, t.localScale.z);
                }
                break;
            case showType.Head:
                t = Instantiate(HeadP) as Transform;
                t.parent = transform;
                // Head ignores size and always uses this fixed scale.
                t.localScale = new Vector3(245, 306, 0);
                t.localPosition = sd.pos;
                if (sd.turn == 1)
                {
                    t.localScale = new Vector3(-t.localScale.x, t.localScale.y, t.localScale.z);
                }
                break;
            case showType.Frame:
                t = Instantiate(FrameP) as Transform;
                t.parent = transform;
                t.localScale = new Vector3(sd.size.x, sd.size.y, 0);
                t.localPosition = sd.pos;
                break;
            case showType.Label:
                t = Instantiate(LabelP) as Transform;
                t.parent = transform;
                t.localScale = Vector3.one;
                t.localPosition = sd.pos;
                t.Find("Sprite").localScale = new Vector3(sd.size.x, sd.size.y, 0);
                // The text wraps 20 units inside the background; a size.x of 300 gives a lineWidth
                // of 280.
                t.Find("Label").GetComponent<UILabel>().lineWidth = (int)sd.size.x - 20;
                t.Find("Label").GetComponent<UILabel>().text = sd.ps;
                break;
            case showType.Touch:
                t = Instantiate(TouchP) as Transform;
                t.parent = transform;
                t.localScale = new Vector3(sd.size.x, sd.size.y, 0);
                t.localPosition = sd.pos;
                break;
        }
    }
    void ClearShow()
    {
        // Destroy takes effect at the end of the frame, and this loop enumerates only the children
        // present now, so items that BuildShow adds right after this call survive.
        foreach (Transform t in transform)
        {
            Destroy(t.gameObject);
        }
    }
    #endregion
}
