/*
 * Manages a pet's skill page: four equipped-skill slots, which are keys 5 to 8 of the pet's skill
 * dictionary, a detail area for the selected slot, and a grid of skill books taken from the
 * player's bag. Selecting a slot stores its skill id, level and position in targetSkillID,
 * targetSkillLv and targetSkillPosition, which ButtonUpdate and ButtonDelete later send to the
 * server. Books in the grid count as chosen while their focus object is active, and ButtonUpdate
 * gathers every chosen book. Package events rebuild the book grid, and pet-skill events re-read
 * the slots and the selected slot while the panel is shown.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameUIPet_Skill : MonoBehaviour
{
    private static GameUIPet_Skill mInstance = null;

    //已装备技能列表
    public PetSkill[] haveSkillList;
    [HideInInspector]
    public byte targetSkillLv = 0;
    /// <summary>
    /// Stays -1 until a slot is chosen; afterwards it holds the skill dictionary key of that slot,
    /// 5 to 8.
    /// </summary>
    [HideInInspector]
    public int targetSkillPosition = -1;
    public MyPetSkill targetSkill;
    public UILabel targetSkillLvLabel;
    public UISprite targetSkillSprite;
    public UILabel title;
    public UILabel content;
    public UISlider expSlider;
    public UILabel exp;
    public ImageButton buttonUpdate;
    public ImageButton buttonDelete;
    //橱窗技能书
    public GameObject one;
    public GameObject grid;
    [HideInInspector]
    public List<GameObject> objList = new List<GameObject>();

    [HideInInspector]
    public int targetSkillID = -1;
    public static GameUIPet_Skill Instance { get { return mInstance; } }

    void Awake()
    {
        mInstance = this;
        UIManager.AddEvent(UIManager.UIEvent.Refresh_PackageInfo, Refresh_PackageInfo_Event);
        UIManager.AddEvent(UIManager.UIEvent.Pet_RefreshPetSkill, Pet_RefreshPetSkill_Event);
    }
    void Start()
    {
    }
    public void SetShow(bool bValue)
    {
        if (bValue)
        {
            Init();
        }
        gameObject.SetActive(bValue);
    }
    public bool GetShow()
    {
        return gameObject.activeSelf;
    }

    /// <summary>
    /// 已装备技能选择响应方法
    /// </summary>
    public void ButtonChooseMySkill(int skillID,byte skillLv,int index)
    {
        // Every slot highlight is cleared first, and the book selection is cleared last, so no
        // book stays chosen when the slot changes.
        CloseMySkillList();
        targetSkillID = skillID;
        targetSkillLv = skillLv;
        targetSkillPosition = index;
        ShowSkill(skillID, skillLv, index);
        CloseSkillList();
    }
    /// <summary>
    /// 关闭已装备技能列表
    /// </summary>
    public void CloseMySkillList()
    {
        foreach (PetSkill p in haveSkillList)
        {
            p.focus.SetActive(false);
        }
    }
    /// <summary>
    /// 显示技能说明
    /// </summary>
    public void ShowChooseMySkill()
    {
        if (targetSkillID != -1 && targetSkillID != 0)
        {
            title.text = "技能说明";
            XmlData.s_skillTemplate skillTemplate = XmlData.skillTemplate[targetSkillID];
            // Descriptions are stored per level starting at index 0, so a level 1 skill reads
            // describe[0].
            content.text = LBTool.GetLanguage(skillTemplate.describe[targetSkillLv - 1]);
        }
        else
        {
            title.text = "操作说明";
            content.text = "点击下方按钮学习技能";
        }
    }
    /// <summary>
    /// 关闭下方技能列表
    /// </summary>
    public void CloseSkillList()
    {
        foreach (GameObject obj in objList)
        {
            obj.GetComponent<PetSkill>().focus.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 显示已装备技能
    /// </summary>
    /// <param name="skillID"></param>
    /// <param name="skillLv"></param>
    /// <param name="index"></param>
    public void ShowSkill(int skillID, int skillLv, int index)
    {
        // Three cases: -1 clears the area and disables both buttons, 0 offers learning into an
        // empty slot, and a skill id offers upgrading or removal.
        if (skillID != -1)
        {
            targetSkill.Init(skillID, skillLv);
            title.text = "操作说明";
            buttonUpdate.isEnabled = true;
            if (skillID != 0)
            {
                targetSkillLvLabel.text = skillLv.ToString();
                targetSkillSprite.gameObject.SetActive(true);
                content.text = "请选择右侧技能书升级";

                MonsterData m = GameUIPetPanel.Instance.targetData;
                // index is the slot key, 5 to 8, and the experience bar reads the pet's stored
                // skill data for that key rather than the skillLv argument.
                MonsterData.skillPart part = m.skill[(byte)index];
                XmlData.s_skillTemplate st = XmlData.skillTemplate[part.id];
                // levelexp holds the experience needed at each level, indexed by the current
                // level; with 5 entries a level 5 skill counts as maxed, and level 2 with 40
                // experience against levelexp[2] = 100 gives a slider of 0.4.
                if (part.lv >= st.levelexp.Count)
                {
                    expSlider.sliderValue = 0f;
                    exp.text = "已满级";
                }
                else
                {
                    // A zero in the table would make the ratio a division by zero, so the bar is
                    // set to 0 and the skill id is logged instead.
                    if (st.levelexp[part.lv] == 0)
                    {
                        expSlider.sliderValue = 0f;
                        Debug.Log("技能表 技能ID=" + skillID + ",技能经验=" + 0);
                    }
                    else
                    {
                        expSlider.sliderValue = (float)part.exp / (float)st.levelexp[part.lv];
                    }
                    exp.text = part.exp + "/" + st.levelexp[part.lv];
                }
                buttonUpdate.name.text = "升级";
                buttonDelete.isEnabled = true;
            }
            else
            {
                targetSkillLvLabel.text = string.Empty;
                targetSkillSprite.gameObject.SetActive(false);
                content.text = "请选择右侧技能书学习";
                expSlider.sliderValue = 0f;
                exp.text = string.Empty;
                buttonUpdate.name.text = "学习";
                buttonDelete.isEnabled = false;
            }
        }
        else
        {
            targetSkill.Init(0, 0);
            targetSkillLvLabel.text = string.Empty;
            targetSkillSprite.gameObject.SetActive(false);
            content.text = string.Empty;
            expSlider.sliderValue = 0;
            exp.text = string.Empty;
            buttonUpdate.isEnabled = false;
            buttonUpdate.name.text = "学习";
            buttonDelete.isEnabled = false;
        }
    }
    /// <summary>
    /// 初始化
    /// </summary>
    public void Init()
    {
        // Order matters: the slots are filled before the first one is chosen, which sets the
        // target fields, and the book grid is rebuilt before its selection is cleared.
        RefreshMySkill();
        haveSkillList[0].ButtonChooseMySkill();
        RefreshSkillList();
        CloseSkillList();
    }
    /// <summary>
    /// 刷新已装备技能
    /// </summary>
    public void RefreshMySkill()
    {
        MonsterData monsterData = GameUIPetPanel.Instance.targetData;
        if (monsterData == null)
        {
            // With no pet selected, all four slots are shown empty but still carry their keys 5 to
            // 8.
            for (int i = 0; i < 4; i++)
            {
                haveSkillList[i].Init(0, 0, i + 5, 0);
            }
        }
        else
        {
            for (int i = 0; i < 4; i++)
            {
                // Slot i maps to dictionary key i + 5, so haveSkillList[0] shows key 5.
                if (monsterData.skill.ContainsKey((byte)(i + 5)))
                {
                    MonsterData.skillPart t = monsterData.skill[(byte)(i + 5)];
                    haveSkillList[i].Init(t.id, t.lv, i + 5, 0);
                }
                else
                {
                    haveSkillList[i].Init(0, 0, i + 5, 0);
                }
            }
        }
    }
    void RefreshSkillList()
    {
        // Books are keyed by their bag entry fid, with the item id as value, so two stacks of the
        // same book appear as two cards.
        Dictionary<int, int> items = new Dictionary<int, int>();
        foreach (StateData.pBag t in NetData.player.bag.Values)
        {
            XmlData.s_itemTemplate st = XmlData.itemTemplate[t.itemid];
            if (st.typeB == StateData.Item_Btype.PetSkillBox)
            {
                items.Add(t.fid, t.itemid);
            }
        }
        // Existing cards are reused in order and new ones are created only when there are more
        // books than cards; with 3 books and 5 cards, cards 3 and 4 are hidden by the loop below.
        int index = 0;
        foreach (KeyValuePair<int, int> kv in items)
        {
            GameObject d = null;
            if (index < objList.Count)
            {
                d = objList[index];
            }
            else
            {
                GameObject obj = Instantiate(one) as GameObject;
                obj.name = index.ToString();
                obj.transform.parent = grid.transform;
                obj.transform.localPosition = Vector3.zero;
                obj.transform.localScale = Vector3.one;
                d = obj;
                objList.Add(obj);
            }
            d.SetActive(true);
            XmlData.s_itemTemplate st = XmlData.itemTemplate[kv.Value];
            d.GetComponent<PetSkill>().Init(st.skill.Key, st.skill.Value, kv.Value, kv.Key);
            index++;
        }
        // New cards start at the grid origin, so the grid is told to lay its children out again.
        grid.GetComponent<UIGrid>().repositionNow = true;
        for (int i = items.Count; i < objList.Count; i++)
        {
            objList[i].SetActive(false);
        }
    }

    /// <summary>
    /// 简便响应
    /// </summary>
    public void ButtonUpdate()
    {
        Dictionary<int, int> skill = new Dictionary<int, int>();
        //item id,skill id
        foreach (GameObject obj in objList)
        {
            PetSkill ps = obj.GetComponent<PetSkill>();
            if (ps.focus.activeSelf)
            {
                skill.Add(ps.id, ps.skillID);
            }
        }
        //提示选择专长书
        if (skill.Count == 0)
        {
            LBTool.ShowHeadInfo("请选择右侧技能书", false);
            return;
        }
        //提示先选择宠物
        if (GameUIPetPanel.Instance.targetData == null)
        {
            LBTool.ShowHeadInfo("请先选择一个宠物", false);
            return;
        }
        //已经满级 or 已装备该技能
        if (targetSkillID != 0)
        {
            // A slot that already holds a skill can be upgraded with any number of books until its
            // level reaches the length of levelexp.
            XmlData.s_skillTemplate skillTemplate = XmlData.skillTemplate[targetSkillID];
            if (targetSkillLv >= skillTemplate.levelexp.Count)
            {
                LBTool.ShowHeadInfo("该技能已满级", false);
                return;
            }
        }
        else
        {
            // An empty slot accepts exactly one book, and only if no slot of the pet already holds
            // that book's skill.
            if (skill.Count > 1)
            {
                LBTool.ShowHeadInfo("无法同时学习多个技能", false);
                return;
            }
            foreach (KeyValuePair<int, int> kv in skill)
            {
                int skillID = kv.Value;
                foreach (MonsterData.skillPart part in GameUIPetPanel.Instance.targetData.skill.Values)
                {
                    if (part.id == skillID)
                    {
                        LBTool.ShowHeadInfo("该技能已学习", false);
                        return;
                    }
                }
                break;
            }
        }
        // Only the dictionary keys, the ps.id values of the chosen books, are sent, together with
        // the pet id and the selected slot position.
        List<int> list = new List<int>();
        foreach (KeyValuePair<int, int> kv in skill)
        {
            list.Add(kv.Key);
        }
        NetWorkManager.Send_Pet_SkillLearn(GameUIPetPanel.Instance.petID, (byte)targetSkillPosition, list);
        CloseSkillList();
    }
    /// <summary>
    /// 简便响应
    /// </summary>
    public void ButtonDelete()
    {
        // Removes the skill in the selected slot; ShowSkill enables this button only for a slot
        // that holds a skill.
        NetWorkManager.Send_Pet_SkillPick(GameUIPetPanel.Instance.petID, (byte)targetSkillPosition);
        CloseSkillList();
    }
    void Refresh_PackageInfo_Event(Message msg)
    {
        if (GameUIPet_Skill.Instance == null || !GetShow())
        {
            return;
        }
        RefreshSkillList();
    }
    void Pet_RefreshPetSkill_Event(Message msg)
    {
        if (GameUIPet_Skill.Instance == null || !GetShow())
        {
            return;
        }
        RefreshMySkill();
        // After a server skill update the selected slot is read again, so a learned, upgraded or
        // removed skill shows correctly; a key that is now missing resets the target to 0, the
        // empty slot.
        if (GameUIPetPanel.Instance.targetData.skill.ContainsKey((byte)targetSkillPosition))
        {
            MonsterData.skillPart part = GameUIPetPanel.Instance.targetData.skill[(byte)targetSkillPosition];
            targetSkillID = part.id;
            targetSkillLv = part.lv;
        }
        else
        {
            targetSkillID = 0;
            targetSkillLv = 0;
        }
        ShowSkill(targetSkillID, targetSkillLv, targetSkillPosition);
        CloseSkillList();
    }
}
