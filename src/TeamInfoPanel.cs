/*
 * Shows a HUD list of the local player's teammates. Awake registers the singleton and subscribes
 * to two UI events: a team list change rebuilds everything through ReloadMemberInfo, and a
 * character info refresh only redraws the HP and MP bars. ReloadMemberInfo reads the team fields
 * of NetData.player. It fills MemberInfo and MemberID in team order without the local player,
 * writes each teammate into the next MemberPanel slot and sets the leader icons.
 * SetTeamInfoVisable slides and fades the filled slots in or out with staggered coroutines.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class TeamInfoPanel : MonoBehaviour
{
	public static TeamInfoPanel Instance;
	/// <summary>
	/// The code moves slots 0 to 3 directly, so at least four panels are needed; slot n shows
	/// MemberInfo[n].
	/// </summary>
	public UIPanel[] MemberPanel;
	public GameObject TitlePanel;
	public UILabel TeamName;
	public UISprite ButSprite;

	public bool bHaveTeam;
	public bool bShowTeam;
	public bool bLeader;

	public UISprite LeaderIcon;

	/// <summary>
	/// Parallel to MemberID: entry k of each describes the same teammate.
	/// </summary>
	public List<PlayerData.TeamDetail> MemberInfo;
	public List<int> MemberID;
	/// <summary>
	/// Set to teamMember.Count - 1, and used as the loop bound for the bars and the fades.
	/// </summary>
	public int MemberCount;

	// Use this for initialization
	void Start ()
	{
		bHaveTeam = false;
		// Because this starts as true, the SetTeamInfoVisable(true) calls inside ReloadMemberInfo
		// return at once until a false call has been made.
		bShowTeam = true;
		bLeader = false;

		MemberInfo = new List<PlayerData.TeamDetail>();
		MemberID = new List<int>();

		HaveTeam(false);
		ReloadMemberInfo();
	}

	void Awake()
	{
		Instance = this;
		// Registered in Awake, so team events reach this panel even while it is inactive after
		// HaveTeam(false).
		UIManager.AddEvent(UIManager.UIEvent.Team_RefreshList, TeamEvent);
		UIManager.AddEvent(UIManager.UIEvent.Refresh_CharactorInfo, TeamEvent_RefreshData);
	}

	public bool GetShow()
	{
		return gameObject.activeSelf;
	}

	public void SetShow(bool bValue)
	{
		gameObject.SetActive(bValue);
	}

	public void SetTeamInfoVisable(bool b)
	{
		// Only a change of value is handled.
		if (b == bShowTeam)
			return;

		bShowTeam = b;

		// With no team, the flag is still stored but only the leader icon is hidden.
		if (!bHaveTeam)
		{
			LeaderIcon.gameObject.SetActive(false);
		}else
		if (bShowTeam)
		{
			StopCoroutine("PanelFadeIn");
			ButSprite.spriteName = "zhujiemianzuduiliebiaoshousuoanniuputongzhuangtai";
			// The delays are staggered: slot 0 starts after 0.1 s and slot 2 after 0.3 s, and each
			// fade lasts 0.2 s.
			for (int i = 0; i < MemberCount; i++)
				StartCoroutine(PanelFadeIn(MemberPanel[i], 0.2f, 0.1f * (i+1), i) );
		}else
		{
			StopCoroutine("PanelFadeOut");
			ButSprite.spriteName = "zhujiemianzuduiliebiaokuozhananniuputongzhuantai";
			// The loop runs in reverse, but the delay still depends on i, so slot 0 starts first
			// here too.
			for (int i = MemberCount - 1; i >= 0; i--)
				StartCoroutine( PanelFadeOut(MemberPanel[i], 0.2f, 0.1f * (i+1), i));
		}
	}

	public void ChangeTarget(int n)
	{
	}

	void HaveTeam(bool b)
	{
		bHaveTeam = b;
		if (b)
		{
			gameObject.SetActive(true);
			transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, transform.localPosition.z);
		}else
		{
			// All four slots and the title return to fixed layout positions before the panel
			// hides.
			for (int i = 0; i < 4; i++)
				MemberPanel[i].transform.localPosition = new Vector3(38.57611f, MemberPanel[i].transform.localPosition.y, MemberPanel[i].transform.localPosition.z);

			TitlePanel.transform.localPosition = new Vector3(100.5761f, -247.576f, TitlePanel.transform.localPosition.z);
			gameObject.SetActive(false);
		}
	}


	void ReloadMemberHp()
	{
		for(int i = 0; i < MemberCount; i++)
		{
			PlayerData.TeamDetail p = MemberInfo[i];


			int temp = p.hp;
			int curMaxHp = 0;
			curMaxHp = p.hpMax;

			Transform t = null;
			t = MemberPanel[i].transform.FindChild("HP");
			if (t != null)
			{
				UISprite tp = t.gameObject.GetComponentInChildren<UISprite>();
				if (tp != null)
				{
					// Fill is hp over hpMax as a float, for example 30 / 120 = 0.25; an hpMax of 0
					// gives infinity or NaN rather than an exception.
					tp.fillAmount = (float)temp / curMaxHp;
				}
			}

			int temp2 = p.mp;
			int curMaxMp = 0;
			curMaxMp = p.mpMax;

			t = MemberPanel[i].transform.FindChild("MP");
			if (t != null)
			{
				UISprite tp = t.gameObject.GetComponentInChildren<UISprite>();
				if (tp != null)
				{
					tp.fillAmount = (float)temp2 / curMaxMp;
				}
			}

		}
	}

	public void ReloadMemberInfo()
	{
		// A teamID of 0 or less means no team: the lists are emptied and the panel is hidden.
		if (NetData.player.teamID <= 0)
		{
			HaveTeam(false);
			MemberCount = 0;
			MemberInfo.Clear();
			MemberID.Clear();

			LeaderIcon.gameObject.SetActive(false);
			return;
		}

		// Every slot is first pushed far off on x; only the slots that get filled below move back
		// into view.
		for (int i = 0; i < 4; i++)
			MemberPanel[i].transform.localPosition = new Vector3(10000f, MemberPanel[i].transform.localPosition.y, MemberPanel[i].transform.localPosition.z);

		if (NetData.player.teamID != 0)
		{
			// teamMember includes the local player, so 3 members gives MemberCount 2.
			MemberCount = NetData.player.teamMember.Count - 1;

			// Alone in a team, the panel is shown only when teamPoint is 0; otherwise only the
			// lists are cleared.
			if (MemberCount == 0)
			{
				if (NetData.player.teamPoint == 0)
				{
					HaveTeam(true);
					SetTeamInfoVisable(true);
				}
				else
				{
					MemberInfo.Clear();
					MemberID.Clear();
				}
			}
			else
			{
				HaveTeam(true);
				SetTeamInfoVisable(true);

				MemberInfo.Clear();
				MemberID.Clear();

				// n is the next free slot and advances only for teammates found in teamDetails.
				int n = 0;
				for (int i = 0; i < NetData.player.teamMember.Count; i++)
				{
					if (NetData.player.teamMember[i] == NetData.player.roleID)
					{
						// Index 0 of teamMember is treated as the leader, so bLeader is true only
						// when the local player is first.
						if (i == 0)
						{
							bLeader = true;
							LeaderIcon.gameObject.SetActive(true);
						}
						else
						{
							LeaderIcon.gameObject.SetActive(false);
							bLeader = false;
						}
					}
					else
					{
						// A teammate with no teamDetails entry gets no slot and no MemberInfo
						// entry.
						if (NetData.player.teamDetails.ContainsKey(NetData.player.teamMember[i]))
						{
							PlayerData.TeamDetail p = NetData.player.teamDetails[NetData.player.teamMember[i]];
							MemberInfo.Add(p);
							MemberID.Add(NetData.player.teamMember[i]);

							//icon
							UISprite[] temp = MemberPanel[n].GetComponentsInChildren<UISprite>();
							UISprite c = null;
							for(int j = 0; j < temp.Length; j++)
							{
								if (temp[j].name == "Ava")
								{
									c = temp[j];
									break;
								}
							}
							if (c != null)
							{
								// An oc of 0 hides the avatar; any other value is used as the
								// roleTemplate key for the icon.
								if (p.oc != 0)
								{
									c.gameObject.SetActive(true);
									string icon = XmlData.roleTemplate[p.oc].icon;
									LBTool.SetIcon(c, icon);
								}
								else
								{
									c.gameObject.SetActive(false);
								}
							}
							Transform t = null;
							t = MemberPanel[n].transform.Find("Name");
							if (t != null)
							{
								UILabel tp = t.gameObject.GetComponentInChildren<UILabel>();
								if (tp != null)
								{
									tp.text = p.name;
								}
							}
							t = null;
							t = MemberPanel[n].transform.FindChild("LvGroup");
							if (t != null)
							{
								t = t.FindChild("Lv");
								if (t != null)
								{
									UILabel tp = t.gameObject.GetComponentInChildren<UILabel>();
									if (tp != null)
									{
										tp.text = "" + p.level;
									}
								}
							}


							t = null;
							t = MemberPanel[n].transform.Find("LeaderIcon");
							if (t != null)
							{
								if (i == 0)
								{
									t.gameObject.SetActive(true);
								}
								else
								{
									t.gameObject.SetActive(false);
								}
							}

							MemberPanel[n].transform.localPosition = new Vector3(38.57611f, MemberPanel[n].transform.localPosition.y, MemberPanel[n].transform.localPosition.z);
							n++;
						}
					}
				}
				// The bars are drawn after MemberInfo is complete, because ReloadMemberHp reads it
				// by slot index.
				ReloadMemberHp();
			}
		}
	}

	IEnumerator PanelFadeIn(UIPanel p, float time, float waitTime, int i)
	{
		yield return new WaitForSeconds(waitTime);

		float t = 0.0f;
		float rate = 1.0f / time;

		// The target y spreads the slots 60 apart: i = 0 goes to -310 and i = 2 to -430.
		int dy = -310 - i * 60;

		UIPanel tp = null;
		Transform tr = p.transform.FindChild("LvGroup");
		if (tr != null)
		{
			tp = tr.gameObject.GetComponent<UIPanel>();
		}

		while (t < 1)
		{
			t += Time.deltaTime * rate;

			// Each frame lerps from the current y, so the motion eases out; the assignments after
			// the loop snap y and alpha to their exact final values.
			float y = Mathf.Lerp(p.transform.localPosition.y, dy, t);
			float a = Mathf.Lerp(0.0f, 1.0f, t);
			p.alpha = a;

			if (tp != null)
			{
				tp.alpha = a;
			}

			p.transform.localPosition = new Vector3(p.transform.localPosition.x, y, p.transform.localPosition.z);
			yield return null;
		}

		p.alpha = 1.0f;
		if (tp != null)
		{
			tp.alpha = 1.0f;
		}
		p.transform.localPosition = new Vector3(p.transform.localPosition.x, dy, p.transform.localPosition.z);
	}
	
	IEnumerator PanelFadeOut(UIPanel p, float time, float waitTime, int i)
	{
		yield return new WaitForSeconds(waitTime);
		
		float t = 0.0f;
		float rate = 1.0f / time;
		
		// Every slot moves to the same y of -310, so the slots collapse onto the first position as
		// they fade out.
		int dy = -310;

		UIPanel tp = null;
		Transform tr = p.transform.FindChild("LvGroup");
		if (tr != null)
		{
			tp = tr.gameObject.GetComponent<UIPanel>();
		}
		while (t < 1)
		{
			t += Time.deltaTime * rate;
			
			float y = Mathf.Lerp(p.transform.localPosition.y, dy, t);
			float a = Mathf.Lerp(1.0f, 0.0f, t);
			p.alpha = a;
			
			if (tp != null)
			{
				tp.alpha = a;
			}
			
			p.transform.localPosition = new Vector3(p.transform.localPosition.x, y, p.transform.localPosition.z);
			yield return null;
		}
		
		p.alpha = 0.0f;
		if (tp != null)
		{
			tp.alpha = 0.0f;
		}

		p.transform.localPosition = new Vector3(p.transform.localPosition.x, dy, p.transform.localPosition.z);
	}


	void TeamEvent(Message msg)
	{
		ReloadMemberInfo();
	}

	/// <summary>
	/// Redraws only the bars; names, icons and slots stay until the next team list event.
	/// </summary>
	void TeamEvent_RefreshData(Message msg)
	{
		ReloadMemberHp();
	}
}
