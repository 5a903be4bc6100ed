/*
 * Builds the skill panel of the role info screen. RoleInfo_SkillGroup walks the player's
 * occupation chain from its root to the current occupation and parses each occupation's skillTree
 * text into columns of skill ids. It then creates one RoleInfo_SkillListCell per occupation, and
 * each of those creates one RoleInfo_SkillCell per column. Clicking a skill cell stores its id as
 * FocusId on the group singleton, which refreshes the learn buttons and the detail labels.
 * RoleInfo_TitleLabelControl switches between the panel's four tabs and highlights the active tab
 * label.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 武功一级图标对象
/// </summary>
public class RoleInfo_SkillCell : MonoBehaviour
{
    /// <summary>
    /// Holds the skill id shown by this cell, so that OnClick can report it to the group as the new
    /// focus.
    /// </summary>
    int id;
    public UICheckbox IconCheckBox;
    public UICheckbox NameCheckBox;
    public UISprite Icon;
    public UILabel Name;
    public UILabel Lv;
    XmlData.s_skillTemplate pData;

    public void Refresh(int Id)
    {
        id = Id; 
        if (!XmlData.skillTemplate.ContainsKey(id))
        {
            Debug.Log("Skill Id Error" + id);
        }

        pData = XmlData.skillTemplate[id];

        Icon.spriteName = pData.icon;

        IconCheckBox.isChecked = false;
        NameCheckBox.isChecked = false;

        if (NetData.player.skill.ContainsKey(id))
        {
            int level = NetData.player.skill[id];
            Lv.text = "Lv." + level;
            // The name list is indexed by level minus one, so a level 1 skill reads name[0].
            Name.text = LBTool.GetLanguage(pData.name[level - 1]);

            // The shorter of the cost and describe lists sets the cap. For example, with 6 cost
            // entries and 6 describe entries, any level of 5 or more shows Lv.Max. ResetButton and
            // ResetDetail use the same test, so all three agree on when a skill is maxed.
            if (level >= XmlData.skillTemplate[id].cost.Count - 1 || level >= XmlData.skillTemplate[id].describe.Count - 1)
            {
                Lv.text = "Lv.Max";
            }
        }
        else
        {
            Name.text = string.Empty;
            // Unowned skills get a hidden level label, a blacked-out icon and a grey name. The
            // owned branch never restores these, which works because cells are always freshly
            // instantiated before Refresh.
            Lv.gameObject.SetActive(false);
            Icon.color = new Color(0, 0, 0, 1);
            Name.color = new Color(0.5f, 0.5f, 0.5f, 1);
        }

        // After the group rebuilds its lists, the cell matching the stored focus clicks itself, so
        // the selection is checked again.
        if (id == RoleInfo_SkillGroup.Instance.FocusId)
        {
            OnClick();
        }
    }

    /// <summary>
    /// The group first clears every checkbox under its grid, and only then are this cell's two
    /// boxes checked. In the reverse order this cell would be unchecked too. ResetFocus also
    /// updates the buttons and the detail panel for this id.
    /// </summary>
    public void OnClick()
    {
        RoleInfo_SkillGroup.Instance.ResetFocus(id);
        RoleInfo_SkillGroup.Instance.ResetCheckBox();
        IconCheckBox.isChecked = true;
        NameCheckBox.isChecked = true;
    }
}
/// <summary>
/// 武功系統
/// </summary>
public class RoleInfo_SkillGroup : MonoBehaviour
{
	private void Awake()
	{
		// Cells reach the group through this static field, so this Awake must run before any skill
		// cell refreshes or is clicked.
		Instance = this;
	}

    public static RoleInfo_SkillGroup Instance;

    /// <summary>
    /// When the occupation chain is shorter than this, Refresh adds a big point and a readme cell
    /// about the transfer quest; otherwise it adds only a small point.
    /// </summary>
    public static int MaxOcLevel = 2;
    public static int MaxSkillLevel = 13;

    public StateData.ocType oc;

    public List<StateData.ocType> ocList;
    /// <summary>
    /// For each occupation in ocList, this holds a list of columns. Each column lists that column's
    /// skill id from every tier row of the skillTree text.
    /// </summary>
    public List<List<List<int>>> SkillList;

    //---------------1
    public GameObject ListSkillCell;
    //---------------2
    public GameObject ListReadmeCell;
    //---------------3
    public GameObject SkillCell;
    //---------------4
    public GameObject BigPoint;
    //---------------5
    public GameObject SmallPoint;
    //---------------6
    public UIPanel ScrollPanel;
    //---------------7
    public UIGrid Grid;


    //---------------8
    public UILabel BigPointTip;

    /// <summary>
    /// A value of zero or less means nothing is selected: the buttons are disabled and the detail
    /// labels are blanked. The value is kept across Refresh so the selection is restored.
    /// </summary>
    public int FocusId = 0;

    public ImageButton QuickLearnBut;
    public ImageButton LearnBut;

    public UILabel QuickLearnText;
    public UILabel LearnText;
    //---------------9
    public UILabel SkillName;
    public UILabel SkillLvTitle;
    public UILabel SkillLv;
    public UILabel SkillTypeTitle;
    public UILabel SkillType;
    public UILabel SkillCostTitle;
    public UILabel SkillCost;
    public UILabel RequireTitle;
    public UILabel RequireLvTitle;
    public UILabel RequireLv;
    public UILabel RequireGoldTitle;
    public UILabel RequireGold;
    public UILabel RequireExpTitle;
    public UILabel RequireExp;
    public UILabel NowLvDetailTitle;
    public UILabel NowLvDetail;
    public UILabel NextLvDetailTitle;
    public UILabel NextLvDetail;

    public ImageButton AutoWalkBut;


    /// <summary>
    /// Acts only on a change of state. Showing activates the object and then rebuilds everything.
    /// Hiding destroys the built children before deactivating. Calling it with the current state
    /// does nothing.
    /// </summary>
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
        return gameObject.activeSelf;
    }

    public void Open()
    {
        SetShow(true);
    }

    public void Close()
    {
        SetShow(false);
    }

    public void Init()
    {
        Refresh();
    }

    public void Clear()
    {
        // Grid children are collected first and destroyed afterwards, because destroying while
        // indexing by childCount would shift the remaining children and skip some.
        List<Transform> trans = new List<Transform>();
        if (Grid.transform.childCount > 0)
        {
            for (int i = 0; i < Grid.transform.childCount; i++)
            {
                trans.Add(Grid.transform.GetChild (i));
            }
            
            for (int i = 0; i < trans.Count; i++)
            {
                DestroyImmediate(trans[i].gameObject);
            }

            trans.Clear();
        }

        // Removes the point markers that Refresh places directly on ScrollPanel, keeping only the
        // child whose name equals the grid's.
        for (int i = 0; i < ScrollPanel.transform.childCount; i++)
        {
            Transform tran = ScrollPanel.transform.GetChild(i);
            if (!tran.gameObject.name.Equals(Grid.gameObject.name))
            {
                trans.Add(tran);
            }
        }

        for (int i = 0; i < trans.Count; i++)
        {
            // DestroyImmediate removes the children at once, so a Refresh in the same frame does
            // not lay out or count stale objects.
            DestroyImmediate(trans[i].gameObject);
        }

        trans.Clear();
    }


    // Use this for initialization
	void Start()
	{
        // Caption labels are filled once from the language table using fixed text ids.
        BigPointTip.text = LBTool.GetLanguage(-92400);

        QuickLearnText.text = LBTool.GetLanguage(-92405);
        LearnText.text = LBTool.GetLanguage(-92406);

        SkillLvTitle.text = LBTool.GetLanguage(-92407);
        SkillTypeTitle.text = LBTool.GetLanguage(-92408);
        SkillCostTitle.text = LBTool.GetLanguage(-92409);
        RequireTitle.text = LBTool.GetLanguage(-92411); 

        RequireLvTitle.text = LBTool.GetLanguage(-92413);
        RequireGoldTitle.text = LBTool.GetLanguage(-92414);
        RequireExpTitle.text = LBTool.GetLanguage(-92415);
        NowLvDetailTitle.text = LBTool.GetLanguage(-92416);
        NextLvDetailTitle.text = LBTool.GetLanguage(-92417);
    }
	
	// Update is called once per frame
	void Update()
	{
	
	}
	
	void LateUpdate()
	{
	
	}

    public void Refresh(Message msg = null)
    {
        // Every call rebuilds from scratch: it clears the old cells, then re-reads the player's
        // occupation and skills.
        Clear();

        oc = NetData.player.oc;
        // The list is ordered from the root ancestor to the current occupation, so the branch
        // cells appear in that order.
        ocList = GetParrentOcList(oc);
        SkillList = new List<List<List<int>>>(ocList.Count);
        for (int i = 0; i < ocList.Count; i++)
        {
            if (XmlData.roleTemplate.ContainsKey(ocList[i]))
            {
                // skillTree holds comma-separated tier rows, each a dash-separated list of skill
                // ids with one id per column. For example, "11-12,21-22,31-32,41-42" becomes the
                // columns [11,21,31,41] and [12,22,32,42]. A row count other than 4 is only
                // logged, and parsing goes on.
                string skillTreeText = XmlData.roleTemplate[ocList[i]].skillTree;
                string[] levelList = skillTreeText.Split(',');
                if (levelList.Length != 4)
                {
                    Debug.Log(ocList[i].ToString() + " Skill tree count Error: Count=" + levelList.Length);
                }

                string[] first = levelList[0].Split('-');
                List<List<int>> l = new List<List<int>>();
                int idCount = first.Length;
                for (int k = 0; k < first.Length; k++)
                {
                    List<int> list = new List<int>();
                    for (int j = 0; j < levelList.Length; j++)
                    {
                        string level = levelList[j];
                        string[] row = level.Split('-');
                        list.Add(int.Parse(row[k]));
                    }
                    l.Add(list);
                }

                SkillList.Add(l);
            }
        }

        for (int i = 0; i < ocList.Count; i++)
        {


            // Each branch cell is named by its index and parented under the grid, and it receives
            // its occupation and column lists.
            GameObject skillListCell = Instantiate(ListSkillCell) as GameObject;
            if (skillListCell != null)
            {
                skillListCell.name = "" + i;
                skillListCell.transform.parent = Grid.transform;
                skillListCell.transform.localScale = new Vector3(1, 1, 1);
                skillListCell.transform.localPosition = new Vector3(0, 0, 0);
                RoleInfo_SkillListCell skill = skillListCell.GetComponent<RoleInfo_SkillListCell>();
                if (skill != null)
                {
                    skill.Refresh(ocList[i], SkillList[i]);
                }
            }
        }

        // With MaxOcLevel at 2, a player with a single occupation gets the big point plus a readme
        // cell appended to the grid.
        if (ocList.Count < MaxOcLevel)
        {
            GameObject go = Instantiate(BigPoint) as GameObject;
            if (go != null)
            {
                go.transform.parent = ScrollPanel.transform;
                go.transform.localScale = Vector3.one;
                go.transform.localPosition = Vector3.zero;
            }
            go = Instantiate(ListReadmeCell) as GameObject;
            if (go != null)
            {
                RoleInfo_SkillListCell rCell = go.GetComponent<RoleInfo_SkillListCell>();
                if (rCell != null)
                {
                    rCell.SetReadme();
                }

                go.transform.parent = Grid.transform;
                go.transform.localScale = Vector3.one;
                go.transform.localPosition = Vector3.zero;
            }
        }
        else 
        {
            GameObject go = Instantiate(SmallPoint) as GameObject;
            if (go != null)
            {
                go.transform.parent = ScrollPanel.transform;
                go.transform.localScale = Vector3.one;
                go.transform.localPosition = Vector3.zero;
            }
        }

        // These calls reset the scroll view to its starting position and clip area. repositionNow
        // makes the grid lay out its new children.
        ScrollPanel.transform.localPosition = new Vector3(-616, -6, -10);
        ScrollPanel.clipRange = new Vector4(305, 10, 610, 490);
        Grid.transform.localPosition = new Vector3(0, 255, 0);
        Grid.repositionNow = true;

        // Re-applying the focus makes the buttons and detail labels match the freshly read skill
        // levels.
        ResetFocus(FocusId);
    }

    /// <summary>
    /// Follows the exoc links upward until NONE, then reverses the list. For example, if current C
    /// has exoc B and B has exoc NONE, the walk collects [C,B] and returns [B,C].
    /// </summary>
    private List<StateData.ocType> GetParrentOcList(StateData.ocType nowoc)
    {
        StateData.ocType oc = nowoc;
        List<StateData.ocType> ocList = new List<StateData.ocType>();
        ocList.Add(oc);
        while (true)
        {
            oc = GetParrentOc(oc);
            if (oc == StateData.ocType.NONE)
            {
                ocList.Reverse();
                return ocList;
            }
            else
            {
                ocList.Add(oc);
            }
        }
    }

    private StateData.ocType GetParrentOc(StateData.ocType nowoc)
    {
        // NONE maps to itself, which ends the walk in GetParrentOcList.
        if (nowoc == StateData.ocType.NONE) { return nowoc; }
        else { return XmlData.roleTemplate[nowoc].exoc; }
    }

    //------Other------------

    public void ResetFocus(int id)
    {
        // The new id is stored before the button and detail refresh, since both of them read
        // FocusId.
        FocusId = id;
        ResetButton();
        ResetDetail();
    }

    public void ResetCheckBox()
    {
        // Only checkboxes under this group's grid are cleared, which covers every skill cell in
        // every branch.
        UICheckbox[] cbs = Grid.gameObject.GetComponentsInChildren<UICheckbox>();
        if (cbs != null)
        {
            for (int i = 0; i < cbs.Length; i++)
            {
                cbs[i].isChecked = false;
            }
        }
    }

    public void ResetButton()
    {
        // Quick learn is disabled on every path. Learn is enabled for an unowned skill or an owned
        // skill below its cap.
        if (FocusId <= 0)
        {
            QuickLearnBut.isEnabled = false;
            LearnBut.isEnabled = false;
            return;
        }

        if (NetData.player.skill.ContainsKey(FocusId))
        {
            XmlData.s_skillTemplate temp = XmlData.skillTemplate[FocusId];
            byte nowLevel = NetData.player.skill[FocusId];

            if (nowLevel >= temp.cost.Count - 1 || nowLevel >= temp.describe.Count - 1)
            {
                QuickLearnBut.isEnabled = false;
                LearnBut.isEnabled = false;
            }
            else
            {
                QuickLearnBut.isEnabled = false;
                LearnBut.isEnabled = true;
            }
        }
        else
        {
            QuickLearnBut.isEnabled = false;
            LearnBut.isEnabled = true;
        }
    }

    public void Send_LearnSkill()
    {
        // An unowned skill counts as level 0, so the request asks for level 1. Otherwise it asks
        // for the current level plus one.
        byte skill = 0;
        if (NetData.player.skill.ContainsKey(FocusId))
        {
            skill = NetData.player.skill[FocusId];
        }
        skill++;
        NetWorkManager.Send_Player_LearnSkill(FocusId, skill);
    }

    public void ResetDetail()
    {
        if (FocusId <= 0)
        {
            SkillName.text = string.Empty;
            SkillLv.text = string.Empty;
            SkillType.text = string.Empty;
            SkillCost.text = string.Empty;

            RequireLv.text = string.Empty;
            RequireGold.text = string.Empty;
            RequireExp.text = string.Empty;

            NowLvDetail.text = string.Empty;
            NextLvDetail.text = string.Empty;
        }
        else 
        {
            XmlData.s_skillTemplate temp = XmlData.skillTemplate[FocusId];
            // For an unowned skill, the labels show the level 1 requirements and describe[1] as
            // the next-level text. describe[0] is never shown.
            if (!NetData.player.skill.ContainsKey(FocusId))
            {
                byte nextReqLv = 0;
                int nextReqGold = 0;
                int nextReqExp = 0;

                UIData.GetNextSkillInfo(FocusId, 1,
                    ref nextReqGold,
                    ref nextReqLv,
                    ref nextReqExp);

                SkillName.text = string.Empty;
                SkillLv.text = string.Empty+0;
                // The skill type maps to a text id of -50000 minus the type value. For example,
                // type 3 gives -50003.
                SkillType.text = LBTool.GetLanguage(-50000 - (byte)temp.type);

                SkillCost.text = string.Empty;

                // Each requirement is wrapped in a colour tag that the closing [-] ends: green
                // when the player meets it, red when not.
                RequireLv.text = (NetData.player.level >= nextReqLv ? "[0FFF0F]" : "[FF0f0f]") +"Lv."+ nextReqLv + "[-]";
                RequireGold.text = (LBTool.IsGoldEnough(nextReqGold) ? "[0FFF0F]" : "[FF0f0f]") + nextReqGold + "[-]";
                RequireExp.text = (NetData.player.exp >= nextReqExp ? "[0FFF0F]" : "[FF0f0f]") + nextReqExp + "[-]";

                NowLvDetail.text = string.Empty;
                NextLvDetail.text = LBTool.GetLanguage(temp.describe[1]);
            }
            else
            {
                byte level = NetData.player.skill[FocusId];

                // At the cap, the labels show the current level's name, cost and description. The
                // requirements are blanked, and the next-level text is replaced by a fixed
                // message.
                if (level >= temp.cost.Count - 1 || level >= temp.describe.Count - 1)
                {
                    SkillName.text = LBTool.GetLanguage(temp.name[level]);
                    SkillLv.text = string.Empty + level;
                    SkillType.text = LBTool.GetLanguage(-50000 - (byte)temp.type);
                    SkillCost.text = string.Empty + temp.cost[level];

                    RequireLv.text = string.Empty;
                    RequireGold.text = string.Empty;
                    RequireExp.text = string.Empty;

                    NowLvDetail.text = LBTool.GetLanguage(temp.describe[level]);
                    NextLvDetail.text = "[f7ffb4]" + LBTool.GetLanguage(-92412) + "[-]";
                }
                else 
                {
                    byte nextReqLv = 0;
                    int nextReqGold = 0;
                    int nextReqExp = 0;

                    // Below the cap, level + 1 is still a valid describe index because level is
                    // less than describe.Count - 1.
                    UIData.GetNextSkillInfo(FocusId, (byte)(level + 1),
                        ref nextReqGold,
                        ref nextReqLv,
                        ref nextReqExp);

                    SkillName.text = LBTool.GetLanguage(temp.name[level]);
                    SkillLv.text = string.Empty + level;
                    SkillType.text = LBTool.GetLanguage(-50000 - (byte)temp.type);
                    SkillCost.text = string.Empty + temp.cost[level];

                    RequireLv.text = (NetData.player.level >= nextReqLv ? "[0FFF0F]" : "[FF0f0f]") + "Lv." + nextReqLv + "[-]";
                    RequireGold.text = (LBTool.IsGoldEnough(nextReqGold) ? "[0FFF0F]" : "[FF0f0f]") + nextReqGold + "[-]";
                    RequireExp.text = (NetData.player.exp >= nextReqExp ? "[0FFF0F]" : "[FF0f0f]") + nextReqExp + "[-]";

                    NowLvDetail.text = LBTool.GetLanguage(temp.describe[level]);
                    NextLvDetail.text = LBTool.GetLanguage(temp.describe[level + 1]);
                }
            }
        }
    }


    /// <summary>
    /// 检测武功升级是否可
    /// </summary>
    /// <returns></returns>
    public StateData.CanDoMsgState CheckSkillAdvAvailable()
    {
        // The result starts as ConditionError and is returned as is when function 1 is not open.
        // The same skillTree parsing as Refresh visits every skill on the chain. Meeting a skill's
        // next-level player level requirement raises the result to UseError. Also having enough
        // exp and gold returns Enough at once.
        StateData.CanDoMsgState state = StateData.CanDoMsgState.ConditionError;
        if (!LBTool.IsFunctionOpen(1)) { return state; }

        StateData.ocType oc = NetData.player.oc;
        List<StateData.ocType> ocList = GetParrentOcList(oc);
        for (int i = 0; i < ocList.Count; i++)
        {
            if (XmlData.roleTemplate.ContainsKey(ocList[i]))
            {
                string skillTreeText = XmlData.roleTemplate[ocList[i]].skillTree;
                string[] levelList = skillTreeText.Split(',');
                if (levelList.Length != 4)
                {
                    Debug.Log(ocList[i].ToString() + " Skill tree count Error: Count=" + levelList.Length);
                }

                string[] first = levelList[0].Split('-');
                int idCount = first.Length;
                for (int k = 0; k < first.Length; k++)
                {
                    for (int j = 0; j < levelList.Length; j++)
                    {
                        string level = levelList[j];
                        string[] row = level.Split('-');
                        int skillId = int.Parse(row[k]);
                        byte nextReqLv = 0;
                        int nextReqGold = 0;
                        int nextReqExp = 0;

                        // An unowned skill is checked for learning level 1.
                        byte nowLevel;
                        if (NetData.player.skill.ContainsKey(skillId))
                        {
                            nowLevel = NetData.player.skill[skillId];
                        }
                        else
                        {
                            nowLevel = 0;
                        }

                        UIData.GetNextSkillInfo(skillId, (byte)(nowLevel + 1),
                            ref nextReqGold,
                            ref nextReqLv,
                            ref nextReqExp);

                        if (NetData.player.level >= nextReqLv)
                        {
                            state = StateData.CanDoMsgState.UseError;
                            if (NetData.player.exp >= nextReqExp && LBTool.IsGoldEnough(nextReqGold))
                            {
                                return StateData.CanDoMsgState.Enough;
                            }
                        } 
                    }
                }
            }
        }

        return state;
    }
}
/// <summary>
/// 武功分支
/// </summary>
public class RoleInfo_SkillListCell : MonoBehaviour
{
    /// <summary>
    /// SetReadme shows this quest's name and its starting NPC's name.
    /// </summary>
    public static int TransferQuestId = 159;

    StateData.ocType oc;

    public UISprite Flag;
    public UISprite ocIcon;
    public UISprite ocName;

    List<List<int>> SkillList;
    /// <summary>
    /// Holds one id per column: the skill that the matching skill cell shows.
    /// </summary>
    List<int> SkillIdList;

    public GameObject SkillCell;
    public UIGrid Grid;

    public UILabel Tip;
    public UIImageButton But;
    public UILabel ButText;

    /// <summary>
    /// For each column, the tier rows are scanned from the top, and the first skill the player owns
    /// is picked. If none is owned, the first row's id is used. For example, in column
    /// [11,21,31,41], owning only 31 shows 31, and owning none shows 11.
    /// </summary>
    public void Refresh(StateData.ocType toc, List<List<int>> l)
    {
        oc = toc;
        Flag.spriteName = LBTool.GetOCBannerSpriteName(oc);
        ocIcon.spriteName = LBTool.GetOCIconSpriteName(oc);
        ocName.spriteName = LBTool.GetOCNameSpriteName(oc);
        ocName.MakePixelPerfect();

        SkillList = l;
        SkillIdList = new List<int>();
        List<int> first = l[0];

        for (int i = 0; i < first.Count; i++)
        {
            int HadSkillLevelId = -1;
            for (int j = 0; j < l.Count; j++ )
            {
                List<int> row = l[j];
                if (NetData.player.skill.ContainsKey(row[i]))
                {
                    HadSkillLevelId = row[i];
                    SkillIdList.Add(HadSkillLevelId);
                    break;
                }
            }
            if (HadSkillLevelId == -1)
            {
                List<int> row = l[0];
                HadSkillLevelId = row[i];
                SkillIdList.Add(HadSkillLevelId);
            }           
        }

        for (int i = 0; i < first.Count; i++)
        {
            // Each cell is refreshed before it is parented. A focused cell's self-click therefore
            // clears the checkboxes already under the group grid but not its own.
            GameObject cell = Instantiate(SkillCell) as GameObject;

            if (cell != null)
            {
                cell.name = "" + i;
                RoleInfo_SkillCell c = cell.GetComponent<RoleInfo_SkillCell>();
                if (c != null)
                {
                    c.Refresh(SkillIdList[i]);
                }

                cell.transform.parent = Grid.transform;
                cell.transform.localPosition = Vector3.zero;
                cell.transform.localScale = Vector3.one;
            }
        }
        Grid.repositionNow = true;
    }

    /// <summary>
    /// Builds the transfer tip from a level 30 text, three language fragments, the quest's start
    /// NPC name in cyan, and the quest name on a new line.
    /// </summary>
    public void SetReadme()
    {
        ButText.text = LBTool.GetLanguage(-92404);

        string quterstr, begindesc, enddesc, npcstr;
        string targetstr = UIDataShare.GetTaskRealName(TransferQuestId);

        quterstr = LBTool.GetLanguage(-92401);
        begindesc = LBTool.GetLanguage(-92402);
        enddesc = LBTool.GetLanguage(-92403);
        npcstr = "[03fff5]" + LBTool.GetLanguage(XmlData.npcTemplate[XmlData.questTemplate[TransferQuestId].startNpc].name) + "[-]";

        Tip.text = "Lv." + 30 + quterstr + npcstr + begindesc + "\n" + targetstr + enddesc;
    }
}
public class RoleInfo_TitleLabelControl : MonoBehaviour
{
    /// <summary>
    /// On activation, all four title labels are first set to the inactive colour, and then the
    /// label on this object gets the highlight colour. TitleLabel must hold at least four entries.
    /// </summary>
    void OnActivate(bool b)
    {
        if (b)
        {
            for (int i = 0; i < 4; i++)
            {
                UILabel ul = RoleInfoPanel.Instance.TitleLabel[i].gameObject.GetComponentInChildren<UILabel>();
                if (ul != null)
                {
                    ul.color = new Color (0.47843137f,0.76862746f,0.67058825f,1);
                }
                if (this.gameObject == RoleInfoPanel.Instance.TitleLabel[i].gameObject && ul != null)
                {
                    ul.color = new Color(0.99607843f, 0.9843137f, 0.7137255f, 1);
                }
            }
        }
    }

    void OnClick()
    {
        // The object's name must be a number: 0 to 3 selects basic info, equipment, skill or the
        // temp tab. Any other number does nothing.
        int setstate = int.Parse(this.gameObject.name);

        if (setstate == 0)
        {
            RoleInfoPanel.Instance.ChangeState(RoleInfoPanel.eState.BasicInfo, RoleInfoPanel.eState.Ignore);
        }
        else if (setstate == 1)
        {
            RoleInfoPanel.Instance.ChangeState(RoleInfoPanel.eState.Equipment, RoleInfoPanel.eState.Ignore);
        }
        else if (setstate == 2)
        {
            RoleInfoPanel.Instance.ChangeState(RoleInfoPanel.eState.Skill, RoleInfoPanel.eState.Ignore);
        }
        else if (setstate == 3)
        {
            RoleInfoPanel.Instance.ChangeState(RoleInfoPanel.eState.temp, RoleInfoPanel.eState.Ignore);
        }

    }
}
