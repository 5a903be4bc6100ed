/*
 * One slot of the storage grid. Reset uses the slot index and the chosen category to decide
 * whether the cell shows the stored item, an empty slot, or a locked slot past the storage limit,
 * and names the GameObject to match. A click is forwarded to the Root panel's receiver by
 * SendMessage with the slot index. When the panel's click type is HaveFocus, the first click
 * focuses the cell and a second click confirms.
 */
using UnityEngine;

public class StorageT_ItemCell : MonoBehaviour
{
    public StorageTPanel Root;

    short id;
    int ItemId;
    PackagePanel.ePackageType type;

    StateData.pBag Data;

    public UICheckbox CB;
    public UISprite Icon;
    public UISprite Quality;
    public UILabel Count;
    public UISprite LockSpr;
    public UISprite BangDingSuo;

    /// <summary>
    /// Indices at or past storagelimit are locked regardless of category. Below the limit, the cell
    /// shows its item only if the slot holds one with a known template that fits the category. All
    /// accepts any item, Equip accepts only Equip items, Item accepts anything except Equip or
    /// Quest, and Task accepts only Quest; every other case shows an empty slot.
    /// </summary>
    public void Reset(PackagePanel.ePackageType Type, short ID)
    {
        id = ID;
        type = Type;
        // Hides the lock and binding markers first; SetLock and AddItem turn them back on where
        // needed.
        LockSpr.gameObject.SetActive(false);
        BangDingSuo.gameObject.SetActive(false);
        if (id < NetData.player.storagelimit)
        {
            if (type == PackagePanel.ePackageType.All)
            {
                // In the All view an empty slot keeps its index as its name after SetEmpty,
                // whereas the other categories leave empty cells named Empty.
                name = string.Empty + id;
                if (NetData.player.storage.ContainsKey(id))
                {
                    Data = NetData.player.storage[id];
                    ItemId = Data.itemid;
                    if (XmlData.itemTemplate.ContainsKey(ItemId))
                    {
                        AddItem();
                    }
                    else
                    {
                        SetEmpty();
                        name = string.Empty + id;
                    }
                }
                else
                {
                    SetEmpty();
                    name = string.Empty + id;
                }
            }
            else if (type == PackagePanel.ePackageType.Equip)
            {
                if (NetData.player.storage.ContainsKey(id))
                {
                    Data = NetData.player.storage[id];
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
                if (NetData.player.storage.ContainsKey(id))
                {
                    Data = NetData.player.storage[id];
                    ItemId = Data.itemid;
                    if (XmlData.itemTemplate.ContainsKey(ItemId))
                    {
                        if (XmlData.itemTemplate[ItemId].typeB == StateData.Item_Btype.Equip ||
                            XmlData.itemTemplate[ItemId].typeB == StateData.Item_Btype.Quest)
                        {
                            SetEmpty();
                        }
                        else
                        {
                            AddItem();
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
                if (NetData.player.storage.ContainsKey(id))
                {
                    Data = NetData.player.storage[id];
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
            SetLock();
        }
    }

    private void SetEmpty()
    {
        name = "Empty";
        Icon.gameObject.SetActive(false);
        Quality.gameObject.SetActive(false);
        Count.gameObject.SetActive(false);
    }
    private void SetLock()
    {
        name = "Z_Lock";
        Icon.gameObject.SetActive(false);
        Quality.gameObject.SetActive(false);
        Count.gameObject.SetActive(false);
        LockSpr.gameObject.SetActive(true);
    }
    private void AddItem()
    {
        name = string.Empty + id;
        Icon.gameObject.SetActive(true);
        Quality.gameObject.SetActive(true);
        LBTool.SetIcon(Icon, XmlData.itemTemplate[ItemId].icon);
        UIDataShare.SetQuality(Quality, NetData.player.storage[id].quality);
        
        // The binding marker shows only when bind is exactly 1.
        BangDingSuo.gameObject.SetActive(Data.bind == 1 ? true : false);

        // A count of 1 or less hides the label; for example, a stack of 3 shows x3.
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
    /// With HaveFocus, a click on an unchecked cell only checks it and sends FocusMethod, and a
    /// click on an already checked cell sends ClickMethod. Other click types send ClickMethod at
    /// once. DontRequireReceiver means a receiver without that method is ignored.
    /// </summary>
    private void OnClick()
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
