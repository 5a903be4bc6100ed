/*
 * Shows the player's bag as a grid of item cells, with tabs for all, equip, item and task goods.
 * Cell and tab clicks are forwarded to a receiver object through SendMessage using the configured
 * method names. GetInstance clones the panel prefab, stores the click settings and fills it with
 * the All tab. Refresh clears and rebuilds every cell for a tab, and a storage refresh event
 * rebuilds the current tab while the panel is active. The scroll panel's position and clip saved
 * in Awake are restored when a rebuild asks for repositioning.
 */
using UnityEngine;
using System.Collections.Generic;

//背包管理
public class PackagePanel : MonoBehaviour {

    //点击物品时的类型
    public enum eClickType
    {
        NoFocus,        //点击物品时，直接回调ClickEvent
        HaveFocus,		//点击物品时，选中+回调FocusEvent，如果再点击物品，回调ClickEvent
    }

    //此变量用来指定显示的物品类型
    public enum ePackageType
    {
        All,        
        Equip,      
        Item,       
        Task,       
    }



    public eClickType ClickType;   //点击时的类型
    public GameObject Reciver;  //事件接收者
    public string ClickMethod;  //点击事件
    public string FocusMethod;  //选择高亮回调事件


    public string LabelClickMethod;		//点击标签时的回调事件

    public ePackageType PackageType;    //包袱类型
    
    public GameObject ItemCell;		    //物品格子预设
    public UIPanel ItemPanel;           //物品Panel
    public UIGrid ItemGrid;             //物品栏
    public Package_LabelCell[] LabelList;		//标签

    public GameObject LabelCell;         //按钮预设
    public UIGrid LabelGrid;            //按钮栏




    private Vector3 OriScrollPanelPos;
    private Vector4 OriScrollPanelClip;




    /// <summary>
    /// Returns null when the prefab cannot be cloned or lacks a PackagePanel component. Otherwise
    /// the new panel already shows the All tab.
    /// </summary>
    public static PackagePanel GetInstance(eClickType ct, GameObject EventReciver, string ClickMethodName, string FocusMethodName = null)
    {
        PackagePanel result = null;
        GameObject go = Instantiate(Resources.Load("Panel/PackagePanel")) as GameObject;
        if (go != null)
        {
            PackagePanel p = go.GetComponent<PackagePanel>();
            if (p != null)
            {
                result = p;
                p.SetPar(ct, EventReciver, ClickMethodName, FocusMethodName);
                p.Refresh(ePackageType.All, true);
            }
        }
        return result;
    }


    /*设置是否显示*/
    public void SetShow(bool bValue)
    {
        // Acts only when visibility actually changes. Hiding destroys all cells first.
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
    /*获取是否显示*/
   public bool GetShow()
    {
        return gameObject.activeSelf;
    }
    /*打开*/
   public void Open()
    {
        SetShow(true);
    }
    /*关闭*/
   public void Close()
    {
        SetShow(false);
    }



    /*界面初始化*/
    public void Init()
    {

    }
    /*界面清除*/
    public void Clear()
    {
        // Children are copied to a list before destruction, because DestroyImmediate removes them
        // from the transform at once and would shift the indices being walked.
        if (ItemGrid != null && ItemGrid.transform.childCount > 0)
        {
            List<Transform> child = new List<Transform>();
            for (int i = 0; i < ItemGrid.transform.childCount; i++)
            {
                child.Add(ItemGrid.transform.GetChild(i));
            }
            for (int i = 0; i < child.Count; i++)
            {
                DestroyImmediate(child[i].gameObject);
            }
            child.Clear();
            child = null;
        }
    }





    private void Awake()
    {
        // The scroll panel's starting position and clip range are stored so Refresh can scroll
        // back to the top.
        OriScrollPanelPos = new Vector3(ItemPanel.transform.localPosition.x, ItemPanel.transform.localPosition.y, ItemPanel.transform.localPosition.z);
        OriScrollPanelClip = new Vector4(ItemPanel.clipRange.x, ItemPanel.clipRange.y, ItemPanel.clipRange.z, ItemPanel.clipRange.w);

        UIManager.AddEvent(UIManager.UIEvent.Package_Storage_Refresh, NetRefresh);

    }
    // Use this for initialization
   private void Start () {
	
	}
	
	// Update is called once per frame
	private void Update () {
	
	}
    private void LateUpdate()
    {
    }


    void SetPar(eClickType ct, GameObject EventReciver,string ClickMethodName,string FocusMethodName)
    {
        ClickType = ct;
        Reciver = EventReciver;
        ClickMethod = ClickMethodName;
        FocusMethod = FocusMethodName;
    }

  

    /// <summary>
    /// Rebuilds the current tab only while the panel is active in the hierarchy, and also resets
    /// the scroll position.
    /// </summary>
    void NetRefresh(Message msg = null)
    {
        if (gameObject.activeInHierarchy)
        {
            Refresh(PackageType);
        }
    }

    /// <summary>
    /// Rebuilds all cells for tab t. All shows baglimit + 5 cells and filtered tabs show baglimit.
    /// With baglimit 30, All has cells 0 to 34, and cells 30 to 34 lock themselves in
    /// Package_ItemCell.Reset.
    /// </summary>
    public void Refresh(ePackageType t = ePackageType.All, bool RePosition = true)
    {
        Clear();
        PackageType = t;

        int num = 0;
        if (t == ePackageType.All)
        {
            num = NetData.player.baglimit + 5;
        }
        else
        {
            num = NetData.player.baglimit;
        }

        for (short i = 0; i < num; i++)
        {

            GameObject go = Instantiate(ItemCell) as GameObject;
            if (go != null)
            {
                Package_ItemCell p = go.GetComponent<Package_ItemCell>();
                if (p != null)
                {                    
                    p.Reset(t, i);
                }

                go.transform.parent = ItemGrid.transform;
                go.transform.localPosition = Vector3.zero;
                go.transform.localScale = Vector3.one;
            }
        }

        // LabelList is indexed by the enum value, so its order must match All, Equip, Item, Task.
        LabelList[(int)t].SetFocus();

        if (RePosition)
        {
            ItemPanel.transform.localPosition = new Vector3(OriScrollPanelPos.x, OriScrollPanelPos.y, OriScrollPanelPos.z);
            ItemPanel.clipRange = new Vector4(OriScrollPanelClip.x, OriScrollPanelClip.y, OriScrollPanelClip.z, OriScrollPanelClip.w);
        }

        ItemGrid.repositionNow = true;
    }

    public UIGrid GetLabelGrid()
    {
        return LabelGrid;
    }

    public void SetClickType(eClickType ct)
    {
        ClickType = ct;
    }
    public void SetLabelClickMethod(string s)
    {
        LabelClickMethod = s;
    }
}
