/*
 * Lists the mall entries of one category at a time, in either an honor shop or a regular shop.
 * Open sets isHonor. SetShow(true) then runs Init, which resets the tab, rebuilds the list through
 * OnChoose0 and fills in the balance display. Each tab handler sets targetType, calls
 * RefreshChoose for the tab visuals and calls RefreshList, which fills pooled ShopItem rows from
 * XmlData.mallTemplate. A money-refresh UI event, registered in Awake, redraws the balances and
 * price colours while the window is shown.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameUIShop : MonoBehaviour
{
    private static GameUIShop mInstance = null;
    public static GameUIShop Instance
    {
        get
        {
            return mInstance;
        }
    }

    /// <summary>
    /// chooseList[i] stands for shop type i + 1, because RefreshChoose compares i with targetType -
    /// 1. Each entry needs children named Focus, Label and Panel.
    /// </summary>
    public GameObject[] chooseList;
    /// <summary>
    /// Holds the current StateData.ShopType as an int. It is also the key that RefreshList looks up
    /// in XmlData.mallTemplate.
    /// </summary>
    [HideInInspector]
    public int targetType = 0;
    /// <summary>
    /// Decides which entries RefreshList shows, which balance RefreshPay shows and the first tab's
    /// label. Open sets it before showing.
    /// </summary>
    [HideInInspector]
    public bool isHonor = false;
    public GameObject one;
    public GameObject grid;
    public GameObject rootPay;
    public UILabel money;
    public UILabel bindMoney;
    public GameObject rootHonorPay;
    public UILabel honor;
    public GameObject tipObj;

    /// <summary>
    /// ShopItem.Init adds each row's focus sprite here so that ButtonChoose can reset every row's
    /// highlight. The list is cleared only in Init.
    /// </summary>
    [HideInInspector]
    public  List<UISprite> focusList = new List<UISprite>();

    /// <summary>
    /// A pool of row objects. RefreshList reuses them by position and instantiates only when the
    /// pool is too short, and rows are never destroyed here.
    /// </summary>
    [HideInInspector]
    public List<GameObject> objList = new List<GameObject>();

    void Awake()
    {
        mInstance = this;
        // Registered in Awake so the handler exists while the window is inactive. The handler
        // itself ignores events while the window is hidden.
        UIManager.AddEvent(UIManager.UIEvent.Refresh_PackageMoney, Refresh_PackageMoney_Event);
    }

    // Use this for initialization
    void Start()
    {
        SetShow(false);
    }

    public void SetShow(bool bValue)
    {
        if (bValue == true)
        {
            Init();
        }

        gameObject.SetActive(bValue);
    }

    public bool GetShow()
    {
        return gameObject.activeSelf;
    }

    /// <summary>
    /// isHonor must be set before SetShow, because Init reads it for the tab label, the list filter
    /// and the balance.
    /// </summary>
    public void Open(bool isHonor)
    {
        this.isHonor = isHonor;
        SetShow(true);
    }

    public void ButtonExit()
    {
        SetShow(false);
    }

    /// <summary>
    /// Shows a fixed head notice instead of opening a payment flow.
    /// </summary>
    public void ButtonMoney()
    {
        LBTool.ShowHeadInfo("本次为删档测试，充值功能暂不开启", false);
    }

    /// <summary>
    /// Highlights the tab at index targetType - 1: shows its Focus and Label, scales its Panel to
    /// 0.8 and raises it by 7.4. Every other tab has these hidden and is reset to scale 1 at the
    /// origin. For example, targetType 3 highlights chooseList[2].
    /// </summary>
    public void RefreshChoose()
    {
        for (int i = 0; i < chooseList.Length; i++)
        {
            if (i == targetType - 1)
            {
                chooseList[i].transform.FindChild("Focus").gameObject.SetActive(true);
                UILabel uiText = chooseList[i].transform.FindChild("Label").GetComponent<UILabel>();
                uiText.gameObject.SetActive(true);
                if (i == 0)
                {
                    if (isHonor)
                    {
                        uiText.text = "热门兑换";
                    }
                    else
                    {
                        uiText.text = "新品热卖";
                    }
                }

                Transform tf = chooseList[i].transform.FindChild("Panel").gameObject.transform;
                tf.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                tf.localPosition = new Vector3(0f, 7.4f, 0f);
            }
            else
            {
                chooseList[i].transform.FindChild("Focus").gameObject.SetActive(false);
                chooseList[i].transform.FindChild("Label").gameObject.SetActive(false);

                Transform tf = chooseList[i].transform.FindChild("Panel").gameObject.transform;
                tf.localScale = Vector3.one;
                tf.localPosition = Vector3.zero;
            }
        }
    }

    /// <summary>
    /// Each OnChoose handler does nothing when its type is already selected, so clicking the active
    /// tab again does not rebuild the list.
    /// </summary>
    public void OnChoose0()
    {
        if (targetType != (int)StateData.ShopType.Hot)
        {
            targetType = (int)StateData.ShopType.Hot;
            RefreshChoose();
            RefreshList();
        }
    }

    public void OnChoose1()
    {
        if (targetType != (int)StateData.ShopType.Medicine)
        {
            targetType = (int)StateData.ShopType.Medicine;
            RefreshChoose();
            RefreshList();
        }
    }

    public void OnChoose2()
    {
        if (targetType != (int)StateData.ShopType.Equip)
        {
            targetType = (int)StateData.ShopType.Equip;
            RefreshChoose();
            RefreshList();
        }
    }

    public void OnChoose3()
    {
        if (targetType != (int)StateData.ShopType.Box)
        {
            targetType = (int)StateData.ShopType.Box;
            RefreshChoose();
            RefreshList();
        }
    }

    public void OnChoose4()
    {
        if (targetType != (int)StateData.ShopType.Gem)
        {
            targetType = (int)StateData.ShopType.Gem;
            RefreshChoose();
            RefreshList();
        }
    }

    public void Init()
    {
        // Resetting targetType before calling OnChoose0 lets its change check pass even when the
        // window was last closed on the Hot tab.
        targetType = 0;

        // Emptied before the rows are initialised again, because every ShopItem.Init adds its
        // focus sprite.
        focusList.Clear();
        OnChoose0();
        RefreshPay();
        LBTool.ShowInlineTips(0, tipObj, false, false);
    }

    /// <summary>
    /// Hides all pooled rows, then finds the mallTemplate entry keyed by targetType. It shows one
    /// row per item whose MoneyType fits the shop: only honor items when isHonor is set, only
    /// non-honor items otherwise. position counts the rows shown, not the template index i.
    /// </summary>
    public void RefreshList(bool isInitScorll = true)
    {
        foreach (GameObject tempObj in objList)
        {
            tempObj.SetActive(false);
        }

        foreach (int type in (XmlData.mallTemplate.Keys))
        {
            XmlData.s_mallTemplate data = XmlData.mallTemplate[type];
            if (type == targetType)
            {
                int position = 0;
                for (int i = 0; i < data.id.Count; i++)
                {
                    if (isHonor)
                    {
                        if (data.MoneyType[i] != (int)StateData.MoneyType.Honor)
                        {
                            continue;
                        }
                    }
                    else
                    {
                        if (data.MoneyType[i] == (int)StateData.MoneyType.Honor)
                        {
                            continue;
                        }
                    }

                    if (position < objList.Count)
                    {
                        objList[position].GetComponent<ShopItem>().Init(i, data);
                        objList[position].SetActive(true);
                    }
                    else
                    {
                        // A new row gets its slot from position: x = 426 × (position % 2) and y =
                        // −126 × (position / 2), so position 3 gives (426, −126). Reused rows keep
                        // the slot they were created in, which matches because position starts at
                        // 0 on every call.
                        GameObject go = Instantiate(one) as GameObject;
                        go.name = type.ToString();
                        go.transform.parent = grid.transform;
                        go.transform.localPosition = new Vector3(426 * (position % 2), -126 * (position / 2), 0);
                        go.transform.localScale = Vector3.one;
                        go.SetActive(true);
                        go.GetComponent<ShopItem>().Init(i, data);
                        objList.Add(go);
                    }

                    position++;
                }
                // Keys are unique, so the search stops at the match. If no key matches, every row
                // stays hidden.
                break;
            }
        }

        // The money event passes false here so the scroll position is kept.
        if (isInitScorll)
        {
            grid.transform.parent.GetComponent<ResetScrollBar>().InitScrollBar();
        }
    }

    public void RefreshPay()
    {
        if (isHonor)
        {
            honor.text = NetData.player.honor.ToString();
            rootHonorPay.SetActive(true);
            rootPay.SetActive(false);
        }
        else
        {
            money.text = NetData.player.money.ToString();
            bindMoney.text = NetData.player.bindMoney.ToString();
            rootHonorPay.SetActive(false);
            rootPay.SetActive(true);
        }
    }

    /// <summary>
    /// Does nothing while the window is hidden. Otherwise it refreshes the balances and re-runs
    /// RefreshList without resetting the scroll bar, so ShopItem.Init recolours each price against
    /// the new balance.
    /// </summary>
    private void Refresh_PackageMoney_Event(Message msg)
    {
        if (Instance == null || GetShow() == false)
        {
            return;
        }

        RefreshPay();

        RefreshList(false);
    }
}
