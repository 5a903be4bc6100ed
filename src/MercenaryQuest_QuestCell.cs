/*
 * Shows one mercenary quest row and sends that quest's actions to the server. Refresh reads the
 * quest id from the object's name, which the panel sets before calling it, then fills the labels
 * and picks the visible buttons from the quest's state. Update runs the countdown only on the row
 * matching MercenaryQuestPanel.MercenaryQuestAutoFinishID. The action methods each send one
 * request for that id and change no display themselves.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class MercenaryQuest_QuestCell : MonoBehaviour {
  public UILabel Name;
  public UILabel Target;
  public UILabel Gold;
  public UILabel Exp;
  public UILabel RestTime;
  public ImageButton ReciveBut;
  public ImageButton AutoFinishBut;
  public ImageButton GiveUpBut;
  public ImageButton FinishBut;

  public ImageButton CancleAutoBut;
  public ImageButton QuickFinishBut;

  public int nowTime = 0;

  private int id;

  public void Refresh() {
    id = int.Parse(gameObject.name);
    // A row with no template or no server state keeps whatever the prefab shows.
    if (XmlData.questTemplate.ContainsKey(id) && NetData.player.quest.ContainsKey(id)) {
      // 初始化默认显示
      ReciveBut.gameObject.SetActive(false);
      AutoFinishBut.gameObject.SetActive(false);
      GiveUpBut.gameObject.SetActive(false);
      FinishBut.gameObject.SetActive(false);
      CancleAutoBut.gameObject.SetActive(false);
      QuickFinishBut.gameObject.SetActive(false);

      XmlData.s_questTemplate t = XmlData.questTemplate[id];
      Name.text = LBTool.GetLanguage(t.name);
      Name.color = UIDataShare.GetQualityColor(t.reward_Quality[0]);
      Gold.text = "" + t.money;
      Exp.text = "" + t.exp;

      // 能接取
      if (NetData.player.quest[id] == StateData.questState.CANDO) {
        ReciveBut.gameObject.SetActive(true);
        AutoFinishBut.gameObject.SetActive(true);

        // Receiving and auto-finishing are both blocked once the turn count has reached its
        // maximum.
        if (MercenaryQuestPanel.NowTurn < MercenaryQuestPanel.MaxTurn) {
          ReciveBut.isEnabled = true;
          AutoFinishBut.isEnabled = true;
        }
        else {
          ReciveBut.isEnabled = false;
          AutoFinishBut.isEnabled = false;
        }
      }

      // 已接取
      else if (NetData.player.quest[id] == StateData.questState.ONGOING) {
        GiveUpBut.gameObject.SetActive(true);
        AutoFinishBut.gameObject.SetActive(true);
        // The auto-finish button is shown but disabled while the quest is in progress. States
        // other than the four checked leave all six buttons hidden.
        AutoFinishBut.isEnabled = false;

      }

      // 已完成标志
      else if (NetData.player.quest[id] == StateData.questState.COMPLETE) {
        GiveUpBut.gameObject.SetActive(true);
        FinishBut.gameObject.SetActive(true);

      }

      // 自动完成
      else if (NetData.player.quest[id] == StateData.questState.AUTOFINISH) {
        CancleAutoBut.gameObject.SetActive(true);
        QuickFinishBut.gameObject.SetActive(true);

      }


      // 如果在自动完成里
      if (id == MercenaryQuestPanel.MercenaryQuestAutoFinishID) {
        RestTime.gameObject.SetActive(true);
      }
      else {
        RestTime.gameObject.SetActive(false);
      }

      //任务目标
      Target.text = UIDataShare.GetQuestTarget(id)[0];
    }
  }

  public void Update() {
    if (id > 0) {
      if (MercenaryQuestPanel.MercenaryQuestAutoFinishID == id) {
        long dt = MercenaryQuestPanel.MercenaryQuestAutoFinishTime - LBTool.GetMilliseconds(System.DateTime.Now);
        // nowTime keeps only the minutes part of the remaining time, so 754,000 ms (12:34) gives
        // 12; the quick-finish prompt sets its price from this value.
        nowTime = int.Parse((dt / 1000 / 60 % 60).ToString().PadLeft(2, '0'));
        if (dt > 0) {
          RestTime.text = LBTool.GetLanguage(-60020) + "\n" + (dt / 1000 / 60 / 60).ToString().PadLeft(2, '0') + ":" + (dt / 1000 / 60 % 60).ToString().PadLeft(2, '0') + ":" + (dt / 1000 % 60).ToString().PadLeft(2, '0');
        }
        else {
          RestTime.text = LBTool.GetLanguage(-60020) + "\n" + "00:00:00";
          // After the deadline passes, the time-up request is sent and the deadline is pushed 1 ms
          // later on each send.
          if (dt < -1) {
            NetWorkManager.MercenaryQuest_AutoFinishTimeup(id);
            MercenaryQuestPanel.MercenaryQuestAutoFinishTime += 1;
          }
        }
      }
    }
  }


  public void Recive() {
    NetWorkManager.Send_Quest_Receive(new List<int>() { id }, new List<int>() { -1 }, null);
  }

  public void AutoFinish() {
    // Sends the same request as Recive plus a one-element flag list holding 1, which is the only
    // difference between the two acceptances.
    NetWorkManager.Send_Quest_Receive(new List<int>() { id }, new List<int>() { -1 }, new List<byte>() { 1 });
  }

  public void Giveup() {
    NetWorkManager.Send_Quest_Delete(id);
  }

  public void Finish() {
    NetWorkManager.Send_Quest_Finish(new List<int>() { id }, new List<int>() { -1 });
  }

  // 取消自动完成
  public void CancleAuto() {
    // Sends the same delete request as Giveup.
    NetWorkManager.Send_Quest_Delete(id);
  }

  public void QuickFinish() { 
    NetWorkManager.MercenaryQuest_QuickFinish(id);
  }

}
