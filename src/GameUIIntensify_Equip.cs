/*
 * Builds the equipment list of the intensify screen. RefreshEquip gathers the worn items first and
 * then the bag items, and keeps the non-white equipment that passes the quality and part filters
 * set by GameUIIntensify. SetList then replaces the rows with one demo clone per kept item, and a
 * parallel list of flags tells each row whether its item is worn. The Refresh handler reacts to
 * equipment updates by reloading the item chosen in GameUIIntensify_Gem and updating its slots,
 * its row and the item list. RefreshChoose writes the current filter choices into the two labels.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameUIIntensify_Equip : MonoBehaviour
{

    static private GameUIIntensify_Equip mInstance;

    public GameObject demo;
    public GameObject grid;
    public UILabel qualityLabel;
    public UILabel partLabel;

    [HideInInspector]
    public List<GameObject> objList = new List<GameObject>();
    /// <summary>
    /// Quality byte to match, or -1 for any quality; set by GameUIIntensify.Choose.
    /// </summary>
    [HideInInspector]
    public int chooseQuality = -1;
    /// <summary>
    /// Small item type to match, or -1 for any part.
    /// </summary>
    [HideInInspector]
    public int choosePart = -1;

    static public GameUIIntensify_Equip Instance
    {
        get { return mInstance; }
    }

    void Awake()
    {
        mInstance = this;

        // Equipment updates arrive through this UIManager event and are handled by Refresh.
        UIManager.AddEvent(UIManager.UIEvent.Refresh_CharactorEquip, Refresh);
    }

    //use this for initialization
    void Start()
    {
    }

    public void SetShow(bool bValue)
    {
        if (bValue)
        {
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
        // pbags and isEquipList stay the same length, so entry i of one belongs to entry i of the
        // other in SetList.
        List<StateData.pBag> pbags = new List<StateData.pBag>();
        List<bool> isEquipList = new List<bool>();
        foreach (StateData.pBag item in NetData.player.equip.Values)
        {
            XmlData.s_itemTemplate itemTemplate = UIData.GetItemByItemId(item.itemid);
            if (itemTemplate.typeB == StateData.Item_Btype.Equip)
            {
                // White equipment is never listed, whatever the filters.
                if (item.quality == StateData.Quality.WHITE)
                    continue;
                // With both filters at -1, every remaining equipment item is listed; otherwise the
                // item's quality byte and small type must equal each filter that is set.
                if (chooseQuality == -1)
                {
                    if (choosePart == -1)
                    {
                        pbags.Add(item);
                        isEquipList.Add(true);
                    }
                    else
                    {
                        if (itemTemplate.typeS == choosePart)
                        {
                            pbags.Add(item);
                            isEquipList.Add(true);
                        }
                    }
                }
                else
                {
                    if ((byte)item.quality == chooseQuality)
                    {
                        if (choosePart == -1)
                        {
                            pbags.Add(item);
                            isEquipList.Add(true);
                        }
                        else
                        {
                            if (itemTemplate.typeS == choosePart)
                            {
                                pbags.Add(item);
                                isEquipList.Add(true);
                            }
                        }
                    }
                }
            }
        }

        // Bag items follow worn items, so worn equipment always heads the list.
        foreach (StateData.pBag item in NetData.player.bag.Values)
        {
            XmlData.s_itemTemplate itemTemplate = UIData.GetItemByItemId(item.itemid);
            if (itemTemplate.typeB == StateData.Item_Btype.Equip)
            {
                if (item.quality == StateData.Quality.WHITE)
                    continue;
                if (chooseQuality == -1)
                {
                    if (choosePart == -1)
                    {
                        pbags.Add(item);
                        isEquipList.Add(false);
                    }
                    else
                    {
                        if (itemTemplate.typeS == choosePart)
                        {
                            pbags.Add(item);
                            isEquipList.Add(false);
                        }
                    }
                }
                else
                {
                    if ((byte)item.quality == chooseQuality)
                    {
                        if (choosePart == -1)
                        {
                            pbags.Add(item);
                            isEquipList.Add(false);
                        }
                        else
                        {
                            if (itemTemplate.typeS == choosePart)
                            {
                                pbags.Add(item);
                                isEquipList.Add(false);
                            }
                        }
                    }
                }
            }
        }

        SetList(pbags, isEquipList);
    }

    public void SetList(List<StateData.pBag> list, List<bool> isEquipList)
    {
        foreach (GameObject obj in objList)
        {
            Destroy(obj);
        }
        objList.Clear();

        for (int i = 0; i < list.Count; i++)
        {
            StateData.pBag pbag = list[i];

            GameObject copy = Instantiate(demo) as GameObject;
            copy.name = i.ToString();
            copy.transform.parent = grid.transform;
            // Rows are spaced 92 units apart, so row 3 sits at y = -276.
            copy.transform.localPosition = new Vector3(0f, -92f * i, 0f);
            copy.transform.localScale = Vector3.one;
            copy.gameObject.SetActive(true);
            Equip_Contents contents = copy.GetComponent<Equip_Contents>();
            contents.Set(pbag, isEquipList[i]);
            objList.Add(copy);
        }

        grid.transform.parent.GetComponent<ResetScrollBar>().InitScrollBar();
    }

    private void Refresh(Message msg)
    {
        // Runs only while both the GameUIEquipUp screen and the intensify panel are shown.
        if (!GameUIEquipUp.Instance.GetShow()  || !GameUIIntensify.Instance.GetShow())
        {
            return;
        }

        // A fid of 0 means no equipment is chosen in the gem panel, so there is nothing to reload.
        if (GameUIIntensify_Gem.Instance.target.fid == 0)
        {
            return;
        }
        StateData.pBag item = LBTool.GetBagGoodsByID(GameUIIntensify_Gem.Instance.target.fid);
        // The chosen item is looked up in the bag first and then among worn equipment; a fid of 0
        // after both lookups is taken as not found.
        if (item.fid == 0)
        {
            item = LBTool.GetEquipGoodsByID(GameUIIntensify_Gem.Instance.target.fid);
        }

        // When the reloaded item Equals the current target, it is treated as unchanged and the
        // panel is left alone.
        if (item.fid == 0 || GameUIIntensify_Gem.Instance.target.Equals(item))
        {
            return;
        }

        // SetGem rebuilds the slots from the new data and, through Init, unchecks every slot
        // checkbox.
        GameUIIntensify_Gem.Instance.SetGem(item);

        foreach (GameObject obj in objList)
        {
            Equip_Contents con = obj.GetComponent<Equip_Contents>();
            StateData.pBag target = con.item;
            if (target.fid == item.fid)
            {
                // The row keeps its saved worn flag.
                con.Set(item, con.saveIsEquip);
                break;
            }
        }

        GameUIIntensify_Item.Instance.RefreshItemList();

        // index still holds the slot chosen before SetGem, so that slot's checkbox is checked
        // again.
        GameUIIntensify_Gem.Instance.checkList[GameUIIntensify_Gem.Instance.index].isChecked = true;
    }

    /// <summary>
    /// Only the label of the menu in targetType is rewritten; the -1 case rewrites both labels and
    /// adds the shared first entry only to a filter that is -1.
    /// </summary>
    public void RefreshChoose()
    {
        switch (GameUIIntensify.Instance.targetType)
        {
            case GameUIIntensify.chooseType.Equip_Quality:
                qualityLabel.text = LBTool.GetLanguage(-135012);

                if (chooseQuality == -1)
                {
                    qualityLabel.text += "(" + GameUIIntensify.Instance.All[GameUIIntensify.chooseType.Equip_Quality][0] + ")";
                }
                else
                {
                    // Undoes the shift made in Choose: chooseQuality 2 reads list entry 1.
                    int index = chooseQuality;
                    if (chooseQuality >= 2)
                        index--;
                    qualityLabel.text += "(" + GameUIIntensify.Instance.All[GameUIIntensify.Instance.targetType][index] + ")";
                }

                break;
            case GameUIIntensify.chooseType.Equip_Part:
                partLabel.text = LBTool.GetLanguage(-135013);

                if (choosePart == -1)
                {
                    // The unfiltered text comes from the quality list's first entry, which Awake
                    // gives every list.
                    partLabel.text += "(" + GameUIIntensify.Instance.All[GameUIIntensify.chooseType.Equip_Quality][0] + ")";
                }
                else
                {
                    partLabel.text += "(" + GameUIIntensify.Instance.All[GameUIIntensify.Instance.targetType][choosePart] + ")";
                }
                break;
            default:
                qualityLabel.text = LBTool.GetLanguage(-135012);
                if (chooseQuality == -1)
                {
                    qualityLabel.text += "(" + GameUIIntensify.Instance.All[GameUIIntensify.chooseType.Equip_Quality][0] + ")";
                }

                partLabel.text = LBTool.GetLanguage(-135013);
                if (choosePart == -1)
                {
                    partLabel.text += "(" + GameUIIntensify.Instance.All[GameUIIntensify.chooseType.Equip_Quality][0] + ")";
                }
                break;
        }
    }
}
