/*
 * Builds the scrolling list of the current pet's active skills and shows the pet's avatar when a
 * skill comes into focus. SetShow(true) activates the panel and runs Init, which calls ResetData:
 * Clear removes every old cell, then one copy of Cell is made per active skill and named by its
 * skill id. Each cell's Update then calls SetDetailGroup through the static Instance set in Awake.
 */
using System.Collections.Generic;
using UnityEngine;
using Wnd_Interface;

public class NewBattlePanel_PetSkillGroup : MonoBehaviour
{
    public static NewBattlePanel_PetSkillGroup Instance;
    public static BattleData battleData;

    public float CloseTime;
	//式神头像
	public UISprite				Ava;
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
        // Acts only on a real change, so Init runs once per opening, after activation, and Clear
        // runs before deactivation.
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
        // Children still under the grid are gathered too and destroyed, so the grid is emptied
        // even of objects that were never tracked in Node.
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
    }

    void Update()
    {

    }

    void LateUpdate()
    {

    }

	//刷新按钮技能cell
    public void ResetData()
    {
        //清除现有的
        Clear();
        // The pet is the fighter at petSite; its id must be a key of NetData.MD or no cell is
        // built.
        int i = Battle.battleData.fighters[Battle.battleData.petSite].id;
        int mid = Battle.battleData.fighters[Battle.battleData.petSite].rid;
        if (NetData.MD.ContainsKey(i))
        {
            foreach (MonsterData.skillPart part in NetData.MD[i].skill.Values)
            {
                // Skills missing from the template or not marked isActive get no cell.
                if (XmlData.skillTemplate.ContainsKey(part.id) && XmlData.skillTemplate[part.id].isActive)
                {
                    GameObject go = Instantiate(Cell) as GameObject;
                    // The name carries the skill id, which the cell's Reset and the click control
                    // parse back, so it must be set before Reset.
                    go.name = string.Empty + part.id;
                    go.GetComponent<NewBattlePanel_PetSkillCell>().Reset();
                    go.transform.parent = Grid.transform;
                    go.transform.localScale = Vector3.one;
                    go.transform.localPosition = Vector3.zero;
                    Node.Add(go);
                }
            }
        }
        // Reposition lays the cells out at once; zeroing momentum and releasing the press stop any
        // drag carried over from the last list.
        Grid.Reposition();
        ScrollPanel.currentMomentum = Vector3.zero;
        ScrollPanel.Press(false);
    }

    public void SetDetailGroup(int i)
    {
        // Focused cells call this every frame, so an unchanged id returns early and the avatar is
        // not reloaded.
        if (i == NowFocusID)
        {
            return;
        }
        NowFocusID = i;
        int nid = Battle.battleData.fighters[Battle.battleData.petSite].id;
        int mid = Battle.battleData.fighters[Battle.battleData.petSite].rid;
        if (NetData.MD.ContainsKey(nid))
        {
            // The avatar is keyed by the fighter's rid in monsterTemplate, though the guard tests
            // its id in NetData.MD.
            LBTool.SetIcon(Ava, XmlData.monsterTemplate[mid].icon);
            Ava.MakePixelPerfect();
            Ava.transform.localScale = new Vector3(100.0f, 100.0f, 1.0f);
        }
    }
}
