/*
 * Drives a two-box prize draw window: it shows countdowns, free-draw counts and prices for a
 * bronze and a gold box, sends purchase requests, and plays a reward animation when the server
 * answers. Its data comes from PrizeDrawDataMgr, where mListBaseMsgInfo entry 0 is read as the
 * bronze box and entry 1 as the gold box, joined with templates from XmlData.parzeDrawTemplateDic.
 * RefreshWindowInfo writes that data into the labels when the panel is shown, on every 15th frame,
 * and on each base info event. The buy handlers store the box type and buy type in mBuyProtocol
 * before calling the network layer, so the reward view's again button can repeat the last draw.
 * The reward view runs as a chain of NGUI tweens whose finish callbacks, called by method name,
 * start the next step: box pulse, box lift, item spawn and fly-in, and then the two buttons and a
 * guide step.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class PrizeDrawPanel : MonoBehaviour
{
	#region 抽奖窗口UI

    /// <summary>
    /// Set in Awake. The type derives from UnityEngine.Object, so the null checks on Instance in
    /// the event handlers are also true once the component has been destroyed.
    /// </summary>
    static protected PrizeDrawPanel mInstance;
    static public PrizeDrawPanel Instance { get { return mInstance; } }

    #region 是,左右2个箱子父物体对象

    /// <summary>
    /// These roots are moved by the LeftPanelButton and RightPanelButton tweens, between y 495 and
    /// y -3.6239622.
    /// </summary>
    public GameObject positionLeftObj;                  //是左一箱子父物体
    public GameObject positionRightObj;                 //是左二箱子父物体

    #endregion

    #region 是,铜宝箱UI信息内容

    public UILabel m_BoxBronzeLabel;                    //是铜宝箱名称
    public UISprite m_BoxBronzeSprite;                  //是铜宝箱贴图
    /// <summary>
    /// RefreshWindowInfo shows either a yellow countdown or white free-draw text here, depending on
    /// the remaining time and the template's reset flag.
    /// </summary>
    public UILabel m_BoxBronzeTipsLabel;                //是铜宝箱抽奖倒计时

    /// <summary>
    /// RefreshWindowInfo writes the single-draw price here, or the localized text with id -40002
    /// while a free draw is available or the countdown has ended without reset.
    /// </summary>
    public UILabel m_BoxBronzeCost1ValueLabel;          //是铜宝箱单次抽奖消耗价值
    public UISprite m_BoxBronzeCost1TypeSprite;         //是铜宝箱单次抽奖消耗类型贴图

    public UILabel m_BoxNextBronzeTipsLabel;            //是铜宝箱预览界面抽取倒计时
    public UILabel m_BoxNextBronzeCost1ValueLabel;      //是铜宝箱预览界面单次抽奖消耗价值
    public UISprite m_BoxNextBronzeCost1TypeSprite;     //是铜宝箱预览界面单次抽奖消耗类型贴图

    /// <summary>
    /// Filled with iBoxCostValue * 10 * fDiscount. For example, a cost of 100 with a discount of
    /// 0.9 shows 900.
    /// </summary>
    public UILabel m_BoxNextBronzeCost10ValueLabel;     //是铜宝箱预览界面十次抽奖消耗价值
    public UISprite m_BoxNextBronzeCost10TypeSprite;    //是铜宝箱预览界面十次抽奖消耗类型贴图

    public UILabel m_BoxNextBronzeLabel;				//是铜宝箱预览界面名字

    #endregion

    #region 是,金宝箱UI信息内容

    public UILabel m_BoxGoldLabel;                      //是金宝箱名称
    public UISprite m_BoxGoldSprite;                    //是金宝箱贴图
    /// <summary>
    /// Holds the same kinds of text as the bronze tips label, filled by the gold case of
    /// RefreshWindowInfo.
    /// </summary>
    public UILabel m_BoxGoldTipsLabel;                  //是金宝箱抽奖倒计时

    public UILabel m_BoxGoldCost1ValueLabel;            //是金宝箱单次抽奖消耗价值
    public UISprite m_BoxGoldCost1TypeSprite;           //是金宝箱单次抽奖消耗类型贴图

    public UILabel m_BoxNextGoldTipsLabel;              //是金宝箱预览界面抽取倒计时
    public UILabel m_BoxNextGoldCost1ValueLabel;        //是金宝箱预览界面单次抽奖消耗价值
    public UISprite m_BoxNextGoldCost1TypeSprite;       //是金宝箱预览界面单次抽奖消耗类型贴图

    /// <summary>
    /// Shows the gold ten-draw price, computed the same way as the bronze one.
    /// </summary>
    public UILabel m_BoxNextGoldCost10ValueLabel;       //是金宝箱预览界面十次抽奖消耗价值
    public UISprite m_BoxNextGoldCost10TypeSprite;      //是金宝箱预览界面十次抽奖消耗类型贴图

    public UILabel m_BoxNextGoldLabel;                  //是预览界面中宝箱名称

    #endregion

    #region 是,面板装饰图片

    public UISprite m_AniLeftUpSprite;                  //是左侧箱子细节修饰左上油漆
    /// <summary>
    /// Update turns this sprite every frame, and the ping-pong TweenAlpha added in Start fades it.
    /// </summary>
    public UISprite m_AniRightUpSprite;                 //是右侧箱子细节修饰右上光环效果

    #endregion

    #region 是,下次免费提示

    /// <summary>
    /// Update switches this sprite's name based on the isFirst flag of entry 0.
    /// </summary>
    public UISprite m_BronzeBoxTipSprite;               //是提示下次免费铜宝箱抽奖基本信息
    /// <summary>
    /// Update switches this sprite's name based on the isFirst flag of entry 1, and only when the
    /// list has at least two entries.
    /// </summary>
    public UISprite m_GoldBoxTipSprite;                 //是提示下次免费金宝箱抽奖

    #endregion

    #region 是,抽奖完成显示界面UI控件信息

    public GameObject m_RewardObj;                      //是抽奖完成界面窗口对象
    /// <summary>
    /// RefreshPrizeDrawReward clones this template once per reward item. Each clone must carry a
    /// MyBagItem component, because itemID and itemNum are set through GetComponent.
    /// </summary>
    public GameObject m_ModelObj;                       //是抽奖完成界面格子模型
    public UIGrid m_RewardItemGrid;                     //是抽奖完成界面抽取物品列表

    /// <summary>
    /// Replays the last recorded purchase through OnClickAgainPrizeDraw. It stays hidden until
    /// RewardBtnAni runs.
    /// </summary>
    public ImageButton m_AgainPrizeDrawBtn;             //是抽奖完成界面再次抽奖按钮
    public ImageButton m_OKBtn;                         //是抽奖完成界面确定按钮

    /// <summary>
    /// Its sprite name is set to BaoXiang by the reset step and to BaoXiang2 once the opening pulse
    /// ends.
    /// </summary>
    public UISprite m_RewardAniBoxSprite;               //是箱子贴图
    public UISprite m_RewardAniBGSprite;                //是背景贴图

    /// <summary>
    /// Turned on in ChangeRewardBoxSprite and turned off again by InitAniAttributeReward.
    /// </summary>
    public GameObject m_Effect;							//是箱子下部装饰气氛效果

    #endregion

    /// <summary>
    /// Holds every reward clone spawned by RefreshPrizeDrawReward. SetShowReward(false) destroys
    /// these clones and empties the list, so clones from one draw do not stay on screen for the
    /// next.
    /// </summary>
    private List<UnityEngine.GameObject> m_ObjList = new List<UnityEngine.GameObject>();            //是物品对象列表
    /// <summary>
    /// Counts the finished fly-in tweens in a multi-item draw. FinishRewardAniTweenPos_Ten shows
    /// the buttons when this reaches ten and then sets it back to 0.
    /// </summary>
    private int m_iItemIndex = 0;                       //是公用物品索引(每次重置为0)

    #region Unity API 系列函数班
    private void Awake()
    {
        // Registering the handlers in Awake, before Start hides the panel, attaches them even
        // though the panel starts hidden. The base info handler checks GetShow before touching the
        // labels.
        mInstance = this;

        UIManager.AddEvent(UIManager.UIEvent.PrizeDraw_BoxBaseMsgInfo, PrizeDraw_BoxBaseMsgInfo_Event);
        UIManager.AddEvent(UIManager.UIEvent.PrizeDraw_BoxRewardMsgInfo, ProcessBoxRewardMsgInfo_Event);
    }

    private void Start()
    {
        // Hides the panel right after creation. SetShow(false) already resets the reward view, and
        // InitAniAttributeReward is then called once more directly.
        this.SetShow(false);

		InitAniAttributeReward();

        // Adds a TweenAlpha if the sprite has none. It then fades the sprite back and forth
        // between full and 20 percent opacity for as long as the component lives.
        TweenAlpha tAlRight = m_AniRightUpSprite.GetComponent<TweenAlpha>();

        if (null == tAlRight)
        {
            tAlRight = m_AniRightUpSprite.gameObject.AddComponent<TweenAlpha>();
        }
        tAlRight.from = 1.0f;
        tAlRight.to = 0.20f;
        tAlRight.style = UITweener.Style.PingPong;
        tAlRight.enabled = true;
    }

    private void Update()
    {
        // The expression groups as ((-deltaTime * 65) % 360) * forward, which turns the sprite
        // about 65 degrees a second around z. For example, a 0.02 s frame turns it by -1.3
        // degrees.
        m_AniRightUpSprite.transform.Rotate(-Time.deltaTime * 65.0f % 360 * Vector3.forward);

        // Limits the label work to every 15th frame, about four times a second at 60 fps. Update
        // only runs while the panel's GameObject is active, so a hidden panel does no refresh
        // here.
        if (Time.frameCount % 15 == 0)
        {
            RefreshWindowInfo();

            if (0 != PrizeDrawDataMgr.GetInstance().mListBaseMsgInfo.Count)
            {
                // Entry 0 is taken as the bronze box here whatever its emBoxType is. An isFirst of
                // 0 picks one tip sprite, and any other value picks the other.
                if (0 == PrizeDrawDataMgr.GetInstance().mListBaseMsgInfo[0].isFirst)
                {
                    m_BronzeBoxTipSprite.spriteName = "ChouKaWenZi4";
                }

                else
                {
                    m_BronzeBoxTipSprite.spriteName = "ChouKaWenZi1";
                }

                // The gold tip needs a second entry. With only one entry, the gold tip sprite
                // keeps whatever name it had before.
                if (2 <= PrizeDrawDataMgr.GetInstance().mListBaseMsgInfo.Count)
                {
                    if (0 == PrizeDrawDataMgr.GetInstance().mListBaseMsgInfo[1].isFirst)
                    {
                        m_GoldBoxTipSprite.spriteName = "ChouKaWenZi2";
                    }

                    else
                    {
                        m_GoldBoxTipSprite.spriteName = "ChouKaWenZi3";
                    }
                }
            }

            else
            {
                // Reached when the server has sent no box entries. While the list stays empty,
                // this logs on every 15th frame.
                Debug.LogError("Error: From PrizeDrawPanel of Start Fun.");

                return;
            }
        }
    }
    #endregion

    #region 窗口显示控制系列函数班

    /// <summary>
    /// Refreshing before SetActive(true) makes the first visible frame show current values rather
    /// than old labels. Both showing and hiding end by hiding the reward view, so the panel always
    /// opens on the box selection.
    /// </summary>
    public void SetShow(bool bValue)
    {
        if (bValue)
        {
            RefreshWindowInfo();
        }

        this.gameObject.SetActive(bValue);

        InitAniAttributeReward();
    }

    /// <summary>
    /// Gets the show.
    /// </summary>
    /// <returns>The show.</returns>
    public bool GetShow()
    {
        // activeSelf reflects only this object's own flag. It stays true even when a parent object
        // is inactive.
        return this.gameObject.activeSelf;
    }
    #endregion

    #region NGUI系列函数班

    private void OnClickCloseEvent(GameObject obj)
    {
        // Closing goes through SetShow(false), which also hides the reward view.
        this.SetShow(false);
    }

    #region 左一箱子按钮事件

    /// <summary>
    /// Raises the click bronze event buy1 event.
    /// 铜宝箱购买一次
    /// </summary>
    /// <param name="obj">Object.</param>
    public void OnClickBronzeEventBuy1(GameObject obj)
    {
        // The bronze handlers need at least one entry, because they read index 0. Template 1 is
        // only checked for existence; its fields are not used here.
        if (0 != PrizeDrawDataMgr.GetInstance().mListBaseMsgInfo.Count)
        {
            XmlData.s_parzeDrawTemplate tempData;

            if (XmlData.parzeDrawTemplateDic.TryGetValue(1, out tempData))
            {
                // Recording the box type and buy type before sending lets OnClickAgainPrizeDraw
                // repeat this exact purchase from the reward view.
                PrizeDrawDataMgr.GetInstance().mBuyProtocol.BoxType = PrizeDrawDataMgr.GetInstance().mListBaseMsgInfo[0].emBoxType;
                PrizeDrawDataMgr.GetInstance().mBuyProtocol.BuyType = PrizeDrawDataMgr.eBuyType.eBuyType_One;

                // The first argument matches template key 1. The second is 1 here and 10 in the
                // ten-draw handler.
                NetWorkManager.C2S_BuyPrizeDrawBoxProtrol(1, 1);
            }
            
            else
            {
                Debug.LogError("错误提示：没有找到对应的宝箱类型对应的数据信息。");
            }
        }

        else
        {
            Debug.LogError("Error: 服务器并未传输任何宝箱数据信息。");

            return;
        }
    }

    /// <summary>
    /// Raises the click bronze event buy10 event.
    /// 是铜宝箱购买十次
    /// </summary>
    /// <param name="obj">Object.</param>
    public void OnClickBronzeEventBuy10(GameObject obj)
    {
        // This handler has the same checks as the single bronze draw; only the recorded buy type
        // and the count sent differ.
        if (0 != PrizeDrawDataMgr.GetInstance().mListBaseMsgInfo.Count)
        {
            XmlData.s_parzeDrawTemplate tempData;

            if(XmlData.parzeDrawTemplateDic.TryGetValue(1, out tempData))
            {
                PrizeDrawDataMgr.GetInstance().mBuyProtocol.BoxType = PrizeDrawDataMgr.GetInstance().mListBaseMsgInfo[0].emBoxType;
                PrizeDrawDataMgr.GetInstance().mBuyProtocol.BuyType = PrizeDrawDataMgr.eBuyType.eBuyType_Ten;

                // Sends the bronze ten-draw request, after recording eBuyType_Ten so that a replay
                // also sends ten.
                NetWorkManager.C2S_BuyPrizeDrawBoxProtrol(1, 10);
            }

            else
            {
                Debug.LogError("错误提示：没有找到对应的宝箱类型对应的数据信息。");
            }
        }

        else
        {
            Debug.LogError("Error: 服务器并未传输任何宝箱数据信息。");

            return;
        }
    }

    #endregion

    #region 左二箱子按钮事件

    /// <summary>
    /// Raises the click gold event buy1 event.
    /// 金宝箱购买一次
    /// </summary>
    /// <param name="obj">Object.</param>
    public void OnClickGoldEventBuy1(GameObject obj)
    {
        // Requires at least two entries, because the gold box is read from index 1. Template key 2
        // must also exist in parzeDrawTemplateDic, or the handler only logs.
        if (2 <= PrizeDrawDataMgr.GetInstance().mListBaseMsgInfo.Count)
        {
            XmlData.s_parzeDrawTemplate tempData;

            if (XmlData.parzeDrawTemplateDic.TryGetValue(2, out tempData))
            {
                PrizeDrawDataMgr.GetInstance().mBuyProtocol.BoxType = PrizeDrawDataMgr.GetInstance().mListBaseMsgInfo[1].emBoxType;
                PrizeDrawDataMgr.GetInstance().mBuyProtocol.BuyType = PrizeDrawDataMgr.eBuyType.eBuyType_One;

                // The first argument matches template key 2, and the count is 1.
                NetWorkManager.C2S_BuyPrizeDrawBoxProtrol(2, 1);
            }

            else
            {
                Debug.LogError("错误提示：没有找到对应的宝箱类型对应的数据信息。");
            }
        }

        else
        {
            Debug.LogError("Error: 服务器并未传输金币宝箱数据信息。");

            return;
        }
    }

    /// <summary>
    /// Raises the click gold event buy10 event.
    /// 金宝箱购买十次
    /// </summary>
    /// <param name="obj">Object.</param>
    public void OnClickGoldEventBuy10(GameObject obj)
    {
        // Uses the same two-entry and template checks as the single gold draw.
        if (2 <= PrizeDrawDataMgr.GetInstance().mListBaseMsgInfo.Count)
        {
            XmlData.s_parzeDrawTemplate tempData;

            if (XmlData.parzeDrawTemplateDic.TryGetValue(2, out tempData))
            {
                PrizeDrawDataMgr.GetInstance().mBuyProtocol.BoxType = PrizeDrawDataMgr.GetInstance().mListBaseMsgInfo[1].emBoxType;
                PrizeDrawDataMgr.GetInstance().mBuyProtocol.BuyType = PrizeDrawDataMgr.eBuyType.eBuyType_Ten;

                // Sends the gold ten-draw request, after recording eBuyType_Ten for a later
                // replay.
                NetWorkManager.C2S_BuyPrizeDrawBoxProtrol(2, 10);
            }

            else
            {
                Debug.LogError("错误提示：没有找到对应的宝箱类型对应的数据信息。");
            }
        }

        else
        {
            Debug.LogError("Error: 服务器并未传输金币宝箱数据信息。");

            return;
        }
    }
    #endregion
    #endregion

    #region PrizeDraw_BoxBaseMsgInfo_Event事件

    /// <summary>
    /// Prizedraws the box base message info_ event.
    /// 服务器通知PrizeDrawPanel界面刷新剩余时间处理
    /// </summary>
    /// <param name="msg">Message.</param>
    private void PrizeDraw_BoxBaseMsgInfo_Event(Message msg)
    {
        // Each call adds the current time, in milliseconds since startup, to every entry. This
        // turns the server's remaining milliseconds into a deadline on the local clock. For
        // example, 60000 remaining, received at 12.5 s, becomes 72500. Because the clock is added
        // once per event, the entries must hold fresh relative values each time the event fires.
        // RefreshWindowInfo later subtracts the current clock from this deadline.
        for(int iIndex = 0; iIndex < PrizeDrawDataMgr.GetInstance().mListBaseMsgInfo.Count; iIndex++)
        {
            // The entry is copied into a local, changed, and written back by index. This keeps the
            // change even when the element type is a value type.
            PrizeDrawDataMgr.sBoxBaseMsgInfo tempInfo = PrizeDrawDataMgr.GetInstance().mListBaseMsgInfo[iIndex];
            tempInfo.lRemainingTime += Convert.ToInt64(Time.realtimeSinceStartup * 1000);

            PrizeDrawDataMgr.GetInstance().mListBaseMsgInfo[iIndex] = tempInfo;
        }

        // The conversion above runs even when no panel instance exists, so the deadlines stay
        // correct for a panel shown later.
        if (null == Instance)
        {
            return;
        }

        // A hidden panel skips the refresh, because SetShow(true) refreshes again when it is next
        // shown.
        if (!this.GetShow())
        {
            return;
        }

        RefreshWindowInfo();
    }
    #endregion

    #region 刷新窗口信息系列函数班

    private void RefreshWindowInfo()
    {
        // The template lookup uses the integer value of each entry's box type as its key, so the
        // eBoxType values must match the keys in parzeDrawTemplateDic. An entry with no template
        // leaves its labels unchanged.
        for (int iIndex = 0; iIndex < PrizeDrawDataMgr.GetInstance().mListBaseMsgInfo.Count; iIndex++)
        {
            XmlData.s_parzeDrawTemplate tempData;

            if (XmlData.parzeDrawTemplateDic.TryGetValue((int)PrizeDrawDataMgr.GetInstance().mListBaseMsgInfo[iIndex].emBoxType, out tempData))
            {
                switch (PrizeDrawDataMgr.GetInstance().mListBaseMsgInfo[iIndex].emBoxType)
                {
                    #region 铜宝箱格式
                    case PrizeDrawDataMgr.eBoxType.eBoxType_Bronze:
                        {
                            // Any nonzero iResetState counts as true. With reset on, an ended
                            // countdown leads to the free-draw check. With reset off, an ended
                            // countdown shows the -40002 text on both the tip and the price label.
                            if (Convert.ToBoolean(tempData.iResetState))
                            { 
                                // Remaining time is the stored deadline minus the current clock in
                                // milliseconds. A value above 0 shows a yellow countdown with the
                                // normal price. For example, a deadline of 72500 read at 30 s
                                // leaves 42500 for LBTool.FormatTime.
                                if (0 < PrizeDrawDataMgr.GetInstance().mListBaseMsgInfo[iIndex].lRemainingTime - Convert.ToInt64(Time.realtimeSinceStartup * 1000))
                                {
                                    m_BoxBronzeTipsLabel.color = Color.yellow;
                                    m_BoxBronzeTipsLabel.text = LBTool.FormatTime(PrizeDrawDataMgr.GetInstance().mListBaseMsgInfo[iIndex].lRemainingTime - Convert.ToInt64(Time.realtimeSinceStartup * 1000)) + LBTool.GetLanguage(-40000);
                                    m_BoxBronzeCost1ValueLabel.text = tempData.iBoxCostValue.ToString();

                                    m_BoxNextBronzeTipsLabel.color = Color.yellow;
                                    m_BoxNextBronzeTipsLabel.text = LBTool.FormatTime(PrizeDrawDataMgr.GetInstance().mListBaseMsgInfo[iIndex].lRemainingTime - Convert.ToInt64(Time.realtimeSinceStartup * 1000)) + LBTool.GetLanguage(-40000);
                                    m_BoxNextBronzeCost1ValueLabel.text = tempData.iBoxCostValue.ToString();
                                }

                                else
                                {
                                    // Free draws remain while iBoxMaxFreeTimes is greater than
                                    // byCurFreeTimes. The label then shows remaining over maximum,
                                    // so 5 maximum and 2 used gives 3/5, and the price is replaced
                                    // by the -40002 text.
                                    if (tempData.iBoxMaxFreeTimes > PrizeDrawDataMgr.GetInstance().mListBaseMsgInfo[iIndex].byCurFreeTimes)
                                    {
                                        m_BoxBronzeTipsLabel.color = Color.white;
                                        m_BoxBronzeTipsLabel.text = LBTool.GetLanguage(-40001) +
                                                                    (tempData.iBoxMaxFreeTimes - PrizeDrawDataMgr.GetInstance().mListBaseMsgInfo[iIndex].byCurFreeTimes).ToString() + "/" + tempData.iBoxMaxFreeTimes.ToString();
                                        m_BoxBronzeCost1ValueLabel.text = LBTool.GetLanguage(-40002);

                                        m_BoxNextBronzeTipsLabel.color = Color.white;
                                        m_BoxNextBronzeTipsLabel.text = LBTool.GetLanguage(-40001) +
                                                                        (tempData.iBoxMaxFreeTimes - PrizeDrawDataMgr.GetInstance().mListBaseMsgInfo[iIndex].byCurFreeTimes).ToString() + "/" + tempData.iBoxMaxFreeTimes.ToString();
                                        m_BoxNextBronzeCost1ValueLabel.text = LBTool.GetLanguage(-40002);
                                    }

                                    else
                                    {
                                        // Once every free draw is used up, the tip shows the
                                        // -40003 text and the price label returns to the full
                                        // single price.
                                        m_BoxBronzeTipsLabel.color = Color.white;
                                        m_BoxBronzeTipsLabel.text = LBTool.GetLanguage(-40003);
                                        m_BoxBronzeCost1ValueLabel.text = tempData.iBoxCostValue.ToString();

                                        m_BoxNextBronzeTipsLabel.color = Color.white;
                                        m_BoxNextBronzeTipsLabel.text = LBTool.GetLanguage(-40003);
                                        m_BoxNextBronzeCost1ValueLabel.text = tempData.iBoxCostValue.ToString();
                                    }
                                }
                            }
                            
                            else
                            {
                                // Without reset, a running countdown is shown exactly as in the
                                // reset case.
                                if (0 < PrizeDrawDataMgr.GetInstance().mListBaseMsgInfo[iIndex].lRemainingTime - Convert.ToInt64(Time.realtimeSinceStartup * 1000))
                                {
                                    m_BoxBronzeTipsLabel.color = Color.yellow;
                                    m_BoxBronzeTipsLabel.text = LBTool.FormatTime(PrizeDrawDataMgr.GetInstance().mListBaseMsgInfo[iIndex].lRemainingTime - Convert.ToInt64(Time.realtimeSinceStartup * 1000)) + LBTool.GetLanguage(-40000);
                                    m_BoxBronzeCost1ValueLabel.text = tempData.iBoxCostValue.ToString();

                                    m_BoxNextBronzeTipsLabel.color = Color.yellow;
                                    m_BoxNextBronzeTipsLabel.text = LBTool.FormatTime(PrizeDrawDataMgr.GetInstance().mListBaseMsgInfo[iIndex].lRemainingTime - Convert.ToInt64(Time.realtimeSinceStartup * 1000)) + LBTool.GetLanguage(-40000);
                                    m_BoxNextBronzeCost1ValueLabel.text = tempData.iBoxCostValue.ToString();
                                }

                                else
                                {
                                    // An ended countdown without reset puts the same -40002 text
                                    // on both the tip and the price label of the main and preview
                                    // views.
                                    m_BoxBronzeTipsLabel.color = Color.white;
                                    m_BoxBronzeTipsLabel.text = LBTool.GetLanguage(-40002);
                                    m_BoxBronzeCost1ValueLabel.text = LBTool.GetLanguage(-40002);
                                    
                                    m_BoxNextBronzeTipsLabel.color = Color.white;
                                    m_BoxNextBronzeTipsLabel.text = LBTool.GetLanguage(-40002);
                                    m_BoxNextBronzeCost1ValueLabel.text = LBTool.GetLanguage(-40002);
                                }
                            }

                            // The name, icons and ten-draw price are written on every refresh,
                            // whichever branch ran above.
                            m_BoxBronzeLabel.text = LBTool.GetLanguage(tempData.iBoxStrNameID);
                            m_BoxNextBronzeLabel.text = LBTool.GetLanguage(tempData.iBoxStrNameID);
                            
                            m_BoxBronzeSprite.spriteName = tempData.strBoxIconName;
                            m_BoxBronzeCost1TypeSprite.spriteName = tempData.strCostTypeIconName;
                            m_BoxNextBronzeCost1TypeSprite.spriteName = tempData.strCostTypeIconName;
                            // The ten-draw price is cost times 10 times fDiscount, computed in
                            // float. A cost of 100 with 0.9 gives 900, while 33 with 0.95 gives
                            // 313.5, so the label can show a fraction.
                            m_BoxNextBronzeCost10ValueLabel.text = (tempData.iBoxCostValue * 10 * tempData.fDiscount).ToString();
                            m_BoxNextBronzeCost10TypeSprite.spriteName = tempData.strCostTypeIconName;

                            break;
                        }
                    #endregion

                    #region 金宝箱格式
                    // Follows the bronze case step for step, writing to the gold labels and
                    // sprites.
                    case PrizeDrawDataMgr.eBoxType.eBoxType_Glod:
                        {
                            if(Convert.ToBoolean(tempData.iResetState))
                            {
                                if (0 < PrizeDrawDataMgr.GetInstance().mListBaseMsgInfo[iIndex].lRemainingTime - Convert.ToInt64(Time.realtimeSinceStartup * 1000))
                                {
                                    m_BoxGoldTipsLabel.color = Color.yellow;
                                    m_BoxGoldTipsLabel.text = LBTool.FormatTime(PrizeDrawDataMgr.GetInstance().mListBaseMsgInfo[iIndex].lRemainingTime - Convert.ToInt64(Time.realtimeSinceStartup * 1000)) +
                                                              LBTool.GetLanguage(-40000);
                                    m_BoxGoldCost1ValueLabel.text = tempData.iBoxCostValue.ToString();

                                    m_BoxNextGoldTipsLabel.color = Color.yellow;
                                    m_BoxNextGoldTipsLabel.text = LBTool.FormatTime(PrizeDrawDataMgr.GetInstance().mListBaseMsgInfo[iIndex].lRemainingTime - Convert.ToInt64(Time.realtimeSinceStartup * 1000)) +
                                                                  LBTool.GetLanguage(-40000);
                                    m_BoxNextGoldCost1ValueLabel.text = tempData.iBoxCostValue.ToString();
                                }

                                else
                                {
                                    // Convert.ToByte throws OverflowException when the template
                                    // value is outside 0 to 255, which would end this refresh. The
                                    // bronze case compares the two values directly instead.
                                    if (Convert.ToByte(tempData.iBoxMaxFreeTimes) > PrizeDrawDataMgr.GetInstance().mListBaseMsgInfo[iIndex].byCurFreeTimes)
                                    {
                                        m_BoxGoldTipsLabel.color = Color.white;
                                        m_BoxGoldTipsLabel.text = LBTool.GetLanguage(-40001) +
                                                                  (tempData.iBoxMaxFreeTimes - PrizeDrawDataMgr.GetInstance().mListBaseMsgInfo[iIndex].byCurFreeTimes).ToString() + "/" + tempData.iBoxMaxFreeTimes.ToString();
                                        m_BoxGoldCost1ValueLabel.text = LBTool.GetLanguage(-40002);

                                        m_BoxNextGoldTipsLabel.color = Color.white;
                                        m_BoxNextGoldTipsLabel.text = LBTool.GetLanguage(-40001) +
                                                                      (tempData.iBoxMaxFreeTimes - PrizeDrawDataMgr.GetInstance().mListBaseMsgInfo[iIndex].byCurFreeTimes).ToString() + "/" + tempData.iBoxMaxFreeTimes.ToString();
                                        m_BoxNextGoldCost1ValueLabel.text = LBTool.GetLanguage(-40002);
                                    }

                                    else
                                    {
                                        m_BoxGoldTipsLabel.color = Color.white;
                                        m_BoxGoldTipsLabel.text = LBTool.GetLanguage(-40003);
                                        m_BoxGoldCost1ValueLabel.text = tempData.iBoxCostValue.ToString();

                                        m_BoxNextGoldTipsLabel.color = Color.white;
                                        m_BoxNextGoldTipsLabel.text = LBTool.GetLanguage(-40003);
                                        m_BoxNextGoldCost1ValueLabel.text = tempData.iBoxCostValue.ToString();
                                    }
                                }
                            }
                            
                            else
                            {
                                if (0 < PrizeDrawDataMgr.GetInstance().mListBaseMsgInfo[iIndex].lRemainingTime - Convert.ToInt64(Time.realtimeSinceStartup * 1000))
                                {
                                    m_BoxGoldTipsLabel.color = Color.yellow;
                                    m_BoxGoldTipsLabel.text = LBTool.FormatTime(PrizeDrawDataMgr.GetInstance().mListBaseMsgInfo[iIndex].lRemainingTime - Convert.ToInt64(Time.realtimeSinceStartup * 1000)) +
                                                              LBTool.GetLanguage(-40000);
                                    m_BoxGoldCost1ValueLabel.text = tempData.iBoxCostValue.ToString();

                                    m_BoxNextGoldTipsLabel.color = Color.yellow;
                                    m_BoxNextGoldTipsLabel.text = LBTool.FormatTime(PrizeDrawDataMgr.GetInstance().mListBaseMsgInfo[iIndex].lRemainingTime - Convert.ToInt64(Time.realtimeSinceStartup * 1000)) +
                                                                  LBTool.GetLanguage(-40000);
                                    m_BoxNextGoldCost1ValueLabel.text = tempData.iBoxCostValue.ToString();
                                }

                                else
                                {
                                    m_BoxGoldTipsLabel.color = Color.white;
                                    m_BoxGoldTipsLabel.text = LBTool.GetLanguage(-40002);
                                    m_BoxGoldCost1ValueLabel.text = LBTool.GetLanguage(-40002);

                                    m_BoxNextGoldTipsLabel.color = Color.white;
                                    m_BoxNextGoldTipsLabel.text = LBTool.GetLanguage(-40002);
                                    m_BoxNextGoldCost1ValueLabel.text = LBTool.GetLanguage(-40002);
                                }
                            }

                            m_BoxGoldLabel.text = LBTool.GetLanguage(tempData.iBoxStrNameID);
                            m_BoxNextGoldLabel.text = LBTool.GetLanguage(tempData.iBoxStrNameID);

                            m_BoxGoldSprite.spriteName = tempData.strBoxIconName;
                            m_BoxGoldCost1TypeSprite.spriteName = tempData.strCostTypeIconName;
                            m_BoxNextGoldCost1TypeSprite.spriteName = tempData.strCostTypeIconName;
                            m_BoxNextGoldCost10ValueLabel.text = (tempData.iBoxCostValue * 10 * tempData.fDiscount).ToString();
                            m_BoxNextGoldCost10TypeSprite.spriteName = tempData.strCostTypeIconName;

                            break;
                        }
                    #endregion

                    // Any other box type is skipped and no label changes.
                    default:                break;
                }
            }
        }
    }
    #endregion

    #region 面板缓冲效果系列函数班

    #region 是左一箱子缓冲函数

	/// <summary>
	/// Slides the left box root up to y 495 in 0.1 s, starting from its current x and y with z set
	/// to -1. positionFinish removes the tween when it ends.
	/// </summary>
	private void LeftPanelButtonUp(GameObject obj)
	{
		TweenPosition tPos = this.positionLeftObj.GetComponent<TweenPosition>();

		if (tPos == null)
		{
			tPos = this.positionLeftObj.AddComponent<TweenPosition>();
		}

        tPos.from = new Vector3(this.positionLeftObj.gameObject.transform.localPosition.x,
                                                this.positionLeftObj.gameObject.transform.localPosition.y,
                                                -1);
        tPos.to = new Vector3(this.positionLeftObj.gameObject.transform.localPosition.x,
                                                495,
                                                this.positionLeftObj.transform.localPosition.z);

		tPos.duration = 0.1f;
        tPos.eventReceiver = this.gameObject;
        // NGUI calls this method by name on eventReceiver, so renaming positionFinish breaks the
        // callback with no compile error.
        tPos.callWhenFinished = "positionFinish";
		tPos.enabled = true;
	}

	/// <summary>
	/// Slides the left root from y 495 back to y -3.6239622 in 0.1 s, keeping its current x and z.
	/// </summary>
	private void LeftPanelButtonDown(GameObject obj)
	{
        TweenPosition tPos = this.positionLeftObj.GetComponent<TweenPosition>();

        if (tPos == null)
        {
            tPos = this.positionLeftObj.AddComponent<TweenPosition>();
        }

        tPos.from = new Vector3(this.positionLeftObj.gameObject.transform.localPosition.x,
                                495,
                                this.positionLeftObj.gameObject.transform.localPosition.z);
        tPos.to = new Vector3(this.positionLeftObj.gameObject.transform.localPosition.x,
                              -3.6239622f,
                              this.positionLeftObj.gameObject.transform.localPosition.z);

        tPos.duration = 0.1f;
        tPos.eventReceiver = this.gameObject;
        tPos.callWhenFinished = "positionFinish";
        tPos.enabled = true;
	}

	/// <summary>
	/// Destroying the finished tween means the next call finds no TweenPosition and adds a new one,
	/// so old timers and settings do not carry over.
	/// </summary>
	private void positionFinish(UITweener tweener)
	{
        GameObject.Destroy(tweener);
    }
    #endregion

    #region 是左二箱子缓冲函数

    /// <summary>
    /// Does for the right root what LeftPanelButtonUp does for the left, except that it keeps the
    /// root's current z as the start.
    /// </summary>
    private void RightPanelButtonUp(GameObject obj)
	{
        TweenPosition tPos = this.positionRightObj.GetComponent<TweenPosition>();

        if (null == tPos)
        {
            tPos = this.positionRightObj.AddComponent<TweenPosition>();
        }

        tPos.from = new Vector3(this.positionRightObj.transform.localPosition.x,
                                                this.positionRightObj.gameObject.transform.localPosition.y,
                                                this.positionRightObj.transform.localPosition.z);
        tPos.to = new Vector3(this.positionRightObj.transform.localPosition.x,
                                                495,
                                                this.positionRightObj.transform.localPosition.z);

        tPos.duration = 0.1f;
        tPos.eventReceiver = this.gameObject;
        tPos.callWhenFinished = "positionFinish";

        tPos.enabled = true;
	}

	/// <summary>
	/// Brings the right root back from y 495 to y -3.6239622 in 0.1 s.
	/// </summary>
	private void RightPanelButtonDown(GameObject obj)
	{
        TweenPosition tPos = this.positionRightObj.GetComponent<TweenPosition>();

        if (null == tPos)
        {
            tPos = this.positionRightObj.AddComponent<TweenPosition>();
        }

        tPos.from = new Vector3(this.positionRightObj.transform.localPosition.x,
                                495,
                                this.positionRightObj.transform.localPosition.z);
        tPos.to = new Vector3(this.positionRightObj.transform.localPosition.x,
                              -3.6239622f,
                              this.positionRightObj.transform.localPosition.z);

        tPos.duration = 0.1f;
        tPos.eventReceiver = this.gameObject;
        tPos.callWhenFinished = "positionFinish";

        tPos.enabled = true;
	}
    #endregion
    #endregion

    #region 抽奖完成界面显示与隐藏控制

    /// <summary>
    /// Showing starts the reward animation chain. Hiding destroys every spawned reward clone,
    /// empties m_ObjList and hides the whole reward view.
    /// </summary>
    public void SetShowReward(bool bValue)
    {
        if (bValue)
        {
            PlayRewardBegin();
        }

        else
        {
            if (null != m_ObjList)
            {
                foreach (GameObject tempObj in m_ObjList)
                {
                    Destroy(tempObj);
                }

                m_ObjList.Clear();
            }

            InitAniAttributeReward();
        }
    }
    #endregion

    #region 抽奖完成界面服务器通知刷新界面显示处理

    #region 抽奖完成界面按钮再次购买事件

    /// <summary>
    /// Raises the again prize draw event.
    /// </summary>
    /// <param name="obj">Object.</param>
    private void OnClickAgainPrizeDraw(GameObject obj)
    {
        // Repeats the last purchase using the box type and buy type that the buy handlers stored
        // in mBuyProtocol. The called handler repeats its own data checks, so a missing entry or
        // template only logs.
        switch (PrizeDrawDataMgr.GetInstance().mBuyProtocol.BoxType)
        {
            case PrizeDrawDataMgr.eBoxType.eBoxType_Bronze:
                {
                    switch (PrizeDrawDataMgr.GetInstance().mBuyProtocol.BuyType)
                    {
                        case PrizeDrawDataMgr.eBuyType.eBuyType_One:
                            {
                                Instance.OnClickBronzeEventBuy1(null);
                                break;
                            }

                        case PrizeDrawDataMgr.eBuyType.eBuyType_Ten:
                            {
                                Instance.OnClickBronzeEventBuy10(null);
                                break;
                            }
                    }

                    break;
                }

            case PrizeDrawDataMgr.eBoxType.eBoxType_Glod:
                {
                    switch (PrizeDrawDataMgr.GetInstance().mBuyProtocol.BuyType)
                    {
                        case PrizeDrawDataMgr.eBuyType.eBuyType_One:
                            {
                                Instance.OnClickGoldEventBuy1(null);
                                break;
                            }

                        case PrizeDrawDataMgr.eBuyType.eBuyType_Ten:
                            {
                                Instance.OnClickGoldEventBuy10(null);
                                break;
                            }
                    }

                    break;
                }
        }

        // The reward view closes right after the request is sent. The next reward event opens it
        // again through ProcessBoxRewardMsgInfo_Event.
        SetShowReward(false);
    }
    #endregion

    #region 抽奖完成界面按钮确定按钮事件

    /// <summary>
    /// Raises the ok button event.
    /// </summary>
    /// <param name="obj">Object.</param>
    private void OnClickOKBtn(GameObject obj)
    {
        // Closes the reward view and destroys the spawned items; the box selection stays open.
        SetShowReward(false);
    }
    #endregion

    /// <summary>
    /// Processes the box reward message info_ event.
    /// </summary>
    /// <param name="msg">Message.</param>
    private void ProcessBoxRewardMsgInfo_Event(Message msg)
	{
        // Unlike the base info handler, this one does not check GetShow before starting the reward
        // animation.
        if (null == Instance)
        {
            return;

        }

        SetShowReward(true);
    }

    /// <summary>
    /// Refreshs the prize draw reward.
    /// </summary>
    private void RefreshPrizeDrawReward()
    {
        // Spawns one clone of m_ModelObj per reward under the grid, each starting at (-20, 130,
        // 0). It attaches fly-in tweens whose finish callbacks decide when the buttons appear.
        for (int iIndex = 0; iIndex < PrizeDrawDataMgr.GetInstance().mListBoxRewardMsgInfo.Count; iIndex++)
        {
            GameObject obj = Instantiate(m_ModelObj) as GameObject;

            obj.transform.parent = m_RewardItemGrid.transform;
            obj.transform.localScale = Vector3.one;
            obj.transform.localPosition = new Vector3(Vector3.zero.x - 20,
                                            Vector3.zero.y + 130,
                                            Vector3.zero.z);
            obj.gameObject.SetActive(true);

            // If iItemNums is a wider type than int, values outside the int range make
            // Convert.ToInt32 throw.
            obj.GetComponent<MyBagItem>().itemID = PrizeDrawDataMgr.GetInstance().mListBoxRewardMsgInfo[iIndex].iItmeId;
            obj.GetComponent<MyBagItem>().itemNum = Convert.ToInt32(PrizeDrawDataMgr.GetInstance().mListBoxRewardMsgInfo[iIndex].iItemNums);

            // Clicking a clone opens its item tip through OnClickGridItem.
            UIEventListener.Get(obj).onClick += OnClickGridItem;

            // A single reward drops straight down to (-20, -85, 0) in 0.5 s. When it ends,
            // FinishRewardAniTweenPos_One shows the buttons.
            if (1 >= PrizeDrawDataMgr.GetInstance().mListBoxRewardMsgInfo.Count)
            {
                #region 箱子物体移动
                TweenPosition tPos = obj.GetComponent<TweenPosition>();
                if (null == tPos)
                {
                    tPos = obj.AddComponent<TweenPosition>();
                }

                tPos.from = new Vector3(Vector3.zero.x - 20,
                                        Vector3.zero.y + 130,
                                        Vector3.zero.z);
                tPos.to = new Vector3(Vector3.zero.x - 20,
                                      Vector3.zero.y - 85,
                                      Vector3.zero.z);

                tPos.duration = 0.5f;
                tPos.eventReceiver = this.gameObject;
                tPos.callWhenFinished = "FinishRewardAniTweenPos_One";

                tPos.enabled = true;

                // Tilts the item to 90 degrees around z over 0.3 s. FinishRewardRotation destroys
                // the rotation component when it ends.
                TweenRotation tRot = obj.GetComponent<TweenRotation>();

                if (null == tRot)
                {
                    tRot = obj.AddComponent<TweenRotation>();
                }

                tRot.from = new Vector3(0, 0, 0);
                tRot.to = new Vector3(0, 0, 90);

                tRot.duration = 0.3f;
                tRot.eventReceiver = this.gameObject;
                tRot.callWhenFinished = "FinishRewardRotation";

                tRot.enabled = true;

                TweenRotation tRotBack = obj.GetComponent<TweenRotation>();

                if (null == tRot)
                {
                    tRotBack = obj.AddComponent<TweenRotation>();
                }

                tRotBack.from = new Vector3(0, 0, 90);
                tRotBack.to = new Vector3(0, 0, 0);

                tRotBack.duration = 0.3f;
                tRotBack.eventReceiver = this.gameObject;
                tRotBack.callWhenFinished = "FinishRewardRotation";

                tRotBack.enabled = true;
                #endregion
            }

            else
            {
                #region 箱子物体移动
                // Indices 5 and up fill a second row at y -125, with x = -(580 - i*85). Index 5
                // lands at -155 and index 9 at 185, lining up under the first row.
                if (5 <= iIndex)
                {
                    TweenPosition tPos = obj.GetComponent<TweenPosition>();
                    if (null == tPos)
                    {
                        tPos = obj.AddComponent<TweenPosition>();
                    }

                    tPos.from = new Vector3(Vector3.zero.x - 20,
                                            Vector3.zero.y + 130,
                                            Vector3.zero.z);
                    tPos.to = new Vector3(-(Vector3.zero.x + 580 - iIndex * 85),
                                          Vector3.zero.y - 125,
                                          Vector3.zero.z);

                    // Each item waits i*0.2 s before moving, so index 9 starts at 1.8 s and the
                    // last one finishes at 2.3 s.
                    tPos.delay = iIndex * 0.2f;
                    tPos.duration = 0.5f;
                    tPos.eventReceiver = this.gameObject;
                    tPos.callWhenFinished = "FinishRewardAniTweenPos_Ten";

                    tPos.enabled = true;

                    TweenRotation tRot = obj.GetComponent<TweenRotation>();

                    if (null == tRot)
                    {
                        tRot = obj.AddComponent<TweenRotation>();
                    }

                    tRot.from = new Vector3(0, 0, 0);
                    tRot.to = new Vector3(0, 0, 90);

                    tRot.delay = iIndex * 0.2f;
                    tRot.duration = 0.3f;
                    tRot.eventReceiver = this.gameObject;
                    tRot.callWhenFinished = "FinishRewardRotation";

                    tRot.enabled = true;

                    TweenRotation tRotBack = obj.GetComponent<TweenRotation>();

                    if (null == tRot)
                    {
                        tRotBack = obj.AddComponent<TweenRotation>();
                    }

                    tRotBack.from = new Vector3(0, 0, 90);
                    tRotBack.to = new Vector3(0, 0, 0);

                    tRotBack.delay = iIndex * 0.2f;
                    tRotBack.duration = 0.3f;
                    tRotBack.eventReceiver = this.gameObject;
                    tRotBack.callWhenFinished = "FinishRewardRotation";

                    tRotBack.enabled = true;
                }

                else
                {
                    TweenPosition tPos = obj.GetComponent<TweenPosition>();
                    if (null == tPos)
                    {
                        tPos = obj.AddComponent<TweenPosition>();
                    }

                    tPos.from = new Vector3(Vector3.zero.x - 20,
                                            Vector3.zero.y + 130,
                                            Vector3.zero.z);
                    // The first row sits at y -45, with x = -(155 - i*85). Index 0 lands at -155
                    // and index 4 at 185, 85 apart.
                    tPos.to = new Vector3(-(Vector3.zero.x + 155 - iIndex * 85),
                                          Vector3.zero.y - 45,
                                          Vector3.zero.z);

                    tPos.delay = iIndex * 0.2f;
                    tPos.duration = 0.5f;
                    tPos.eventReceiver = this.gameObject;
                    // Each finished item adds to m_iItemIndex, and the buttons appear after the
                    // tenth one.
                    tPos.callWhenFinished = "FinishRewardAniTweenPos_Ten";

                    tPos.enabled = true;

                    TweenRotation tRot = obj.GetComponent<TweenRotation>();

                    if (null == tRot)
                    {
                        tRot = obj.AddComponent<TweenRotation>();
                    }

                    tRot.from = new Vector3(0, 0, 0);
                    tRot.to = new Vector3(0, 0, 90);

                    tRot.delay = iIndex * 0.2f;
                    tRot.duration = 0.3f;
                    tRot.eventReceiver = this.gameObject;
                    tRot.callWhenFinished = "FinishRewardRotation";

                    tRot.enabled = true;

                    TweenRotation tRotBack = obj.GetComponent<TweenRotation>();

                    if (null == tRot)
                    {
                        tRotBack = obj.AddComponent<TweenRotation>();
                    }

                    tRotBack.from = new Vector3(0, 0, 90);
                    tRotBack.to = new Vector3(0, 0, 0);

                    tRotBack.delay = iIndex * 0.2f;
                    tRotBack.duration = 0.3f;
                    tRotBack.eventReceiver = this.gameObject;
                    tRotBack.callWhenFinished = "FinishRewardRotation";

                    tRotBack.enabled = true;
                }

                #endregion
            }

            // Keeping each clone in m_ObjList lets SetShowReward(false) destroy it later.
            m_ObjList.Add(obj);
        }
    }
    #endregion

    #region 点击抽奖完成界面gridItem

    private void OnClickGridItem(GameObject obj)
    {
        // Reads the item id from the clicked clone's MyBagItem and opens the shared item tip with
        // a single QueDing button type.
        int iItemID = obj.GetComponent<MyBagItem>().itemID;
        GameUITips.Instance.ShowTips(iItemID,
                         new System.Collections.Generic.List<StateData.TipsButtonType>(){StateData.TipsButtonType.QueDing});
    }
    #endregion

    #region 抽奖完成界面奖励动画和缓冲系列函数
    public void PlayRewardBegin()
    {
        // First step of the reward chain. It resets the box and background, pulses the box scale
        // from (185, 175) to (177, 167) over 1.2 s, and then ChangeRewardBoxSprite continues the
        // chain. Meanwhile the background spins from 0 to 180 degrees on a loop.
        ResetAniAttributeRewardReset();

        #region 显示动画
        TweenScale tScale = m_RewardAniBoxSprite.gameObject.GetComponent<TweenScale>();

        if (null == tScale)
        {
            tScale = m_RewardAniBoxSprite.gameObject.AddComponent<TweenScale>();
        }

        tScale.from = new Vector3(185, 175, 1);
        tScale.to = new Vector3(177, 167, 1);
        tScale.style = UITweener.Style.Once;

        tScale.duration = 1.2f;
        tScale.eventReceiver = this.gameObject;
        tScale.callWhenFinished = "ChangeRewardBoxSprite";

        tScale.enabled = true;

        TweenRotation tRot = m_RewardAniBGSprite.gameObject.GetComponent<TweenRotation>();

        if (null == tRot)
        {
            tRot = m_RewardAniBGSprite.gameObject.AddComponent<TweenRotation>();
        }

        tRot.from = new Vector3(0, 0, 0);
        tRot.to = new Vector3(0, 0, 180);
        // No finish callback is set, so this rotation tween stays on the background between draws
        // and is found and reused by the next PlayRewardBegin.
        tRot.style = UITweener.Style.Loop;

        tRot.enabled = true;
    }
        #endregion

    #region 抽奖完成按钮缓冲动画

    /// <summary>
    /// Last step of the chain. It shows both buttons and grows them from zero to full scale in 0.6
    /// s while they slide from near the centre to (-190.2, -155.69) and (190.2, -155.69).
    /// </summary>
    private void RewardBtnAni()
    {
		#region 显示动画

        //显示再次抽奖按钮
        m_AgainPrizeDrawBtn.gameObject.SetActive(true);

		//显示确定按钮
        m_OKBtn.gameObject.SetActive(true);

		#region 界面ExitPort和OKBack
        #region 界面ExitPort
        TweenScale tScale = m_AgainPrizeDrawBtn.gameObject.GetComponent<TweenScale>();

        if (null == tScale)
        {
            tScale = m_AgainPrizeDrawBtn.gameObject.AddComponent<TweenScale>();
        }

        tScale.from = Vector3.zero;
        tScale.to = Vector3.one;

        tScale.duration = 0.6f;
        tScale.eventReceiver = this.gameObject;
        tScale.callWhenFinished = "FinishRewardAniTweenScal";

        tScale.enabled = true;

        TweenPosition tPos = m_AgainPrizeDrawBtn.gameObject.GetComponent<TweenPosition>();

        if (null == tPos)
        {
            tPos = m_AgainPrizeDrawBtn.gameObject.AddComponent<TweenPosition>();
        }

        tPos.from = new Vector3(2.226537f, 43.05034f, 0);
        tPos.to = new Vector3(-190.2f, -155.69f, 0);

        tPos.duration = 0.4f;
        tPos.eventReceiver = this.gameObject;
        tPos.callWhenFinished = "FinishRewardAniTweenPos";

        tPos.enabled = true;

		#endregion

		#region 界面OKBack
        tScale = m_OKBtn.gameObject.GetComponent<TweenScale>();

    	if (null == tScale)
        {
        	tScale = m_OKBtn.gameObject.AddComponent<TweenScale>();
        }

		tScale.from = Vector3.zero;
		tScale.to = Vector3.one;

		tScale.duration = 0.6f;
		tScale.eventReceiver = this.gameObject;
        // Only the OK button's scale tween uses the _Button callback, so the guide step fires once
        // per reward sequence.
        tScale.callWhenFinished = "FinishRewardAniTweenScal_Button";

		tScale.enabled = true;

        tPos = m_OKBtn.gameObject.GetComponent<TweenPosition>();

        if (null == tPos)
        {
            tPos = m_OKBtn.gameObject.AddComponent<TweenPosition>();
        }

        tPos.from = new Vector3(2.226537f, 43.05034f, 0);
        tPos.to = new Vector3(190.2f, -155.69f, 0);

        tPos.duration = 0.4f;
        tPos.eventReceiver = this.gameObject;
        tPos.callWhenFinished = "FinishRewardAniTweenPos";

        tPos.enabled = true;
		#endregion
		#endregion
		#endregion
    }
	#endregion

    #region 中间箱子缓冲动画

    /// <summary>
    /// Called when the 1.2 s box pulse ends. It swaps the box sprite and shows the effect, then
    /// after 0.5 s lifts the box from y -28.63166 to 135.486 in 0.2 s. The callback of that lift
    /// spawns the reward items.
    /// </summary>
    private void ChangeRewardBoxSprite(TweenScale tScale)
    {
        Destroy(tScale);

        m_RewardAniBoxSprite.spriteName = "BaoXiang2";

        //界面下部Effect显示
        m_Effect.SetActive(true);

        #region 第一阶段
        TweenPosition tPos = m_RewardAniBoxSprite.gameObject.GetComponent<TweenPosition>();

        if (null == tPos)
        {
            tPos = m_RewardAniBoxSprite.gameObject.AddComponent<TweenPosition>();
        }

        tPos.from = new Vector3(0, -28.63166f, -5);
        tPos.to = new Vector3(0, 135.486f, -5);

        tPos.delay = 0.5f;
        tPos.duration = 0.2f;
        tPos.style = UITweener.Style.Once;

        tPos.eventReceiver = this.gameObject;
        tPos.callWhenFinished = "FinishRewardAniTweenPosNextAni";

        tPos.enabled = true;

        // The background rises with the box, using the same delay and duration, and ends at y
        // 133.7.
        tPos = m_RewardAniBGSprite.gameObject.GetComponent<TweenPosition>();

        if (null == tPos)
        {
            tPos = m_RewardAniBGSprite.gameObject.AddComponent<TweenPosition>();
        }

        tPos.from = new Vector3(0.5f, 0.5f, 0);
        tPos.to = new Vector3(0.5f, 133.7f, 0);

        tPos.delay = 0.5f;
        tPos.duration = 0.2f;
        tPos.style = UITweener.Style.Once;

        tPos.eventReceiver = this.gameObject;
        tPos.callWhenFinished = "FinishRewardAniTweenPos";

        tPos.enabled = true;

        // After 0.2 s the background shrinks from 230 to 220 over 1 s.
        // ResetAniAttributeRewardReset sets the scale back to 230 before the next draw.
        TweenScale tScal = m_RewardAniBGSprite.gameObject.GetComponent<TweenScale>();

        if (null == tScal)
        {
            tScal = m_RewardAniBGSprite.gameObject.AddComponent<TweenScale>();
        }

        tScal.from = new Vector3(230,230,1);
        tScal.to = new Vector3(220,220,1);

        tScal.delay = 0.2f;
        tScal.duration = 1f;
        tScal.style = UITweener.Style.Once;

        tScal.eventReceiver = this.gameObject;
        tScal.callWhenFinished = "FinishRewardAniTweenScal";

        tScal.enabled = true;
        #endregion
    }
    #endregion

    #region 中间箱子缓冲动画完成回调系列函数

	private void FinishRewardAniTweenPos(TweenPosition tPos)
	{
        // Each Finish callback destroys the tween that has just ended, so that later GetComponent
        // calls add fresh tweens.
        GameObject.Destroy(tPos);
    }

    private void FinishRewardAniTweenScal(TweenScale tScal)
    {
        GameObject.Destroy(tScal);
    }

    private void FinishRewardAniTweenScal_Button(TweenScale tScal)
	{
        GameObject.Destroy(tScal);

        #region 引导触发
        // Needs GuidePanel.Instance to be set when the OK button's scale tween ends, because
        // TriggerStep is called on it directly.
        GuidePanel.Instance.TriggerStep();
        #endregion
    }

    private void FinishRewardAniTweenPosNextAni(TweenPosition tPoS)
    {
        // Item spawning waits until the box lift has finished, because RefreshPrizeDrawReward is
        // started only from this callback.
        GameObject.Destroy(tPoS);

        #region 物品显示
        RefreshPrizeDrawReward();
        #endregion
	}

	private void FinishRewardRotation(TweenRotation tRot)
	{
        GameObject.Destroy(tRot);
    }

    private void FinishTweenAlpha(TweenAlpha tAlp)
    {
        GameObject.Destroy(tAlp);
    }

    private void FinishRewardAniTweenPos_One(TweenPosition tPos)
    {
        // Single-item path: the one fly-in has ended, so the buttons can come in now.
        Destroy(tPos);

        #region 显示再次购买和确定按钮
        RewardBtnAni();
        #endregion
    }

    private void FinishRewardAniTweenPos_Ten(TweenPosition tPos)
    {
        // Multi-item path: counts finished fly-ins, shows the buttons at the tenth, and resets the
        // counter to 0 for the next draw.
        Destroy(tPos);

        ++m_iItemIndex;

        if (m_iItemIndex == 10)
        {
            #region 显示再次购买和确定按钮
            RewardBtnAni();

            #endregion

            m_iItemIndex = 0;
        }
    }
    #endregion

    #region 奖励动画恢复默认系列函数班

    /// <summary>
    /// Puts the box and background back to where the previous run's tweens moved them from, and
    /// shows the reward root, box, background and grid. The buttons and the effect stay hidden
    /// until later steps turn them on.
    /// </summary>
    private void ResetAniAttributeRewardReset()
    {
        //中间箱子贴图位置
        m_RewardAniBoxSprite.gameObject.transform.localPosition = new Vector3(0, -28.63166f, -5);

        //背景贴图
        m_RewardAniBGSprite.gameObject.transform.localPosition = new Vector3(0.5000001f, -27.21208f, 0);
        m_RewardAniBGSprite.gameObject.transform.localScale = new Vector3(230, 230, 1);



        //界面Obj
        m_RewardObj.gameObject.SetActive(true);

        //中间箱子贴图
        m_RewardAniBoxSprite.gameObject.SetActive(true);
        m_RewardAniBoxSprite.spriteName = "BaoXiang";

        //背景贴图
        m_RewardAniBGSprite.gameObject.SetActive(true);

        //物品显示列表对象
        m_RewardItemGrid.gameObject.SetActive(true);
    }

    #endregion

    #region 初始化奖励动画内容系列函数班

    /// <summary>
    /// Hides every part of the reward view. It is called from Start, from every SetShow, and from
    /// SetShowReward(false), so the box selection is what remains visible after any of these.
    /// </summary>
    private void InitAniAttributeReward()
    {
        m_RewardObj.SetActive(false);

        m_RewardAniBoxSprite.gameObject.SetActive(false);
        m_RewardAniBGSprite.gameObject.SetActive(false);

        m_AgainPrizeDrawBtn.gameObject.SetActive(false);
        m_OKBtn.gameObject.SetActive(false);

        m_RewardItemGrid.gameObject.SetActive(false);

        m_Effect.gameObject.SetActive(false);
    }
	#endregion
	#endregion

	#endregion
}
