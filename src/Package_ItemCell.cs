/*
 * Fills one bag grid cell from the player's bag slot with the same index. Depending on the panel's
 * tab, the cell shows the item's icon, quality, bind lock and stack count, stays empty, or shows a
 * lock for slots at or beyond the bag limit. Clicks are sent to the owning PackagePanel's receiver
 * with the slot index, optionally through a select-then-confirm step.
 */
using UnityEngine;

public class Package_ItemCell : MonoBehaviour
{
    public PackagePanel Root;

    /// <summary>
    /// Slot index in the bag, not an item id. ItemId and Data hold the template id and the bag
    /// entry of that slot.
    /// </summary>
    short id;
    int ItemId;
    PackagePanel.ePackageType type;
    StateData.pBag Data;

    public UICheckbox CB;
    public UISprite Icon;               //图标
    public UISprite Quality;            //品质
    public UILabel Count;	            //数量
    public UISprite LockSpr;            //锁
    public UISprite BangDingSuo;        //绑定锁

    /// <summary>
    /// Both lock sprites are hidden first because a cell can be reset without being recreated. An
    /// item is shown only when the bag holds the slot, its template exists and its typeB fits the
    /// tab. All accepts any type, Equip only Equip, Item anything but Equip and Quest, Task only
    /// Quest; every other case empties the cell.
    /// </summary>
    public void Reset(PackagePanel.ePackageType Type, short ID)
    {
        id = ID;
        type = Type;
        LockSpr.gameObject.SetActive(false);
        BangDingSuo.gameObject.SetActive(false);

        if (id < NetData.player.baglimit)
        {
            if (type == PackagePanel.ePackageType.All)
            {
                // In the All tab a cell keeps its index as its name even when empty. Filtered tabs
                // name empty cells Empty and locked ones Z_Lock.
                name = "" + id;

                if (NetData.player.bag.ContainsKey(id))
                {
                    Data = NetData.player.bag[id];
                    ItemId = Data.itemid;
                    if (XmlData.itemTemplate.ContainsKey(ItemId))
                    {
                        AddItem();
                    }
                    else
                    {
                        SetEmpty();
                        name = "" + id;
                    }
                }
                else
                {
                    SetEmpty();
                    name = "" + id;
                }
            }
            else if (type == PackagePanel.ePackageType.Equip)
            {
                if (NetData.player.bag.ContainsKey(id))
                {
                    Data = NetData.player.bag[id];
                    ItemId = Data.itemid;
                    if (XmlData.itemTemplate.ContainsKey(ItemId))
                    {
                        if (XmlData.itemTemplate[ItemId].typeB == StateData.Item_Btype.Equip)
                        {
                            AddItem();
                        }
                        else
                        {
                            SetEmpty();
                        }
                    }
                    else
                    {
                        SetEmpty();
                    }
                }
                else
                {
                    SetEmpty();
                }

            }
            else if (type == PackagePanel.ePackageType.Item)
            {
                if (NetData.player.bag.ContainsKey(id))
                {
                    Data = NetData.player.bag[id];
                    ItemId = Data.itemid;
                    if (XmlData.itemTemplate.ContainsKey(ItemId))
                    {
                        if (XmlData.itemTemplate[ItemId].typeB != StateData.Item_Btype.Equip 
                            && XmlData.itemTemplate[ItemId].typeB != StateData.Item_Btype.Quest)
                        {
                            AddItem();
                        }
                        else
                        {
                            SetEmpty();
                        }

                    }
                    else
                    {
                        SetEmpty();
                    }

                }
                else
                {
                    SetEmpty();
                }
            }
            else if (type == PackagePanel.ePackageType.Task)
            {
                if (NetData.player.bag.ContainsKey(id))
                {
                    Data = NetData.player.bag[id];
                    ItemId = Data.itemid;
                    if (XmlData.itemTemplate.ContainsKey(ItemId))
                    {
                        if (XmlData.itemTemplate[ItemId].typeB == StateData.Item_Btype.Quest)
                        {
                            AddItem();
                        }
                        else
                        {
                            SetEmpty();
                        }

                    }
                    else
                    {
                        SetEmpty();
                    }
                }
                else
                {
                    SetEmpty();
                }

            }

        }
        else
        {
            // Slots at or beyond baglimit are locked in every tab.
            SetLock();
        }

    }
    /// <summary>
    /// Hides icon, quality and count. In the All tab the name Empty is overwritten with the index
    /// afterwards.
    /// </summary>
    void SetEmpty()
    {
        name = "Empty";
        Icon.gameObject.SetActive(false);
        Quality.gameObject.SetActive(false);
        Count.gameObject.SetActive(false);
    }
    void SetLock()
    {
        name = "Z_Lock";
        Icon.gameObject.SetActive(false);
        Quality.gameObject.SetActive(false);
        Count.gameObject.SetActive(false);
        LockSpr.gameObject.SetActive(true);
    }
    /// <summary>
    /// Quality comes from the bag entry, not the template, and the bind lock shows only when bind
    /// is 1. The count label appears only for stacks above one; a count of 3 shows x3.
    /// </summary>
    void AddItem()
    {
        name = "" + id;
        Icon.gameObject.SetActive(true);
        Quality.gameObject.SetActive(true);

        LBTool.SetIcon(Icon, XmlData.itemTemplate[ItemId].icon);
        UIDataShare.SetQuality(Quality, NetData.player.bag[id].quality);

        BangDingSuo.gameObject.SetActive(Data.bind == 1 ? true : false);

        if (Data.count > 1)
        {
            Count.gameObject.SetActive(true);
            Count.text = "x" + Data.count;
        }
        else
        {
            Count.gameObject.SetActive(false);
        }
    }


    /// <summary>
    /// In HaveFocus mode, the first click checks the checkbox and sends FocusMethod, and a click on
    /// an already checked cell sends ClickMethod. NoFocus sends ClickMethod every time. The slot
    /// index is passed as a short, and DontRequireReceiver avoids an error when the receiver lacks
    /// the method.
    /// </summary>
    void OnClick()
    {
        if (Root.ClickType == PackagePanel.eClickType.HaveFocus)
        {
            if (!CB.isChecked)
            {
                CB.isChecked = true;
                Root.Reciver.SendMessage(Root.FocusMethod, id, SendMessageOptions.DontRequireReceiver);
            }
            else
            {
                Root.Reciver.SendMessage(Root.ClickMethod, id, SendMessageOptions.DontRequireReceiver);
            }
        }
        else
        {
            Root.Reciver.SendMessage(Root.ClickMethod, id, SendMessageOptions.DontRequireReceiver);
        }
    }   
}
