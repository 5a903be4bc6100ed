/*
 * Builds the player's battle item list and fills the detail labels for the focused item.
 * SetShow(true) activates the panel and runs Init, which resets the focus and calls ResetData to
 * rebuild one cell per bag entry whose item has a template. Cells then report their bag index
 * through the static Instance, and SetDetailGroup writes the name, count line and description for
 * it.
 */
using System.Collections.Generic;
using UnityEngine;
using Wnd_Interface;

public class NewBattlePanel_RoleItemGroup : MonoBehaviour
{
    public static NewBattlePanel_RoleItemGroup Instance;
    public static BattleData battleData; 

	//式神头像
	public UISprite				Ava;
    public float CloseTime;
    public List<GameObject> Node;
    //滚动列表
    public UIDraggablePanel ScrollPanel;
    public UIGrid Grid;
    public GameObject Cell;
    public UILabel Title;
    public UILabel Cost;
    public UILabel DescribeTitle;
    public UILabel Describe;
    private int NowFocusID;
    //功能
    public void SetShow(bool bValue)
    {
        if (bValue && !GetShow())
        {
            gameObject.SetActive(bValue);
            Init();
        }
        else if (!bValue && GetShow())
        {
            Clear();
            gameObject.SetActive(bValue);
        }
    }

    public bool GetShow()
    {
        return (gameObject.activeSelf);
    }

    public void Open(float OpenTime = 0.0f)
    {
        new WaitForSeconds(OpenTime);
        SetShow(true);
    }

    public float Close()
    {
        SetShow(false);
        return CloseTime;
    }

	//初始化
    public void Init()
    {
        battleData = Battle.battleData;
        // -1 matches no bag index, so after each opening the first focused cell always refills the
        // labels.
        NowFocusID = -1;
        ResetData();
    }

    public void Clear()
    {
        
        if (Node == null)
        {
            Node = new List<GameObject>();
        }

        for (int i = 0; i < Node.Count; i++)
        {
            DestroyImmediate(Node[i]);
        }
        Node.Clear();
        if (Grid.transform.childCount > 0)
        {
            for (int i = 0; i < Grid.transform.childCount; i++)
            {
                Node.Add(Grid.transform.GetChild(i).gameObject);
            }
        }
        for (int i = 0; i < Node.Count; i++)
        {
            DestroyImmediate(Node[i]);
        }
    }

    void Awake()
    {
        Instance = this;        
    }

    void Start()
    {
        battleData = Battle.battleData;
        //头像
        string icon = XmlData.roleTemplate[NetData.player.oc].icon;
        LBTool.SetIcon(Ava, icon);
        Ava.MakePixelPerfect();
        Ava.transform.localScale = new Vector3(112.0f, 112.0f, 1.0f);
    }

    void Update()
    {

    }

    void LateUpdate()
    {

    }

	//重置按钮数据
	//从服务端服务端拿到BattleData和NetData之后重置
    public void ResetData()
    {
        Clear();
        List<StateData.pBag> bag = Battle.battleData.bag;
        for (int i = 0; i < bag.Count; i++)
        {
            int id = bag[i].itemid;
            if (XmlData.itemTemplate.ContainsKey(id))
            {
                string icon = XmlData.itemTemplate[id].icon;
                string name = LBTool.GetLanguage(XmlData.itemTemplate[id].name);
                string DesName = LBTool.GetLanguage(XmlData.itemTemplate[id].description);
                string DesCost = null;
                DesCost = LBTool.GetLanguage(-92234) + " " + bag[i].count;

                GameObject go = Instantiate(Cell) as GameObject;
                if (go != null)
                {
                    // Named by bag index i, not item id; entries skipped for a missing template
                    // leave gaps, e.g. cells 0 and 2 when entry 1 is unknown.
                    go.name = string.Empty + i;
                    NewBattlePanel_RoleItemCell RoleItemCell = go.gameObject.GetComponent<NewBattlePanel_RoleItemCell>();
                    if (RoleItemCell != null)
                    {
                        RoleItemCell.Reset();
                        // These cells are not added to Node; Clear finds them as grid children
                        // instead.
                        go.transform.parent = Grid.transform;
                        go.transform.localScale = Vector3.one;
                        // A z of -10 differs from the skill lists, which place their cells at
                        // zero.
                        go.transform.localPosition = new Vector3(0, 0, -10);
                    }
                }
            }
        }
        // repositionNow lays the grid out on its next update rather than at once, as the skill
        // lists do.
        Grid.repositionNow = true;      
        ScrollPanel.currentMomentum = Vector3.zero;
        ScrollPanel.Press(false);
    }

    public void SetDetailGroup(int i)
    {
        if (i == NowFocusID)
        {
            return;
        }
        NowFocusID = i;
        // i is a bag index; an index past the bag or an item without a template leaves the labels
        // as they were.
        if (i < Battle.battleData.bag.Count)
        {
            int id = Battle.battleData.bag[i].itemid;
            if (XmlData.itemTemplate.ContainsKey(id))
            {
                string name = LBTool.GetLanguage(XmlData.itemTemplate[id].name);
                string DesName = LBTool.GetLanguage(XmlData.itemTemplate[id].description);
                string DesCost = null;
                // The cost line is the text GetLanguage returns for -92234, a space, then the
                // stack count, so a stack of 3 ends in " 3".
                DesCost = LBTool.GetLanguage(-92234)
                                        + " " + Battle.battleData.bag[i].count;
                Title.text = name;
                Cost.text = DesCost;
                Describe.text = DesName;
            }
        }
       

    }

}
