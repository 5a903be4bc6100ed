/*
 * Runs the donation exchange window. GameUIExchange asks the server for the exchange list.
 * ExchangeRefreshEvent stores the returned ids and used count, then rebuilds one ExchangeItem row
 * per id. Each ExchangeItem shows the material required, whether the bag holds enough, and the
 * experience reward. It sends the exchange request only when the bag count suffices. A package
 * refresh re-runs Init on each existing row, so the colours follow bag changes without rebuilding.
 */
using System.Collections.Generic;
using UnityEngine;

public class ExchangeItem : MonoBehaviour
{
    private int id;
    private XmlData.s_materialCollectTemplate data;

    public UISprite icon;
    public UISprite quality;
    public UILabel num;
    public UILabel name;
    public UILabel exp;

    /// <summary>
    /// The red or green colour on the count compares the bag's holding with the required number.
    /// The experience reward scales with player level: an exp of 20 at level 30 shows 600.
    /// </summary>
    public void Init(int id)
    {
        this.id = id;
        if (XmlData.materialCollectTemplate.ContainsKey(id))
        {
            data = XmlData.materialCollectTemplate[id];
        }
        XmlData.s_itemTemplate template = XmlData.itemTemplate[data.itemID];
        LBTool.SetIcon(icon, template.icon);
        LBTool.SetQuality(quality, template.quality);
        int haveNum = LBTool.GetBagGoodsNum(data.itemID);
        num.text = (haveNum < data.num ? "[FF0000]" : "[00FF00]") + data.num;
        name.text = UIData.ColorToString(UIDataShare.GetQualityColor(template.quality)) + LBTool.GetLanguage(template.name);
        exp.text = (data.exp * NetData.player.level).ToString();
    }

    /// <summary>
    /// The bag count is checked again at click time, because the row's colour may be older than the
    /// bag contents.
    /// </summary>
    public void ButtonGet()
    {
        int num = LBTool.GetBagGoodsNum(data.itemID);
        if (num < data.num)
        {
            LBTool.ShowHeadInfo("道具数量不足。", false);
            return;
        }

        NetWorkManager.Send_Exchange_Get(id);
    }
    /// <summary>
    /// The tips window opens with a single None button, so it shows the item without actions.
    /// </summary>
    public void ButtonTips()
    {
        GameUITips tips = GameUITips.Instance;
        List<StateData.TipsButtonType> buttons = new List<StateData.TipsButtonType>();
        buttons.Add(StateData.TipsButtonType.None);
        tips.ShowTips(data.itemID, buttons);
    }
}

public class GameUIExchange : MonoBehaviour
{
    private static GameUIExchange mInstance;

    public static GameUIExchange Instance
    {
        get { return mInstance; }
    }

    public UILabel label;
    public GameObject grid;
    public GameObject one;

    [HideInInspector]
    public List<GameObject> objList = new List<GameObject>();
    /// <summary>
    /// Times already used, out of the fixed 100. Replaced by the server count in
    /// ExchangeRefreshEvent.
    /// </summary>
    private int num = 100;
    /// <summary>
    /// Exchange ids in display order. objList is built from it index for index, and RefreshBag
    /// depends on that.
    /// </summary>
    private List<int> list = new List<int>(); 

    private void Awake()
    {
        mInstance = this;
        UIManager.AddEvent(UIManager.UIEvent.ExchangeRefresh, new UIManager.eventHandler(ExchangeRefreshEvent));
        UIManager.AddEvent(UIManager.UIEvent.Refresh_PackageInfo, new UIManager.eventHandler(RefreshBag));
    }

	void Start ()
    {
        SetShow(false);
    }

    /// <summary>
    /// Opening is refused below function level 15. Init only runs on an open that succeeds.
    /// </summary>
    public void SetShow(bool bValue)
    {
        if (bValue)
        {
            if (!LBTool.checkFunctionOpenLevel(15))
            {
                return;
            }
            // 初始化
            Init();

        }

        this.gameObject.SetActive(bValue);
    }

    public bool GetShow()
    {
        return this.gameObject.activeSelf;
    }
    /// <summary>
    /// Resets to an empty list and a count of 100. The real rows arrive with the server's reply to
    /// Send_Exchange_List.
    /// </summary>
    public void Init()
    {
        num = 100;
        list.Clear();
        RefreshFriendList();
        NetWorkManager.Send_Exchange_List();
    }
    /// <summary>
    /// Shows the remaining count, e.g. 30 used gives "70 / 100".
    /// </summary>
    public void SetLabel(int nNum)
    {
        int allNum = 100;
        label.text = "进入可捐赠次数：" + (allNum - nNum) + " / " + allNum;
    }

    public void ButtonExit()
    {
        SetShow(false);
    }
    /// <summary>
    /// Destroys every existing row and then clones the template once per id, placing each 300 units
    /// to the right of the previous one. The third row sits at x 600.
    /// </summary>
    public void RefreshFriendList()
    {
        foreach (GameObject i in objList)
        {
            Destroy(i);
        }
        objList.Clear();

        int index = 0;
        foreach (int i in list)
        {
            GameObject exchange = Instantiate(one) as GameObject;
            exchange.name = index.ToString();
            exchange.transform.parent = grid.transform;
            exchange.transform.localPosition = new Vector3(index * 300, 0, 0);
            exchange.transform.localScale = Vector3.one;
            exchange.gameObject.SetActive(true);
            exchange.GetComponent<ExchangeItem>().Init(list[index]);
            objList.Add(exchange);
            index++;
        }

        SetLabel(num);

    }
    /// <summary>
    /// Replies are ignored while the window is closed.
    /// </summary>
    private void ExchangeRefreshEvent(Message msg)
    {
        if (Instance == null || !GetShow())
        {
            return;
        }
        num = msg.arg1;
        list = (List<int>)msg.obj;
        RefreshFriendList();
    }
    /// <summary>
    /// Re-runs Init on each existing row with the id at the same index, which refreshes its colours
    /// and counts.
    /// </summary>
    void RefreshBag(Message msg)
    {
        if (Instance == null || !GetShow())
        {
            return;
        }
        int index = 0;
        foreach (var i in objList)
        {
             i.GetComponent<ExchangeItem>().Init(list[index]);
            index++;
        }
    }

}
