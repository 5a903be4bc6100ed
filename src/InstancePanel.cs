/*
 * Shows one level node per entry of XmlData.honestRoadTemplate and fills a reward item list for
 * whichever node is clicked. SetShow(true) activates the object, then Init runs Reset, which
 * clears old cells and clones fresh ones. SetShow(false) clears nodes and items before
 * deactivating. Awake hides the panel and subscribes RecordLevelRefresh so visible nodes recheck
 * their lock and treasure state when the record-level event fires. NowFocus holds the level last
 * chosen through ResetItemGroup, and Instance_Control reads it when entering.
 */
using UnityEngine;
using System.Collections.Generic;

public class InstancePanel : MonoBehaviour 
{
    /// <summary>
    /// Set in Awake; other classes reach the panel through this.
    /// </summary>
    public static InstancePanel Instance;
    /// <summary>
    /// Keyed by level id as a byte; Instance_NodeCell reads it to decide the treasure marker and
    /// the count shown out of 3. It is not assigned in this class.
    /// </summary>
    public static Dictionary<byte, byte> TreasureInfo;
    public Instance_NodeCell NodeCell;
    public List<Instance_NodeCell> NodeList;
    public UIPanel NodeRoot;
    public GameObject Grid;
    public ImageButton EnterBut;
    public UILabel NowLevel;
    public UILabel TreasureCount;

    public UILabel ItemRewardTitle;
    public UILabel ItemRewardDetail;
    public UILabel MapTitle;

    public UIPanel ItemScrollPanel;
    public UIGrid ItemGrid;
    public Instance_ItemCell ItemCell;
    /// <summary>
    /// A value of -1 after Reset means no level is chosen yet; ResetItemGroup sets it to the
    /// clicked level id.
    /// </summary>
    public int NowFocus;

    public void SetShow(bool bValue)
    {
        if (bValue && !GetShow())
        {
            gameObject.SetActive(bValue);
            Init();
        }
        else if(!bValue && GetShow())
        {
            Clear();
            ClearItemList();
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
        Reset();
    }
    public void Clear()
    {
        for (int i = 0; i < NodeList.Count; ++i)
        {
            if (NodeList[i] != null)
            {
                GameObject.DestroyImmediate(NodeList[i]);
            }
        }
        NodeList.Clear();
        if (Grid.transform.childCount > 0)
        {
            // Children are copied into a list before destruction because DestroyImmediate detaches
            // each one at once. Indexing GetChild while destroying would shift the remaining
            // children and skip every second one.
            List<Transform> tmpList = new List<Transform>();
            for (int i = 0; i < Grid.transform.childCount; ++i)
            {
                tmpList.Add(Grid.transform.GetChild(i));
            }
            for (int i = 0; i < tmpList.Count; ++i)
            {
                GameObject.DestroyImmediate(tmpList[i].gameObject);
            }
            tmpList.Clear();
            tmpList = null;
        }
    }

    void Awake()
    {
        Instance = this;
        // Starts hidden so the first SetShow(true) passes the GetShow check and builds the nodes.
        gameObject.SetActive(false);

        UIManager.AddEvent(UIManager.UIEvent.Instance_RecordLevel_Refresh, RecordLevelRefresh);
    }

	void Start () 
    {
        
    }
	
	void Update () 
    {
	
	}

    void LateUpdate() 
    {
        
    }

    public void Reset()
    {
        NowFocus = -1;
        Clear();
        ClearItemList();
        EnterBut.isEnabled = false;
        NowLevel.text = string.Empty;
        ItemRewardTitle.text = string.Empty;
        ItemRewardDetail.text = LBTool.GetLanguage(-50087);
        MapTitle.text = LBTool.GetLanguage(-50080) + " " + NetData.player.braveMAX + LBTool.GetLanguage(-50082);
        foreach (int Key in XmlData.honestRoadTemplate.Keys)
        {
            XmlData.s_honestRoadTemplate tmpData = XmlData.honestRoadTemplate[Key];
            GameObject cloneObj = Instantiate(NodeCell.gameObject) as GameObject;
            if (cloneObj != null)
            {
                Instance_NodeCell tmpCell = cloneObj.GetComponent<Instance_NodeCell>();
                if (tmpCell != null)
                {
                    Instance_NodeCell tmpParent = null;
                    // The parent is NodeList[Key - 2], which is the previously added node only
                    // when keys run 1, 2, 3 in enumeration order; key 3 picks index 1, the node
                    // for key 2. Key 1 gets a null parent and a fixed start position in
                    // Instance_NodeCell.Init.
                    if (Key >= 2)
                    {
                        tmpParent = NodeList[Key - 2];
                    }
                    tmpCell.Init(tmpData, tmpParent);
                    NodeList.Add(tmpCell);
                }
            }            
        }
    }

    public void RecordLevelRefresh(Message msg = null)
    {
        // Nodes are refreshed only while the panel is visible; opening rebuilds them anyway,
        // because each node's Init ends with Record_Refresh.
        if (!GetShow())
        {
            return;
        }
        if (null == NodeList)
        {
            return;
        }
        if (NodeList.Count < 1)
        {
            return;
        }
        for (int i = 0; i < NodeList.Count; ++i)
        {
            NodeList[i].Record_Refresh();
        }
    }




    public void ClearItemList()
    {
        if (ItemGrid.transform.childCount > 0)
        {
            List<Transform> tmpList = new List<Transform>();
            for (int i = 0; i < ItemGrid.transform.childCount; ++i)
            {
                tmpList.Add(ItemGrid.transform.GetChild(i));
            }
            for (int i = 0; i < tmpList.Count; ++i)
            {
                GameObject.DestroyImmediate(tmpList[i].gameObject);
            }
            tmpList.Clear();
            tmpList = null;
        }
    }

    public void ResetItemGroup(int id)
    {
        NowFocus = id;
        ItemRewardTitle.text = id + LBTool.GetLanguage(-50082) + LBTool.GetLanguage(-50086);
        ClearItemList();
        // If the id has no template, the item list stays empty while NowFocus still holds the id.
        if (XmlData.honestRoadTemplate.ContainsKey(id))
        {
            XmlData.s_honestRoadTemplate tmpData = XmlData.honestRoadTemplate[id];
            if (tmpData.reward != null)
            {
                for (int i = 0; i < tmpData.reward.Count; ++i)
                {
                    GameObject cloneObj = Instantiate(ItemCell.gameObject) as GameObject;
                    if (cloneObj != null)
                    {
                        Instance_ItemCell tmpCell = cloneObj.GetComponent<Instance_ItemCell>();
                        if (tmpCell != null)
                        {
                            // Instance_ItemCell.Reset parents the clone to its own grid, or
                            // destroys it when the item id is unknown; a clone without the
                            // component is destroyed here.
                            tmpCell.Reset(tmpData.reward[i]);
                        }
                        else
                        {
                            GameObject.DestroyImmediate(cloneObj);
                        }
                    }
                }
                // Once all cells exist, the grid is flagged for layout and the scroll panel is
                // moved back to its origin with a fixed clip window, so the list starts at its
                // first item.
                ItemGrid.repositionNow = true;
                ItemScrollPanel.transform.localPosition = new Vector3(0, 0, 0);
                ItemScrollPanel.clipRange = new Vector4(263, -84, 640, 108);
            }
        }
    }
}
