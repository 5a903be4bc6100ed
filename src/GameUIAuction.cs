/*
 * Drives an in-game auction window with three tabs: searching listings, putting a bag item up for
 * sale, and viewing the player's own listings. Search filters picked through pop-up menus and text
 * inputs are sent to the server by ButtonSearch, which also snapshots them into the SearchOld_*
 * fields so that paging, re-sorting and post-purchase refreshes resend the same filters. Server
 * replies come back through UIManager events registered in Awake, and they rebuild row lists from
 * a prefab. While a search is pending, a Search_Ing flag disables the search, sort and page
 * buttons until a result arrives or a five-second timer re-enables them. The sell tab takes a
 * clicked bag slot, previews a 15% fee, and sends the sale with the currency shown by the price
 * icon.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameUIAuction : MonoBehaviour
{
    /// <summary>
    /// Single live instance, set in Awake; a later Awake overwrites it.
    /// </summary>
    private static GameUIAuction mInstance = null;
    public  static GameUIAuction Instance { get { return mInstance; } }

    public GameObject root_Search;
    public GameObject root_Sell;
    public GameObject root_SellList;

    #region Search
    /// <summary>关键字类型（大类）Label</summary>
    public UILabel Search_KeyTypeB_Label;
    /// <summary>品质类型Label</summary>
    public UILabel Search_Quality_Label;
    /// <summary>职业类型Label</summary>
    public UILabel Search_Oc_Label;
    /// <summary>关键字类型（小类）Label</summary>
    public UILabel Search_KeyTypeS_Label;
    /// <summary>关键字搜索Label</summary>
    public UILabel Search_KeyWord_Label;
    /// <summary>使用等级搜索Min</summary>
    public UILabel Search_MinNum_Label;
    /// <summary>使用等级搜索Max</summary>
    public UILabel Search_MaxNum_Label;
    /// <summary>只显示金币出售的勾选</summary>
    public UICheckbox Search_ChooseGold;
    /// <summary>只显示元宝出售的勾选</summary>
    public UICheckbox Search_ChooseMoney;
    /// <summary>自身拥有的金币</summary>
    public UILabel Search_Person_Gold;
    /// <summary>自身拥有的绑定金币</summary>
    public UILabel Search_Person_BangGold;
    /// <summary>自身拥有的元宝</summary>
    public UILabel Search_Person_Money;
    /// <summary>自身拥有的绑定元宝</summary>
    public UILabel Search_Person_BangMoney;
    /// <summary>提示Label</summary>
    public UILabel Search_Tips;

    /// <summary>名称排序 标题</summary>
    public UILabel Search_Name;
    /// <summary>使用等级排序Sprite</summary>
    public UISprite Search_UseLv;
    /// <summary>出售价格 标题</summary>
    public UILabel Search_Price;
    /// <summary>上一页按钮</summary>
    public ImageButton Search_UpPage;
    /// <summary>上一页箭头Sprite</summary>
    public UISprite Search_UpArray;
    /// <summary>下一页按钮</summary>
    public ImageButton Search_DownPage;
    /// <summary>下一页箭头Sprite</summary>
    public UISprite Search_DownArray;
    /// <summary>搜索中提示</summary>
    public GameObject Search_Ing;
    /// <summary>搜索按钮</summary>
    public ImageButton Search_ButtonSearch;
    /// <summary>按品质排序按钮</summary>
    public ImageButton Search_ButtonQuality;
    /// <summary>按使用等级排序按钮</summary>
    public ImageButton Search_ButtonUseLevel;
    /// <summary>按价格排序按钮</summary>
    public ImageButton Search_ButtonPrice;
    /// <summary>没有相关物品Label</summary>
    public UILabel Search_null;

    /// <summary>关键字类型（大类）</summary>
    private int Search_KeyTypeB;
    /// <summary>品质类型</summary>
    private int Search_Quality;
    /// <summary>职业类型</summary>
    private int Search_Oc;
    /// <summary>关键字类型（小类）</summary>
    private int Search_KeyTypeS;
    /// <summary>物品ID</summary>
    private int Search_ItemID;
    /// <summary>排序类型 0:服务器默认排序(服务器会默认按品质,等级.降序排序)1:按照品质降序排序 2:按照等级降序、品质降序排序 3:按照价格6升序排序、按时间升序排序</summary>
    private int Search_OrderType;
    /// <summary>升降序 0:降序 1:升序</summary>
    private int Search_OrderUpDown;
    /// <summary>前一次搜索关键字类型（大类）</summary>
    private int SearchOld_KeyTypeB;
    /// <summary>前一次搜索品质类型</summary>
    private int SearchOld_Quality;
    /// <summary>前一次搜索职业类型</summary>
    private int SearchOld_Oc;
    /// <summary>前一次搜索关键字类型（小类）</summary>
    private int SearchOld_KeyTypeS;
    /// <summary>前一次搜索物品ID</summary>
    private int SearchOld_ItemID;
    /// <summary>前一次MinLevel</summary>
    private int SearchOld_Min;
    /// <summary>前一次MaxLevel</summary>
    private int SearchOld_Max;
    /// <summary>前一次搜索MoneyType</summary>
    private int SearchOld_MoneyType;

    [HideInInspector]
    public int Search_CurPage = 1;
    [HideInInspector]
    public int Search_MaxPage = 1;

    /// <summary>
    /// Parent for search result rows; its parent must carry a ResetScrollBar, which
    /// RefreshSearchList calls after filling.
    /// </summary>
    public GameObject grid_SearchList;
    /// <summary>
    /// Row prefab cloned for each search result; each clone needs a SearchList_One component.
    /// </summary>
    public GameObject one_SearchList;

    /// <summary>
    /// Rows currently shown in the search grid; RefreshSearchList destroys and clears them before
    /// adding new ones.
    /// </summary>
    [HideInInspector]
    public List<GameObject> objList_SearchList = new List<GameObject>();
    /// <summary>
    /// Item ids matching the keyword menu entries by position, so a menu index picks the id at the
    /// same index.
    /// </summary>
    private List<int> itemIdList = new List<int>();
    #endregion
    #region Sell
    /// <summary>
    /// Rows currently shown in the own-listings grid; RefreshSellList destroys and clears them
    /// before adding new ones.
    /// </summary>
    [HideInInspector]
    public List<GameObject> objList_SellList = new List<GameObject>();

    public GameObject grid_SellList;
    public GameObject one_SellList;
    /// <summary>物品图标</summary>
    public UISprite sell_Icon;
    /// <summary>图标底图</summary>
    public UISprite sell_Quality;
    /// <summary>出售数量</summary>
    public UILabel sell_Num;
    /// <summary>使用金币</summary>
    public UICheckbox sell_ChooseGold;
    /// <summary>使用元宝</summary>
    public UICheckbox sell_ChooseMoney;
    /// <summary>出售价格：选择的钱种类图片</summary>
    public UISprite sell_MoneyImg;
    /// <summary>出售价格：价格</summary>
    public UILabel sell_Price;
    /// <summary>其他元宝：等同于选择的钱种类图片</summary>
    public UISprite sell_OtherMoneyImg;
    /// <summary>其他元宝：价格</summary>
    public UILabel sell_OtherMoney;
    /// <summary>实际获得：等同于选择的钱种类图片</summary>
    public UISprite sell_TrueMoneyImg;
    /// <summary>实际获得：价格</summary>
    public UILabel sell_TrueMoney;


    /// <summary>背包</summary>
    public GameObject sell_RootBag;
    /// <summary>背包数量</summary>
    public UILabel sell_BagNum;
    /// <summary>拥有的金币</summary>
    public UILabel sell_BagGold;
    /// <summary>拥有的元宝</summary>
    public UILabel sell_BagMoney;
    /// <summary>拥有的绑金</summary>
    public UILabel sell_BagBangGold;
    /// <summary>拥有的绑元</summary>
    public UILabel sell_BagBangMoney;

    /// <summary>Tips背包</summary>
    public GameObject sell_tips;

    /// <summary>
    /// Bag entry chosen in PackageOnClick; ButtonSell sends its fid and checks its bind flag.
    /// </summary>
    private StateData.pBag target;
    #endregion
    #region Init
    // Use this for initialization
    void Awake()
    {
        // Other code reaches this panel through Instance, which stays null until this runs.
        mInstance = this;

        // The handlers stay registered for the life of this object; replies for search, own
        // listings, purchase, wallet changes and an already-sold item each go to their own method
        // below.
        UIManager.AddEvent(UIManager.UIEvent.Auction_SearchList, SearchList_Result);
        UIManager.AddEvent(UIManager.UIEvent.Auction_MyList, SellList_Result);
        UIManager.AddEvent(UIManager.UIEvent.Auction_Buy_Ok, BuyOK_Result);
        UIManager.AddEvent(UIManager.UIEvent.Refresh_PackageMoney, Money_Result);
        UIManager.AddEvent(UIManager.UIEvent.Auction_SearchOldList, RefreshOldList_Result);
    }
    void Start()
    {
        // Hides the panel at startup; SetShow(false) skips the level check and the search reset.
        SetShow(false);

        // The bag panel calls back into this object by method name, so renaming PackageOnClick
        // breaks bag clicks without a compile error.
        PackagePanel pp = PackagePanel.GetInstance(PackagePanel.eClickType.NoFocus, gameObject, "PackageOnClick", "PackageOnActivate");
        // Parents the bag under sell_RootBag and zeroes its local position, rotation and scale so
        // it sits exactly at that root.
        pp.transform.parent = sell_RootBag.transform;
        pp.transform.localPosition = Vector3.zero;
        pp.transform.localEulerAngles = Vector3.zero;
        pp.transform.localScale = Vector3.one;
    }
    /// <summary>
    /// Opening resets every search filter, sends a fresh default search and selects the search tab;
    /// closing only deactivates the object.
    /// </summary>
    public void SetShow(bool bValue)
    {
        if (bValue == true)
        {
            // When the function-open level check fails, the method returns before SetActive, so a
            // closed panel stays closed.
            if (LBTool.checkFunctionOpenLevel(10) == false)
            {
                return;
            }
            InitSearchList();
            // Ticks the first tab checkbox under Choose/Grid by child name, then calls OnChoose0
            // directly so the search root is shown either way.
            transform.FindChild("Choose").FindChild("Grid").FindChild("0").GetComponent<UICheckbox>().isChecked = true;
            OnChoose0(true);
        }
        gameObject.SetActive(bValue);
    }
    public bool GetShow()
    {
        return gameObject.activeSelf;
    }
    #endregion
    #region Choose
    /// <summary>
    /// Tab handlers get called for both check and uncheck; only the newly checked tab acts. Each
    /// one cancels any pending search wait first.
    /// </summary>
    private void OnChoose0(bool value)
    {
        if (value == true)
        {
            StopWaitSearch();
            root_Search.SetActive(true);
            root_Sell.SetActive(false);
            root_SellList.SetActive(false);
        }
    }
    private void OnChoose1(bool value)
    {
        if (value == true)
        {
            StopWaitSearch();
            root_Search.SetActive(false);
            root_Sell.SetActive(true);
            root_SellList.SetActive(false);
            InitSell();
        }
    }
    private void OnChoose2(bool value)
    {
        if (value == true)
        {
            StopWaitSearch();
            root_Search.SetActive(false);
            root_Sell.SetActive(false);
            root_SellList.SetActive(true);
            // Clears old rows at once; the server reply to the request below refills the list
            // through SellList_Result.
            RefreshSellList(null);
            NetWorkManager.Send_Auction_SellList();
        }
    }
    #endregion
    #region Button
    public void ButtonExit()
    {
        StopWaitSearch();
        SetShow(false);
    }
    /// <summary>
    /// Sends a new search from the current filters and starts at page 1; a second press while a
    /// search is pending does nothing.
    /// </summary>
    public void ButtonSearch()
    {
        if (Search_Ing.activeSelf == true)
        {
            return;
        }
        // If both currency boxes or neither are ticked, the type stays None, meaning no currency
        // filter.
        StateData.MoneyType outType = StateData.MoneyType.None;
        if (Search_ChooseGold.isChecked == true && Search_ChooseMoney.isChecked == false)
        {
            outType = StateData.MoneyType.Gold;
        }
        else if (Search_ChooseGold.isChecked == false && Search_ChooseMoney.isChecked == true)
        {
            outType = StateData.MoneyType.Money;
        }
        // Text that won't parse leaves the level at 0, so an empty box counts as 0; 0/0 passes the
        // check below.
        int min = 0;
        int.TryParse(Search_MinNum_Label.text, out min);

        int max = 0;
        int.TryParse(Search_MaxNum_Label.text, out max);
        // Rejects only min above max; for example min 5 and max 0 shows a message and sends
        // nothing.
        if (min > max)
        {
            LBTool.ShowHeadInfo("搜索的最大等级必须大于最小等级。", false);
            return;
        }

        Search_null.gameObject.SetActive(false);
        Search_Ing.SetActive(true);
        Search_ButtonSearch.isEnabled = false;
        Search_ButtonQuality.isEnabled = false;
        Search_ButtonUseLevel.isEnabled = false;
        Search_ButtonPrice.isEnabled = false;
        // WaitSearch first runs after 5 seconds and then once a second until CancelInvoke in
        // StopWaitSearch, so buttons come back even if no reply arrives.
        InvokeRepeating("WaitSearch", 5.0f, 1.0f);

        // Saves the submitted filters; paging, sorting and BuyOK resend these, not whatever the
        // selectors show later. Sort order is not saved and is read live.
        SearchOld_KeyTypeB = Search_KeyTypeB;
        SearchOld_Quality = Search_Quality;
        SearchOld_Oc = Search_Oc;
        SearchOld_KeyTypeS = Search_KeyTypeS;
        SearchOld_ItemID = Search_ItemID;

        SearchOld_Min = min;
        SearchOld_Max = max;
        SearchOld_MoneyType = (int)outType;

        Search_CurPage = 1;
        Search_MaxPage = 1;
        // Search_Ing is already active here, so both page buttons are disabled until the reply.
        RefreshArrayPage();
        RefreshSearchList(null);
        // Levels are cast to byte and the page to short, so only levels 0–255 go out unchanged.
        // The keyword text itself is never sent, only Search_ItemID from the keyword menu.
        NetWorkManager.Send_Auction_Search((byte)Search_KeyTypeB, (byte)Search_KeyTypeS, (StateData.Quality)Search_Quality, (byte)min, (byte)max, (StateData.ocType)Search_Oc, outType, Search_ItemID, (short)Search_CurPage, (byte)Search_OrderType, (byte)Search_OrderUpDown);
    }
    /// <summary>
    /// Resends the last submitted filters with the current page and sort settings; Search_CurPage
    /// is not reset here.
    /// </summary>
    public void ButtonOldSearch()
    {
        if (Search_Ing.activeSelf == true)
        {
            return;
        }
        Search_null.gameObject.SetActive(false);
        Search_Ing.SetActive(true);
        Search_ButtonSearch.isEnabled = false;
        Search_ButtonQuality.isEnabled = false;
        Search_ButtonUseLevel.isEnabled = false;
        Search_ButtonPrice.isEnabled = false;
        InvokeRepeating("WaitSearch", 5.0f, 1.0f);
        RefreshArrayPage();
        RefreshSearchList(null);
        NetWorkManager.Send_Auction_Search((byte)SearchOld_KeyTypeB, (byte)SearchOld_KeyTypeS, (StateData.Quality)SearchOld_Quality, (byte)SearchOld_Min, (byte)SearchOld_Max, (StateData.ocType)SearchOld_Oc, (StateData.MoneyType)SearchOld_MoneyType, SearchOld_ItemID, (short)Search_CurPage, (byte)Search_OrderType, (byte)Search_OrderUpDown);
    }
    /// <summary>
    /// Ends the pending state and recomputes page buttons from Search_CurPage and Search_MaxPage.
    /// It can run repeatedly with no further effect.
    /// </summary>
    private void WaitSearch()
    {
        Search_Ing.SetActive(false);
        Search_ButtonSearch.isEnabled = true;
        Search_ButtonQuality.isEnabled = true;
        Search_ButtonUseLevel.isEnabled = true;
        Search_ButtonPrice.isEnabled = true;
        RefreshArrayPage();
    }
    /// <summary>
    /// Cancels the repeating timer and runs WaitSearch once right away so the UI is usable at once.
    /// </summary>
    private void StopWaitSearch()
    {
        CancelInvoke("WaitSearch");
        WaitSearch();
    }
    void LateUpdate()
    {
        // Runs every frame so any typed keyword is trimmed through LBTool.cutTrueLength with 14,
        // and the hint shows only while the box is empty.
        Search_KeyWord_Label.text = LBTool.cutTrueLength(Search_KeyWord_Label.text, 14);
        if (Search_KeyWord_Label.text == string.Empty)
        {
            Search_Tips.gameObject.SetActive(true);
        }
        else
        {
            Search_Tips.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Only main categories 1 to 4 have subcategories; for any other value the subtype button is
    /// disabled and the subtype goes back to 0 (all).
    /// </summary>
    private void RefreshChoose()
    {
        if (Search_KeyTypeB == 1 || Search_KeyTypeB == 2 || Search_KeyTypeB == 3 || Search_KeyTypeB == 4)
        {
            Search_KeyTypeS_Label.transform.parent.GetComponent<ImageButton>().isEnabled = true;
        }
        else
        {
            Search_KeyTypeS_Label.transform.parent.GetComponent<ImageButton>().isEnabled = false;
            Search_KeyTypeS_Label.text = "全部";
            Search_KeyTypeS = 0;
        }
    }
    /// <summary>
    /// Resets filters, snapshots, paging, sort headers and wallet labels, then sends a search.
    /// </summary>
    public void InitSearchList()
    {
        Search_KeyTypeB = 0;
        Search_Quality = 0;
        Search_Oc = 0;
        Search_KeyTypeS = 0;
        Search_ItemID = 0;
        SearchOld_KeyTypeB = 0;
        SearchOld_Quality = 0;
        SearchOld_Oc = 0;
        SearchOld_KeyTypeS = 0;
        SearchOld_ItemID = 0;
        SearchOld_Min = 0;
        SearchOld_Max = 0;
        SearchOld_MoneyType = 0;
        RefreshChoose();
        Search_KeyTypeB_Label.text = "全部";
        Search_Quality_Label.text = "全部";
        Search_Oc_Label.text = "全部";
        Search_KeyTypeS_Label.text = "全部";
        Search_KeyWord_Label.text = string.Empty;
        Search_MinNum_Label.text = "0";
        Search_MaxNum_Label.text = "0";
        Search_ChooseGold.isChecked = true;
        Search_ChooseMoney.isChecked = true;
        Search_Person_Gold.text = NetData.player.gold.ToString();
        Search_Person_BangGold.text = NetData.player.bindGlod.ToString();
        Search_Person_Money.text = NetData.player.money.ToString();
        Search_Person_BangMoney.text = NetData.player.bindMoney.ToString();
        Search_CurPage = 1;
        Search_MaxPage = 1;
        Search_OrderType = 0;
        Search_OrderUpDown = 0;
        Search_Name.text = "物品";
        Search_UseLv.gameObject.SetActive(false);
        Search_Price.text = "出售价格";
        Search_null.gameObject.SetActive(false);

        // Cancels a pending wait first; otherwise ButtonSearch would hit its Search_Ing guard and
        // send nothing.
        StopWaitSearch();
        RefreshSearchList(null);
        ButtonSearch();
    }
    /// <summary>
    /// While searching, both arrows are disabled. Otherwise Up needs page above 1 and Down needs
    /// page below max; for example page 1 of 1 disables both.
    /// </summary>
    private void RefreshArrayPage()
    {
        if (Search_Ing.activeSelf == true)
        {
            Search_UpPage.isEnabled = false;
            Search_UpArray.color = ImageButton.disabledColor;
            Search_DownPage.isEnabled = false;
            Search_DownArray.color = ImageButton.disabledColor;
        }
        else
        {
            if (Search_CurPage > 1)
            {
                Search_UpPage.isEnabled = true;
                Search_UpArray.color = ImageButton.normalColor;
            }
            else
            {
                Search_UpPage.isEnabled = false;
                Search_UpArray.color = ImageButton.disabledColor;
            }
            if (Search_CurPage < Search_MaxPage)
            {
                Search_DownPage.isEnabled = true;
                Search_DownArray.color = ImageButton.normalColor;
            }
            else
            {
                Search_DownPage.isEnabled = false;
                Search_DownArray.color = ImageButton.disabledColor;
            }
        }
    }
    /// <summary>
    /// Goes back one page and resends the last submitted filters.
    /// </summary>
    public void ButtonPageUp()
    {
        if (Search_CurPage > 0)
        {
            Search_CurPage--;
            ButtonOldSearch();
        }
    }
    /// <summary>
    /// Goes forward only while below the server-reported page count, then resends the last
    /// submitted filters.
    /// </summary>
    public void ButtonPageDown()
    {
        if (Search_CurPage < Search_MaxPage)
        {
            Search_CurPage++;
            ButtonOldSearch();
        }
    }
    /// <summary>
    /// Clicking the active sort column flips direction; switching to quality starts descending (0)
    /// and resets the other headers. Every click returns to page 1.
    /// </summary>
    public void ButtonUpDownQuality()
    {
        if (Search_OrderType == 1)
        {
            if (Search_OrderUpDown == 1)
            {
                Search_OrderUpDown = 0;
                Search_Name.text = "物品(品质从高到低)";
            }
            else
            {
                Search_OrderUpDown = 1;
                Search_Name.text = "物品(品质从低到高)";
            }
        }
        else
        {
            Search_OrderType = 1;
            Search_OrderUpDown = 0;
            Search_Name.text = "物品(品质从高到低)";
            Search_Price.text = "出售价格";
            Search_UseLv.gameObject.SetActive(false);
        }
        Search_CurPage = 1;
        ButtonOldSearch();
    }
    /// <summary>
    /// Same toggle for level sort; the direction shows as an arrow sprite instead of header text,
    /// and a new level sort starts descending.
    /// </summary>
    public void ButtonUpDownUseLevel()
    {
        if (Search_OrderType == 2)
        {
            if (Search_OrderUpDown == 1)
            {
                Search_OrderUpDown = 0;
                Search_UseLv.spriteName = "JiaoYiHangJiangXu";
            }
            else
            {
                Search_OrderUpDown = 1;
                Search_UseLv.spriteName = "JiaoYiHangShengXu";
            }
        }
        else
        {
            Search_OrderType = 2;
            Search_OrderUpDown = 0;
            Search_Name.text = "物品";
            Search_Price.text = "出售价格";
            Search_UseLv.spriteName = "JiaoYiHangJiangXu";
            Search_UseLv.gameObject.SetActive(true);
        }
        Search_CurPage = 1;
        ButtonOldSearch();
    }
    /// <summary>
    /// Price sort differs from the others: switching to it starts ascending (OrderUpDown 1).
    /// </summary>
    public void ButtonUpDownPrice()
    {
        if (Search_OrderType == 3)
        {
            if (Search_OrderUpDown == 1)
            {
                Search_OrderUpDown = 0;
                Search_Price.text = "出售价格(价格从高到低)";
            }
            else
            {
                Search_OrderUpDown = 1;
                Search_Price.text = "出售价格(价格从低到高)";
            }
        }
        else
        {
            Search_OrderType = 3;
            Search_OrderUpDown = 1;
            Search_Name.text = "物品";
            Search_Price.text = "出售价格(价格从低到高)";
            Search_UseLv.gameObject.SetActive(false);
        }
        Search_CurPage = 1;
        ButtonOldSearch();
    }

    /// <summary>重置</summary>
    public void ButtonReset()
    {
        Search_KeyTypeB = 0;
        Search_Quality = 0;
        Search_Oc = 0;
        Search_KeyTypeS = 0;
        Search_ItemID = 0;
        SearchOld_KeyTypeB = 0;
        SearchOld_Quality = 0;
        SearchOld_Oc = 0;
        SearchOld_KeyTypeS = 0;
        SearchOld_ItemID = 0;
        SearchOld_Min = 0;
        SearchOld_Max = 0;
        SearchOld_MoneyType = 0;
        RefreshChoose();
        Search_KeyTypeB_Label.text = "全部";
        Search_Quality_Label.text = "全部";
        Search_Oc_Label.text = "全部";
        Search_KeyTypeS_Label.text = "全部";
        Search_KeyWord_Label.text = string.Empty;
        Search_MinNum_Label.text = "0";
        Search_MaxNum_Label.text = "0";
        Search_ChooseGold.isChecked = true;
        Search_ChooseMoney.isChecked = true;
        Search_CurPage = 1;
        Search_MaxPage = 1;
        Search_OrderType = 0;
        Search_OrderUpDown = 0;
        Search_Name.text = "物品";
        Search_UseLv.gameObject.SetActive(false);
        Search_Price.text = "出售价格";
    }
    #endregion
    #region Search
    /// <summary>
    /// Null clears the grid and returns; this is how callers blank the list before a request. Rows
    /// are stacked 74.7 units apart, so index 2 sits at y = -149.4.
    /// </summary>
    public void RefreshSearchList(System.Collections.Generic.List<StateData.AuctionItem> list)
    {
        foreach (GameObject obj in objList_SearchList)
        {
            Destroy(obj);
        }
        objList_SearchList.Clear();
        // Called before the null check so page arrows follow the current state even when only
        // clearing.
        RefreshArrayPage();
        if (list == null)
        {
            return;
        }
        int cot = list.Count;
        for (int index = 0; index < cot; index++)
        {
            GameObject go_one = Instantiate(one_SearchList) as GameObject;
            go_one.name = index.ToString();
            go_one.transform.parent = grid_SearchList.transform;
            go_one.transform.localPosition = new Vector3(0.0f, -index * 74.7f, 0.0f);
            go_one.transform.localScale = Vector3.one;
            go_one.gameObject.SetActive(true);
            go_one.transform.GetComponent<SearchList_One>().Init(list[index]);
            objList_SearchList.Add(go_one);
        }
        grid_SearchList.transform.parent.GetComponent<ResetScrollBar>().InitScrollBar();
    }
    /// <summary>
    /// msg.obj carries the result rows and msg.arg1 the total page count.
    /// </summary>
    private void SearchList_Result(Message msg)
    {
        // Ends the pending state before RefreshSearchList so its RefreshArrayPage call sees
        // Search_Ing off and the new page count.
        StopWaitSearch();
        List<StateData.AuctionItem> list = (List<StateData.AuctionItem>)msg.obj;
        if (list.Count <= 0)
        {
            Search_null.gameObject.SetActive(true);
        }
        Search_MaxPage = msg.arg1;
        RefreshSearchList(list);
    }
    /// <summary>
    /// After a purchase, reloads the same page with the last submitted filters.
    /// </summary>
    private void BuyOK_Result(Message msg)
    {
        ButtonOldSearch();
    }
    #region UIInput
    /// <summary>
    /// Normalizes the typed level to an integer, so "007" becomes "7" and non-numeric text becomes
    /// "0".
    /// </summary>
    private void OnMin(string str)
    {
        if (Search_MinNum_Label.text.Equals(str) == false)
        {
            int n = 0;
            int.TryParse(str, out n);
            Search_MinNum_Label.text = n.ToString();
        }
    }
    private void OnMax(string str)
    {
        if (Search_MaxNum_Label.text.Equals(str) == false)
        {
            int n = 0;
            int.TryParse(str, out n);
            Search_MaxNum_Label.text = n.ToString();
        }
    }
    /// <summary>
    /// A changed keyword clears any chosen item, gathers templates whose localized name contains
    /// the text, and offers them in a menu. Only the chosen entry sets Search_ItemID.
    /// </summary>
    private void OnKeyWord(string str)
    {
        if (Search_KeyWord_Label.text.Equals(str) == false)
        {
            itemIdList.Clear();
            Search_ItemID = 0;
            if (str.Equals(string.Empty) == false)
            {
                List<string> names = new List<string>();
                foreach (var item in XmlData.itemTemplate)
                {
                    string itemName = LBTool.GetLanguage(item.Value.name);
                    // Skips names already listed, so of templates sharing a name only the first
                    // met is offered; this keeps names and itemIdList aligned by position.
                    if (itemName.IndexOf(str) >= 0 && names.Contains(itemName) == false)
                    {
                        itemIdList.Add(item.Key);
                        names.Add(itemName);
                    }
                }
                if (names.Count > 0)
                {
                    GameUIChooseMenu.Instance.Open(names, ChooseKeyWord_Result);
                }
                else
                {
                    //没有找到相关物品
                    LBTool.ShowHeadInfo("没有搜到相关物品。", false);
                    Search_ItemID = 0;
                }
            }
        }
    }
    /// <summary>
    /// Index -1 is a cancelled menu; it clears both the item id and the keyword box.
    /// </summary>
    private void ChooseKeyWord_Result(int index, string content)
    {
        if (index != -1)
        {
            Search_ItemID = itemIdList[index];
            Search_KeyWord_Label.text = content;
        }
        else
        {
            Search_ItemID = 0;
            Search_KeyWord_Label.text = string.Empty;
        }
    }
    #endregion
    #region Menu
    /// <summary>
    /// Menu position becomes the main category value, so the first entry is 0 and the rest run 1 to
    /// 6; RefreshChoose enables subtypes only for 1 to 4.
    /// </summary>
    public void ButtonTypeB()
    {
        List<string> names = new List<string>();
        names.Add(LBTool.GetLanguage(-130007));
        names.Add(LBTool.GetLanguage(-91012));
        names.Add(LBTool.GetLanguage(-91011));
        names.Add(LBTool.GetLanguage(-50117));
        names.Add(LBTool.GetLanguage(-90337));
        names.Add(LBTool.GetLanguage(-91013));
        names.Add(LBTool.GetLanguage(-92044));
        GameUIChooseMenu.Instance.Open(names, ChooseTypeB_Result);
    }
    /// <summary>
    /// Picking the current category or cancelling (-1) changes nothing; a new category resets the
    /// subtype to 0 (all).
    /// </summary>
    private void ChooseTypeB_Result(int index, string content)
    {
        if (Search_KeyTypeB != index)
        {
            if (index != -1)
            {
                Search_KeyTypeB = index;
                Search_KeyTypeB_Label.text = content;
                Search_KeyTypeS = 0;
                Search_KeyTypeS_Label.text = "全部";
                RefreshChoose();
            }
        }
    }
    /// <summary>
    /// First entry is index 0 (all); categories 1, 4, 3 and 2 then add 9, 7, 18 and 11 entries,
    /// each from consecutive language keys counting down from that category's base. Other
    /// categories open no menu.
    /// </summary>
    public void ButtonTypeS()
    {
        List<string> names = new List<string>();
        names.Add(LBTool.GetLanguage(-130007));

        bool bOpen = false;
        if (Search_KeyTypeB == 1)
        {
            bOpen = true;
            for (int i = 0; i < 9; i++)
            {
                names.Add(LBTool.GetLanguage(-100101 - i));
            }
        }
        else if (Search_KeyTypeB == 4)
        {
            bOpen = true;
            for (int i = 0; i < 7; i++)
            {
                names.Add(LBTool.GetLanguage(-100401 - i));
            }
        }
        else if (Search_KeyTypeB == 3)
        {
            bOpen = true;
            for (int i = 0; i < 18; i++)
            {
                names.Add(LBTool.GetLanguage(-100301 - i));
            }
        }
        else if (Search_KeyTypeB == 2)
        {
            bOpen = true;
            for (int i = 0; i < 11; i++)
            {
                names.Add(LBTool.GetLanguage(-100201 - i));
            }
        }

        if (bOpen == true)
        {
            GameUIChooseMenu.Instance.Open(names, ChooseTypeS_Result);
        }
    }
    /// <summary>
    /// The menu index is stored as the subtype, so index 0 is all and index n is the n-th listed
    /// subtype.
    /// </summary>
    private void ChooseTypeS_Result(int index, string content)
    {
        if (index != -1)
        {
            Search_KeyTypeS = index;
            Search_KeyTypeS_Label.text = content;
        }
    }
    /// <summary>
    /// Entries 1 to 5 map to Quality 1 to 5, each text prefixed with that quality's color string;
    /// index 0 is all.
    /// </summary>
    public void ButtonQuality()
    {
        List<string> names = new List<string>();
        names.Add(LBTool.GetLanguage(-130007));
        for (int i = 0; i < 5; i++)
        {
            names.Add(UIData.ColorToString(UIDataShare.GetQualityColor((StateData.Quality)(i + 1)))+LBTool.GetLanguage(-135026 - i));
        }
        GameUIChooseMenu.Instance.Open(names, ChooseQuality_Result);
    }
    private void ChooseQuality_Result(int index, string content)
    {
        if (index != -1)
        {
            // The shown label keeps the color prefix from the menu text.
            Search_Quality = index;
            Search_Quality_Label.text = content;
        }
    }
    public void ButtonOC()
    {
        List<string> names = new List<string>();
        names.Add(LBTool.GetLanguage(-130007));
        names.Add(LBTool.GetOcName(StateData.ocType.PRIMARYWARRIOR));
        names.Add(LBTool.GetOcName(StateData.ocType.ENCHANTER));
        names.Add(LBTool.GetOcName(StateData.ocType.PRIMARY));
        names.Add(LBTool.GetOcName(StateData.ocType.JUNIORMINISTER));
        GameUIChooseMenu.Instance.Open(names, ChooseOc_Result);
    }
    /// <summary>
    /// Index 0 sends 0 (all). Other indices go through index * 6 + 5, so 1, 2, 3 and 4 send 11, 17,
    /// 23 and 29.
    /// </summary>
    private void ChooseOc_Result(int index, string content)
    {
        if (index != -1)
        {
            if (index == 0)
            {
                Search_Oc = 0;
            }
            else
            {
                Search_Oc = index * 6 + 5;
            }
            Search_Oc_Label.text = content;
        }
    }
    #endregion
    #endregion
    #region Sell
    /// <summary>
    /// Same rebuild as RefreshSearchList with the sell grid and prefab, using the same
    /// SearchList_One row component; it does not touch page arrows.
    /// </summary>
    public void RefreshSellList(System.Collections.Generic.List<StateData.AuctionItem> list)
    {
        foreach (GameObject obj in objList_SellList)
        {
            Destroy(obj);
        }
        objList_SellList.Clear();
        if (list == null)
        {
            return;
        }
        int cot = list.Count;
        for (int index = 0; index < cot; index++)
        {
            GameObject go_one = Instantiate(one_SellList) as GameObject;
            go_one.name = index.ToString();
            go_one.transform.parent = grid_SellList.transform;
            go_one.transform.localPosition = new Vector3(0.0f, -index * 74.7f, 0.0f);
            go_one.transform.localScale = Vector3.one;
            go_one.gameObject.SetActive(true);
            go_one.transform.GetComponent<SearchList_One>().Init(list[index]);
            objList_SellList.Add(go_one);
        }
        grid_SellList.transform.parent.GetComponent<ResetScrollBar>().InitScrollBar();
    }
    /// <summary>
    /// Ignores replies that arrive while the panel is hidden.
    /// </summary>
    private void SellList_Result(Message msg)
    {
        if (Instance == null || GetShow() == false)
        {
            return;
        }
        List<StateData.AuctionItem> list = (List<StateData.AuctionItem>)msg.obj;
        RefreshSellList(list);
    }
    /// <summary>
    /// Empties the sell preview, sets gold as the currency, refreshes bag and wallet labels, clears
    /// fid on the stored target and removes any tips shown under sell_tips.
    /// </summary>
    public void InitSell()
    {
        sell_Icon.gameObject.SetActive(false);
        sell_Quality.gameObject.SetActive(false);
        sell_Num.text = string.Empty;
        sell_ChooseGold.isChecked = true;
        sell_Price.text = "0";
        sell_OtherMoney.text = "0";
        sell_TrueMoney.text = "0";
        // Sets all three currency icons to gold directly; ButtonSell reads the currency from these
        // icons.
        OnChooseGold(true);

        sell_BagNum.text = NetData.player.bag.Count+"/"+NetData.player.baglimit;
        sell_BagGold.text = NetData.player.gold.ToString();
        sell_BagMoney.text = NetData.player.money.ToString();
        sell_BagBangGold.text = NetData.player.bindGlod.ToString();
        sell_BagBangMoney.text = NetData.player.bindMoney.ToString();
        target.fid = 0;
        foreach (Transform obj in sell_tips.transform)
        {
            Destroy(obj.gameObject);
        }
    }
    /// <summary>
    /// Called by the bag panel with a slot key; keys not in the bag are ignored. Sets the target,
    /// shows its icon, quality and count, and starts the price at 1.
    /// </summary>
    private void PackageOnClick(short i)
    {
        if (NetData.player.bag.ContainsKey(i))
        {
            StateData.pBag one = NetData.player.bag[i];
            target = one;
            // Looks up the template with the item id as key, so an id missing from
            // XmlData.itemTemplate throws here.
            XmlData.s_itemTemplate itemTemplate = XmlData.itemTemplate[one.itemid];
            LBTool.SetIcon(sell_Icon, itemTemplate.icon);
            sell_Icon.gameObject.SetActive(true);
            LBTool.SetQuality(sell_Quality, one.quality);
            sell_Num.text = "x"+one.count;
            sell_Price.text = "1";
            RefreshPrice(sell_Price.text);
            LBTool.ShowInlineTips(one, sell_tips, false, false);
        }
    }
    #region Sell
    /// <summary>
    /// Fee is 15% with integer division, at least 1, and the net amount never goes below 0. Price
    /// 100 gives fee 15 and net 85; price 5 gives 0, raised to 1, net 4; price 0 gives fee 1 and
    /// net 0.
    /// </summary>
    private void RefreshPrice(string str)
    {
        int price = 0;
        int.TryParse(str, out price);
        int other = price * 15 / 100;
        if (other <= 0)
        {
            other = 1;
        }
        sell_OtherMoney.text = other.ToString();
        int tr = price - other;
        if (tr < 0)
        {
            tr = 0;
        }
        sell_TrueMoney.text = tr.ToString();
    }
    /// <summary>
    /// Needs a price above 0 and an unbound target (bind 0). After sending it clears the preview,
    /// but target itself stays as it was.
    /// </summary>
    public void ButtonSell()
    {
        int n = 0;
        int.TryParse(sell_Price.text, out n);
        if (n > 0)
        {
            if (target.bind == 0)
            {
                // The currency comes from the price icon's sprite name: "Gold" means gold, any
                // other name means the other currency.
                NetWorkManager.Send_Auction_Sell(target.fid, sell_MoneyImg.spriteName.Equals("Gold") ? StateData.MoneyType.Gold : StateData.MoneyType.Money, n);
                sell_Icon.gameObject.SetActive(false);
                sell_Quality.gameObject.SetActive(false);
                sell_Num.text = string.Empty;
                sell_Price.text = "0";
                sell_OtherMoney.text = "0";
                sell_TrueMoney.text = "0";
            }
            else
            {
                //物品绑定
                LBTool.ShowHeadInfo("装备已绑定无法出售。", false);
            }
        }
        else
        {
            //价格错误
            LBTool.ShowHeadInfo("出售价格必须大于0。", false);
        }
    }
    /// <summary>
    /// Checkbox callback; only the checked state acts. Keeps all three currency icons the same and
    /// resizes each to its sprite.
    /// </summary>
    private void OnChooseGold(bool value)
    {
        if (value == true)
        {
            sell_MoneyImg.spriteName = "Gold";
            sell_MoneyImg.MakePixelPerfect();
            sell_OtherMoneyImg.spriteName = "Gold";
            sell_OtherMoneyImg.MakePixelPerfect();
            sell_TrueMoneyImg.spriteName = "Gold";
            sell_TrueMoneyImg.MakePixelPerfect();
        }
    }
    private void OnChooseMoney(bool value)
    {
        if (value == true)
        {
            sell_MoneyImg.spriteName = "YuanBao";
            sell_MoneyImg.MakePixelPerfect();
            sell_OtherMoneyImg.spriteName = "YuanBao";
            sell_OtherMoneyImg.MakePixelPerfect();
            sell_TrueMoneyImg.spriteName = "YuanBao";
            sell_TrueMoneyImg.MakePixelPerfect();
        }
    }
    /// <summary>
    /// Input callback for the price box; recomputes fee and net amount on each change.
    /// </summary>
    private void InputSellPrice(string str)
    {
        RefreshPrice(str);
    }
    #endregion
    #endregion
    /// <summary>
    /// Wallet change event; updates the balances on both the search and sell tabs whether or not
    /// they are visible.
    /// </summary>
    private void Money_Result(Message msg)
    {
        Search_Person_Gold.text = NetData.player.gold.ToString();
        Search_Person_BangGold.text = NetData.player.bindGlod.ToString();
        Search_Person_Money.text = NetData.player.money.ToString();
        Search_Person_BangMoney.text = NetData.player.bindMoney.ToString();

        sell_BagGold.text = NetData.player.gold.ToString();
        sell_BagMoney.text = NetData.player.money.ToString();
        sell_BagBangGold.text = NetData.player.bindGlod.ToString();
        sell_BagBangMoney.text = NetData.player.bindMoney.ToString();
    }
    /// <summary>
    /// Only shows a head message; it does not refresh the search list.
    /// </summary>
    private void RefreshOldList_Result(Message msg)
    {
        LBTool.ShowHeadInfo("该物品已经卖出。", false);
    }
}
