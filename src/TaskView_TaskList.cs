/*
 * Builds the scrolling list of quests in the task window, one TaskListCell instance per quest,
 * under Grid. RefreshTaskList rebuilds the list from scratch each time: it clears old rows, reads
 * the player's DOING and CANDO quests, and shows either the received or the capable set, chosen by
 * the CK1 and CK2 tabs through ShowRecived and ShowCapable. Switching tabs while a detail is open
 * also makes TaskViewPanel fade the detail out, and NodeList tracks the created rows so Clear can
 * destroy them.
 */
using UnityEngine;
using System.Collections.Generic;

public class TaskView_TaskList : MonoBehaviour
{
    public static TaskView_TaskList Instance = null;

    public UICheckbox CK1;
    public UICheckbox CK2;

    public UILabel Bar1;
    public UILabel Bar2;
    public UILabel Bar3;
    public UILabel Bar4;
    public UILabel Trace;
    public UILabel Count;

    public UIPanel ScrollPanel;

    public UIGrid Grid;
    public GameObject TaskListCell;

    /// <summary>
    /// Set by a row when it is selected, and holds the quest ID shown in the detail panel.
    /// </summary>
    public int nFocusQuestID = 0;
 
    public List<GameObject> NodeList = null;
    public List<int> NowQuestList;

    private List<int> RecivedQuestList;
    private List<int> CapableQuestList;

    public void SetShow(bool bValue)
    {
        // Acts only on a change of visibility, so showing an open list does not rebuild it and
        // hiding a closed one does not clear it.
        if (bValue && !GetShow())
        {
            // The object is activated before Init because RefreshTaskList returns at once while
            // GetShow is false.
            this.gameObject.SetActive(bValue);
            Init();
        }
        else if (!bValue && GetShow())
        {
            Clear();
            this.gameObject.SetActive(bValue);
        }
    }

    public bool GetShow()
    {
        return this.gameObject.activeSelf;
    }

    public void Open()
    {
        this.SetShow(true);
    }
    public void Close()
    {
        this.SetShow(false);
    }

    public void Init()
    {
        RefreshTaskList(1);
    }

    public void Clear()
    {
        // NodeList must already exist here; RefreshTaskList creates it before it calls Clear.
        for (int i = 0; i < NodeList.Count; i++)
        {
            if (NodeList[i] != null)
            {
                DestroyImmediate(NodeList[i]);
                NodeList[i] = null;
            }
        }

        NodeList.Clear();

        // Children of Grid that are not in NodeList are gathered first and destroyed afterwards,
        // since destroying them while walking childCount would shift the indices and skip
        // children.
        if (Grid.transform.childCount > 0)
        {
            for (int i = 0; i < Grid.transform.childCount; i++)
            {
                NodeList.Add(Grid.transform.GetChild(i).gameObject);
            }

            for (int i = 0; i < NodeList.Count; i++)
            {
                DestroyImmediate(NodeList[i]);
            }

            NodeList.Clear();
        }

        NodeList.Clear();
    }

    void Awake()
    {
        Instance = this;
    }

    // Use this for initialization
    void Start()
    {
        Bar1.text = LBTool.GetLanguage(-91018);
        Bar2.text = LBTool.GetLanguage(-91019);
        Bar3.text = LBTool.GetLanguage(-91020);
        Bar4.text = LBTool.GetLanguage(-91021);
        Trace.text = LBTool.GetLanguage(-91022);
        Count.text = LBTool.GetLanguage(-91023);
    }

    public void RefreshCapableList()
    {
        this.ShowRecived(true);
    }

    /// <summary>
    /// Each tab handler acts only when its checkbox becomes checked, sets the fourth column header
    /// and rebuilds the list.
    /// </summary>
    public void ShowRecived(bool b)
    {
        if (b)
        {
            CK1.isChecked = true;
            Bar4.text = LBTool.GetLanguage(-91021);   
            RefreshTaskList(1);
            // A detail left open from the other tab is faded back out to the list view.
            if (TaskViewPanel.Instance.State == TaskViewPanel.eState.DetailView)
            {
                TaskViewPanel.Instance.ChangeState(TaskViewPanel.eState.DetailFadeOut);
            }
        }
    }

    public void ShowCapable(bool b)
    {
        if (b)
        {
            CK2.isChecked = true;
            Bar4.text = LBTool.GetLanguage(-91062);
            RefreshTaskList(2);
            if (TaskViewPanel.Instance.State == TaskViewPanel.eState.DetailView)
            {
                TaskViewPanel.Instance.ChangeState(TaskViewPanel.eState.DetailFadeOut);
            }
        }
    }

    /// <summary>
    /// type 1,RecivedQuestList
    /// type 2,CapableQuestList
    /// </summary>
    /// <param name="type"></param>
    public void RefreshTaskList(int type)
    {
        // Nothing is built while the list is hidden; SetShow(true) calls this again through Init.
        if (!GetShow())
            return;

        if (NodeList == null)
        {
            NodeList = new List<GameObject>();
        }

        Clear();
        RecivedQuestList = NetData.player.GetQuestList(StateData.questState.DOING);
        CapableQuestList = NetData.player.GetQuestList(StateData.questState.CANDO);

        // Any other type leaves NowQuestList as it was.
        if (type == 1)
        {
            NowQuestList = RecivedQuestList;
        }
        else if (type == 2)
        {
            NowQuestList = CapableQuestList;
        }


        for (int i = 0;i < NodeList.Count;i++)
        {
            DestroyImmediate(NodeList[i]);
        }
        NodeList.Clear();
        // With no quests the method returns before the count label, scroll panel and grid are
        // updated.
        if (NowQuestList.Count == 0)
        {           
            return;    
        }

        for (int i = 0; i < NowQuestList.Count; ++i)
        {
            int nId = NowQuestList[i];
            // A quest without a template entry gets no row, but its index is still used for
            // naming, so row names can skip numbers, for example 0 then 2.
            if (!XmlData.questTemplate.ContainsKey(nId))
                continue;
            GameObject go = Instantiate(TaskListCell) as GameObject;
            go.name = "" + (i);
            TaskView_TaskListCell tc = go.GetComponent<TaskView_TaskListCell>();
            if (null != tc)
                tc.Reset(NowQuestList[i]);
            go.transform.parent = Grid.transform;
            go.transform.localPosition = new Vector3(0, 0, 0);
            go.transform.localScale = Vector3.one;
            NodeList.Add(go);
            
            // Wanted quests are built but hidden in the capable tab, so they stay in NodeList and
            // are destroyed with the other rows.
            if(XmlData.questTemplate[nId].label == StateData.questLabel.wanted && type == 2)
            {
                go.SetActive(false);
            }
        }


        // Shows received quests against received plus capable; for example 3 DOING and 5 CANDO
        // quests give 3/8 whichever tab is open.
        Count.text = LBTool.GetLanguage(-91023) + RecivedQuestList.Count + "/" + (RecivedQuestList.Count + CapableQuestList.Count);
        // The clip range and panel position are set to fixed values on each rebuild, undoing any
        // scrolling.
        ScrollPanel.clipRange = new Vector4(27, -192f , 630 , 375); 
        ScrollPanel.transform.localPosition = new Vector3(-22, 140, -10);
        // repositionNow asks the UIGrid to lay out the new rows on its next update.
        Grid.repositionNow = true;
    }


}
