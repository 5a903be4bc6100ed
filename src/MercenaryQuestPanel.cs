/*
 * Drives the mercenary quest panel. It lists the player's mercenary quests as cells, shows the
 * turn count against its maximum, lays out reward markers along a slider and ticks the
 * list-refresh countdown each frame. The static fields hold the turn, reward and timer state that
 * the quest cells and buttons read directly. Showing the panel rebuilds everything through
 * Refresh, hiding it destroys the built children first, and a TaskView_RefreshList event rebuilds
 * only while the panel is visible.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class MercenaryQuestPanel : MonoBehaviour {
  public static MercenaryQuestPanel Instance;

  public UIPanel ScrollPanel;
  public UIGrid Grid;
  public GameObject Cell;

  public UILabel QuestCount;

  public UILabel CostItemCount;
  public UILabel MoneyCount;

  public UILabel RefreshTime;

  public UISlider Slider;

  public UILabel Turn;
  public UISlider AwardSlider;
  public UISprite SliderSpr;
  public GameObject StepCell;
  public GameObject RewardRoot;


  public ImageButton RefreshListBut;
  public ImageButton GetRewardBut;

  public static int MaxTurn;
  public static int NowTurn;
  public static int MercenaryQuestAutoFinishID;

  public static long MercenaryQuestAutoFinishTime;
  public static long MercenaryQuestRefreshTime;
  public static List<int> RewardList;
  public static int NowRewardCount;

  public void SetShow(bool bValue) {
    // Only real transitions act, so repeated calls don't rebuild or clear twice; the object is
    // activated before Init and cleared before it is deactivated.
    if (bValue && !GetShow()) {
      gameObject.SetActive(bValue);
      Init();
    }
    else if (!bValue && GetShow()) {
      Clear();
      gameObject.SetActive(bValue);
    }
  }



  public bool GetShow() { return gameObject.activeSelf; }

  public void Open() {
    SetShow(true);
  }

  public void Close() {
    SetShow(false);

  }

  public void Init() {
    Refresh();
  }

  public void Clear() {
    if (Grid.transform.childCount > 0) {
      // Children are copied out first because DestroyImmediate detaches each child at once, which
      // would shift the indexes of a loop over the live children.
      List<Transform> ll = new List<Transform>();
      for (int i = 0; i < Grid.transform.childCount; i++) {
        ll.Add(Grid.transform.GetChild(i));
      }
      for (int i = 0; i < ll.Count; i++) {
        DestroyImmediate(ll[i].gameObject);
      }
      ll.Clear();
      ll = null;
    }

    if (RewardRoot.transform.childCount > 0) {
      List<Transform> ll = new List<Transform>();
      for (int i = 0; i < RewardRoot.transform.childCount; i++) {
        ll.Add(RewardRoot.transform.GetChild(i));
      }
      for (int i = 0; i < ll.Count; i++) {
        DestroyImmediate(ll[i].gameObject);
      }
      ll.Clear();
      ll = null;
    }
  }

  void Awake() {
    Instance = this;
    UIManager.AddEvent(UIManager.UIEvent.TaskView_RefreshList, NetRefresh);

    // Hides the panel at startup: Awake runs while the object is active, so Close clears it and
    // deactivates it.
    Close();
  }

  void Start() {

  }

  // Update is called once per frame
  void Update() {
    // Milliseconds until the list refresh are split into hours, minutes and seconds, so 3,725,000
    // ms gives "01:02:05".
    long dt = MercenaryQuestRefreshTime - LBTool.GetMilliseconds(System.DateTime.Now);
    if (dt > 0) {
      RefreshTime.text = (dt / 1000 / 60 / 60).ToString().PadLeft(2, '0') + ":" + (dt / 1000 / 60 % 60).ToString().PadLeft(2, '0') + ":" + (dt / 1000 % 60).ToString().PadLeft(2, '0');
    }
    else {
      RefreshTime.text = "00:00:00";
    }

    MoneyCount.text = "" + NetData.player.money;


  }
  void LateUpdate() {

  }

  public void NetRefresh(Message msg = null) {

    // 当接取的任务完成自动完成已经标记为完成那么重置倒计时任务ID
    if (NetData.player.quest.ContainsKey(MercenaryQuestAutoFinishID)) {
      if (NetData.player.quest[MercenaryQuestAutoFinishID] != StateData.questState.AUTOFINISH) {
        // -1 marks that no quest is counting down; each cell compares its own id against it to
        // show or hide its timer. A quest id absent from the dictionary leaves both values
        // untouched.
        MercenaryQuestAutoFinishID = -1;
        MercenaryQuestAutoFinishTime = -1;
      }
    }
    if (GetShow()) {
      Refresh();
    }

  }

  public void Refresh() {
    Clear();

    foreach (var v in NetData.player.quest.Keys) {
      if (XmlData.questTemplate[v].label != StateData.questLabel.mercenary) continue;
      if (NetData.player.quest[v] == StateData.questState.DELETE) continue; // 已经删除

      GameObject go = Instantiate(Cell) as GameObject;
      if (go != null) {
        // The quest id goes into the name before Refresh because the cell parses its id from its
        // own name.
        go.name = "" + v;
        MercenaryQuest_QuestCell qc = go.GetComponent<MercenaryQuest_QuestCell>();
        if (qc != null) {
          qc.Refresh();
        }
        go.transform.parent = Grid.transform;
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
      }
    }



    Grid.repositionNow = true;


    Turn.text = String.Concat(NowTurn, "/", MaxTurn);
    if (NowTurn >= MaxTurn) {
      RefreshListBut.isEnabled = false;
    }
    else {
      RefreshListBut.isEnabled = true;
    }


    if (RewardList != null) {
      // Sorting ascending makes the markers run left to right and puts the largest threshold last,
      // where it sets the slider's full scale.
      RewardList.Sort();

      int canReward = 0;

      int count = RewardList.Count;
      float Pos = SliderSpr.transform.localScale.x;
      // Markers are spaced evenly across the slider sprite's x scale: a width of 400 with four
      // rewards puts them at 100, 200, 300 and 400. An empty list builds no markers, leaves the
      // slider value as it was and disables the reward button.
      float per = Pos / count;

      for (int i = 0; i < count; i++) {
        GameObject go = Instantiate(StepCell) as GameObject;
        if (go != null) {
          go.name = "" + i;

          UILabel label = go.GetComponentInChildren<UILabel>();
          if (label != null) {
            label.text = "" + RewardList[i];
          }

          ImageButton butt = go.GetComponent<ImageButton>();

          if (butt != null) {

            // Thresholds at or below NowRewardCount stay disabled; a higher one is enabled once
            // NowTurn reaches it and counts toward enabling the claim button.
            if (RewardList[i] <= NowRewardCount) {
              butt.isEnabled = false;
            }
            else {
              if (NowTurn >= RewardList[i]) {
                butt.isEnabled = true;
                canReward++;
              }
              else {
                butt.isEnabled = false;
              }
            }
          }

          go.transform.parent = RewardRoot.transform;
          go.transform.localScale = Vector3.one;
          go.transform.localPosition = new Vector3(per * (i + 1), 0, 0);
        }
        if (i == count - 1) {
          // Progress is NowTurn over the largest threshold, so 15 of 30 gives 0.5.
          float data = (float)NowTurn / (float)RewardList[i];
          AwardSlider.sliderValue = data;
        }
      }

      if (canReward > 0) {
        GetRewardBut.isEnabled = true;
      }
      else {
        GetRewardBut.isEnabled = false;
      }
    }

    if (XmlData.itemTemplate.ContainsKey(400015)) {
      StateData.pBag bag = UIDataShare.GetItemWithTemplateID(400015);
      if (bag.count > 0) {
        CostItemCount.text = "" + bag.count;
      }
      else {
        CostItemCount.text = "" + 0;
      }
    }





  }




}
