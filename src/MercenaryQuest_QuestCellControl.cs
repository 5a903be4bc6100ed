/*
 * Forwards a quest-row button click to the MercenaryQuest_QuestCell in Root, chosen by button
 * type. QuickFinish first asks for confirmation at (nowTime + 1) * 2 diamonds, so 12 minutes left
 * costs 26, and calls the row only on yes.
 */
using System;
using UnityEngine;

public class MercenaryQuest_QuestCellControl : MonoBehaviour {

  public enum eType {
    Recive,
    AutoFinish,
    Giveup,
    Finish,
    CancleAuto,
    QuickFinish,
  }

  public MercenaryQuest_QuestCell Root;
  public eType Type;
  void OnClick() {
    switch (Type) {
      case eType.Recive: {
          Root.Recive();
        }
        break;

      case eType.AutoFinish: {
          Root.AutoFinish();
        }
        break;

      case eType.Giveup: {
          Root.Giveup();
        }
        break;

      case eType.Finish: {
          Root.Finish();
        }
        break;
      case eType.CancleAuto: {
          Root.CancleAuto();
        }
        break;
      case eType.QuickFinish: {
          GameUIMessageBox.Instance.ShowYesNoBox("立即完成任务花费" + (Root.nowTime + 1) * 2 + "钻石是否立即完成？", QuickFinishHDL);
        }break;
    }
  }

  void QuickFinishHDL(GameUIYesNoBox box, bool b) {
    if (b) {
      Root.QuickFinish();
    }
  }

}
