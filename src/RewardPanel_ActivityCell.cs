/*
 * Shows one activity row. Reset fills the title and up to three reward icons from the cycle-quest
 * table. NetRefresh then fills the daily count, and shows either the enter button or the next
 * start time, from the shared activity state. Enter and ShowDetail run on clicks and read the
 * template cached by Reset, so Reset must run before them.
 */
using UnityEngine;
using System;

public class RewardPanel_ActivityCell : MonoBehaviour 
{
	public UILabel Name;
	public UILabel Limit;
	public UILabel Vitality;
	public UIGrid Grid;
	public GameObject ItemCell;
	public ImageButton EnterBut;
	public UILabel EnterTime;
	/// <summary>
	/// id and Data are set by Reset and read by every other method; Data stays unset when the id is
	/// not in the table.
	/// </summary>
	private int id;
	private XmlData.s_cycleQuestTemplate Data;

	void Awake()
	{
	}

	public void Reset(int nid)
	{
		id = nid;
		if(!XmlData.cycleQuestTemplate.ContainsKey(id)) return;

		Data = XmlData.cycleQuestTemplate[id];
		Name.text = LBTool.GetLanguage(Data.Title);
		// The time label, enter button and vitality label start hidden; NetRefresh decides which
		// of the first two to show.
		EnterTime.gameObject.SetActive(false);
		EnterBut.gameObject.SetActive(false);
		Vitality.gameObject.SetActive(false);

		// add the item icon.
		if(Data.RewardItem != null)
		{
			for(int i = 0; i < Data.RewardItem.Count; ++i)
			{
				GameObject cell = Instantiate(ItemCell) as GameObject;
				if(cell != null)
				{
					RewardPanel_ActivityCellItemCell mm = cell.GetComponent<RewardPanel_ActivityCellItemCell>();
					if(mm != null)
					{
						mm.Reset(Data.RewardItem[i]);
						cell.transform.parent = Grid.transform;
						cell.transform.localPosition = Vector3.zero;
						cell.transform.localScale = Vector3.one;
					}
				}

				// Breaking after index 2 caps the row at three icons, e.g. five reward items give
				// icons for items 0, 1 and 2.
				if(i == 2) break;
			}
			
			Grid.repositionNow = true;
		}
	}

	public void NetRefresh()
	{
		// A DailyLimit of 0 means no cap and shows fixed white text; otherwise the label reads
		// turns used over limit, e.g. 2/5.
		if(Data.DailyLimit == 0)
		{
			Limit.text = "[FFFFFF]无限制";
		}
		else
		{
			Limit.text = RewardPanel_ActivityGroup.ActivityInfo[id].NowTurn + "/" + Data.DailyLimit;
		}

		if(RewardPanel_ActivityGroup.ActivityInfo.ContainsKey(id))
		{
			if(RewardPanel_ActivityGroup.ActivityInfo[id].bOpen)
			{
				EnterTime.gameObject.SetActive(false);
				EnterBut.gameObject.SetActive(true);
			}
			else
			{
				EnterTime.gameObject.SetActive(true);
				EnterBut.gameObject.SetActive(false);
				DateTime startTime1;
				DateTime startTime2;
				DateTime startTime3;
				// Server time and each start time are moved onto one fixed date, so only the time
				// of day is compared.
				DateTime serverDateTime = new DateTime(2000,1,1,LBTool.serverDateTime.Hour,LBTool.serverDateTime.Minute,LBTool.serverDateTime.Second);
				// An unset start time keeps DateTime.MinValue, which is earlier than the fixed
				// date, so its comparison below is never true and that slot is skipped.
				if(Data.StartTime1.Equals(DateTime.MinValue))
				{
					startTime1 = DateTime.MinValue;
				}
				else
				{
					startTime1 = new DateTime(2000,1,1,Data.StartTime1.Hour,Data.StartTime1.Minute,Data.StartTime1.Second);
				}
				if(Data.StartTime2.Equals(DateTime.MinValue))
				{
					startTime2 = DateTime.MinValue;
				}
				else
				{
					startTime2 = new DateTime(2000,1,1,Data.StartTime2.Hour,Data.StartTime2.Minute,Data.StartTime2.Second);
				}
				if(Data.StartTime3.Equals(DateTime.MinValue))
				{
					startTime3 = DateTime.MinValue;
				}
				else
				{
					startTime3 = new DateTime(2000,1,1,Data.StartTime3.Hour,Data.StartTime3.Minute,Data.StartTime3.Second);
				}

				// The first slot still ahead of server time is shown as zero-padded HH:mm:ss plus
				// a localized suffix, e.g. at 14:30:00 with slots 10:00:00 and 15:00:00 the label
				// shows 15:00:00; past every slot, fixed white text is shown.
				if(serverDateTime < startTime1)
				{
					EnterTime.text = startTime1.Hour.ToString().PadLeft(2,'0') + ":" + startTime1.Minute.ToString().PadLeft(2,'0') + ":" + startTime1.Second.ToString().PadLeft(2,'0') + LBTool.GetLanguage(-60049);
				}
				else if(serverDateTime < startTime2)
				{
					EnterTime.text = startTime2.Hour.ToString().PadLeft(2,'0') + ":" + startTime2.Minute.ToString().PadLeft(2,'0') + ":" + startTime2.Second.ToString().PadLeft(2,'0') + LBTool.GetLanguage(-60049);
				}
				else if(serverDateTime < startTime3)
				{
					EnterTime.text = startTime3.Hour.ToString().PadLeft(2,'0') + ":" + startTime3.Minute.ToString().PadLeft(2,'0') + ":" + startTime3.Second.ToString().PadLeft(2,'0') + LBTool.GetLanguage(-60049);
				}
				else
				{
					EnterTime.text = "[FFFFFF]已结束";
				}
			}
		}
	}

	public void Enter()
	{
		// The activity list is hidden before any branch, so it stays hidden even when the level
		// check below fails.
		RewardPanel_ActivityGroup.Instance.SetShow(false);

		// Each case blocks entry when the template level is above the player's level and shows a
		// formatted level message instead.
		switch(Data.Label)
		{
		case "MercenaryQuest": //雇佣兵	
		{
			if(Data.Lv > NetData.player.level)
			{
				LBTool.ShowHeadInfo(string.Format("{0}级开启。",Data.Lv),false);
			}
			else
			{
				MercenaryQuestPanel.Instance.Open();
			}
			break;
		}
		case "RunCircleQuest": //跑环
		{
			if(Data.Lv > NetData.player.level)
			{
				LBTool.ShowHeadInfo(string.Format("{0}级开启。",Data.Lv),false);
			}
			else
			{
				GotoNpc(21);
			}
			break;
		}
		case "AwardQuest": //通缉
		{
			if(Data.Lv > NetData.player.level)
			{
				LBTool.ShowHeadInfo(string.Format("{0}级开启。",Data.Lv),false);
			}
			else
			{
				WantedTaskPanel.Instance.Open();
			}
			break;
		}
		case "HonestRoad": //秘境
		{
			if(Data.Lv > NetData.player.level)
			{
				LBTool.ShowHeadInfo(string.Format("{0}级开启。",Data.Lv),false);
			}
			else
			{
				InstancePanel.Instance.Open();
			}
			break;
		}
		case "questionsTemplate": //答题
		{
			if(Data.Lv > NetData.player.level)
			{
				LBTool.ShowHeadInfo(string.Format("{0}级开启。",Data.Lv),false);
			}
			else
			{
				GameUIQuestion.Instance.SetShow(true);
			}
			break;
		}
		case "EndlessChallenge": //无尽试炼
		{
			if(Data.Lv > NetData.player.level)
			{
				LBTool.ShowHeadInfo(string.Format("{0}级开启。",Data.Lv),false);
			}
			else
			{
				GotoNpc(40);
			}
			break;
		}
		case "materialCollectTemplate": //锻造
		{
			if(Data.Lv > NetData.player.level)
			{
				LBTool.ShowHeadInfo(string.Format("{0}级开启。",Data.Lv),false);
			}
			else
			{
				GotoNpc(18);
			}
			break;
		}
		}
	}
	
	private void GotoNpc(int npcID)
	{
		// FindNpcInAllMap returns the scene holding the NPC, and a result of 0 starts no move.
		int sceneID = LBTool.FindNpcInAllMap(npcID);
		if(sceneID != 0)
		{
			InputControl.Instance.FunctionMove(sceneID, StateData.gameType.NPC, npcID, null);
		}
		LBTool.FindNpcInAllMap(npcID);
	}

	public void ShowDetail()
	{
		// The mode field is passed empty, and the level is passed as the text of Data.Lv.
		RewardPanel_ActivityGroup.Instance.ShowDetail(LBTool.GetLanguage(Data.Title), 
		                                              LBTool.GetLanguage(Data.DateDescribe), 
		                                              string.Empty, 
		                                              Data.Lv.ToString(),
		                                              LBTool.GetLanguage(Data.Descirbe));
	}
}
