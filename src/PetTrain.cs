/*
 * Displays and operates one pet training slot, identified by index, whose state comes from
 * NetData.player.trainList. Init redraws every widget from that entry: a missing or locked slot
 * shows the unlock panel, an Exist slot shows its pet, and an Empty slot either prompts for a pet
 * or, when focused, previews GameUIPetPanel.Instance.targetData. The RefreshTime event counts the
 * slot's Time down and frees the slot at zero. Button handlers check locally, then send training,
 * speed-up or slot-opening requests with index + 1. DH_Finish reads the pay box saved by
 * ButtonOpen, so it must run after ButtonOpen.
 */
using System;
using UnityEngine;

public class PetTrain : MonoBehaviour
{
    public UILabel name;
    public DH_PetUnLock petLock;

    public GameObject avata;

    public GameObject rootUpTrain;
    public UILabel lv;
    public UISlider expSlider;
    public UILabel expLabel;

    public GameObject rootUpMsg;
    public UILabel msg;

    public GameObject focus;

    public GameObject rootDownTrain;
    /// <summary>
    /// Index 0 selects the base cost, gold check and base exp; otherwise the sth cost, money check
    /// and sth exp are used.
    /// </summary>
    public UICheckbox[] TrainChoose;
    public UILabel time;
    public UILabel money;
    public UISprite moneySprite;
    public UILabel exp;
    public ImageButton buttonTrain;
    public ImageButton buttonSpeed;

    public GameObject rootDownLock;
    public UILabel lockMoney;
    public UISprite lockMoneySprite;

    /// <summary>
    /// Pay box kept from ButtonOpen until DH_Finish reads its data and clears it.
    /// </summary>
    private GameUIChoosePayBox box;

    void Awake()
    {
        // Paired with the removals in OnDestroy, so a destroyed slot stops receiving these events.
        UIManager.AddEvent(UIManager.UIEvent.RefreshTime, RefreshTime);
        UIManager.AddEvent(UIManager.UIEvent.ModRefresh, RefreshMoedel);
    }

    void OnDestroy()
    {
        UIManager.RemoveEvent(UIManager.UIEvent.RefreshTime, RefreshTime);
        UIManager.RemoveEvent(UIManager.UIEvent.ModRefresh, RefreshMoedel);
    }

    /// <summary>
    /// Zero-based slot number; it is shown and sent to the server as index + 1.
    /// </summary>
    public int index;

    /// <summary>
    /// Compared with the slot's Time, which is in milliseconds: 1800000 / 60000 = 30 minutes. At or
    /// above it, training is disabled and the time label is coloured red.
    /// </summary>
    public static long FULLTIME = 1800000;

    /// <summary>
    /// Redraws the whole slot from trainList and the chosen training mode; each branch sets every
    /// widget so nothing from an earlier state is left behind.
    /// </summary>
    public void Init()
    {
        // If neither mode is chosen, the first one is checked. ButtonPT(true) then calls Init
        // again, and that inner call runs fully because a mode is now checked, so this outer call
        // finishes with a second redraw.
        if (TrainChoose[0].isChecked == false && TrainChoose[1].isChecked == false)
        {
            TrainChoose[0].isChecked = true;

            ButtonPT(true);
        }

        RefreshTimeLabel();

        //已开启训练栏.
        if (NetData.player.trainList.ContainsKey(index))
        {
            StateData.pTrainInfo pti = NetData.player.trainList[index];

            // Speed-up is offered whenever an opened slot still has time left, whatever its state.
            if (pti.Time > 0)
            {
                buttonSpeed.isEnabled = true;
            }
            else
            {
                buttonSpeed.isEnabled = false;
            }

            //该栏位有宠物.
            if (pti.state == StateData.TrainState.Exist)
            {
                int itemid = pti.petID;

                // A pet id missing from NetData.MD falls through to the blank display below.
                if (NetData.MD.ContainsKey(itemid))
                {
                    MonsterData data = NetData.MD[itemid];
                    XmlData.s_petQuaTemplate q = XmlData.petQuaTemplate[(int)data.qualityID];

                    name.text = UIData.ColorToString(UIDataShare.GetQualityColor(q.quality)) + data.name;
                    petLock.Init(false);

                    // Loads the pet model under avata and turns it 135 degrees around the vertical
                    // axis for display.
                    InstanceManager.InstanceTemp(data.rid, StateData.gameType.MONSTER, avata.transform, string.Empty);
                    avata.transform.localEulerAngles = new Vector3(0, 135, 0);
                    avata.gameObject.SetActive(true);


                    rootUpTrain.SetActive(true);
                    lv.text = data.level.ToString();


                    rootUpMsg.SetActive(false);
                    msg.text = string.Empty;


                    rootDownTrain.SetActive(true);
                    rootDownLock.SetActive(false);

                    // Training costs are keyed by pet level, so the pet's level must have an
                    // entry.
                    XmlData.s_petTrain pt = XmlData.petTrain[(int)data.level];

                    if (TrainChoose[0].isChecked)
                    {
                        // The price is coloured green when affordable and red otherwise.
                        money.text = (LBTool.IsGoldEnough(pt.baseCostValue) ? "[00FF00]" : "[FF0000]") + pt.baseCostValue.ToString();
                        moneySprite.spriteName = LBTool.GetMoneyTypeIcon((StateData.MoneyType)pt.baseCostType);
                        moneySprite.MakePixelPerfect();
                        exp.text = pt.baseExp.ToString();
                    }
                    else
                    {
                        money.text = (LBTool.IsMoneyEnough(pt.sthCostValue) ? "[00FF00]" : "[FF0000]") + pt.sthCostValue.ToString();
                        moneySprite.spriteName = LBTool.GetMoneyTypeIcon((StateData.MoneyType)pt.sthCostType);
                        moneySprite.MakePixelPerfect();
                        exp.text = pt.sthExp.ToString();
                    }

                    //如果已满级泽显示比例为0
                    if (data.level - 1 < XmlData.petExp.Count)
                    {
                        // petExp is indexed by level minus one, so a level 3 pet reads petExp[2].
                        expSlider.sliderValue = data.exp / XmlData.petExp[data.level - 1];
                        expLabel.text = data.exp + "/" + XmlData.petExp[data.level - 1] ;

                        //如果这个宠物未休息 则不能训练
                        if (pti.Time < FULLTIME)
                        {
                            // Training is allowed while Time is below FULLTIME; for example,
                            // 600000 is below 1800000, so the button is enabled.
                            buttonTrain.isEnabled = true;
                        }
                        else
                        {
                            buttonTrain.isEnabled = false;
                        }
                    }
                    else
                    {
                        expSlider.sliderValue = 0;
                        expLabel.text = "已满级";
                        buttonTrain.isEnabled = false;
                    }
                }
                else
                {
                    //名字为空
                    name.text = string.Empty;
                    petLock.Init(false);

                    //屏蔽模型
                    avata.gameObject.SetActive(false);

                    rootUpTrain.SetActive(true);
                    //屏蔽经验条
                    lv.text = string.Empty;

                    rootUpMsg.SetActive(false);
                    //屏蔽信息
                    msg.text = string.Empty;

                    rootDownTrain.SetActive(true);
                    rootDownLock.SetActive(false);

                    //训练消费
                    XmlData.s_petTrain pt = XmlData.petTrain[1];

                    // Without a pet to price, only the currency icon is shown, taken from the
                    // level 1 entry; price and exp stay blank.
                    if (TrainChoose[0].isChecked)
                    {
                        money.text = string.Empty;
                        moneySprite.spriteName = LBTool.GetMoneyTypeIcon((StateData.MoneyType)pt.baseCostType);
                        moneySprite.MakePixelPerfect();
                        exp.text = string.Empty;
                    }
                    else
                    {
                        money.text = string.Empty;
                        moneySprite.spriteName = LBTool.GetMoneyTypeIcon((StateData.MoneyType)pt.sthCostType);
                        moneySprite.MakePixelPerfect();
                        exp.text = string.Empty;
                    }

                    expSlider.sliderValue = 0;
                    expLabel.text = string.Empty;
                    buttonTrain.isEnabled = false;
                }
            }
            //该栏未可放入.
            else if (pti.state == StateData.TrainState.Empty)
            {
                //未选中
                if (focus.activeSelf == false)
                {
                    // The label uses index + 1, so slot 0 reads as slot 1.
                    name.text = "训练栏位" + (index + 1);
                    petLock.Init(false);

                    //屏蔽模型
                    avata.gameObject.SetActive(false);

                    //屏蔽经验条
                    rootUpTrain.SetActive(false);
                    lv.text = string.Empty;

                    //显示信息
                    rootUpMsg.SetActive(true);
                    msg.text = "请放入宠物";

                    rootDownTrain.SetActive(true);
                    rootDownLock.SetActive(false);

                    //训练消费
                    XmlData.s_petTrain pt = XmlData.petTrain[1];

                    if (TrainChoose[0].isChecked)
                    {
                        money.text = string.Empty;
                        moneySprite.spriteName = LBTool.GetMoneyTypeIcon((StateData.MoneyType)pt.baseCostType);
                        moneySprite.MakePixelPerfect();
                        exp.text = string.Empty;
                    }
                    else
                    {
                        money.text = string.Empty;
                        moneySprite.spriteName = LBTool.GetMoneyTypeIcon((StateData.MoneyType)pt.sthCostType);
                        moneySprite.MakePixelPerfect();
                        exp.text = string.Empty;
                    }

                    expSlider.sliderValue = 0;
                    expLabel.text = string.Empty;
                    buttonTrain.isEnabled = false;
                }
                //选中
                else
                {
                    // A focused empty slot previews whichever pet the pet panel has selected, so
                    // targetData must be set before focus is given.
                    MonsterData data = GameUIPetPanel.Instance.targetData;
                    XmlData.s_petQuaTemplate q = XmlData.petQuaTemplate[(int)data.qualityID];

                    name.text = UIData.ColorToString(UIDataShare.GetQualityColor(q.quality)) + data.name;
                    petLock.Init(false);

                    InstanceManager.InstanceTemp(data.rid, StateData.gameType.MONSTER, avata.transform, string.Empty);
                    avata.transform.localEulerAngles = new Vector3(0, 135, 0);
                    avata.gameObject.SetActive(true);


                    rootUpTrain.SetActive(true);
                    lv.text = data.level.ToString();


                    rootUpMsg.SetActive(false);
                    msg.text = string.Empty;


                    rootDownTrain.SetActive(true);
                    rootDownLock.SetActive(false);

                    XmlData.s_petTrain pt = XmlData.petTrain[(int)data.level];

                    if (TrainChoose[0].isChecked)
                    {
                        money.text = (LBTool.IsGoldEnough(pt.baseCostValue) ? "[00FF00]" : "[FF0000]") + pt.baseCostValue.ToString();
                        moneySprite.spriteName = LBTool.GetMoneyTypeIcon((StateData.MoneyType)pt.baseCostType);
                        moneySprite.MakePixelPerfect();
                        exp.text = pt.baseExp.ToString();
                    }
                    else
                    {
                        money.text = (LBTool.IsMoneyEnough(pt.sthCostValue) ? "[00FF00]" : "[FF0000]") + pt.sthCostValue.ToString();
                        moneySprite.spriteName = LBTool.GetMoneyTypeIcon((StateData.MoneyType)pt.sthCostType);
                        moneySprite.MakePixelPerfect();
                        exp.text = pt.sthExp.ToString();
                    }

                    //如果已满级泽显示比例为0
                    if (data.level - 1 < XmlData.petExp.Count)
                    {
                        expSlider.sliderValue = data.exp / XmlData.petExp[data.level - 1];
                        expLabel.text = data.exp + "/" + XmlData.petExp[data.level - 1];

                        //如果这个宠物未休息 则不能训练
                        if (pti.Time < FULLTIME)
                        {
                            // Same rule as the Exist branch; Time also keeps counting for an empty
                            // slot.
                            buttonTrain.isEnabled = true;
                        }
                        else
                        {
                            buttonTrain.isEnabled = false;
                        }
                    }
                    else
                    {
                        expSlider.sliderValue = 0;
                        expLabel.text = "已满级";
                        buttonTrain.isEnabled = false;
                    }
                }
            }
            else if (pti.state == StateData.TrainState.Lock)
            {
                // Looks like an unopened slot, but buttonSpeed keeps the value set from Time
                // above.
                name.text = "训练栏位" + (index + 1);
                petLock.Init(true);

                //屏蔽模型
                avata.gameObject.SetActive(false);

                //屏蔽经验条
                rootUpTrain.SetActive(false);
                lv.text = string.Empty;

                //显示信息
                rootUpMsg.SetActive(true);
                msg.text = "训练栏未解锁";

                rootDownTrain.SetActive(false);
                rootDownLock.SetActive(true);

                //开启训练栏消费
                XmlData.s_petTrain pt = XmlData.petTrain[1];

                if (TrainChoose[0].isChecked)
                {
                    money.text = string.Empty;
                    moneySprite.spriteName = LBTool.GetMoneyTypeIcon((StateData.MoneyType)pt.baseCostType);
                    moneySprite.MakePixelPerfect();
                    exp.text = string.Empty;
                }
                else
                {
                    money.text = string.Empty;
                    moneySprite.spriteName = LBTool.GetMoneyTypeIcon((StateData.MoneyType)pt.sthCostType);
                    moneySprite.MakePixelPerfect();
                    exp.text = string.Empty;
                }

                expSlider.sliderValue = 0;
                expLabel.text = string.Empty;
                buttonTrain.isEnabled = false;
            }
        }
        //未开启训练栏.
        else
        {
            // Slots absent from trainList are unopened, so they show the unlock panel and disable
            // both buttons.
            name.text = "训练栏位" + (index + 1);
            petLock.Init(true);

            //屏蔽模型
            avata.gameObject.SetActive(false);

            //屏蔽经验条
            rootUpTrain.SetActive(false);
            lv.text = string.Empty;

            //显示信息
            rootUpMsg.SetActive(true);
            msg.text = "训练栏未解锁";

            rootDownTrain.SetActive(false);
            rootDownLock.SetActive(true);

            //开启训练栏消费
            XmlData.s_petTrain pt = XmlData.petTrain[1];

            if (TrainChoose[0].isChecked)
            {
                money.text = string.Empty;
                moneySprite.spriteName = LBTool.GetMoneyTypeIcon((StateData.MoneyType)pt.baseCostType);
                moneySprite.MakePixelPerfect();
                exp.text = string.Empty;
            }
            else
            {
                money.text = string.Empty;
                moneySprite.spriteName = LBTool.GetMoneyTypeIcon((StateData.MoneyType)pt.sthCostType);
                moneySprite.MakePixelPerfect();
                exp.text = string.Empty;
            }

            expSlider.sliderValue = 0;
            expLabel.text = string.Empty;
            buttonTrain.isEnabled = false;
            buttonSpeed.isEnabled = false;
        }
    }

    /// <summary>
    /// Updates only the countdown text: red at or above FULLTIME, green below it; a slot that is
    /// not open shows a formatted 0. The label is optional, so null is checked.
    /// </summary>
    public void RefreshTimeLabel()
    {
        //已开启训练栏.
        if (NetData.player.trainList.ContainsKey(index))
        {
            StateData.pTrainInfo pti = NetData.player.trainList[index];

            if (time != null)
            {
                time.text = ((pti.Time >= PetTrain.FULLTIME) ? "[FF0000]" : "[00FF00]") + LBTool.FormatTime(pti.Time);
            }
        }
        else
        {
            if (time != null)
            {
                time.text = LBTool.FormatTime(0);
            }
        }
    }

    /// <summary>
    /// Counts the slot's Time down by 1000 per event; at zero it frees a slot that holds a pet and
    /// posts Pet_RefreshPetTrainList.
    /// </summary>
    public void RefreshTime(Message msg)
    {
        //已开启训练栏.
        if (NetData.player.trainList.ContainsKey(index))
        {
            StateData.pTrainInfo pti = NetData.player.trainList[index];

            pti.Time -= 1000;

            // The value is clamped, so repeated ticks keep an idle slot at 0 instead of going
            // negative.
            if (pti.Time <= 0)
            {
                pti.Time = 0;

                if (pti.state == StateData.TrainState.Exist)
                {
                    pti.petID = 0;
                    // Only an Exist slot is emptied; Empty and Lock slots keep their state.
                    pti.state = StateData.TrainState.Empty;
                    UIManager.AddMessage(UIManager.UIEvent.Pet_RefreshPetTrainList, 0, 0);
                }
            }

            // The changed entry is stored back into trainList so later reads see the new Time and
            // state.
            NetData.player.trainList[index] = pti;
        }

        // The label is redrawn only while both the pet panel and the training view are shown,
        // though the countdown runs either way.
        if (GameUIPetPanel.Instance.GetShow() && GameUIPet_Train.Instance.GetShow())
        {
            RefreshTimeLabel();
        }
    }

    /// <summary>
    /// Asks GameUIPet_Train to close focus before marking this slot, then redraws so an empty slot
    /// previews the selected pet.
    /// </summary>
    public void ButtonChoose()
    {
        GameUIPet_Train.Instance.CloseFocus();

        focus.SetActive(true);

        Init();
    }

    //打开训练栏.
    public void ButtonOpen()
    {
        // Opens a pay box for a PetTrain grid using the selected pet's id and keeps the box,
        // because DH_Finish later reads its data.
        box = GameUIMessageBox.Instance.ShowChoosePayBox(StateData.OpenGridType.PetTrain
            , GameUIPetPanel.Instance.targetData.id
            , OpenResule);
    }

    void OpenResule(GameUIChoosePayBox box, bool bYes)
    {
        if (bYes == true)
        {
            // On confirmation only the unlock animation starts here; the open request is sent in
            // DH_Finish.
            petLock.Play();
        }
    }

    public void DH_Finish()
    {
        // box.data must hold a boxed int, because it is cast back and sent as a byte.
        int open = (int)box.data;

        box = null;
        NetWorkManager.Send_Open_Grid(StateData.OpenGridType.PetTrain, (byte)open, GameUIPetPanel.Instance.targetData.id);
    }

    //训练.
    public void ButtonTrain()
    {
        // Picks the pet to train: the slot's own pet when it holds one, or the panel's selected
        // pet for an empty slot; a missing or locked slot leaves data null.
        MonsterData data = null;
        if (NetData.player.trainList.ContainsKey(index))
        {
            StateData.pTrainInfo pti = NetData.player.trainList[index];

            if (pti.state == StateData.TrainState.Exist)
            {
                data = LBTool.GetPetData(pti.petID);
            }
            else if (pti.state == StateData.TrainState.Empty)
            {
                data = GameUIPetPanel.Instance.targetData;
            }
        }

        if (data == null)
        {
            LBTool.ShowHeadInfo("宠物不存在", false);
            return;
        }

        // A pet may train only while its level is strictly below the player's level.
        if (data.level >= NetData.player.level)
        {
            LBTool.ShowHeadInfo("宠物等级不能超过人物等级", false);
            return;
        }


        XmlData.s_petTrain pt = XmlData.petTrain[(int)data.level];

        if (TrainChoose[0].isChecked)
        {
            if (LBTool.IsGoldEnough(pt.baseCostValue) == false)
            {
                LBTool.ShowHeadInfo(LBTool.GetLanguage(-801012), false);
                return;
            }
        }
        else
        {
            if (LBTool.IsMoneyEnough(pt.sthCostValue) == false)
            {
                LBTool.ShowHeadInfo(LBTool.GetLanguage(-801700), false);
                return;
            }
        }
        // Sends the pet id, the one-based slot number and whether the base mode is selected.
        NetWorkManager.Send_Pet_Train(data.id, (byte)(index + 1), TrainChoose[0].isChecked);
    }

    //加速.
    public void ButtonSpeed()
    {
        //计算钻石.
        long time = 0;
        //余数不为空表示有分钟出现,向上取整.
        if (NetData.player.trainList[index].Time % 60000 != 0)
        {
            // Rounds up to whole minutes: a Time of 90000 leaves 30000 over, so the cost is (90000
            // + 60000) / 60000 = 2; 120000 divides evenly and also gives 2.
            time = (NetData.player.trainList[index].Time + 60000) / 60000;
        }
        else
        {
            time = NetData.player.trainList[index].Time  / 60000;
        }

        //询问是否确认.
        GameUIYesNoBox box = 
        GameUIMessageBox.Instance.ShowYesNoBox(
            string.Format("清除冷却时间,需要消耗[00FF00]{0}钻石[-]。\n是否确定清除？", time),
            IfClearTime);

        // Saves the slot and cost with the box, so IfClearTime uses the values shown in the
        // prompt.
        box.data = new object[] { index, time };
    }
    private void IfClearTime(GameUIYesNoBox box, bool bYes)
    {
        if (bYes)
        {
            object[] arr = (object[])box.data;
            int aindex = (int)arr[0];
            // The cost was boxed as a long, so it is unboxed as long before the int cast below.
            long atime = (long)arr[1];
            //钻石足够.
            if (LBTool.IsMoneyEnough((int)atime))
            {
                // Sends the one-based slot number; the diamond cost is checked only on this side.
                NetWorkManager.Send_Pet_TrainQuick((byte)(aindex + 1));
            }
            else
            {
                LBTool.ShowHeadInfo(LBTool.GetLanguage(-801700), false);
            }
        }
    }

    /// <summary>
    /// The mode checkboxes redraw when they turn on, so cost and exp follow the new mode; off
    /// events are ignored.
    /// </summary>
    public void ButtonPT(bool value)
    {
        if (value)
        {
            Init();
        }
    }

    public void ButtonQX(bool value)
    {
        if (value)
        {
            Init();
        }
    }



    //刷新模型
    void RefreshMoedel(Message msg)
    {
        // Reloads the slot's model when a model-refresh message matches the pet shown here: arg1
        // must equal that pet's rid, and arg2 must be MODRefresh.PetModel.
        if (GameUIPetPanel.Instance == null)
        {
            return;
        }

        if (GameUIPetPanel.Instance.GetShow() == false || GameUIPet_Train.Instance.GetShow() == false)
        {
            return;
        }


        // An rid of 0 never matches in the Exist branch, so it causes no reload there.
        int rid =  msg.arg1;
        int Level =  msg.arg2;

        //已开启训练栏.
        if (NetData.player.trainList.ContainsKey(index))
        {
            StateData.pTrainInfo pti = NetData.player.trainList[index];

            if (pti.state == StateData.TrainState.Exist)
            {
                int itemid = pti.petID;
                if (NetData.MD.ContainsKey(itemid) && rid != 0)
                {
                    MonsterData data = NetData.MD[itemid];
                    if (data.rid == rid && (StateData.MODRefresh)Level == StateData.MODRefresh.PetModel)
                    {
                        InstanceManager.InstanceTemp(rid, StateData.gameType.MONSTER, avata.transform, string.Empty);
                        avata.transform.localEulerAngles = new Vector3(0, 135, 0);
                        avata.gameObject.SetActive(true);
                    }
                }
            }
            else if (pti.state == StateData.TrainState.Empty && focus.activeSelf == true)
            {
                MonsterData data = GameUIPetPanel.Instance.targetData;
                if(data.rid == rid && (StateData.MODRefresh)Level == StateData.MODRefresh.PetModel)
                {
                    InstanceManager.InstanceTemp(rid, StateData.gameType.MONSTER, avata.transform, string.Empty);
                    avata.transform.localEulerAngles = new Vector3(0, 135, 0);
                    avata.gameObject.SetActive(true);
                }
            }
        }
    }
}
