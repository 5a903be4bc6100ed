/*
 * Routes a UI button click to the dialog component that owns the button. The style picks both
 * which box component is fetched from obj and which of its handlers runs, so the style set in the
 * inspector and the object assigned to obj must match: a style whose component is absent from obj
 * gets null from GetComponent and the call throws.
 */
using UnityEngine;

public class ButtonMessageBox : MonoBehaviour {
  public enum STYLE {
    Exit,           //退出按钮
    InputOK,        //输入对话框确定按钮
    OKOK,           //确定对话框确定按钮
    YesNoYes,       //是否对话框是按钮
    YesNoNo,        //是否对话框否按钮

    QuickYes,
    QuickNo,
    QuickAdd,
    QuickJian,
    InputCanel,
    ChoosePayYes,
    ChoosePayNo,
    WaitAskYes,
    WaitAskNo,
  }

  /// <summary>
  /// Defaults to Exit, which targets GameUIWaitBox; the other styles pair with the input, OK,
  /// yes/no, quick-buy, choose-pay and wait-ask boxes.
  /// </summary>
  public STYLE style = STYLE.Exit;
  public GameObject obj;

  public void OnClick() {
    // The component is looked up on every click rather than cached, so obj may be reassigned at
    // any time before the click.
    switch (style) {
      case STYLE.Exit: GameUIWaitBox box = obj.GetComponent<GameUIWaitBox>(); box.ButtonExit(); break;

      case STYLE.InputOK: GameUIInputBox inputBox = obj.GetComponent<GameUIInputBox>(); inputBox.ButtonInputOK(); break;
      case STYLE.OKOK: GameUIOKBox okBox = obj.GetComponent<GameUIOKBox>(); okBox.ButtonOKOK(); break;

      case STYLE.YesNoYes: GameUIYesNoBox yesBox = obj.GetComponent<GameUIYesNoBox>(); yesBox.ButtonYesNoYes(); break;
      case STYLE.YesNoNo: GameUIYesNoBox noBox = obj.GetComponent<GameUIYesNoBox>(); noBox.ButtonYesNoNo(); break;
      case STYLE.QuickYes: GameUIQuickBuyBox quickYesBox = obj.GetComponent<GameUIQuickBuyBox>(); quickYesBox.ButtonQuickBuyYes(); break;
      case STYLE.QuickNo: GameUIQuickBuyBox quickNoBox = obj.GetComponent<GameUIQuickBuyBox>(); quickNoBox.ButtonQuickBuyNo(); break;
      case STYLE.QuickAdd: GameUIQuickBuyBox quickAddBox = obj.GetComponent<GameUIQuickBuyBox>(); quickAddBox.ButtonAdd(); break;
      case STYLE.QuickJian: GameUIQuickBuyBox quickJianBox = obj.GetComponent<GameUIQuickBuyBox>(); quickJianBox.ButtonJian(); break;
      case STYLE.InputCanel: GameUIInputBox inputCanelBox = obj.GetComponent<GameUIInputBox>(); inputCanelBox.ButtonInputCanel(); break;
      case STYLE.ChoosePayYes: GameUIChoosePayBox chooseYes = obj.GetComponent<GameUIChoosePayBox>(); chooseYes.ButtonChoosePayYes(); break;
      case STYLE.ChoosePayNo: GameUIChoosePayBox chooseNo = obj.GetComponent<GameUIChoosePayBox>(); chooseNo.ButtonChoosePayNo(); break;
      case STYLE.WaitAskYes: GameUIWaitAskBox waitYes = obj.GetComponent<GameUIWaitAskBox>(); waitYes.ButtonWaitAskYes(); break;
      case STYLE.WaitAskNo: GameUIWaitAskBox waitNo = obj.GetComponent<GameUIWaitAskBox>(); waitNo.ButtonWaitAskNo(); break;
    }
  }
}
