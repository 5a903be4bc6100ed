/*
 * Lists the player's bag equipment on the decomposition screen, skipping white quality and
 * applying the quality and part filters. RefreshEquip rebuilds every row from the bag. Refresh,
 * subscribed to the Refresh_CharactorEquip event in Awake, instead diffs the bag against the
 * existing rows by fid: it removes vanished rows, adds or rebuilds new or changed ones, and lays
 * them out again. Rows are clones of demo parented to grid. ButtonChooseAll and RefreshChooseAll
 * keep each row's Equip_Check in step with the allChooseFocus marker. RefreshChoose writes the
 * active filter into the quality and part labels using GameUIDecompose.All.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameUIDecompose_Equip : MonoBehaviour {
	private static GameUIDecompose_Equip mInstance = null;
    public static GameUIDecompose_Equip Instance
    {
        get { return mInstance; }
    }

    public GameObject demo;
    public GameObject grid;
    public GameObject allChooseFocus;
    public UILabel qualityLabel;
    public UILabel partLabel;

    [HideInInspector]
    public List<GameObject> objList = new List<GameObject>();
    /// <summary>
    /// Quality byte to keep, or -1 for any quality. GameUIDecompose.Choose sets it from the menu
    /// index.
    /// </summary>
    [HideInInspector]
    public int chooseQuality = -1;
    /// <summary>
    /// Template typeS to keep, or -1 for any part.
    /// </summary>
    [HideInInspector]
    public int choosePart = -1;

    void Awake()
    {
        mInstance = this;
		UIManager.AddEvent(UIManager.UIEvent.Refresh_CharactorEquip, this.Refresh);
    }

    // Use this for initialization
	void Start () {
	}

    public void SetShow(bool bValue)
    {
		if (bValue)
		{
            // The marker starts hidden on each show, and RefreshEquip does not update it.
            allChooseFocus.SetActive(false);
            RefreshEquip();
		}
		gameObject.SetActive(bValue);
	}

	public bool GetShow()
	{
		return gameObject.activeSelf;
	}

    public void RefreshEquip()
    {
        List<StateData.pBag> _list = new List<StateData.pBag>();
        foreach (StateData.pBag _cell in NetData.player.bag.Values){//先筛选 符合条件的 需分解的装备
            XmlData.s_itemTemplate _temp = UIData.GetItemByItemId(_cell.itemid);
            // Only templates of type Equip are listed, and white quality is skipped before the
            // filters apply.
            if (_temp.typeB == StateData.Item_Btype.Equip)
            {
                if (_cell.quality == StateData.Quality.WHITE)
                {
                    continue;
                }
                // A filter at -1 matches anything. With quality -1 and part 3, an item is kept
                // when its typeS is 3; with both set, the quality byte and typeS must both match.
                if (chooseQuality == -1)
                {
                    if (choosePart == -1)
                    {
                        _list.Add(_cell);
                    }
                    else if (_temp.typeS == choosePart)
                    {
                        _list.Add(_cell);
                    }
                }
                else if ((byte)_cell.quality == chooseQuality)
                {
                    if (choosePart == -1)
                    {
                        _list.Add(_cell);
                    }
                    else if (_temp.typeS == choosePart)
                    {
                        _list.Add(_cell);
                    }
                }
            }
        }
        SetList(_list);
    }

    public void SetList(List<StateData.pBag> list)
    {
        // Every old row is destroyed and forgotten before the new list is built, and each new row
        // is named by its index.
        foreach (GameObject box in objList)
        {
            Destroy(box);
        }
        objList.Clear();
        for (int i = 0; i < list.Count; ++i)
        {
            StateData.pBag _cell = list[i];
            GameObject box = Instantiate(demo) as GameObject;
            box.name = i.ToString();
            box.transform.parent        = grid.transform;
            // Rows stack downward 96.5 units apart, so row 2 sits at y = -193.
            box.transform.localPosition = new Vector3(0, (0 - 96.5f * i), 0);
            box.transform.localScale    = Vector3.one;
            box.gameObject.SetActive(true);
            Equip_Contents _cell_ = box.GetComponent<Equip_Contents>();
            _cell_.Set(_cell);
            objList.Add(box);
        }
        // The scroll bar on the grid's parent is reinitialised for the new rows.
        grid.transform.parent.GetComponent<ResetScrollBar>().InitScrollBar();
    }

    /// <summary>
    /// 重置格子顺序……
    /// </summary>
    private void RefreshPosition()
    {
        // Renames and repositions rows by list order with the same 96.5 spacing as SetList,
        // closing gaps left by removed rows.
        for (int i = 0; i < objList.Count; ++i)
        {
            GameObject _tempObj = objList[i];
            _tempObj.name = i.ToString();
            _tempObj.transform.localPosition = new Vector3(0, (0 - 96.5f * i), 0);
        }
    }

    private void Refresh(Message msg)
    {
        // Returns unless both the equipment upgrade screen and the decomposition screen are shown.
        if(!GameUIEquipUp.Instance.GetShow() || !GameUIDecompose.Instance.GetShow())
        {
            return;
        }
        List<StateData.pBag> _list = new List<StateData.pBag>();
        if (NetData.player.bag.Values.Count > 0)
        {
            // Filters with the same rules as RefreshEquip, so the diff compares rows against the
            // set that RefreshEquip would list.
            foreach (StateData.pBag _cell in NetData.player.bag.Values) //先筛选 符合条件的 需分解的装备
            {
                XmlData.s_itemTemplate _temp = UIData.GetItemByItemId(_cell.itemid);
                if (_temp.typeB == StateData.Item_Btype.Equip)
                {
                    if (_cell.quality == StateData.Quality.WHITE)
                    {
                        continue;
                    }
                    if (chooseQuality == -1)
                    {
                        if (choosePart == -1)
                        {
                            _list.Add(_cell);
                        }
                        else if (_temp.typeS == choosePart)
                        {
                            _list.Add(_cell);
                        }
                    }
                    else if ((byte)_cell.quality == chooseQuality)
                    {
                        if (choosePart == -1)
                        {
                            _list.Add(_cell);
                        }
                        else if (_temp.typeS == choosePart)
                        {
                            _list.Add(_cell);
                        }
                    }
                }
            }
        }
        // Rows whose item fid no longer appears in the filtered list are collected first and
        // destroyed after the loop, so objList does not shift while it is indexed.
        List<GameObject> _removeobjList = new List<GameObject>();
        for (int i = 0; i < objList.Count; ++i)
        {
            GameObject   _tempObj = objList[i];
            Equip_Contents Item = _tempObj.GetComponent<Equip_Contents>();
            StateData.pBag _item = Item.item;
            bool _isExist = false;
            foreach (StateData.pBag _cell in _list)
            {
                if (_cell.fid == _item.fid)
                {
                    _isExist = true;
                    break;
                }
            }
            if (!_isExist) //已经找不到了..说明该物品已不存在了..进行删除操作...
            {
                _removeobjList.Add(_tempObj);
                UICheckbox _cell = _tempObj.GetComponent<UICheckbox>();
                // If a vanishing row was checked, the gem objects are cleared and the whole panel
                // is reinitialised through GameUIDecompose.Init.
                if (_cell.isChecked)
                {
                    GameUIDecompose_Gem.Instance.DeleteObjList();
                    GameUIDecompose.Instance.Init();
                }
            }
        }
        if (_removeobjList.Count > 0)
        {
            foreach (GameObject _cell in _removeobjList)
            {
                GameObject _tempObj = _cell;
                Destroy(_tempObj);
                objList.Remove(_tempObj);
            }
        }
        if (_list.Count > 0)
        {
            // Each filtered item goes through AddItem, which leaves unchanged rows alone, so only
            // new or changed items create rows.
            foreach (StateData.pBag _cell in _list)
            {//添加新装备
                AddItem(_cell);
            }
        }
        // AddItem places new rows at 96 units per index; this pass resets every row to its
        // index-based name and the 96.5 spacing.
        RefreshPosition();
    }

    private void AddItem(StateData.pBag item)
    {
        // A row with the same fid is kept when its item equals the new one. Otherwise it is
        // destroyed and replaced by a fresh row at the end.
        foreach (GameObject box in objList)
        {
            Equip_Contents Item = box.GetComponent<Equip_Contents>();
            StateData.pBag _item = Item.item;
            if (_item.fid == item.fid)
            {
                if (_item.Equals(item))
                {
                    return;
                }
                // The break right after removing is needed, because a List cannot be changed while
                // foreach enumerates it.
                objList.Remove(box);
                Destroy(box);
                break;
            }
        }
        GameObject obj = Instantiate(demo) as GameObject;
        obj.name = objList.Count.ToString();
        obj.transform.parent = grid.transform;
        obj.transform.localPosition = new Vector3(0, -96f * objList.Count, 0);
        obj.transform.localScale = Vector3.one;
        obj.gameObject.SetActive(true);
        Equip_Contents Content = obj.GetComponent<Equip_Contents>();
        Content.Set(item);
        objList.Add(obj);
    }

    public void ButtonChooseAll()
    {
        // The target state is the reverse of the marker: with the marker hidden every row ends up
        // checked, and with it shown every row ends up cleared.
        bool _isCheck = !allChooseFocus.activeSelf;
        foreach (GameObject _cell in objList)
        {
            Transform _target = _cell.transform.FindChild("Check");
            Equip_Check _check = _target.GetComponent<Equip_Check>();
            // Only rows whose state differs are toggled, so rows already in the target state do
            // not add or remove their item again. isAll keeps their UICheckbox as it is.
            if (_isCheck != _check.isCheck)
            {
                _check.isCheck = _isCheck;
                _check.Choose(_check.isCheck, true);
            }
        }
    }

    /// <summary>
    /// 注意……所有物品 的点击状态的隐式影响
    /// </summary>
    public void RefreshChooseAll()
    {
        // The marker shows only when every row is checked. With no rows the loop does not run, so
        // the marker is shown.
        bool _isAllCheck = true;
        foreach (GameObject _cell in objList)
        {
            Transform _target = _cell.transform.FindChild("Check");
            Equip_Check _check = _target.GetComponent<Equip_Check>();
            if (_check.isCheck == false)
            {
                _isAllCheck = false;
                break;
            }
        }
        if (_isAllCheck)
        {
            allChooseFocus.SetActive(true);
        }
        else
        {
            allChooseFocus.SetActive(false);
        }
    }

    public void RefreshChoose()
    {//更新筛选条件 
        // targetType picks which label is rewritten; the other label keeps its text.
        switch (GameUIDecompose.Instance.targetType)
        {
            case GameUIIntensify.chooseType.Equip_Quality:
                {
                    qualityLabel.text = LBTool.GetLanguage(-135012);
                    if (chooseQuality == -1)
                    {
                        qualityLabel.text += "(" + GameUIDecompose.Instance.All[GameUIIntensify.chooseType.Equip_Quality][0] + ")";
                    }
                    else
                    {
                        int _index = chooseQuality;
                        // Reverses Choose's shift, so quality byte 4 reads menu entry 3. Values
                        // below 2 are used unchanged.
                        if (chooseQuality >= 2)
                        {
                            _index--;//去掉白色选项
                        }
                        qualityLabel.text += "(" + GameUIDecompose.Instance.All[GameUIDecompose.Instance.targetType][_index] + ")";
                    }
                } break;
            case GameUIIntensify.chooseType.Equip_Part:
                {
                    partLabel.text = LBTool.GetLanguage(-135013);
                    if (choosePart == -1)
                    {
                        // Index 0 of either list is the same 'all' entry, so the quality list
                        // supplies it here too.
                        partLabel.text += "(" + GameUIDecompose.Instance.All[GameUIIntensify.chooseType.Equip_Quality][0] + ")";
                    }
                    else
                    {
                        partLabel.text += "(" + GameUIDecompose.Instance.All[GameUIDecompose.Instance.targetType][choosePart] + ")";
                    }
                } break;
            // Covers any other targetType, including the -1 set by SetShow. Both labels are
            // rewritten, and each gets the 'all' suffix only when its filter is -1.
            default:
                {
                    qualityLabel.text = LBTool.GetLanguage(-135012);
                    if (chooseQuality == -1)
                    {
                        qualityLabel.text += "(" + GameUIDecompose.Instance.All[GameUIIntensify.chooseType.Equip_Quality][0] + ")";
                    }
                    partLabel.text = LBTool.GetLanguage(-135013);
                    if (choosePart == -1)
                    {
                        partLabel.text += "(" + GameUIDecompose.Instance.All[GameUIIntensify.chooseType.Equip_Quality][0] + ")";
                    }
                } break;
        }
    }
}
