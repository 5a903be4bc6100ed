/*
 * Storage grid that is loaded from a Resources prefab and rebuilt from scratch on each refresh.
 * Every refresh destroys all item cells, creates one cell per slot for the chosen category,
 * focuses the matching category label, and optionally scrolls back to the start. Item cells and
 * label cells report clicks by SendMessage to the receiver object, using the method names stored
 * through SetPar and SetLabelClickMethod.
 */
using UnityEngine;
using System.Collections.Generic;

public class StorageTPanel : MonoBehaviour
{
    public PackagePanel.eClickType ClickType;
    public GameObject Reciver;
    public string ClickMethod;
    public string FocusMethod;
    public string LabelClickMethod;

    public PackagePanel.ePackageType PackageType;

    public GameObject ItemCell;
    public UIPanel ItemPanel;
    public UIGrid ItemGrid;

    public StorageT_LabelCell[] LabelList;
    public GameObject LabelCell;
    public UIGrid LabelGrid;

    private Vector3 OriScrollPanelPos;
    private Vector4 OriScrollPanelClip;

    /// <summary>
    /// Returns null when the prefab does not instantiate or has no StorageTPanel component.
    /// Otherwise the new panel already has its receiver set and is filled with the All category.
    /// </summary>
    public static StorageTPanel GetInstance(PackagePanel.eClickType ct, GameObject EventReciver, string ClickMethodName, string FocusMethodName = null)
    {
        StorageTPanel Instance = null;
        GameObject TPanelObj = Instantiate(Resources.Load("Panel/StorageTPanel")) as GameObject;
        if (TPanelObj != null)
        {
            StorageTPanel TPanelJs = TPanelObj.GetComponent<StorageTPanel>();
            if (TPanelJs != null)
            {
                Instance = TPanelJs;
                TPanelJs.SetPar(ct, EventReciver, ClickMethodName, FocusMethodName);
                TPanelJs.Refresh();
            }
        }
        return Instance;
    }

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
       
    }
    public void Clear()
    {
        // Children are copied to a list first, because destroying them while indexing by
        // childCount would shift the indices and skip cells. DestroyImmediate removes the old
        // cells before Refresh adds new ones, so the grid does not lay out both sets.
        if (ItemGrid.transform.childCount > 0)
        {
            List<Transform> ItemList = new List<Transform>();
            for (int i = 0; i < ItemGrid.transform.childCount; i++)
            {
                ItemList.Add(ItemGrid.transform.GetChild(i));
            }
            for (int i = 0; i < ItemList.Count; i++)
            {
                DestroyImmediate(ItemList[i].gameObject);
            }
            ItemList.Clear();
            ItemList = null;
        }
    }

    void Awake()
    {
        // Stores the scroll panel's starting position and clip range, so Refresh can return the
        // view to its start.
        OriScrollPanelPos = new Vector3(ItemPanel.transform.localPosition.x, ItemPanel.transform.localPosition.y, ItemPanel.transform.localPosition.z);
        OriScrollPanelClip = new Vector4(ItemPanel.clipRange.x, ItemPanel.clipRange.y, ItemPanel.clipRange.z, ItemPanel.clipRange.w);
        UIManager.AddEvent(UIManager.UIEvent.Package_Storage_Refresh, NetRefresh);
    }

    void Start()
    {

    }

    void Update()
    {

    }

    void LateUpdate()
    {
    
    }

    private void SetPar(PackagePanel.eClickType ct, GameObject EventReciver, string ClickMethodName, string FocusMethodName)
    {
        ClickType = ct;
        Reciver = EventReciver;
        ClickMethod = ClickMethodName;
        FocusMethod = FocusMethodName;
    }

    private void NetRefresh(Message msg = null)
    {
        Refresh(PackageType);
    }
    public void Refresh(PackagePanel.ePackageType t = PackagePanel.ePackageType.All, bool RePosition = true)
    {
        Clear();
        PackageType = t;

        int ListCount = 0;
        if (t == PackagePanel.ePackageType.All)
        {
            // The All view shows five extra cells past the limit; for example, a limit of 20 gives
            // 25 cells, and slots 20 to 24 appear locked. Other categories show exactly the limit.
            ListCount = NetData.player.storagelimit + 5;
        }
        else
        {
            ListCount = NetData.player.storagelimit;
        }

        for (short i = 0; i < ListCount; i++)
        {
            GameObject obj = Instantiate(ItemCell) as GameObject;
            if (obj != null)
            {
                StorageT_ItemCell script = obj.GetComponent<StorageT_ItemCell>();
                if (script != null)
                {
                    script.Reset(t, i);
                }

                obj.transform.parent = ItemGrid.transform;
                obj.transform.localPosition = Vector3.zero;
                obj.transform.localScale = Vector3.one;
            }
        }

        // LabelList is indexed by the category's enum value, so its order must match ePackageType.
        LabelList[(int)t].SetFocus();
        if (RePosition)
        {
            // Both position and clip range are restored, because scrolling the panel changes both
            // together.
            ItemPanel.transform.localPosition = new Vector3(OriScrollPanelPos.x, OriScrollPanelPos.y, OriScrollPanelPos.z);
            ItemPanel.clipRange = new Vector4(OriScrollPanelClip.x, OriScrollPanelClip.y, OriScrollPanelClip.z, OriScrollPanelClip.w);
        }
        ItemGrid.repositionNow = true;
    }

    public UIGrid GetLabelGrid()
    {
        return LabelGrid;
    }
    public void SetClickType(PackagePanel.eClickType ct)
    {
        ClickType = ct;
    }
    public void SetLabelClickMethod(string s)
    {
        LabelClickMethod = s;
    }
}
