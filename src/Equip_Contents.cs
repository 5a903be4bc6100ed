/*
 * Fills one item row for the strengthening and decomposition screens and reacts to its selection.
 * Set copies a bag entry into the row: icon, quality frame, coloured name with an optional
 * percentage line, worn marker, count and the inlay slot strip, skipping any widget left
 * unassigned. The other handlers all read the stored item. The activate handlers show its tips on
 * the intensify or decompose panel, and OnGemActive prepares gem inlay. OnChoose, reached from the
 * child Equip_Check, adds the item to or removes it from GameUIDecompose_Fun.list and refreshes
 * the select-all marker and gem display.
 */
using UnityEngine;

public class Equip_Contents : MonoBehaviour {
	public UISprite icon;
    public UISprite quality;
	public UILabel name;
    public GameObject isEquip;
    public UILabel num;
    public GameObject kongInfo;
    public UISprite bangDingSuo;
    [HideInInspector]
    public bool saveIsEquip;
    /// <summary>
    /// Bag entry last passed to Set. The handlers below and the list diff in GameUIDecompose_Equip
    /// read it, including its fid.
    /// </summary>
    [HideInInspector]
    public StateData.pBag item;

	/// <summary>
	/// Set must run before any handler, since they read item. num and rand default to zero, and a
	/// zero rand shows only the name.
	/// </summary>
	public void Set(StateData.pBag item, bool isEquip = false, int num = 0, float rand = 0){
        this.item = item;
        saveIsEquip = isEquip;
        if (bangDingSuo != null)
        {
            bangDingSuo.gameObject.SetActive(item.bind == 1 ? true : false);
        }
        LBTool.SetIcon(icon, XmlData.itemTemplate[item.itemid].icon);
        LBTool.SetQuality(quality, item.quality);
        if (this.name != null)
        {
            if (rand == 0)
            {
                this.name.text = LBTool.GetLanguage(XmlData.itemTemplate[item.itemid].name);
            }
            else
            {
                // With a nonzero rand, a second line puts rand times 100 into the localized
                // template's {0}, so 0.25 shows as 25, wrapped in white colour tags.
                this.name.text = LBTool.GetLanguage(XmlData.itemTemplate[item.itemid].name) + "\n[FFFFFF]" +
                    LBTool.GetLanguage(-135048).Replace("{0}", (rand * 100) + "") + "[-]";
            }
            this.name.color = UIDataShare.GetQualityColor(item.quality);
        }
        if (this.isEquip != null)
        {
            this.isEquip.SetActive(isEquip);
        }
        if (this.num != null)
        {
            this.num.text = "x" + num;
        }
        if (kongInfo != null)
        {
            // Slots 0 to 4 are children named by their index, and quality opens a prefix of them:
            // green opens two (0 and 1), blue three, purple four, orange all five, and any other
            // quality none. Each open slot starts with the empty slot sprite before inlays are
            // applied.
            for (int i = 0; i < 5; i++)
            {
                Transform _target = kongInfo.transform.FindChild(i + "");
                if ((item.quality == StateData.Quality.GREEN && i <= 1) ||
                    (item.quality == StateData.Quality.BLUE && i <= 2) ||
                    (item.quality == StateData.Quality.PURPLE && i <= 3) ||
                    (item.quality == StateData.Quality.ORANGE && i <= 4))
                {
                    _target.gameObject.SetActive(true);
                    UISprite _sprite = _target.FindChild("Focus").GetComponent<UISprite>();
                    _sprite.spriteName = "XiangQianKongWeiKaiKong";
                    _sprite.gameObject.SetActive(true);
                    _sprite.MakePixelPerfect();
                }   
                else
                {
                    _target.gameObject.SetActive(false);
                }
            }
            // Inlay entries match slots by list position. A zero bGrooveState leaves the slot as
            // set above, and a stone id missing from the item templates hides that slot's focus
            // sprite.
            if (item.stoneInlay != null)
            {
                int _count = item.stoneInlay.Count;
                if (_count > 0)
                {
                    for (int i = 0; i < _count; ++i)
                    {
                        if (item.stoneInlay[i].bGrooveState == 0)
                        {
                            continue;
                        }
                        Transform _target = kongInfo.transform.FindChild(i + "");
                        UISprite _sprite = _target.FindChild("Focus").GetComponent<UISprite>();
                        int _itemid = item.stoneInlay[i].nStoneId;
                        if (XmlData.itemTemplate.ContainsKey(_itemid))
                        {
                            // Slots 0 and 1 share one sprite; slots 2, 3 and 4 each have their
                            // own.
                            if (i == 0 || i == 1)
                            {
                                _sprite.spriteName = "XiangQianKongLvSe";
                            }
                            else if (i == 2)
                            {
                                _sprite.spriteName = "XiangQianKongLanSe";
                            }
                            else if (i == 3)
                            {
                                _sprite.spriteName = "XiangQianKongZiSe";
                            }
                            else if (i == 4)
                            {
                                _sprite.spriteName = "XiangQianKongChengSe";
                            }
                            _sprite.gameObject.SetActive(true);
                            _sprite.MakePixelPerfect();
                        }
                        else
                        {
                            _sprite.gameObject.SetActive(false);
                        }
                    }
                }
            }
        }
	}

	/// <summary>
	/// On activation, swaps the info panel for this item's tips and gem view. It also resets the
	/// intensify item list's type and quality filters to -1 before calling RefreshChoose.
	/// </summary>
	void OnActivateIntensify(bool bValue){
        if(bValue)
        {
            GameUIIntensify_Info.Instance.SetShow(false);
            GameUIIntensify_Tips.Instance.ShowTips(item);
            GameUIIntensify_Gem.Instance.SetGem(item);
            GameUIIntensify_Item.Instance.SetShow(false);
            GameUIIntensify_Item.Instance.chooseType = -1;
            GameUIIntensify_Item.Instance.chooseQuality = -1;
            GameUIIntensify_Item.Instance.RefreshChoose();
        }
	}
    void OnActivateDecompose(bool bValue)
    {
        if (bValue)
        {
            GameUIDecompose_Info.Instance.SetShow(false);
            GameUIDecompose_Tips.Instance.ShowTips(item);
        }
    }
    void OnGemActive(bool bValue){
        if (bValue)
        {
            // An itemid of 0 stops here, before the template lookups below use it as a key.
            if (item.itemid == 0)
            {
                return;
            }
            GameUIIntensify_Item.Instance.label.text = UIData.ColorToString(UIDataShare.GetQualityColor(item.quality))
                                + LBTool.GetLanguage(XmlData.itemTemplate[item.itemid].name) + "[-]";
            // Only the first attribute of the template is appended, because the loop breaks after
            // one pass.
            foreach (StateData.pAttribute key in XmlData.itemTemplate[item.itemid].attr.Keys)
            {
                GameUIIntensify_Item.Instance.label.text += " " + UIData.GetAttrName(key)
                    + "+" + XmlData.itemTemplate[item.itemid].attr[key];
                break;
            }
            // The item becomes the inlay target only if the gem slot at the gem panel's current
            // index is in CanInlay state; otherwise only the label changes.
            if (GameUIIntensify_Gem.Instance.gemStateList[GameUIIntensify_Gem.Instance.index] == GameUIIntensify_Gem.GemState.CanInlay)
            {
                GameUIIntensify_Item.Instance.target = item;
                GameUIIntensify_Fun.Instance.SetShow(true);
                GameUIIntensify_Item.Instance.choose.SetActive(false);
            }
        }
    }

    public void OnChoose(bool bValue, bool isAll = false)
	{
		if( bValue ){
		    GameUIDecompose_Fun.Instance.list.Add (item);
            // A bulk select from ButtonChooseAll passes isAll and leaves the row's UICheckbox as
            // it is. A single pick also checks it.
            if (!isAll)
            {
                gameObject.GetComponent<UICheckbox>().isChecked = true;
            }
        }else{
            // List.Remove drops the first entry equal to this item.
            GameUIDecompose_Fun.Instance.list.Remove(item);
		}
        // Both refreshes run after every add or remove, so the select-all marker and gem display
        // follow the current selection.
        GameUIDecompose_Equip.Instance.RefreshChooseAll();
        GameUIDecompose_Gem.Instance.Refresh();
	}
}
