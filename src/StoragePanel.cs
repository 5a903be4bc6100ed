/*
 * Storage window that places a bag panel and a storage panel side by side; both are created in
 * Awake with this object as their message receiver. Cell clicks arrive by name through
 * PackageOnClick and StorageOnClick. Each either opens an item tooltip or, when quick store is
 * checked, moves the item straight between bag and storage. Clicking a category label on one side
 * refreshes the other side to the same category. A UI refresh event keeps the used/limit counters
 * current.
 */
using UnityEngine;
using System.Collections.Generic;

public class StoragePanel : MonoBehaviour
{
    public static StoragePanel Instance;

    public PackagePanel Package;
    public StorageTPanel Storage;

    public UILabel StorageCountNum;
    public UILabel PackageCountNum;
    public UICheckbox QuickStoreCB;

    public void SetShow(bool bValue)
    {
        // Acts only on a real change of visibility, so opening twice does not run Init twice. Init
        // runs after activation, and Clear runs before deactivation.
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
        if (Package != null)
        {
            Package.Refresh(Package.PackageType);
        }
        if (Storage != null)
        {
            // Both panels refresh with the bag panel's current category, so they open showing the
            // same category.
            Storage.Refresh(Package.PackageType);
        }

        StorageCountNum.text = NetData.player.storage.Count + "/" + NetData.player.storagelimit;
        PackageCountNum.text = NetData.player.bag.Count + "/" + NetData.player.baglimit;

        // Resets the panel's local y to 28 on every open and keeps x and z.
        gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x, 28, gameObject.transform.localPosition.z);
    }
    public void Clear()
    {

    }

    void Awake()
    {
        Instance = this;

        // The method-name strings must match the private handlers below, because the cells call
        // them by SendMessage on this object.
        Package = PackagePanel.GetInstance(PackagePanel.eClickType.NoFocus, gameObject, "PackageOnClick", "PackageOnActivate");
        if (Package != null)
        {
            Package.SetLabelClickMethod("PackageLabelOnClick");
            Package.transform.parent = transform;
            // The bag panel sits at x -3 and the storage panel at x -460 on the same depth; the
            // storage labels are moved to x -465 to line up with the storage panel.
            Package.transform.localPosition = new Vector3(-3, -3f, -100f);
            Package.transform.localScale = Vector3.one;
        }
        Storage = StorageTPanel.GetInstance(PackagePanel.eClickType.NoFocus, gameObject, "StorageOnClick", "StorageOnActivate");
        if (Storage != null)
        {
            Storage.transform.parent = transform;
            Storage.transform.localPosition = new Vector3(-460, -3f, -100f);
            Storage.transform.localScale = Vector3.one;
            UIGrid StorageLabel = Storage.GetLabelGrid();
            Storage.SetLabelClickMethod("StorageLabelOnClick");
            StorageLabel.transform.localPosition = new Vector3(-465, StorageLabel.transform.localPosition.y,StorageLabel.transform.localPosition.z);
        }

        // Updates the counters whenever the package/storage refresh event fires, even while the
        // item grids are not rebuilt here.
        UIManager.AddEvent(UIManager.UIEvent.Package_Storage_Refresh, NetRefresh);
    }

    // Use this for initialization
    void Start()
    {
        SetShow(false);
    }

    void Update()
    {

    }

    void LateUpdate()
    {

    }

    private void NetRefresh(Message msg = null)
    {
        StorageCountNum.text = NetData.player.storage.Count + "/" + NetData.player.storagelimit;
        PackageCountNum.text = NetData.player.bag.Count + "/" + NetData.player.baglimit;
    }

    /// <summary>
    /// i is the bag slot key; clicking a slot with no entry does nothing.
    /// </summary>
    private void PackageOnClick(short i)
    {
        if (NetData.player.bag.ContainsKey(i))
        {
            if (!QuickStoreCB.isChecked)
            {
                StateData.pBag item = NetData.player.bag[i];
                List<StateData.TipsButtonType> Buttons = new List<StateData.TipsButtonType>();
                Buttons.Add(StateData.TipsButtonType.Drop);
                // Discard is offered only for stacks of more than one item.
                if (item.count > 1)
                {
                    Buttons.Add(StateData.TipsButtonType.Discard);
                }
                Buttons.Add(StateData.TipsButtonType.Exit);
                GameUITips.Instance.ShowTips(item, Buttons);
                Buttons = null;
            }
            else
            {
                // With quick store checked, the tooltip is skipped and the item moves from bag to
                // storage at once.
                NetWorkManager.Item_Move(StateData.spaceType.BAG, i, StateData.spaceType.STORAGE);
            }
        }
    }
    private void PackageOnActivate(short i)
    {
     
    }
    private void StorageOnClick(short i)
    {
        if (NetData.player.storage.ContainsKey(i))
        {
            if (!QuickStoreCB.isChecked)
            {
                //确定界面
                StateData.pBag item = NetData.player.storage[i];
                List<StateData.TipsButtonType> Buttons = new List<StateData.TipsButtonType>();
                Buttons.Add(StateData.TipsButtonType.WithdrawItem);
                Buttons.Add(StateData.TipsButtonType.Exit);
                GameUITips.Instance.ShowTips(item, Buttons);
                Buttons = null;
            }
            else
            {
                // With quick store checked, the item moves straight back from storage to bag.
                NetWorkManager.Item_Move(StateData.spaceType.STORAGE, i, StateData.spaceType.BAG);
            }
        }
    }
    private void StorageOnActivate(short i)
    {
        
    }

    /// <summary>
    /// Mirrors the bag's category choice onto the storage side; StorageLabelOnClick does the
    /// reverse.
    /// </summary>
    private void PackageLabelOnClick(PackagePanel.ePackageType t)
    {
        if (Storage != null)
        {
            Storage.Refresh(t);
        }
    }
    private void StorageLabelOnClick(PackagePanel.ePackageType t)
    {
        if (Package != null)
        {
            Package.Refresh(t);
        }
    }


}
