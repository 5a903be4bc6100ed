/*
 * Shows a text-entry dialog and hands the typed text to the caller's handler when confirmed.
 * ShowInputBox replaces any earlier handler. OK invokes the handler once and clears it, while
 * cancel closes without invoking it, so the caller gets no callback on cancel. Either path removes
 * the dialog from GameUIMessageBox.objList, hides the shared layer once that list is empty, and
 * destroys the dialog.
 */
using UnityEngine;

public class GameUIInputBox : MonoBehaviour {
  [HideInInspector]
  public object data;
  public UILabel inputMessageLabel;
  public UIInput inputBox;
  public UILabel inputTitle;
  public delegate void InputBoxResultHandler(GameUIInputBox box, string content);
  public event InputBoxResultHandler onInputBoxEvent;
  public void ShowInputBox(string title, string showContent, InputBoxResultHandler handler, string defaultString, UIInput.KeyboardType type, int maxChar) {
    inputTitle.text = title;
    inputMessageLabel.text = showContent;
    inputBox.text = defaultString;
    inputBox.type = type;
    inputBox.maxChars = maxChar;
    onInputBoxEvent = handler;
  }

  public void ButtonInputOK() {
    if (onInputBoxEvent != null) {
      onInputBoxEvent(this, inputBox.text);
      onInputBoxEvent = null;
    }
    GameUIMessageBox.objList.Remove(gameObject);

    if (GameUIMessageBox.objList.Count <= 0)
      GameUIMessageBox.Instance.SetShow(false);
    GameObject.Destroy(this.gameObject);
  }


  public void ButtonInputCanel() {

    GameUIMessageBox.objList.Remove(gameObject);

    if (GameUIMessageBox.objList.Count <= 0)
      GameUIMessageBox.Instance.SetShow(false);

    GameObject.Destroy(this.gameObject);
  }
}
