/*
 * Shows a dialog offering up to three ways to pay for opening a grid slot: an item, gold or money,
 * each row shown only when its level field in the slot's config is nonzero. ShowChoosePayBox fills
 * the rows and stores the caller's handler. ButtonChoosePayYes checks the balance for the checked
 * option, sends the open request and reports the chosen pay code, while ButtonChoosePayNo reports
 * a refusal. Both close paths call the handler at most once, drop the dialog from
 * GameUIMessageBox.objList, hide the shared message layer when that list empties, and destroy the
 * dialog.
 */
using UnityEngine;

public class GameUIChoosePayBox : MonoBehaviour {
  [HideInInspector]
  public object data;
  private StateData.OpenGridType type = StateData.OpenGridType.Pet;
  public UIGrid grid;
  private int id;
  public delegate void MsgBoxResultHandler(GameUIChoosePayBox box, bool bYes);

  public GameObject oneRoot;
  public UILabel oneLabel;
  public MyBagItem oneItem;
  public UILabel onePay;
  public UICheckbox oneBox;
  private int oneItemNum;
  private int oneBagNum;

  public GameObject twoRoot;
  public UILabel twoPay;
  public UICheckbox twoBox;
  private int twoGold;

  public GameObject threeRoot;
  public UILabel threePay;
  public UICheckbox threeBox;
  private int threeMoney;

  public void ShowChoosePayBox(StateData.OpenGridType type, int id, MsgBoxResultHandler handler) {
    this.id = id;
    this.type = type;
    XmlData.s_petGridOpen_Basic basic = LBTool.GetOpenGrid(type);
    // isset makes the first available option start selected, checked in the order item, gold,
    // money, and clears the later ones.
    bool isset = false;
    if (basic.level_three != 0) {
      if (!isset) {
        oneBox.Set(true);
      }
      else {
        oneBox.Set(false);
      }
      isset = true;

      oneRoot.SetActive(true);
      oneLabel.text = "消耗道具" + UIData.ColorToString(UIDataShare.GetQualityColor(XmlData.itemTemplate[basic.item_three].quality)) + LBTool.GetLanguage(XmlData.itemTemplate[basic.item_three].name);
      oneItem.itemID = basic.item_three;
      oneItemNum = basic.itemNum_three;
      oneBagNum = LBTool.GetBagGoodsNum(basic.item_three);
      // Reads as need/have in NGUI color tags, green when the bag holds enough; for example, need
      // 5 and have 3 gives "[FF0000]5[-]/3".
      onePay.text = (oneBagNum >= basic.itemNum_three ? "[00FF00]" : "[FF0000]") + basic.itemNum_three + "[-]/" + oneBagNum;
    }
    else {
      oneRoot.SetActive(false);
    }
    if (basic.level_one != 0) {
      if (!isset) {
        twoBox.Set(true);
      }
      else {
        twoBox.Set(false);
      }
      isset = true;

      twoGold = basic.gold_one;
      // Unlike the item row, this reads have/need: owning 1200 gold against a cost of 500 shows
      // "[00FF00]1200[-]/500" when IsGoldEnough agrees.
      twoPay.text = (LBTool.IsGoldEnough(basic.gold_one) ? "[00FF00]" : "[FF0000]") + LBTool.GetAllGold() + "[-]/" + basic.gold_one;
    }
    else {
      twoRoot.SetActive(false);
    }
    if (basic.level_two != 0) {
      if (!isset) {
        threeBox.Set(true);
      }
      else {
        threeBox.Set(false);
      }
      isset = true;

      threeMoney = basic.money_two;
      threePay.text = (LBTool.IsMoneyEnough(basic.money_two) ? "[00FF00]" : "[FF0000]") + LBTool.GetAllMoney() + "[-]/" + basic.money_two;
      threeBox.Set(false);
    }
    else {
      threeRoot.SetActive(false);
    }
    // With no option configured, the gold row is shown at zero cost and preselected so the dialog
    // still offers a choice.
    if (!isset) {
      oneRoot.SetActive(false);
      threeRoot.SetActive(false);
      twoRoot.SetActive(true);
      twoPay.text = "[00FF00]" + LBTool.GetAllGold() + "[-]/0";
      twoBox.Set(true);
    }
    grid.repositionNow = true;
    onMsgBoxEvent = handler;
  }

  public void ButtonChoosePayYes() {
    // Pay codes sent to the server are 3 for the item, 1 for gold and 2 for money; 0 means nothing
    // is checked, and the dialog then stays open with a prompt.
    int payType = 0;
    if (oneBox.isChecked) {
      if (oneBagNum < oneItemNum) {
        LBTool.ShowHeadInfo(LBTool.GetLanguage(-801903), false);
        return;
      }
      payType = 3;
    }
    else if (twoBox.isChecked) {
      if (!LBTool.IsGoldEnough(twoGold)) {
        LBTool.ShowHeadInfo(LBTool.GetLanguage(-801012), false);
        return;
      }
      payType = 1;
    }
    else if (threeBox.isChecked) {
      if (!LBTool.IsMoneyEnough(threeMoney)) {
        LBTool.ShowHeadInfo(LBTool.GetLanguage(-801700), false);
        return;
      }
      payType = 2;
    }
    if (payType != 0) {
      // PetTrain opens send no request here; the handler still receives the pay code through data.
      if (type != StateData.OpenGridType.PetTrain) {
        NetWorkManager.Send_Open_Grid(type, (byte)payType, id);
      }
    }
    else {
      LBTool.ShowHeadInfo("请选择支付方式", false);
      return;
    }
    data = payType;
    if (onMsgBoxEvent != null) {
      onMsgBoxEvent(this, true);
      onMsgBoxEvent = null;
    }

    GameUIMessageBox.objList.Remove(gameObject);
    if (GameUIMessageBox.objList.Count <= 0)
      GameUIMessageBox.Instance.SetShow(false);

    GameObject.Destroy(this.gameObject);
  }

  public void ButtonChoosePayNo() {
    if (onMsgBoxEvent != null) {
      onMsgBoxEvent(this, false);
      onMsgBoxEvent = null;
    }
    GameUIMessageBox.objList.Remove(gameObject);

    if (GameUIMessageBox.objList.Count <= 0)
      GameUIMessageBox.Instance.SetShow(false);

    GameObject.Destroy(this.gameObject);
  }

  private event MsgBoxResultHandler onMsgBoxEvent;
}
