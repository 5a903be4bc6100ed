/*
 * Builds the player's active skill list and fills the detail labels for the focused skill.
 * SetShow(true) activates the panel and runs Init, which calls ResetData: Clear removes old cells,
 * then one Cell copy is made per active, templated skill the player knows, named by skill id. Each
 * cell's Update calls SetDetailGroup through the static Instance. SetDetailGroup fills the title,
 * cost and description for that id when it differs from the last one.
 */
using System.Collections.Generic;
using UnityEngine;
using Wnd_Interface;

public class NewBattlePanel_RoleSkillGroup : MonoBehaviour
{
    public static NewBattlePanel_RoleSkillGroup Instance;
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

    public void Init()
    {
        battleData = Battle.battleData;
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
        // The avatar is set once in Start from the role template keyed by NetData.player.oc, and
        // scaled to 112 by 112 after MakePixelPerfect.
        string icon = XmlData.roleTemplate[NetData.player.oc].icon;
        LBTool.SetIcon(Ava, icon);
        //图片归一化大小
        Ava.MakePixelPerfect();
        Ava.transform.localScale = new Vector3(112.0f, 112.0f, 1.0f);
    }

    void Update()
    {

    }

    void LateUpdate()
    {

    }

    public void ResetData()
    {
        //清除现有的
        Clear();
        foreach (int id in NetData.player.skill.Keys)
        {
            // Stored levels count from 1 while describe and cost are indexed from 0, so level 3
            // reads entry 2; a level must be at least 1 and within both arrays.
            int lv = NetData.player.skill[id] - 1;
            if (XmlData.skillTemplate.ContainsKey(id))
            {                
                if (XmlData.skillTemplate[id].isActive)
                {
                    string icon = XmlData.skillTemplate[id].icon;
                    string name = LBTool.GetLanguage(XmlData.skillTemplate[id].name[0]);
                    string describe = LBTool.GetLanguage(XmlData.skillTemplate[id].describe[lv]);
                    string cost = null;
                    // The cost text is what GetLanguage returns for -92231, then the cost for this
                    // level and HP or MP, e.g. a cost of 30 ends in "30MP"; any other cost type
                    // leaves it null.
                    if (XmlData.skillTemplate[id].costType == Battle.hurtType.HP)
                    {
                        cost = LBTool.GetLanguage(-92231)
                            + XmlData.skillTemplate[id].cost[lv]
                            + "HP";
                    }
                    else if (XmlData.skillTemplate[id].costType == Battle.hurtType.MP)
                    {
                        cost = LBTool.GetLanguage(-92231)
                            + XmlData.skillTemplate[id].cost[lv]
                            + "MP";
                    }
                    GameObject go = Instantiate(Cell) as GameObject;
                    if (go != null)
                    {
                        // The name carries the skill id, which the cell's Reset and the click
                        // control parse back.
                        go.name = string.Empty + id;
                        NewBattlePanel_RoleSkillCell RoleSkillCell = go.gameObject.GetComponent<NewBattlePanel_RoleSkillCell>();
                        if (RoleSkillCell != null)
                        {
                            RoleSkillCell.Reset();
                            go.transform.parent = Grid.transform;
                            go.transform.localScale = Vector3.one;
                            go.transform.localPosition = Vector3.zero;
                            // Tracked in Node so the next Clear destroys it.
                            Node.Add(go);
                        }
                    }
                }
            }
        }
        // Reposition lays the cells out at once; zeroing momentum and releasing the press stop any
        // drag left over from the previous list.
        Grid.Reposition();
        ScrollPanel.currentMomentum = Vector3.zero;
        ScrollPanel.Press(false);
    }

    public void SetDetailGroup(int i)
    {
        // Focused cells call this every frame, so an unchanged id returns at once and the labels
        // are not rebuilt.
        if (i == NowFocusID)
        {
            return;
        }
        NowFocusID = i;
        // The labels change only when the skill is known to the player, templated and active;
        // otherwise they keep the previous skill's text.
        if (NetData.player.skill.ContainsKey(i))
        {
            
            int lv = NetData.player.skill[i] - 1;
            if (XmlData.skillTemplate.ContainsKey(i))
            {                
                if (XmlData.skillTemplate[i].isActive)
                {
                    string name = LBTool.GetLanguage(XmlData.skillTemplate[i].name[0]);
                    string describe = LBTool.GetLanguage(XmlData.skillTemplate[i].describe[lv]); ;
                    string cost = null;
                    if (XmlData.skillTemplate[i].costType == Battle.hurtType.HP)
                    {
                        cost = LBTool.GetLanguage(-92231)
                            + XmlData.skillTemplate[i].cost[lv]
                            + "HP";
                    }
                    else if (XmlData.skillTemplate[i].costType == Battle.hurtType.MP)
                    {
                        cost = LBTool.GetLanguage(-92231)
                            + XmlData.skillTemplate[i].cost[lv]
                            + "MP";
                    }
                    Title.text = name;
                    // Cost is null when the cost type is neither HP nor MP.
                    Cost.text = cost;
                    Describe.text = describe;
                }

            }

        }


    }
}
