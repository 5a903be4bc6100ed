/*
 * Drives the life-skill panel, which has three tabs: compound recipes, the player's production or
 * forge skill, and the collection skill. SetShow and Open rebuild everything from the static
 * XmlData tables and NetData.player. RefreshList splits the recipes into a compound set and a
 * production set, each list builder groups its set by item category into cloned
 * ProductionItem_Content rows, and the Init_ methods fill the skill headers. The selected recipe
 * is held in target_One, which the quantity buttons, ButtonMake and the timed ProductionIng loop
 * all read and change. A production message with arg1 4 rebuilds the lists and reselects the
 * recipe that was selected before.
 */
using UnityEngine;
using System.Collections.Generic;
using s_productionItemTemp = XmlData.s_productionItemTemp;
using s_itemTemplate = XmlData.s_itemTemplate;
using s_liveSkillTemplate = XmlData.s_liveSkillTemplate;
using s_collectTemplate = XmlData.s_collectTemplate;
using liveSKillSubType = StateData.liveSKillSubType;
using Item_Ttype = StateData.Item_Ttype;
using pLiveSkill = StateData.pLiveSkill;
using gameType = StateData.gameType;
using TipsButtonType = StateData.TipsButtonType;

public class GameUIProduction : MonoBehaviour
{
    #region Parameters
    /// <summary>
    /// Set in Awake so other UI code can reach the panel through Instance.
    /// </summary>
    private static GameUIProduction mInstance;
    public static GameUIProduction Instance
    {
        get { return mInstance; }
    }

    /// <summary>
    /// Tab checkboxes. Indices 0, 1 and 2 lead through OnChoose0 to OnChoose2 into ChooseScreen's
    /// compound, production and collection screens.
    /// </summary>
    public UICheckbox[] checkList;

    public GameObject obj_NoStudy;

    public GameObject obj_Compound;
    public GameObject obj_Production;
    public GameObject obj_Collection;
    public GameObject obj_Ing;
    public GameObject obj_Forge;

    /// <summary>
    /// The recipe row currently selected. It is assigned outside this class, and the quantity
    /// buttons, ButtonMake and ProductionIng all act on it.
    /// </summary>
    [HideInInspector]
    public ProductionItem_One target_One;
    // Production
    public GameObject p_LeftTable;
    public GameObject p_LeftContent;
    public GameObject p_Root;
    /// <summary>
    /// Recipes for the player's current produce skill, keyed as in XmlData.productionItemTemp and
    /// refilled by RefreshList.
    /// </summary>
    private Dictionary<int, s_productionItemTemp> p_List = new Dictionary<int, s_productionItemTemp>();
    /// <summary>
    /// Rows currently instantiated under p_LeftTable, kept so the next rebuild can destroy them.
    /// </summary>
    private List<ProductionItem_Content> p_contentList = new List<ProductionItem_Content>();


    // Compound
    public GameObject c_LeftTable;
    public GameObject c_LeftContent;
    public GameObject c_Root;
    /// <summary>
    /// Recipes whose type byte is 0. They are shown on the compound tab whatever skill the player
    /// has learned.
    /// </summary>
    private Dictionary<int, s_productionItemTemp> c_List = new Dictionary<int, s_productionItemTemp>();
    private List<ProductionItem_Content> c_contentList = new List<ProductionItem_Content>();


    // Forge
    public GameObject f_LeftTable;
    public GameObject f_LeftContent;
    public GameObject f_Root;
    /// <summary>
    /// Rows instantiated under f_LeftTable. Unlike production and compound, forge has no recipe
    /// dictionary of its own, because RefreshList passes p_List in.
    /// </summary>
    private List<ProductionItem_Content> f_contentList = new List<ProductionItem_Content>();


    // Collection
    private float collect_curTime = 0f;
    private bool collect_curArrowsState = false;
    private float collect_nextTime = 0f;
    private bool collect_nextArrowsState = false;

    public UILabel collect_name;
    public UISprite collect_icon;
    public UILabel collect_WordLv;
    public UILabel collect_UpLv;
    public UILabel collect_NumLv;
    public UISprite collect_img;

    public GameObject collect_one;
    public GameObject collect_curGrid;
    public GameObject collect_nextGrid;

    public UISprite collect_curLeft;
    public UISprite collect_curRight;
    public UISprite collect_nextLeft;
    public UISprite collect_nextRight;

    [HideInInspector]
    public List<GameObject> collect_curList = new List<GameObject>();
    [HideInInspector]
    public List<GameObject> collect_nextList = new List<GameObject>();


    public UILabel production_name;
    public UISprite production_icon;
    public UILabel production_WordLv;
    public UILabel production_UpLv;
    public UILabel production_NumLv;
    public UISprite production_img;

    public UILabel forge_name;
    public UISprite forge_icon;
    public UILabel forge_WordLv;
    public UILabel forge_UpLv;
    public UILabel forge_NumLv;
    public UISprite forge_img;

    public UILabel goToLearn;

    public UISprite i_img;
    /// <summary>
    /// Time.time at which the current unit's 3-second progress cycle began.
    /// </summary>
    private float i_time;

    /// <summary>
    /// NPC used both for Init_NoStart's hint text and for ButtonGoToLearn's route.
    /// </summary>
    private int npcID = 22;
    #endregion


    #region System method
    /// <summary>
    /// Runs before Start deactivates the object, so the instance and both event handlers are
    /// registered even though the panel begins hidden.
    /// </summary>
    void Awake()
    {
        mInstance = this;
        UIManager.AddEvent(UIManager.UIEvent.Production, ColectEvent);
        UIManager.AddEvent(UIManager.UIEvent.Refresh_PackageInfo, ProductionEvent);
    }

    /// <summary>
    /// Hides the panel at startup. SetShow(false) skips all rebuilding.
    /// </summary>
    void Start()
    {
        SetShow(false);
    }
    #endregion


    #region Button event
    /// <summary>
    /// Showing rebuilds all lists and headers before activating the panel. It selects tab 0 only
    /// when that box is not already checked; otherwise the screens keep whatever ChooseScreen last
    /// set. If LBTool.checkFunctionOpenLevel(8) fails, it returns before SetActive, so the active
    /// state stays unchanged.
    /// </summary>
    public void SetShow(bool bValue)
    {
        if (bValue)
        {
            if (!LBTool.checkFunctionOpenLevel(8))
            {
                return;
            }

            RefreshList();
            Init_Collect();
            Init_Production();
            Init_NoStart();
            Init_Forge();
            if (!checkList[0].isChecked)
            {
                checkList[0].isChecked = true;
                OnChoose0(true);
            }
        }

        this.gameObject.SetActive(bValue);
    }

    /// <summary>
    /// Does the same rebuild as SetShow, then checks the tab given by type (0 compound, 1
    /// production, 2 collection). Any other type leaves the tabs as they are. A tab that is already
    /// checked is not chosen again, so its screen is not recomputed.
    /// </summary>
    public void Open(int type)
    {
        if (!LBTool.checkFunctionOpenLevel(8))
        {
            return;
        }

        RefreshList();
        Init_Collect();
        Init_Production();
        Init_NoStart();
        Init_Forge();
        if (type == 0)
        {
            if (!checkList[0].isChecked)
            {
                checkList[0].isChecked = true;
                OnChoose0(true);
            }
        }
        else if (type == 1)
        {
            if (!checkList[1].isChecked)
            {
                checkList[1].isChecked = true;
                OnChoose1(true);
            }
        }
        else if (type == 2)
        {
            if (!checkList[2].isChecked)
            {
                checkList[2].isChecked = true;
                OnChoose2(true);
            }
        }

        this.gameObject.SetActive(true);
    }

    public bool GetShow()
    {
        return this.gameObject.activeSelf;
    }

    public void ButtonExit()
    {
        SetShow(false);
    }

    /// <summary>
    /// Checkbox callbacks. Only the checked state acts, so unchecking a tab does nothing.
    /// </summary>
    private void OnChoose0(bool bValue)
    {
        if (bValue)
        {
            ChooseScreen(0);
        }
    }

    private void OnChoose1(bool bValue)
    {
        if (bValue)
        {
            ChooseScreen(1);
        }
    }

    private void OnChoose2(bool bValue)
    {
        if (bValue)
        {
            ChooseScreen(2);
        }
    }

    /// <summary>
    /// Hides every screen, including the progress overlay, then shows at most one. Example: index 1
    /// with a produce skill at level 2 of type shoe shows obj_Forge, while level 0 shows
    /// obj_NoStudy instead. An index outside 0 to 2 leaves everything hidden.
    /// </summary>
    private void ChooseScreen(int index)
    {
        obj_Ing.SetActive(false);

        obj_NoStudy.SetActive(false);

        obj_Production.SetActive(false);
        obj_Collection.SetActive(false);
        obj_Compound.SetActive(false);
        obj_Forge.SetActive(false);

        if (index == 0)
        {
            // Compound
            obj_Compound.SetActive(true);
        }
        else if (index == 1)
        {
            // Production
            if (NetData.player.produceSkill.level != 0)
            {
                // These four sub-types must match the forge test in RefreshList and ColectEvent,
                // or the screen shown and the list rebuilt will disagree.
                if (NetData.player.produceSkill.type == liveSKillSubType.forge
                    || NetData.player.produceSkill.type == liveSKillSubType.clothes
                    || NetData.player.produceSkill.type == liveSKillSubType.shoe
                    || NetData.player.produceSkill.type == liveSKillSubType.gem)
                {
                    // Forge
                    obj_Forge.SetActive(true);
                }
                else
                {
                    obj_Production.SetActive(true);
                }
            }
            else
            {
                obj_NoStudy.SetActive(true);
            }
        }
        else if (index == 2)
        {
            // Collection
            if (NetData.player.collectSkill.level != 0)
            {
                obj_Collection.SetActive(true);
            }
            else
            {
                obj_NoStudy.SetActive(true);
            }
        }
    }

    // ********************* Production *********************
    public void RefreshList()
    {
        // Rebuilds both recipe dictionaries from scratch. A type byte of 0 marks a compound
        // recipe; any other recipe is kept only when the player has learned a produce skill of
        // exactly that type. Example: a gem produce skill at level 3 keeps only the gem recipes
        // plus every type-0 recipe.
        p_List.Clear();
        c_List.Clear();
        foreach (KeyValuePair<int, s_productionItemTemp> kvp in XmlData.productionItemTemp)
        {
            if ((byte)kvp.Value.type == 0)
            {
                c_List.Add(kvp.Key, kvp.Value);
            }
            else
            {
                if (NetData.player.produceSkill.level != 0 && NetData.player.produceSkill.type == kvp.Value.type)
                {
                    p_List.Add(kvp.Key, kvp.Value);
                }
            }
        }

        // Empties the static focus list on ProductionItem_One before any new rows are created.
        ProductionItem_One.focusList.Clear();

        // With no matching recipes, neither the production list nor the forge list is rebuilt, so
        // their previous rows stay. The compound list below is always rebuilt, even when it is
        // empty.
        if (p_List.Count > 0)
        {
            if (NetData.player.produceSkill.type == liveSKillSubType.forge
                || NetData.player.produceSkill.type == liveSKillSubType.clothes
                || NetData.player.produceSkill.type == liveSKillSubType.shoe
                || NetData.player.produceSkill.type == liveSKillSubType.gem)
            {
                Init_ForgeList(p_List);
            }
            else
            {
                Init_ProductionList(p_List);
            }
        }
        Init_CompoundList(c_List);
    }
    /// <summary>
    /// Destroys the previous rows, groups the recipes by the typeT of the item each one outputs,
    /// and clones one p_LeftContent row per group. The rows are named 0, 1, 2 in enumeration order,
    /// and each receives its category and its sub-dictionary through Init.
    /// </summary>
    public void Init_ProductionList(Dictionary<int, s_productionItemTemp> itemList)
    {
        //删除历史列表，摧毁对应的子物体 
        foreach (ProductionItem_Content contentScript in p_contentList)
        {
            Destroy(contentScript.gameObject);
        }
        p_contentList.Clear();

        Dictionary<Item_Ttype, Dictionary<int, s_productionItemTemp>> typeTMap = new Dictionary<Item_Ttype, Dictionary<int, s_productionItemTemp>>();

        foreach (KeyValuePair<int, s_productionItemTemp> kvpTemp in itemList)
        {
            s_itemTemplate temp = XmlData.itemTemplate[kvpTemp.Value.outid];

            Item_Ttype typeT = temp.typeT;
            // Recipes whose output items share a typeT end up in one inner dictionary. For
            // example, two recipes producing items of the same typeT become two entries under a
            // single row.
            if (typeTMap.ContainsKey(typeT))
            {
                typeTMap[typeT].Add(kvpTemp.Key, kvpTemp.Value);
            }
            else
            {
                Dictionary<int, s_productionItemTemp> newTypeTMap = new Dictionary<int, s_productionItemTemp>();
                newTypeTMap.Add(kvpTemp.Key, kvpTemp.Value);
                typeTMap.Add(typeT, newTypeTMap);
            }
        }

        int index = 0;
        foreach (KeyValuePair<Item_Ttype, Dictionary<int, s_productionItemTemp>> kvpTypeT in typeTMap)
        {          
            GameObject CloneItems = Instantiate(p_LeftContent) as GameObject;
            CloneItems.name = index + "";
            // The parent is set before local position and scale are reset, so the clone sits at
            // the table origin with unit scale; the UITable then lays the rows out.
            CloneItems.transform.parent = p_LeftTable.transform;
            CloneItems.transform.localPosition = Vector3.zero;
            CloneItems.transform.localScale = Vector3.one;
            CloneItems.SetActive(true);

            var contentScript = CloneItems.GetComponent<ProductionItem_Content>();
            p_contentList.Add(contentScript);
            contentScript.Init(kvpTypeT.Key, kvpTypeT.Value);
            index++;
        }
        // Setting repositionNow and also calling Reposition lays the new rows out in this frame.
        p_LeftTable.GetComponent<UITable>().repositionNow = true;
        p_LeftTable.GetComponent<UITable>().Reposition();

        // New lists start with the detail root hidden until ShowRoot_p(true) is called.
        ShowRoot_p(false);
    }
    /// <summary>
    /// Calls SetActive only when the requested state differs from the current one.
    /// </summary>
    public void ShowRoot_p(bool bValue)
    {
        if (bValue != p_Root.activeSelf)
        {
            p_Root.SetActive(bValue);
        }
    }


    // ********************* Compound *********************
    public void Init_CompoundList(Dictionary<int, s_productionItemTemp> itemList)
    {
        //删除历史列表，摧毁对应的子物体 
        foreach (ProductionItem_Content contentScript in c_contentList)
        {
            Destroy(contentScript.gameObject);
        }
        c_contentList.Clear();

        // Uses the same grouping by output typeT as Init_ProductionList, applied to the type-0
        // recipes under c_LeftTable.
        Dictionary<Item_Ttype, Dictionary<int, s_productionItemTemp>> typeTMap = new Dictionary<Item_Ttype, Dictionary<int, s_productionItemTemp>>();

        foreach (KeyValuePair<int, s_productionItemTemp> kvpTemp in itemList)
        {
            s_itemTemplate temp = XmlData.itemTemplate[kvpTemp.Value.outid];
            Item_Ttype typeT = temp.typeT;

            if (typeTMap.ContainsKey(typeT))
            {
                typeTMap[typeT].Add(kvpTemp.Key, kvpTemp.Value);
            }
            else
            {
                Dictionary<int, s_productionItemTemp> newTypeTMap = new Dictionary<int, s_productionItemTemp>();
                newTypeTMap.Add(kvpTemp.Key, kvpTemp.Value);
                typeTMap.Add(typeT, newTypeTMap);
            }
        }

        int index = 0;
        foreach (KeyValuePair<Item_Ttype, Dictionary<int, s_productionItemTemp>> kvpTypeT in typeTMap)
        {
            GameObject CloneItem = Instantiate(c_LeftContent) as GameObject;
            CloneItem.name = index + "";
            CloneItem.transform.parent = c_LeftTable.transform;
            CloneItem.transform.localPosition = Vector3.zero;
            CloneItem.transform.localScale = Vector3.one;
            CloneItem.SetActive(true);

            var contentScript = CloneItem.GetComponent<ProductionItem_Content>();
            c_contentList.Add(contentScript);
            contentScript.Init(kvpTypeT.Key, kvpTypeT.Value);
            index++;
        }
        c_LeftTable.GetComponent<UITable>().repositionNow = true;
        c_LeftTable.GetComponent<UITable>().Reposition();

        ShowRoot_c(false);
    }
    public void ShowRoot_c(bool bValue)
    {
        if (bValue != c_Root.activeSelf)
        {
            c_Root.SetActive(bValue);
        }
    }

    /// <summary>
    /// Follows the same destroy, group and clone steps as the other list builders, but how each
    /// recipe is categorised depends on the produce skill's sub-type.
    /// </summary>
    public void Init_ForgeList(Dictionary<int, s_productionItemTemp> itemList)
    {
        //删除历史列表，摧毁对应的子物体 
        foreach (ProductionItem_Content contentScript in f_contentList)
        {
            Destroy(contentScript.gameObject);
        }
        f_contentList.Clear();

        Dictionary<Item_Ttype, Dictionary<int, s_productionItemTemp>> typeTMap = new Dictionary<Item_Ttype, Dictionary<int, s_productionItemTemp>>();

        foreach (KeyValuePair<int, s_productionItemTemp> kvpTemp in itemList)
        {
            // Forge and gem recipes use the output item's typeT. Clothes and shoe recipes are
            // bucketed by the output item's useoc byte in blocks of six: 6–11, 12–17, 18–23 and
            // 24–29. For example, useoc 14 falls in 12–17 and is grouped as armor_Heaver. Values
            // outside 6–29 stay None and share a single None row.
            Item_Ttype typeT = Item_Ttype.None;
            if (NetData.player.produceSkill.type == liveSKillSubType.forge
                || NetData.player.produceSkill.type == liveSKillSubType.gem)
            {
                s_itemTemplate temp = XmlData.itemTemplate[kvpTemp.Value.outid];
                typeT = temp.typeT;
            }
            else
            {
                int use = (byte)XmlData.itemTemplate[kvpTemp.Value.outid].useoc;
                if (use >= 6 && use <= 11)
                {
                    typeT = Item_Ttype.armor_Clothes;
                }
                else if (use >= 12 && use <= 17)
                {
                    typeT = Item_Ttype.armor_Heaver;
                }
                else if (use >= 18 && use <= 23)
                {
                    typeT = Item_Ttype.armor_Yellow;
                }
                else if (use >= 24 && use <= 29)
                {
                    typeT = Item_Ttype.armor_Medium;
                }
            }

            if (typeTMap.ContainsKey(typeT))
            {
                typeTMap[typeT].Add(kvpTemp.Key, kvpTemp.Value);
            }
            else
            {
                Dictionary<int, s_productionItemTemp> newTypeTMap = new Dictionary<int, s_productionItemTemp>();
                newTypeTMap.Add(kvpTemp.Key, kvpTemp.Value);
                typeTMap.Add(typeT, newTypeTMap);
            }
        }

        int index = 0;
        foreach (KeyValuePair<Item_Ttype, Dictionary<int, s_productionItemTemp>> kvpTypeT in typeTMap)
        {
            GameObject CloneItems = Instantiate(f_LeftContent) as GameObject;
            CloneItems.name = index + "";
            CloneItems.transform.parent = f_LeftTable.transform;
            CloneItems.transform.localPosition = Vector3.zero;
            CloneItems.transform.localScale = Vector3.one;
            CloneItems.SetActive(true);

            var contentScript = CloneItems.GetComponent<ProductionItem_Content>();
            f_contentList.Add(contentScript);
            contentScript.Init(kvpTypeT.Key, kvpTypeT.Value);
            index++;
        }
        f_LeftTable.GetComponent<UITable>().repositionNow = true;
        f_LeftTable.GetComponent<UITable>().Reposition();

        ShowRoot_f(false);
    }
    public void ShowRoot_f(bool bValue)
    {
        if (bValue != f_Root.activeSelf)
        {
            f_Root.SetActive(bValue);
        }
    }


    /// <summary>
    /// Handles production-channel messages. arg1 2 and 3 show a head message with the skill named
    /// by arg2 substituted into {0}. arg1 4 rebuilds the lists and reselects the recipe that was
    /// selected before.
    /// </summary>
    private void ColectEvent(Message msg)
    {
        if (msg.arg1 == 2)
        {
            LBTool.ShowHeadInfo(LBTool.GetLanguage(-133120).Replace("{0}", LBTool.GetLanguage(XmlData.liveSkillTemplate[(StateData.liveSKillSubType)(byte)msg.arg2].name)));
        }
        else if (msg.arg1 == 3)
        {
            LBTool.ShowHeadInfo(LBTool.GetLanguage(-133121).Replace("{0}", LBTool.GetLanguage(XmlData.liveSkillTemplate[(StateData.liveSKillSubType)(byte)msg.arg2].name)));
        }
        else if (msg.arg1 == 4)
        {
            // The selection is read before RefreshList, which destroys the old rows; the new row
            // is then matched by both recipe id and output item id.
            int targetID = target_One.id;
            int targetItemID = target_One.target.outid;

            RefreshList();

            bool isFind = false;
            // Forge, clothes, shoe and gem skill sub-types are searched in the forge lists and all
            // others in the production lists. These must agree with the sub-types RefreshList
            // sends to Init_ForgeList.
            liveSKillSubType argType = (liveSKillSubType)(byte)msg.arg2;
            if (argType == liveSKillSubType.forge || argType == liveSKillSubType.clothes
                || argType == liveSKillSubType.shoe || argType == liveSKillSubType.gem)
            {
                // The nested search stops at the first match. The containing row refreshes its
                // open image, and the matching item is selected through OnChoose(true).
                for (int i = 0; i < f_contentList.Count; i++)
                {
                    List<ProductionItem_One> list = f_contentList[i].list;
                    for (int j = 0; j < list.Count; j++)
                    {
                        if (list[j].id == targetID && list[j].target.outid == targetItemID)
                        {
                            f_contentList[i].RefreshOpenImage();
                            list[j].OnChoose(true);
                            isFind = true;
                            break;
                        }
                    }
                    if (isFind)
                    {
                        break;
                    }
                }
            }
            else
            {
                for (int i = 0; i < p_contentList.Count; i++)
                {
                    List<ProductionItem_One> list = p_contentList[i].list;
                    for (int j = 0; j < list.Count; j++)
                    {
                        if (list[j].id == targetID && list[j].target.outid == targetItemID)
                        {
                            p_contentList[i].RefreshOpenImage();
                            list[j].OnChoose(true);
                            isFind = true;
                            break;
                        }
                    }
                    if (isFind)
                    {
                        break;
                    }
                }
            }
        }
        // Runs for every message kind and refills the three headers while the panel is visible.
        // Init_Collect also rebuilds both item grids.
        if (GetShow())
        {
            Init_Collect();
            Init_Production();
            Init_Forge();
        }
    }


    // ********************* Collection *********************
    void Update()
    {
        // The arrow indicators need refreshing only while the collection screen is shown. Each
        // call reads its grid's parent UIDraggablePanel and updates its own timer and state fields
        // by ref.
        if (obj_Collection.activeSelf == false)
        {
            return;
        }
        LBTool.RefreshArrowsHorizontal(collect_curLeft, collect_curRight, collect_curGrid.transform.parent.GetComponent<UIDraggablePanel>(), ref collect_curTime, ref collect_curArrowsState);
        LBTool.RefreshArrowsHorizontal(collect_nextLeft, collect_nextRight, collect_nextGrid.transform.parent.GetComponent<UIDraggablePanel>(), ref collect_nextTime, ref collect_nextArrowsState);
    }

    /// <summary>
    /// Rebuilds the collection screen: a header from the collect skill, a grid of the items
    /// gatherable now, and a grid of the items the next level adds.
    /// </summary>
    private void Init_Collect()
    {
        // Destroy is deferred to the end of the frame, so iterating the transform while destroying
        // its children still visits all of them.
        foreach (Transform child in collect_curGrid.transform)
        {
            Destroy(child.gameObject);
        }
        foreach (Transform child in collect_nextGrid.transform)
        {
            Destroy(child.gameObject);
        }
        collect_curList.Clear();
        collect_nextList.Clear();

        pLiveSkill mSkill = NetData.player.collectSkill;

        // At level 0 the grids stay empty and the header labels keep their previous text.
        if (mSkill.level != 0)
        {
            // 技能本身
            s_liveSkillTemplate lstTemp = XmlData.liveSkillTemplate[mSkill.type];
            collect_name.text = LBTool.GetLanguage(lstTemp.name);
            // limitLevel is indexed by the level itself, while title and maxExp use level − 1.
            // Example: level 1 with exp 50 and maxExp[0] of 200 gives "50 / 200" and a slider
            // value of 0.25.
            collect_UpLv.text = lstTemp.limitLevel[mSkill.level].ToString();
            collect_WordLv.text = LBTool.GetLanguage(lstTemp.title[mSkill.level - 1]);
            float exp = mSkill.exp;
            float maxExp = lstTemp.maxExp[mSkill.level - 1];
            collect_NumLv.text = exp + " / " + maxExp;
            collect_img.transform.parent.GetComponent<UISlider>().sliderValue = exp / maxExp;
            collect_icon.spriteName = lstTemp.icon;

            //可收集的材料
            List<int> itemList = new List<int>();
            // Gathers every item from templates of the same collect type at or below the current
            // level. Only the first occurrence of each ID is kept, so an item listed at several
            // levels appears once.
            foreach(s_collectTemplate temp in XmlData.collectTemplate.Values)
            {
                if(temp.type == NetData.player.collectSkill.type && NetData.player.collectSkill.level >= temp.level)
                {
                    for (int i = 0; i < temp.itemIDList.Count; i++)
                    {
                        if (!itemList.Contains(temp.itemIDList[i]))
                        {
                            itemList.Add(temp.itemIDList[i]);
                        }
                    }
                }
            }
            for (int i = 0; i < itemList.Count; i++)
            {
                GameObject CloneItemSub = Instantiate(collect_one) as GameObject;
                CloneItemSub.name = i + "";
                CloneItemSub.transform.parent = collect_curGrid.transform;
                // Items are spaced 130 units apart along x; the third item (i = 2) sits at x =
                // 260.
                CloneItemSub.transform.localPosition = new Vector3(i * 130, 0, 0);
                CloneItemSub.transform.localScale = Vector3.one;
                CloneItemSub.SetActive(true);

                UISprite Icon = CloneItemSub.transform.FindChild("Icon").GetComponent<UISprite>();
                UISprite Quality = CloneItemSub.transform.FindChild("Quality").GetComponent<UISprite>();
                UILabel Name = CloneItemSub.transform.FindChild("Name").GetComponent<UILabel>();

                s_itemTemplate temp = XmlData.itemTemplate[itemList[i]];
                Icon.spriteName = temp.icon;
                LBTool.SetQuality(Quality, temp.quality);
                // The name is prefixed with the quality colour string, so the label is drawn in
                // the item's quality colour.
                Name.text = UIData.ColorToString(UIDataShare.GetQualityColor(temp.quality)) + LBTool.GetLanguage(temp.name);
            }

            //下一级可收集的材料
            List<int> nextItemList = new List<int>();
            // Only the first template whose level is exactly one above the current level is used
            // (see the break below), and items already collectable now are left out.
            foreach (s_collectTemplate temp in XmlData.collectTemplate.Values)
            {
                if (temp.type == NetData.player.collectSkill.type && NetData.player.collectSkill.level + 1 == temp.level)
                {
                    for (int i = 0; i < temp.itemIDList.Count; i++)
                    {
                        if (!itemList.Contains(temp.itemIDList[i]))
                        {
                            nextItemList.Add(temp.itemIDList[i]);
                        }
                    }
                    break;
                }
            }
            for (int i = 0; i < nextItemList.Count; i++)
            {
                GameObject CloneItemSub = Instantiate(collect_one) as GameObject;
                CloneItemSub.name = i + "";
                CloneItemSub.transform.parent = collect_nextGrid.transform;
                CloneItemSub.transform.localPosition = new Vector3(i * 130, 0, 0);
                CloneItemSub.transform.localScale = Vector3.one;
                CloneItemSub.SetActive(true);

                UISprite Icon = CloneItemSub.transform.FindChild("Icon").GetComponent<UISprite>();
                UISprite Quality = CloneItemSub.transform.FindChild("Quality").GetComponent<UISprite>();
                UILabel Name = CloneItemSub.transform.FindChild("Name").GetComponent<UILabel>();

                s_itemTemplate temp = XmlData.itemTemplate[nextItemList[i]];
                Icon.spriteName = temp.icon;
                LBTool.SetQuality(Quality, temp.quality);
                Name.text = UIData.ColorToString(UIDataShare.GetQualityColor(temp.quality)) + LBTool.GetLanguage(temp.name);
            }
        }
    }


    // ********************* Production *********************
    private void Init_Production()
    {
        // Fills the production header from the produce skill, using the same indexing as
        // Init_Collect. Nothing is written at level 0.
        pLiveSkill mSkill = NetData.player.produceSkill;

        if (mSkill.level != 0)
        {
            // 技能本身
            s_liveSkillTemplate lstTemp = XmlData.liveSkillTemplate[mSkill.type];
            production_name.text = LBTool.GetLanguage(lstTemp.name);
            production_UpLv.text = lstTemp.limitLevel[mSkill.level].ToString();
            production_WordLv.text = LBTool.GetLanguage(lstTemp.title[mSkill.level - 1]);
            float exp = mSkill.exp;
            float maxExp = lstTemp.maxExp[mSkill.level - 1];
            production_NumLv.text = exp + " / " + maxExp;
            production_img.transform.parent.GetComponent<UISlider>().sliderValue = exp / maxExp;
            production_icon.spriteName = lstTemp.icon;
        }
    }


    // ********************* Forge *********************
    private void Init_Forge()
    {
        // Fills the forge header from the same produce skill. Both this header and the production
        // header are filled, whichever screen ChooseScreen shows.
        pLiveSkill mSkill = NetData.player.produceSkill;

        if (mSkill.level != 0)
        {
            // 技能本身
            s_liveSkillTemplate lstTemp = XmlData.liveSkillTemplate[mSkill.type];
            forge_name.text = LBTool.GetLanguage(lstTemp.name);
            forge_UpLv.text = lstTemp.limitLevel[mSkill.level].ToString();
            forge_WordLv.text = LBTool.GetLanguage(lstTemp.title[mSkill.level - 1]);
            float exp = mSkill.exp;
            float maxExp = lstTemp.maxExp[mSkill.level - 1];
            forge_NumLv.text = exp + " / " + maxExp;
            forge_img.transform.parent.GetComponent<UISlider>().sliderValue = exp / maxExp;
            forge_icon.spriteName = lstTemp.icon;
        }
    }

    public void Init_NoStart()
    {
        // Substitutes the NPC's localized name into the {0} placeholder of the hint text.
        goToLearn.text = LBTool.GetLanguage(-133109).Replace("{0}", LBTool.GetLanguage(XmlData.npcTemplate[npcID].name));
    }

    public void ButtonGoToLearn()
    {
        // A map ID of 0 counts as not found, so no move is started; the panel closes either way.
        int mapid = LBTool.FindNpcInAllMap(npcID);
        if (mapid != 0)
        {
            InputControl.Instance.FunctionMove(mapid, gameType.NPC, npcID, null);
        }
        SetShow(false);
    }

    public void ButtonMaterialIcon(int index)
    {
        // Ignores slots beyond the recipe's material count. The tip opens with a single none
        // button.
        if (index < target_One.target.rid.Count)
        {
            List<TipsButtonType> typeList = new List<TipsButtonType>();
            typeList.Add(TipsButtonType.none);
            GameUITips.Instance.ShowTips(target_One.target.rid[index], typeList);
        }
    }

    public void ButtonUp(int index)
    {
        // The item ID is 400016 offset by index, so index 2 checks item 400018. A quick-buy box
        // for one unit opens only when the bag holds none of it.
        if (LBTool.GetBagGoodsNum(400016 + index) <= 0)
        {
            GameUIMessageBox.Instance.ShowQuickBuyBox(400016 + index, 1, false, null);
        }
    }

    public void ButtonPageUp()
    {
        // The quantity never drops below 1: at num 1, num − 1 is 0 and the method returns.
        if (target_One.num - 1 <= 0)
        {
            return;
        }

        target_One.num--;
        target_One.InitData();
    }

    public void ButtonPageDown()
    {
        // Raises the quantity by one only if gold and every material cover num + 1 units. Example:
        // at 20 gold per unit and num 2, 60 gold must be enough, and material i needs 3 × num[i]
        // in the bag.
        int a = target_One.num + 1;

        // gogold
        int goGold = a * target_One.target.gold;
        if (!LBTool.IsGoldEnough(goGold))
        {
            return;
        }

        // material
        for (int i = 0; i < target_One.materialIconList.Length; i++)
        {
            // The material checks walk the icon slots but skip any slot beyond the recipe's
            // material list.
            if (i < target_One.target.rid.Count)
            {
                if (LBTool.GetBagGoodsNum(target_One.target.rid[i]) < (a * target_One.target.num[i]))
                {
                    return;
                }
            }
        }

        target_One.num++;
        target_One.InitData();
    }

    public void ButtonPageUpAll()
    {
        target_One.num = 1;
        target_One.InitData();
    }

    public void ButtonPageDownAll()
    {
        // Raises the quantity to the largest count that gold and materials cover: a steps up until
        // a check fails, then backs off by one. Example: num 1, 100 gold per unit, 350 gold and
        // plenty of materials; 2 and 3 pass, 4 needs 400 and fails, so num becomes 3. If even num
        // + 1 fails, a returns to num and nothing is refreshed.
        int a = target_One.num;
        while (true)
        {
            a++;

            int goGold = a * target_One.target.gold;
            if (!LBTool.IsGoldEnough(goGold))
            {
                break;
            }

            bool isSuccess = true;
            for (int i = 0; i < target_One.materialIconList.Length; i++)
            {
                //--材料不足
                if (i < target_One.target.rid.Count)
                {
                    if (LBTool.GetBagGoodsNum(target_One.target.rid[i]) < (a * target_One.target.num[i]))
                    {
                        isSuccess = false;
                        break;
                    }
                }
            }
            if (!isSuccess)
            {
                break;
            }
        }
        a--;
        if (a != target_One.num)
        {
            target_One.num = a;
            target_One.InitData();
        }
    }

    public void ButtonMake()
    {
        // Validates the whole batch before starting: gold for num units, then each material at num
        // times its per-unit count, then free bag slots.
        bool isSuccess = true;

        // gogold
        int goGold = target_One.num * target_One.target.gold;
        if (!LBTool.IsGoldEnough(goGold))
        {
            //--金钱不足
            isSuccess = false;
        }

        // material
        for (int i = 0; i < target_One.materialIconList.Length; i++)
        {
            //--材料不足
            if (i < target_One.target.rid.Count)
            {
                if (LBTool.GetBagGoodsNum(target_One.target.rid[i]) < (target_One.num * target_One.target.num[i]))
                {
                    isSuccess = false;
                    break;
                }
            }
        }
        if (isSuccess)
        {
            // The slots needed are num divided by the output item's stack size, rounded up. For
            // example, num 25 with accumulate 10 gives 2 + 1 = 3.
            int bagNeed = target_One.num / XmlData.itemTemplate[target_One.target.outid].accumulate + 
                (target_One.num % XmlData.itemTemplate[target_One.target.outid].accumulate == 0 ? 0 : 1);
            if (LBTool.GetBagNullNum() >= bagNeed)
            {
                Init_Ing();
            }
            else
            {
                LBTool.ShowHeadInfo(LBTool.GetLanguage(-133123));
            }
        }
        else
        {
            LBTool.ShowHeadInfo(LBTool.GetLanguage(-133122));
        }
    }

    public void Init_Ing()
    {
        obj_Ing.SetActive(true);
        i_img.fillAmount = 0;
        i_time = Time.time;

        // Cancelling first keeps repeated presses from stacking a second repeating invoke. The
        // tick then runs every 0.03 seconds.
        CancelInvoke("ProductionIng");
        InvokeRepeating("ProductionIng", 0.03f, 0.03f);
    }

    private void ProductionIng()
    {
        // Each unit takes 3 seconds of Time.time. When that time has passed, one single-unit
        // request is sent, num is decremented and the timer restarts, so num 3 sends three
        // requests about 3 seconds apart.
        float curTime = Time.time - i_time;
        if (curTime >= 3)
        {
            // If the compound screen is active, the gem request is sent; on any other screen the
            // regular production request goes out with the selected item ID.
            if (obj_Compound.activeSelf)
            {
                NetWorkManager.Send_Production_Gem(target_One.id, 1);
            }
            else
            {
                NetWorkManager.Send_Production(target_One.id, 1, target_One.targetItemID);
            }

            target_One.num--;
            if (target_One.num <= 0)
            {
                CancelInvoke("ProductionIng");
                // After the last unit the loop stops, the overlay hides and num returns to 1 for
                // the next batch.
                target_One.num = 1;
                obj_Ing.SetActive(false);
            }
            else
            {
                curTime = 0;
                i_time = Time.time;
            }
        }
        // Progress-bar fraction of the current unit; for example, 1.5 seconds in gives 0.5.
        i_img.fillAmount = curTime / 3;
    }

    public void ButtonStop()
    {
        // Stops the loop without resetting num, so target_One keeps the count of units not yet
        // sent.
        CancelInvoke("ProductionIng");
        obj_Ing.SetActive(false);
    }

    private void ProductionEvent(Message msg)
    {
        // Bag contents have changed. While the panel is visible, the selected recipe re-reads its
        // data so its quantity and material counts reflect the new bag.
        if (GetShow() && target_One != null)
        {
            target_One.InitData();
        }
    }

    private void OnUp0(bool bValue)
    {
        // Checkbox callbacks: checking box n passes n to ChooseUp, unchecking passes −1, and the
        // row then re-reads its data. OnUp1 to OnUp3 repeat this for 1 to 3, and all four do
        // nothing while no recipe is selected.
        if (target_One != null)
        {
            if (bValue)
            {
                target_One.ChooseUp(0);
            }
            else
            {
                target_One.ChooseUp(-1);
            }
            target_One.InitData();
        }
    }

    private void OnUp1(bool bValue)
    {
        if (target_One != null)
        {
            if (bValue)
            {
                target_One.ChooseUp(1);
            }
            else
            {
                target_One.ChooseUp(-1);
            }
            target_One.InitData();
        }
    }

    private void OnUp2(bool bValue)
    {
        if (target_One != null)
        {
            if (bValue)
            {
                target_One.ChooseUp(2);
            }
            else
            {
                target_One.ChooseUp(-1);
            }
            target_One.InitData();
        }
    }

    private void OnUp3(bool bValue)
    {
        if (target_One != null)
        {
            if (bValue)
            {
                target_One.ChooseUp(3);
            }
            else
            {
                target_One.ChooseUp(-1);
            }
            target_One.InitData();
        }
    }
    #endregion
}
