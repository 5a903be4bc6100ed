using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The turn-based battle. The server's packets (6002 to 6009) or a story's script set its state
/// through GEvent.BattleState; here each state is entered: the screens open at the start and
/// close at the end, the player's orders go out as 5001 once a target is clicked, and each
/// round's flow is played on the fighters.
/// </summary>
public static class Battle
{
	/// <summary>
	/// Byte values as the start packet (6004) sends them; 0 is a normal battle.
	/// </summary>
	public enum battleType : byte
	{
		Arena = 1,
		Infinity,
	}

	/// <summary>
	/// Byte values of the order in 5001 and of each step in 6003.
	/// </summary>
	public enum orderType : byte
	{
		SKILL = 1,
		ITEM,
		DEFEND,
		PROTECT,
		CATCH,
		CALL,
		SITE,
		RUN,
	}

	public enum hurtType : byte
	{
		HP,
		MP,
	}

	public enum hurtResult : byte
	{
		SUCCESS,
		CRIT,
		MISS,
		AVOID,
		IMMUNE,
		ABSORB,
		REFLECT,
	}

	/// <summary>
	/// What a buff step does besides putting the buff on or changing its layers (0): take it off, or act.
	/// </summary>
	public enum buffState : byte
	{
		Remove = 1,
		Trigger,
	}

	/// <summary>
	/// When a line is said: at the round's start, when its fighter acts, when it kills.
	/// </summary>
	public enum talkType : byte
	{
		Turn,
		Skill,
		Dead,
	}

	/// <summary>
	/// One action of a round: fighter mfid uses otype (skill or item oid) on tfid; the actor's own
	/// change and buffs, then each target's result.
	/// </summary>
	public class Step
	{
		public orderType otype;
		public int mfid;
		public int oid;
		public int ovalue;
		public int tfid;
		public hurtType valueType;
		public int value;
		public bool protect;
		public List<BuffStep> bBuff = new List<BuffStep>();
		public List<tStep> tS = new List<tStep>();
	}

	public class tStep
	{
		public int fid;
		public hurtResult hResult;
		public hurtType valueType;
		public int value;
		public bool HitFly;
		public bool protect;
		public int protectID;
		public bool changeSite;
		public List<BuffStep> dBuff = new List<BuffStep>();
	}

	public class BuffStep
	{
		public int fid;
		public int bid;
		public buffState bstate;
		public byte layer;
		public hurtType valueType;
		public int value;
	}

	const float StepTime = 1f;
	const float TalkTime = 2f;
	const float EndTime = 1f;
	const int AutoWait = 3;

	public static BattleData battleData;
	/// <summary>
	/// Auto battle: the orders are chosen without the player.
	/// </summary>
	public static bool Auto;
	/// <summary>
	/// A story's scripted battle: nothing goes to the server, the story goes on instead.
	/// </summary>
	public static bool isShow;
	public static List<Step> StepbyStep = new List<Step>();
	/// <summary>
	/// The buffs that act at the end of the round.
	/// </summary>
	public static List<BuffStep> tBuff = new List<BuffStep>();
	/// <summary>
	/// Fighters that join the field (a new wave, a summon), waiting for their turn to show.
	/// </summary>
	public static List<List<FighterData>> CallFights = new List<List<FighterData>>();
	/// <summary>
	/// The pet's id, the pet's and the role's skill for auto battle.
	/// </summary>
	public static int pID;
	public static int psID;
	public static int rsID;
	/// <summary>
	/// The seats of the field by site. A click on a seat picks it as the target.
	/// </summary>
	public static Transform[] We = new Transform[20];

	static bool playing;
	static List<StateData.fState> waiting = new List<StateData.fState>();

	/// <summary>
	/// The site that fights beside this one (a fighter and its pet).
	/// </summary>
	public static byte GetCompanion(byte site)
	{
		return (byte)(site % 10 < 5 ? site + 5 : site - 5);
	}

	/// <summary>
	/// GEvent.BattleState. A state that comes while a round is played waits for its end.
	/// </summary>
	public static void StateChange(Message m)
	{
		if (playing)
			waiting.Add((StateData.fState)m.obj);
		else if (battleData.state != StateData.fState.END)
			Change(battleData, (StateData.fState)m.obj);
	}

	/// <summary>
	/// The battle map is ready: the seats take the fighters, and the battle screens replace the
	/// others.
	/// </summary>
	public static void Begin(BattleData d)
	{
		if (GameData.Battle == null)
		{
			GameData.Battle = new GameObject();
			GameData.Battle.name = "Battle";
		}
		for (int i = 0; i < We.Length; i++)
		{
			Transform t = GameData.Battle.transform.Find(i.ToString());
			if (t == null)
			{
				t = new GameObject().transform;
				t.name = i.ToString();
				t.parent = GameData.Battle.transform;
				// Each side has a row of 5 in front and 5 behind, facing the other side.
				t.localPosition = new Vector3((i % 5 - 2) * 1.5f, 0, (i < 10 ? -1 : 1) * (i % 10 < 5 ? 2f : 3.5f));
				t.localEulerAngles = new Vector3(0, i < 10 ? 0 : 180, 0);
				t.gameObject.AddComponent<BoxCollider>();
				UIEventListener.Get(t.gameObject).onClick += Target;
			}
			We[i] = t;
		}
		foreach (byte k in d.fighters.Keys)
			Show(d, k);
		Join(d);
		if (GameData.Normal != null)
			GameData.Normal.SetActive(false);
		GameData.Battle.SetActive(true);
		UIManager.AddMessage(UIManager.UIEvent.CloseAll);
		UIManager.AddMessage(UIManager.UIEvent.Battle_Init_Fighters_Info);
		GControl.Instance.StartCoroutine(Run(d));
		Continue();
	}

	static void Change(BattleData d, StateData.fState s)
	{
		d.state = s;
		switch (s)
		{
		case StateData.fState.ROLEPART:
			Join(d);
			d.SubStateChange(StateData.fsState.MENU);
			d.useOrder = orderType.SKILL;
			d.useSkill = rsID;
			d.bag = new List<StateData.pBag>();
			foreach (StateData.pBag b in NetData.player.bag.Values)
				if (XmlData.itemTemplate.ContainsKey(b.itemid) && XmlData.itemTemplate[b.itemid].battle)
					d.bag.Add(b);
			// Round 1 comes with autoTime -1 so that auto battle acts at once.
			if (d.roundNum > 1)
				d.autoTime = AutoWait;
			Talk(d, talkType.Turn, 0);
			if (!Alive(d, d.playerSite))
				Change(d, StateData.fState.PETPART);
			break;
		case StateData.fState.PETPART:
			d.SubStateChange(StateData.fsState.MENU);
			d.useOrder = orderType.SKILL;
			d.useSkill = psID;
			if (Alive(d, d.petSite))
				pID = d.fighters[d.petSite].id;
			else
				Change(d, StateData.fState.WAIT);
			break;
		case StateData.fState.WAIT:
			Continue();
			break;
		case StateData.fState.ROUNDFLOW:
			GControl.Instance.StartCoroutine(Flow(d));
			break;
		case StateData.fState.WAVE:
			Join(d);
			break;
		case StateData.fState.END:
			GControl.Instance.StartCoroutine(End(d));
			break;
		}
	}

	/// <summary>
	/// Counts the round's seconds down, and gives auto battle's order once it has chosen a skill.
	/// </summary>
	static IEnumerator Run(BattleData d)
	{
		float t = 0;
		while (battleData == d && d.state != StateData.fState.END)
		{
			t += Time.deltaTime;
			if (t >= 1)
			{
				t -= 1;
				if (Auto && d.autoTime >= 0)
					d.autoTime--;
				if (d.state == StateData.fState.ROLEPART || d.state == StateData.fState.PETPART || d.state == StateData.fState.WAIT)
				{
					// Out of time, the server decides this round's orders.
					if (d.roundTime > 0)
						d.roundTime--;
					else if (!isShow && d.state != StateData.fState.WAIT)
						Change(d, StateData.fState.WAIT);
				}
			}
			if (Auto && d.autoTime < 0 && d.sstate_now == StateData.fsState.TARGET
				&& (d.state == StateData.fState.ROLEPART || d.state == StateData.fState.PETPART))
			{
				List<int> enemy = new List<int>();
				foreach (byte k in d.fighters.Keys)
					if (k >= 10 && d.fighters[k].hp > 0)
						enemy.Add(d.fighters[k].fid);
				if (enemy.Count > 0)
					Order(d, enemy[Random.Range(0, enemy.Count)]);
			}
			yield return null;
		}
	}

	static void Target(GameObject go)
	{
		BattleData d = battleData;
		byte k = byte.Parse(go.name);
		if (d.sstate_now == StateData.fsState.TARGET && d.fighters.ContainsKey(k)
			&& (d.state == StateData.fState.ROLEPART || d.state == StateData.fState.PETPART))
			Order(d, d.fighters[k].fid);
	}

	/// <summary>
	/// Sends the chosen order on target tfid and moves to the pet's part, or after it to waiting.
	/// </summary>
	static void Order(BattleData d, int tfid)
	{
		bool role = d.state == StateData.fState.ROLEPART;
		int id = d.useOrder == orderType.ITEM ? d.useItem : d.useOrder == orderType.SKILL ? d.useSkill : 0;
		if (!isShow)
			NetWorkManager.Battle_Order(d.useOrder, d.fighters[role ? d.playerSite : d.petSite].fid, tfid, id);
		Change(d, role ? StateData.fState.PETPART : StateData.fState.WAIT);
	}

	/// <summary>
	/// Plays the round step by step, then asks the server for the next round.
	/// </summary>
	static IEnumerator Flow(BattleData d)
	{
		playing = true;
		foreach (Step s in StepbyStep)
		{
			Talk(d, talkType.Skill, s.mfid);
			if (s.otype == orderType.SKILL && XmlData.skillTemplate.ContainsKey(s.oid))
				NewBattlePanel_FloatInfoGroup.Instance.AddSkillName(XmlData.skillTemplate[s.oid].name[0]);
			else if (s.otype == orderType.CALL)
				Join(d);
			byte m = Site(d, s.mfid);
			if (d.fighters.ContainsKey(m))
				Hurt(d.fighters[m], s.valueType, s.value, hurtResult.SUCCESS, false);
			Buffs(d, s.bBuff);
			bool kill = false;
			foreach (tStep t in s.tS)
			{
				byte k = Site(d, t.fid);
				if (!d.fighters.ContainsKey(k))
					continue;
				FighterData f = d.fighters[k];
				bool alive = f.hp > 0;
				Hurt(f, t.valueType, t.value, t.hResult, true);
				Buffs(d, t.dBuff);
				if (t.HitFly)
				{
					Out(d, k, d.FlyList);
				}
				else if (alive && f.hp <= 0)
				{
					kill = true;
					Out(d, k, d.DieList);
				}
			}
			if (kill)
				Talk(d, talkType.Dead, s.mfid);
			yield return new WaitForSeconds(StepTime);
		}
		Buffs(d, tBuff);
		playing = false;
		if (waiting.Count > 0)
		{
			foreach (StateData.fState s in waiting)
				GControl.AddMessage(GControl.GEvent.BattleState, 0, s);
			waiting.Clear();
		}
		else if (isShow)
			Continue();
		else
			NetWorkManager.Battle_AskRound();
	}

	/// <summary>
	/// After a pause on the last blow: the reward, then back to the map with the screens that
	/// were open before.
	/// </summary>
	static IEnumerator End(BattleData d)
	{
		yield return new WaitForSeconds(EndTime);
		if (!isShow)
			UIManager.AddMessage(UIManager.UIEvent.Battle_Reward_Open);
		NewBattlePanel.Instance.Close();
		UIManager.AddMessage(UIManager.UIEvent.OpenSaveAll);
		foreach (FighterData f in d.fighters.Values)
			if (f.mod != null)
				Object.Destroy(f.mod.gameObject);
		CallFights.Clear();
		GameData.Battle.SetActive(false);
		if (GameData.Normal != null)
			GameData.Normal.SetActive(true);
		if (!isShow)
			GControl.AddMessage(GControl.GEvent.PlayerState, NetData.player.roleID, StateData.pState.NORMAL);
		Continue();
	}

	/// <summary>
	/// The waiting fighters take their sites, replacing whoever stood there.
	/// </summary>
	static void Join(BattleData d)
	{
		foreach (List<FighterData> list in CallFights)
			foreach (FighterData f in list)
			{
				if (d.fighters.ContainsKey(f.site) && d.fighters[f.site].mod != null)
					Object.Destroy(d.fighters[f.site].mod.gameObject);
				d.fighters[f.site] = f;
				if (f.type == StateData.fighterType.PET && f.id == NetData.player.petID)
					d.petSite = f.site;
				Show(d, f.site);
				NewBattlePanel.Instance.PetSummonRefresh(f.site);
			}
		CallFights.Clear();
	}

	/// <summary>
	/// Seats the fighter and loads its model.
	/// </summary>
	static void Show(BattleData d, byte k)
	{
		FighterData f = d.fighters[k];
		f.frame = We[k];
		StateData.gameType t = StateData.gameType.MERCENARY;
		if (f.type == StateData.fighterType.PLAYER)
			t = StateData.gameType.ROLE;
		else if (f.type == StateData.fighterType.ROBOT)
			t = StateData.gameType.ROBOT;
		else if (f.type == StateData.fighterType.NPC)
			t = StateData.gameType.NPC;
		else if (f.type == StateData.fighterType.MONSTER || f.type == StateData.fighterType.PET || f.type == StateData.fighterType.MERCENARYPET)
			t = StateData.gameType.MONSTER;
		DownloadManager.AddDown(k, t, StateData.instanceState.BATTLE);
	}

	static void Hurt(FighterData f, hurtType type, int value, hurtResult r, bool show)
	{
		if (type == hurtType.HP)
			f.hp = System.Math.Min(System.Math.Max(f.hp + value, 0), f.hpmax);
		else
			f.mp = System.Math.Min(System.Math.Max(f.mp + value, 0), f.mpmax);
		if (show)
			NewBattlePanel_FloatInfoGroup.Instance.AddFloatNum(type, value, r, f.mod != null ? f.mod : f.frame);
	}

	static void Buffs(BattleData d, List<BuffStep> list)
	{
		foreach (BuffStep b in list)
		{
			byte k = Site(d, b.fid);
			if (!d.fighters.ContainsKey(k))
				continue;
			FighterData f = d.fighters[k];
			if (b.bstate == buffState.Remove)
				f.buffList.Remove(b.bid);
			else
				f.buffList[b.bid] = b.layer;
			if (b.value != 0)
				Hurt(f, b.valueType, b.value, hurtResult.SUCCESS, true);
		}
	}

	/// <summary>
	/// A fighter is out: a dead one lies where it fell, one knocked off leaves the field.
	/// </summary>
	static void Out(BattleData d, byte k, List<BattleData.OutBasic> list)
	{
		FighterData f = d.fighters[k];
		BattleData.OutBasic o = new BattleData.OutBasic();
		o.fid = f.id;
		o.ftype = f.type;
		list.Add(o);
		if (list == d.DieList)
		{
			if (f.mod != null)
				f.mod.GetComponent<Animator>().SetBool("Die", true);
			return;
		}
		if (f.mod != null)
			Object.Destroy(f.mod.gameObject);
		d.fighters.Remove(k);
		if (k == d.petSite)
			d.petSite = 100;
	}

	/// <summary>
	/// Says the lines of this kind that fighter did sets off (all of them at the round's start).
	/// </summary>
	static void Talk(BattleData d, talkType type, int did)
	{
		if (!d.TalkList.ContainsKey(type))
			return;
		List<BattleData.TalkBasic> list = d.TalkList[type];
		foreach (BattleData.TalkBasic t in list.ToArray())
		{
			if (type != talkType.Turn && t.did != did)
				continue;
			list.Remove(t);
			byte k = Site(d, t.tid);
			if (d.fighters.ContainsKey(k))
				NewBattle_DialogGroup.Instance.AddDialog(k, LBTool.GetLanguage(t.talkid), TalkTime);
		}
	}

	static bool Alive(BattleData d, byte k)
	{
		return d.fighters.ContainsKey(k) && d.fighters[k].hp > 0;
	}

	/// <summary>
	/// The site of the fighter with this fid; 255 when it isn't on the field.
	/// </summary>
	static byte Site(BattleData d, int fid)
	{
		foreach (byte k in d.fighters.Keys)
			if (d.fighters[k].fid == fid)
				return k;
		return 255;
	}

	/// <summary>
	/// A story waits for the battle to reach its next point.
	/// </summary>
	static void Continue()
	{
		if (Story2.S2 != null)
			Story2.Continue = true;
		if (Story6.S6 != null)
			Story6.Continue = true;
	}
}
