/*
 * Shows the player's gem items as a grid of slots, filtered by quality and type, and sets a
 * caption from the state of the gem socket selected on the gem panel. RefreshItemList collects the
 * matching bag entries and hands them to SetList, which destroys the old slot objects and clones
 * the template for each entry. The quality and type filters live in chooseQuality and chooseType,
 * where -1 means no filter. RefreshChoose writes the current filter names into the two filter
 * labels, reading the option tables held by GameUIIntensify.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameUIIntensify_Item : MonoBehaviour {

    public GameObject demo;
    public GameObject grid;
    public GameObject choose;
    public UILabel label;
    public UILabel qualityLabel;
    public UILabel typeLable;

    public StateData.pBag target;

    [HideInInspector]
    public List<GameObject> objList = new List<GameObject>();

    [HideInInspector]
    public int chooseQuality = -1;	//全部
    [HideInInspector]
    public int chooseType = -1;		//全部

    private static GameUIIntensify_Item mInstance;
    /// <summary>
    /// Set in Awake, so it stays null until this component has awoken; SetList writes the caption
    /// through it.
    /// </summary>
    public static GameUIIntensify_Item Instance
    {
        get{return mInstance;}
    }
	
	void Awake () 
	{
		mInstance = this;
    }
	
	void Start () 
	{
        
    }
    /// <summary>
    /// Showing rebuilds the list before the object is activated, so the grid never appears with
    /// stale slots; hiding leaves the slots in place.
    /// </summary>
    public void SetShow(bool bValue)
    {
        if (bValue)
        {
			RefreshItemList();
		}
		gameObject.SetActive (bValue);
    }
	public bool GetShow()
	{
		return gameObject.activeSelf;
    }


    /// <summary>
    /// Rebuilds the grid from scratch: the old slots are destroyed, then the template is cloned
    /// once per bag entry, in list order. An empty list leaves the grid empty but still resets the
    /// scroll bar and sets the caption.
    /// </summary>
    public void SetList(List<StateData.pBag> list)
    {
        foreach (GameObject go in objList)
        {
            Destroy(go);
        }
        objList.Clear();

        for (int i = 0; i < list.Count; i++)
        {
            StateData.pBag bag = list[i];

            GameObject go = Instantiate(demo) as GameObject;
            // The slot's name is its index in the list, so a slot can be matched back to its
            // entry.
            go.name = i.ToString();
            go.transform.parent = grid.transform;
            // Four columns, 82 units apart. For example, i = 5 gives column 1 and row 1, so the
            // slot sits at (82, -82).
            go.transform.localPosition = new Vector3(82*(i%4), -82 * (i / 4), 0);
            go.transform.localScale = Vector3.one;
            go.gameObject.SetActive(true);

            Equip_Contents com = go.GetComponent<Equip_Contents>();
            com.Set(bag, false, bag.count, 0);
            objList.Add(go);
        }
        // Runs after all slots are added so the scroll bar is fitted to the final grid size.
        grid.transform.parent.GetComponent<ResetScrollBar>().InitScrollBar();
		// The caption follows the gem panel's state at its current index, so that panel must
		// already hold a valid index into gemStateList. Any other state leaves the caption
		// unchanged.
		switch(GameUIIntensify_Gem.Instance.gemStateList[GameUIIntensify_Gem.Instance.index])
		{
		case  GameUIIntensify_Gem.GemState.CanInlay:
			Instance.label.text = LBTool.GetLanguage (-135018); 
			break;
		case  GameUIIntensify_Gem.GemState.CanPunching:
			Instance.label.text = LBTool.GetLanguage (-135017); 
			break;
		case  GameUIIntensify_Gem.GemState.Gem:
			Instance.label.text = LBTool.GetLanguage (-135019); 
			break;
		}
		
	}
    public void RefreshItemList()
    {
        List<StateData.pBag> ItemList = new List<StateData.pBag>();
        // Keeps only gem items. An entry is added when its quality matches, or the quality filter
        // is -1, and its type also matches, or the type filter is -1.
        foreach (StateData.pBag bag in NetData.player.bag.Values)
        {
            XmlData.s_itemTemplate item = UIData.GetItemByItemId(bag.itemid);

            if (item.typeB == StateData.Item_Btype.Gem)
            {
                if (chooseQuality == -1)
                {
                    if (chooseType == -1)
                    {
                        ItemList.Add(bag);
                    }
                    else if (item.typeS == chooseType)
                    {
                        ItemList.Add(bag);
                    }
                }
                else if (item.nEffectId == chooseQuality)
                {
                    if (chooseType == -1)
                    {
                        ItemList.Add(bag);
                    }
                    else if (item.typeS == chooseType)
                    {
                        ItemList.Add(bag);
                    }
                }
             
            }
        }
        SetList(ItemList);
    }
    /// <summary>
    /// Refreshes only the label for the filter named by GameUIIntensify.targetType; any other
    /// target type resets both labels. The "all" text is taken from entry 0 of the Equip_Quality
    /// options.
    /// </summary>
    public void RefreshChoose()
    {
        switch (GameUIIntensify.Instance.targetType)
        {
            case  GameUIIntensify.chooseType.Item_Quality:
                qualityLabel.text = LBTool.GetLanguage(-135014);
                if (chooseQuality == -1)
                {
                    qualityLabel.text = qualityLabel.text + "(" + GameUIIntensify.Instance.All[GameUIIntensify.chooseType.Equip_Quality][0] + ")";
                }
                else
                {
                    int chooseId =chooseQuality;
                    // Quality values of 2 and above are shifted down by one to index the options.
                    // For example, chooseQuality 3 reads entry 2, while 1 reads entry 1.
                    if (chooseQuality >= 2)
                    {
                        chooseId = chooseId-1;
                    }
                    qualityLabel.text = qualityLabel.text + "(" + GameUIIntensify.Instance.All[GameUIIntensify.Instance.targetType][chooseId] + ")";
                }   
			break;
            case GameUIIntensify.chooseType.Item_Type:
                typeLable.text = LBTool.GetLanguage(-135015);
                if (chooseType == -1)
                {
                    typeLable.text = typeLable.text + "(" + GameUIIntensify.Instance.All[GameUIIntensify.chooseType.Equip_Quality][0] + ")";
                }
                else
                {
                    
                    // The type value is used directly as the index into the option table.
                    typeLable.text = typeLable.text + "(" + GameUIIntensify.Instance.All[GameUIIntensify.Instance.targetType][chooseType] + ")";
                }       
			break;  
            default:
                // Here a label gets the "all" suffix only when its filter is -1; otherwise it
                // keeps just its title.
                qualityLabel.text = LBTool.GetLanguage(-135014);
                if (chooseQuality == -1)
                {
                    qualityLabel.text = qualityLabel.text + "(" + GameUIIntensify.Instance.All[GameUIIntensify.chooseType.Equip_Quality][0] + ")";
                }
                typeLable.text = LBTool.GetLanguage(-135015);
                if (chooseType == -1)
                {
                    typeLable.text = typeLable.text + "(" + GameUIIntensify.Instance.All[GameUIIntensify.chooseType.Equip_Quality][0] + ")";
                }
			break;
        }
    }
}
