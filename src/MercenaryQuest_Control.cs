/*
 * Handles the mercenary panel's three buttons. Exit closes the panel and GetReward sends the
 * reward request. RefreshQuestList sends the refresh request at once when the bag holds the item
 * with template 400015, and otherwise only after the player answers yes in a confirmation box.
 */
using System;
using UnityEngine;

public class MercenaryQuest_Control : MonoBehaviour {

  public enum eType {
    Exit,
    RefreshQuestList,
    GetReward,
  }

  public eType Type;

  void OnClick() {
    switch (Type) {
      case eType.Exit: {
          MercenaryQuestPanel.Instance.Close();
        }
        break;

      case eType.RefreshQuestList: {

          // 查看背包中是否有刷新道具
          StateData.pBag bag = UIDataShare.GetItemWithTemplateID(400015);
          if (bag.count > 0) {
            NetWorkManager.MercenaryQuest_RefreshQuestList();
          }
          else {
            GameUIMessageBox.Instance.ShowYesNoBox(LBTool.GetLanguage(-60028), RefreshQuestListResult);
          }
        }
        break;

      case eType.GetReward: {
          NetWorkManager.MercenaryQuest_GetReward();
        }
        break;
    }
  }

  void RefreshQuestListResult(GameUIYesNoBox box, bool result) {
    if (result) {
      NetWorkManager.MercenaryQuest_RefreshQuestList();
    }
  }


}
