/*
 * Runs the money tree panel, which has a view for shaking the selected tree and a picker listing
 * the player's trees. State comes from NetData.player.moneyTree, keyed by tree ID, whose values
 * are boxed pairs of remaining tries and remaining cooldown; XmlData templates supply the icon,
 * cost and text. Opening the panel resets it to tree 1 and asks the server for state, and the
 * MoneyTreeState event redraws it. A shake checks tries, cooldown and funds, plays an effect, and
 * two seconds later sends the request whose MoneyTreeResult event shows the reward. RefreshTime
 * events count cooldowns down and update the shown timer.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameUIMoneyTree : MonoBehaviour
{
    /// <summary>
    /// Singleton set in Awake; the event handlers and MoneyTreeItem reach the panel through
    /// Instance.
    /// </summary>
    private static GameUIMoneyTree mInstance = null;

    /// <summary>
    /// 摇钱树操作
    /// </summary>
    public GameObject rootGet;

    /// <summary>
    /// 摇钱树切换
    /// </summary>
    public GameObject rootChange;

    /// <summary>
    /// rootEffect holds the shake animation (effectMoney) and the reward popup (effectResult);
    /// CloseEffect hides all three.
    /// </summary>
    public GameObject rootEffect;
    public GameObject effectMoney;
    public GameObject effectResult;

    public UILabel resultMoney;
    public UISprite resultMoneySprite;

    [HideInInspector]
    public int targetID = 1;

    bool isPlayEffect = false;

    #region 摇钱
    public UILabel rootGet_BindMoney;
    public UILabel rootGet_Money;
    public UISprite rootGet_Icon;
    public UISprite rootGet_PayIcon;
    public UILabel rootGet_PayMoney;
    public UILabel rootGet_PayTime;
    public UILabel rootGet_Num;
    public UILabel rootGet_Info;
    #endregion

    #region 切换
    public UILabel rootChange_BindMoney;
    public UILabel rootChange_Money;
    /// <summary>
    /// Parent for the picker items cloned from one; Refresh moves the grid's own parent according
    /// to the tree count.
    /// </summary>
    public GameObject grid;
    public GameObject one;
    [HideInInspector]
    public List<GameObject> objList = new List<GameObject>();
    #endregion


    /// <summary>
    /// 实例
    /// </summary>
    public static GameUIMoneyTree Instance
    {
        get { return mInstance; }
    }


    /// <summary>
    /// The handlers are registered here, so they stay registered after Start hides the panel; each
    /// handler checks visibility itself where that matters.
    /// </summary>
    void Awake()
    {
        mInstance = this;

        UIManager.AddEvent(UIManager.UIEvent.MoneyTreeState, new UIManager.eventHandler(this.MoneyTreeState_Event));
        UIManager.AddEvent(UIManager.UIEvent.RefreshTime, new UIManager.eventHandler(this.RefreshTime_Event));
        UIManager.AddEvent(UIManager.UIEvent.MoneyTreeResult, new UIManager.eventHandler(this.MoneyTreeResult_Event));
    }

    void Start()
    {
        this.SetShow(false);
    }

    /// <summary>
    /// Init runs before activation, so the panel already shows tree 1 with fresh labels on its
    /// first visible frame.
    /// </summary>
    public void SetShow(bool bValue)
    {
        if (bValue)
        {
            this.Init();
        }
        this.gameObject.SetActive(bValue);
    }

    public bool GetShow()
    {
        return this.gameObject.activeSelf;
    }

    /// <summary>
    /// Resets to the shake view for tree 1 and draws it at once from cached data, then requests
    /// fresh state; the reply arrives as MoneyTreeState and redraws through MoneyTreeState_Event.
    /// </summary>
    public void Init()
    {
        this.CloseEffect();
        this.targetID = 1;
        this.rootGet.SetActive(true);
        this.rootChange.SetActive(false);
        this.Refresh();

        NetWorkManager.Send_MoneyTree_State();
    }

    //====== 摇钱 ======
    public void ButtonGetExit()
    {
        this.SetShow(false);
    }

    /// <summary>
    /// Returns from the picker to the shake view; Refresh draws whichever root is active, so the
    /// SetActive calls must come before it.
    /// </summary>
    public void ButtonChangeExit()
    {
        this.rootGet.SetActive(true);
        this.rootChange.SetActive(false);
        this.Refresh();
    }

    public void ButtonChangeChuiZi()
    {
        this.rootGet.SetActive(false);
        this.rootChange.SetActive(true);
        this.Refresh();
    }

    /// <summary>
    /// The checks run in order: tries, then cooldown, then funds for the template's cost type.
    /// Example: entry (3, 0) with a Gold cost of 100 and 80 gold passes the first two and stops at
    /// the gold check. A cost type other than the four handled gets no funds check. No cost is
    /// deducted here.
    /// </summary>
    public void ButtonGet()
    {
        // Like Refresh, a missing entry counts as 0 tries. Key is remaining tries, Value is the
        // remaining cooldown.
        KeyValuePair<int, long> value = new KeyValuePair<int, long>(0, 0);
        if (NetData.player.moneyTree.ContainsKey(this.targetID))
        {
            value = (KeyValuePair<int, long>)NetData.player.moneyTree[this.targetID];
        }
        if (value.Key <= 0)
        {
            LBTool.ShowHeadInfo("剩余次数不足。", false);
            return;
        }
        else if (value.Value != 0)
        {
            LBTool.ShowHeadInfo("时间未到。", false);
            return;
        }

        XmlData.s_moneyTreeTemplate template = XmlData.moneyTreeTemplate[this.targetID];

        if (template.costType == StateData.MoneyType.BindGold)
        {
            if (NetData.player.bindGlod < template.costValue)
            {
                LBTool.ShowHeadInfo("绑定金币不足。", false);
                return;
            }
        }
        else if (template.costType == StateData.MoneyType.Gold)
        {
            if (NetData.player.gold < template.costValue)
            {
                LBTool.ShowHeadInfo("金币不足。", false);
                return;
            }
        }
        else if (template.costType == StateData.MoneyType.BindMoney)
        {
            if (NetData.player.bindMoney < template.costValue)
            {
                LBTool.ShowHeadInfo("绑定钻石不足。", false);
                return;
            }
        }
        else if (template.costType == StateData.MoneyType.Money)
        {
            if (NetData.player.money < template.costValue)
            {
                LBTool.ShowHeadInfo("钻石不足。", false);
                return;
            }
        }

        // On success only the effect starts; the server request is sent two seconds later by
        // EffectPlayOver.
        this.isPlayEffect = true;
        this.rootEffect.SetActive(true);
        this.effectMoney.SetActive(true);
        // EffectPlayOver cancels this invoke when it first runs, so it acts once per shake;
        // CloseEffect also cancels it if the panel is reset or the result closed first.
        this.InvokeRepeating("EffectPlayOver", 2, 0);
    }

    public void ButtonCloseResult()
    {
        this.CloseEffect();
    }

    /// <summary>
    /// The reward is not shown here; it appears when the server answers with MoneyTreeResult.
    /// </summary>
    void EffectPlayOver()
    {
        this.CancelInvoke("EffectPlayOver");
        this.effectMoney.SetActive(false);

        NetWorkManager.Send_MoneyTree_Get(this.targetID);
    }

    /// <summary>
    /// Draws only the active root; if neither root is active, nothing changes.
    /// </summary>
    public void Refresh()
    {
        if (this.rootGet.activeSelf)
        {
            XmlData.s_moneyTreeTemplate template = XmlData.moneyTreeTemplate[this.targetID];
            KeyValuePair<int, long> value = new KeyValuePair<int, long>(0, 0);
            if (NetData.player.moneyTree.ContainsKey(this.targetID))
            {
                value = (KeyValuePair<int, long>)NetData.player.moneyTree[this.targetID];
            }

            this.rootGet_BindMoney.text = NetData.player.bindMoney.ToString();
            this.rootGet_Money.text = NetData.player.money.ToString();

            this.rootGet_Icon.spriteName = template.icon;
            // A cost of 0 hides the currency icon and shows the free label in green.
            if (template.costValue == 0)
            {
                this.rootGet_PayIcon.gameObject.SetActive(false);
                this.rootGet_PayMoney.text = "免费";
                this.rootGet_PayMoney.color = Color.green;
            }
            else
            {
                this.rootGet_PayIcon.gameObject.SetActive(true);
                this.rootGet_PayIcon.spriteName = LBTool.GetMoneyTypeIcon(template.costType);
                this.rootGet_PayMoney.text = template.costValue.ToString();
                this.rootGet_PayMoney.color = Color.white;
            }
            // A cooldown of 0 means the tree is ready; any other value is formatted by
            // LBTool.FormatTime.
            if (value.Value == 0)
            {
                this.rootGet_PayTime.text = "无";
                this.rootGet_PayTime.color = Color.green;
            }
            else
            {
                this.rootGet_PayTime.text = LBTool.FormatTime(value.Value);
                this.rootGet_PayTime.color = Color.white;
            }
            this.rootGet_Num.text = value.Key.ToString();
            this.rootGet_Info.text = LBTool.GetLanguage(template.info);
        }
        else if (this.rootChange.activeSelf)
        {
            // The picker is rebuilt from scratch on each call: old items are destroyed, then one
            // new item is made per tree entry.
            this.rootChange_BindMoney.text = NetData.player.bindMoney.ToString();
            this.rootChange_Money.text = NetData.player.money.ToString();

            //删除
            foreach (GameObject obj in this.objList)
            {
                GameObject.Destroy(obj);
            }
            this.objList.Clear();

            Transform parentTransform = this.grid.transform.parent;
            // The grid's parent moves further left (lower x) as the tree count grows, up to three;
            // with no trees its position is left unchanged.
            if (NetData.player.moneyTree.Count >= 3)
            {
                parentTransform.localPosition = new Vector3(-656.1f, -61.3f, -10f);
            }
            else if (NetData.player.moneyTree.Count == 2)
            {
                parentTransform.localPosition = new Vector3(-487.21f, -61.3f, -10f);
            }
            else if (NetData.player.moneyTree.Count == 1)
            {
                parentTransform.localPosition = new Vector3(-319.1f, -61.3f, -10f);
            }

			// 创建
            int index = 0;
            foreach (DictionaryEntry kvp in NetData.player.moneyTree)
            {
                GameObject obj = GameObject.Instantiate(this.one) as GameObject;
                obj.name = index.ToString();
                obj.transform.parent = this.grid.transform;
                obj.transform.localPosition = Vector3.zero;
                obj.transform.localScale = Vector3.one;
                obj.gameObject.SetActive(true);
                // Each item receives its tree ID from the entry key and fills its own labels from
                // the same data.
                obj.GetComponent<MoneyTreeItem>().Init((int)kvp.Key);
                this.objList.Add(obj);

                index += 1;
            }

            // repositionNow makes the UIGrid lay out the newly added children.
            this.grid.GetComponent<UIGrid>().repositionNow = true;
        }
    }

    /// <summary>
    /// Only redraws when the panel is visible; the tree data itself is not touched here.
    /// </summary>
    void MoneyTreeState_Event(Message msg)
    {
        if (Instance == null)
        {
            return;
        }
        if (!this.GetShow())
        {
            return;
        }

        this.Refresh();
    }

    /// <summary>
    /// Each event subtracts 1000 from tree 1's cooldown, clamped at 0: 2500 becomes 1500, then 500,
    /// then 0. This countdown runs even while the panel is hidden, because visibility is checked
    /// only afterwards.
    /// </summary>
    void RefreshTime_Event(Message msg)
    {
        if (NetData.player.moneyTree.Count > 0)
        {
            // Only tree 1 counts down here, and not while the picker is open (also while CloseAll
            // hides the panel), since the picker items count down their own trees then.
            if (NetData.player.moneyTree.ContainsKey(1) && !this.rootChange.activeSelf)
            {
                KeyValuePair<int, long> value = (KeyValuePair<int, long>)NetData.player.moneyTree[1];
                long time = value.Value - 1000;
                if (time <= 0)
                {
                    time = 0;
                }
                // Tree 1 also has a MoneyTreeItem when the picker is open, which counts it down
                // instead.
                NetData.player.moneyTree[1] = new KeyValuePair<int, long>(value.Key, time);
            }
        }

        if (Instance == null)
        {
            return;
        }
        if (!this.GetShow())
        {
            return;
        }

        // Only the shake view's timer label is updated here; the picker items update their own
        // labels.
        if (this.rootGet.activeSelf)
        {
            if (NetData.player.moneyTree.ContainsKey(this.targetID))
            {
                KeyValuePair<int, long> value = (KeyValuePair<int, long>)NetData.player.moneyTree[this.targetID];
                
                if (value.Value == 0)
                {
                    this.rootGet_PayTime.text = "无";
                    this.rootGet_PayTime.color = Color.green;
                }
                else
                {
                    this.rootGet_PayTime.text = LBTool.FormatTime(value.Value);
                    this.rootGet_PayTime.color = Color.white;
                }
            }
        }
    }

    /// <summary>
    /// msg.obj is a list of (money type, amount) pairs, and only the first pair is shown.
    /// </summary>
    void MoneyTreeResult_Event(Message msg)
    {
        if (Instance == null)
        {
            return;
        }
        if (!this.GetShow())
        {
            return;
        }

        List<KeyValuePair<byte, int>> get = new List<KeyValuePair<byte, int>>();
        get = ((List<KeyValuePair<byte, int>>)msg.obj);
        this.resultMoneySprite.spriteName = LBTool.GetMoneyTypeIcon((StateData.MoneyType)get[0].Key, true);
        this.resultMoney.text = "x" + get[0].Value;
        this.effectResult.SetActive(true);
        // Any earlier TweenScale is destroyed and a new one is added, so the popup always grows
        // from zero to full size over half a second.
        TweenScale tweenScale = this.effectResult.GetComponent<TweenScale>();
        if (tweenScale != null)
        {
            GameObject.Destroy(tweenScale);
            tweenScale = null;
        }
        tweenScale = this.effectResult.AddComponent<TweenScale>();
        tweenScale.from = Vector3.zero;
        tweenScale.to = Vector3.one;
        tweenScale.duration = 0.5f;
        // When it finishes, the tween calls TweenScaleFinish on this object, which removes the
        // tween component.
        tweenScale.eventReceiver = this.gameObject;
        tweenScale.callWhenFinished = "TweenScaleFinish";
        tweenScale.enabled = true;

        // The popup closes itself after five seconds unless ButtonCloseResult closes it first;
        // CloseEffect cancels this invoke either way.
        this.InvokeRepeating("CloseEffect", 5, 0);
    }

    void TweenScaleFinish(UITweener tweener)
    {
        GameObject.Destroy(tweener);
    }

    /// <summary>
    /// Cancels both pending invokes so that a shake or popup timer started earlier cannot fire
    /// after a reset; Init calls this first.
    /// </summary>
    void CloseEffect()
    {
        this.CancelInvoke("EffectPlayOver");
        this.CancelInvoke("CloseEffect");

        this.isPlayEffect = false;
        this.rootEffect.SetActive(false);
        this.effectMoney.SetActive(false);
        this.effectResult.SetActive(false);
    }
}
