/*
 * One row of the wanted-task list. Reset fills the reward texts, the single target monster's name
 * and icon, the action button and the reward item; SetRank later draws stars and marks finished
 * quests. SetBut uses the panel's current task and the player's quest state to decide whether the
 * button accepts, finishes or is disabled, and records that choice in Type. OnClickEvent sends the
 * matching request and rebuilds the whole panel.
 */
using UnityEngine;
using System.Collections.Generic;

public class WantedTask_TaskCell : MonoBehaviour 
{
	public enum eType
	{
		None = 0,
		Accept = 1,
		Finish = 2,
	}

	int Id = 0;
	XmlData.s_questTemplate Data;

	int nRank = 0;

	public WantedTaskPanel Root;
	
	public UISprite Ava;
	public UISprite CompleteIcon;
	public UILabel Lv;
	public UILabel Title;
	public UILabel Gold;
	public UILabel Exp;
	public UISprite[] Rank;

	public ImageButton But;
	public UILabel ButText;

	bool bComplete = false;

	public WantedTask_ItemCell ItemCell;
	public GameObject ItemPanel;

	/// <summary>
	/// Stays None unless SetBut enables the button, so clicks in any other state do nothing.
	/// </summary>
	eType Type = eType.None;

	void Awake()
	{
		
	}

	public void Reset(int id)
	{
		Type = eType.None;
		nRank = 0;
		Id = id;
		Data = XmlData.questTemplate[id];

		Gold.text = Data.money + string.Empty;
		Exp.text = Data.exp + string.Empty;

		if (Data.target == null)
		{
			Debug.Log("Quest id=" + id + " target is null");
			return;
		}
		// A quest without exactly one target stops here, leaving the title, icon, button and
		// rewards unset.
		if (Data.target.Count != 1)
		{
			Debug.Log("Quest id=" + id + " target count !=1");
			return;
		}

		int mon_Id = Data.target[0].id;
		if (XmlData.monsterTemplate.ContainsKey(mon_Id))
		{
			Title.text = LBTool.GetLanguage(XmlData.monsterTemplate[mon_Id].name);
			LBTool.SetIcon(Ava, XmlData.monsterTemplate[mon_Id].icon);
		}

		//Set But Text;
		SetBut();

		// Reward
		if (Data.reward_ID != null && Data.reward_Quality != null &&Data.reward_Count != null)
		{
			// The three reward lists must have the same length; otherwise no rewards are shown.
			if (Data.reward_ID.Count == Data.reward_Quality.Count && Data.reward_ID.Count == Data.reward_Count.Count)
			{
                // Only the first reward is shown, even when the lists hold more. The start X
                // centres the row at 80 spacing: a count of 1 gives 0, a count of 2 gives -40 then
                // 40, and a count of 3 gives -80, 0 and 80.
                int count = 1;
                int yu = count % 2;
                float pX = (count - yu) / 2 * -80 + (yu == 0 ? 40 : 0);

				float pY = -172;
				for (int i = 0; i < count; i++)
				{
					GameObject go = Instantiate(ItemCell.gameObject) as GameObject;
					if (go != null)
					{
						go.name = string.Empty + Data.reward_ID[i];
						var cell = go.GetComponent<WantedTask_ItemCell>();
						if (cell != null) { cell.Reset(Data.reward_ID[i], Data.reward_Count[i], Data.reward_Quality[i]); }
						go.transform.parent = ItemPanel.transform;
						go.transform.localScale = new Vector3(0.8f, 0.8f, 1);
						go.transform.localPosition = new Vector3(pX, pY, -30);

						pX += 80;
					}
				}
			}
		}
	}

	public void SetBut(Message msg = null)
	{
		if (!WantedTaskPanel.Instance.GetShow())
			return;

		if (this.gameObject == null)
		{
			
			return;
		}

		// The template object named TaskCell is skipped; the panel renames each clone to its quest
		// ID before calling Reset.
		if (this.gameObject.name.Equals("TaskCell"))
			return;

		int Id = this.Id;
		// While a wanted quest is active, only that quest's button can be live. An accepted quest
		// is disabled with label -50075, a completed one enables finishing, and every other quest
		// is disabled.
		if (Root.NowTaskId > 0)
		{
			if (Root.NowTaskId == Id)
			{
				if (NetData.player.quest[Id] == StateData.questState.ACCEPT)
				{
					But.isEnabled = false;
					ButText.text = LBTool.GetLanguage(-50075);
				}
				else if (NetData.player.quest[Id] == StateData.questState.COMPLETE)
				{
					But.isEnabled = true;
					ButText.text = LBTool.GetLanguage(-50078);
					Type = eType.Finish;
				}
			}
			else
			{
				But.isEnabled = false;
				ButText.text = LBTool.GetLanguage(-50077);
			}
		}
		else
		{
			// With no active wanted quest, the button follows this quest's own state. CANDO
			// enables accepting and COMPLETE enables finishing; any other state, or a quest the
			// player lacks, disables it.
			if (NetData.player.quest.ContainsKey(Id))
			{
				if (!NetData.player.quest.ContainsKey(Id))
				{
					But.isEnabled = false;
					ButText.text = LBTool.GetLanguage(-50077);
				}
				else if (NetData.player.quest[Id] == StateData.questState.CANDO)
				{
					But.isEnabled = true;
					ButText.text = LBTool.GetLanguage(-50074);
					Type = eType.Accept;
				}
				else if (NetData.player.quest[Id] == StateData.questState.ACCEPT)
				{
					But.isEnabled = false;
					ButText.text = LBTool.GetLanguage(-50075);
				}
				else if (NetData.player.quest[Id] == StateData.questState.COMPLETE)
				{
					But.isEnabled = true;
					ButText.text = LBTool.GetLanguage(-50078);
					Type = eType.Finish;
				}
				else
				{
					But.isEnabled = false;
					ButText.text = LBTool.GetLanguage(-50077);
				}
			}
			else
			{
				But.isEnabled = false;
				ButText.text = LBTool.GetLanguage(-50077);
			}

		}
		
	}

	public void SetRank(int rk)
	{
		nRank = rk;
		// Lights the first rk star sprites, so Rank needs at least rk entries.
		for (int p = 0; p < rk; p++)
		{
			LBTool.SetIcon(Rank[p], "ChongWuXingXing");
		}

		// A finished quest shows the complete icon and is disabled, whatever SetBut chose.
		if (NetData.player.quest.ContainsKey(Id) && NetData.player.quest[Id] == StateData.questState.FINISH)
		{
			CompleteIcon.gameObject.SetActive(true);
			But.isEnabled = false;
			ButText.text = LBTool.GetLanguage(-50077);
		}
	}

	public void OnClickEvent()
	{
		if (Type == eType.Accept)
		{
			List<int> ID = new List<int>();
			ID.Add(Id);
			List<int> BagID = new List<int>();
			BagID.Add(InputControl.focusID);

			NetWorkManager.Send_Quest_Receive(ID, BagID, null);

			ID = null;
			BagID = null;


			// The panel's Reset destroys this cell and rebuilds the list, so it is the last step.
			Root.Reset();

		}
		else if (Type == eType.Finish)
		{
			List<int> ID = new List<int>();
			ID.Add(Id);


			List<int> Choice = new List<int>();
			Choice.Add(0);

			NetWorkManager.Send_Quest_Finish(ID, Choice);

			Root.Reset();

		}
	}
}
