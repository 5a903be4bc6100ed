using System.Collections.Generic;

/// <summary>
/// One battle as the client knows it: the fighters by site (own side 0 to 9, the other side 10 to
/// 19), the state that the server's packets set, and the order the player is making.
/// </summary>
public class BattleData
{
	/// <summary>
	/// A line to say: when the fighter did acts (or, for Dead, kills), the fighter tid says talkid.
	/// </summary>
	public class TalkBasic
	{
		public int did;
		public int tid;
		public int talkid;
	}

	/// <summary>
	/// A fighter that died or was knocked off the field: its id (a pet's id for pets) and kind.
	/// </summary>
	public class OutBasic
	{
		public int fid;
		public StateData.fighterType ftype;
	}

	public Dictionary<byte, FighterData> fighters = new Dictionary<byte, FighterData>();
	public byte playerSite;
	/// <summary>
	/// 100 while the player has no pet on the field.
	/// </summary>
	public byte petSite = 100;
	public Battle.battleType type;
	/// <summary>
	/// True when the player is on the side of the start packet's first list.
	/// </summary>
	public bool isA;

	public StateData.fState state = StateData.fState.WAIT;
	public StateData.fsState sstate_now = StateData.fsState.MENU;
	List<StateData.fsState> back = new List<StateData.fsState>();

	public Battle.orderType useOrder;
	public int useSkill;
	public int useItem;
	/// <summary>
	/// The bag items that can be used in battle.
	/// </summary>
	public List<StateData.pBag> bag = new List<StateData.pBag>();

	public int roundNum;
	/// <summary>
	/// Seconds left to give this round's orders.
	/// </summary>
	public int roundTime;
	public byte roundWave;
	/// <summary>
	/// Seconds before auto battle gives the order; below 0 it gives it at once.
	/// </summary>
	public int autoTime;

	public List<OutBasic> DieList = new List<OutBasic>();
	public List<OutBasic> FlyList = new List<OutBasic>();
	public Dictionary<Battle.talkType, List<TalkBasic>> TalkList = new Dictionary<Battle.talkType, List<TalkBasic>>();

	bool ready;
	/// <summary>
	/// Set when the battle map has loaded; the battle shows from then on.
	/// </summary>
	public bool mapReady
	{
		get { return ready; }
		set
		{
			bool begin = value && !ready;
			ready = value;
			if (begin)
				Battle.Begin(this);
		}
	}

	/// <summary>
	/// Moves the part's choice on (menu, skill, item, call, target). MENU starts the choice over.
	/// </summary>
	public void SubStateChange(StateData.fsState s)
	{
		if (s == StateData.fsState.MENU)
			back.Clear();
		else
			back.Add(sstate_now);
		sstate_now = s;
	}

	/// <summary>
	/// Goes back one choice; with none left, to the menu.
	/// </summary>
	public void SubStateBack()
	{
		sstate_now = StateData.fsState.MENU;
		if (back.Count > 0)
		{
			sstate_now = back[back.Count - 1];
			back.RemoveAt(back.Count - 1);
		}
	}
}
