using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

// The game keeps its world in statics (the engine's objects, NetData, the event queues): its tests
// can't run side by side.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class BattleTests
{
	static void Receive(SendPackaging sp)
	{
		object net = RuntimeHelpers.GetUninitializedObject(typeof(NetWorkManager));
		typeof(NetWorkManager).GetMethod("Analyse", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(net, new object[] { sp.getSend() });
		Engine.Step(0.02f);
	}

	static List<Message> Queue(Type type)
	{
		return (List<Message>)type.GetField("EventList", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
	}

	static List<Message> UIEvents()
	{
		return Queue(typeof(UIManager));
	}

	// The game object that holds GControl, a camera, the battle screen, and the tables of the player's class and a monster.
	static void World()
	{
		Engine.Reset();
		UIEvents().Clear();
		Queue(typeof(GControl)).Clear();
		Battle.Auto = false;
		Battle.isShow = false;
		GameData.Battle = null;
		new GameObject().AddComponent<GControl>();
		Battle.CallFights.Clear();
		new GameObject().AddComponent<Camera>();
		UnityEngine.Object.Instantiate(Resources.Load("Panel/NewBattlePanel"));
		Engine.Step(0.02f);
		NetData.player.roleID = 7;
		NetData.player.oc = StateData.ocType.APPRENTICE;
		XmlData.roleTemplate[StateData.ocType.APPRENTICE] = new XmlData.s_roleTemplate { prefab = "r", nCommonAttack = 9 };
		XmlData.monsterTemplate[300] = new XmlData.s_monsterTemplate { prefab = "m" };
		XmlData.mapTemplate[NetData.player.sceneID] = new XmlData.s_mapTemplate { sBattleMap = "b" };
	}

	// The game's connection, to a listener of the test's: the peer reads what the game sends.
	static Socket Connect(out TcpListener server)
	{
		server = new TcpListener(IPAddress.Loopback, 0);
		server.Start();
		NetWorkManager.client = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
		NetWorkManager.client.Connect(IPAddress.Loopback, ((IPEndPoint)server.LocalEndpoint).Port);
		Socket peer = server.AcceptSocket();
		peer.ReceiveTimeout = 5000;
		return peer;
	}

	// The player (fid 31) at site 2 against a monster (fid 41) at 12, on a loaded battle map.
	static void Seat()
	{
		Battle.battleData = new BattleData();
		Battle.battleData.isA = true;
		Battle.battleData.playerSite = 2;
		Battle.battleData.fighters[2] = new FighterData { fid = 31, id = 7, type = StateData.fighterType.PLAYER, hp = 100, hpmax = 100 };
		Battle.battleData.fighters[12] = new FighterData { fid = 41, rid = 300, type = StateData.fighterType.MONSTER, hp = 50, hpmax = 50 };
		Battle.battleData.mapReady = true;
	}

	// A new round: the role's part.
	static void Round()
	{
		GControl.AddMessage(GControl.GEvent.BattleState, 0, StateData.fState.ROLEPART);
		Engine.Step(0.02f);
	}

	static void Click(MonoBehaviour button)
	{
		button.gameObject.SendMessage("OnClick");
		Engine.Step(0.02f);
	}

	static void Seat(byte site)
	{
		GameObject seat = Battle.We[site].gameObject;
		UIEventListener.Get(seat).onClick(seat);
		Engine.Step(0.02f);
	}

	// A list's cell, named as the lists name them (a skill's id, a bag entry's index, a pet's id), and its button.
	static T Cell<T>(string name) where T : MonoBehaviour
	{
		GameObject cell = new GameObject();
		cell.name = name;
		GameObject bg = new GameObject();
		bg.transform.parent = cell.transform;
		return bg.AddComponent<T>();
	}

	static NewBattlePanel_RoleMenuControl Role(NewBattlePanel_RoleMenuControl.ButType type)
	{
		NewBattlePanel_RoleMenuControl b = new GameObject().AddComponent<NewBattlePanel_RoleMenuControl>();
		b.Type = type;
		return b;
	}

	static NewBattlePanel_PetMenuControl Pet(NewBattlePanel_PetMenuControl.ButType type)
	{
		NewBattlePanel_PetMenuControl b = new GameObject().AddComponent<NewBattlePanel_PetMenuControl>();
		b.Type = type;
		return b;
	}

	// The next packet that the game sent: its protocol, then 5001's fields (order, own fid, target fid, skill or item).
	static (int, byte, int, int, int) Sent(Socket peer)
	{
		byte[] head = new byte[4];
		for (int n = 0; n < 4; )
			n += peer.Receive(head, n, 4 - n, SocketFlags.None);
		byte[] p = new byte[(head[2] << 8 | head[3]) - 4];
		for (int n = 0; n < p.Length; )
			n += peer.Receive(p, n, p.Length - n, SocketFlags.None);
		int At(int i) { return p[i] << 24 | p[i + 1] << 16 | p[i + 2] << 8 | p[i + 3]; }
		return p.Length < 15 ? (p[0] << 8 | p[1], (byte)0, 0, 0, 0) : (p[0] << 8 | p[1], p[2], At(3), At(7), At(11));
	}

	// 6008: one fighter (monster 300) joins at a wire site, in a new wave (wave > 0) or summoned (0).
	static SendPackaging Joining(byte wave, int fid, StateData.fighterType type, int id, byte site)
	{
		SendPackaging sp = new SendPackaging(6008);
		sp.addByte(wave);
		sp.addByte(1);
		sp.addInt(fid);
		sp.addByte((byte)type);
		sp.addInt(id);
		sp.addInt(300);
		sp.addByte(site);
		for (int i = 0; i < 4; i++)
			sp.addInt(60);
		return sp;
	}

	static void Fighter(SendPackaging sp, int fid, StateData.fighterType type, int id, int rid, byte site)
	{
		sp.addInt(fid);
		sp.addByte((byte)type);
		sp.addInt(id);
		sp.addInt(rid);
		sp.addString("");
		sp.addByte(1);
		sp.addByte(site);
		sp.addInt(100);
		sp.addInt(100);
		sp.addInt(50);
		sp.addInt(50);
	}

	[Fact]
	public void ServerBattleMovesItsStateAndOpensThenClosesTheScreens()
	{
		World();
		SendPackaging start = new SendPackaging(6004);
		start.addByte(0);
		start.addByte(1);
		Fighter(start, 31, StateData.fighterType.PLAYER, 7, 0, 3);
		start.addByte(1);
		Fighter(start, 41, StateData.fighterType.MONSTER, 0, 300, 13);
		Receive(start);
		BattleData data = Battle.battleData;
		Assert.Equal((StateData.fState.WAIT, (byte)2), (data.state, data.playerSite));

		// The battle map has loaded: the screens change and the fighters take their seats.
		data.mapReady = true;
		Assert.Same(Battle.We[12], data.fighters[12].frame);

		SendPackaging round = new SendPackaging(6002);
		round.addInt(1);
		round.addInt(30);
		round.addByte(0);
		Receive(round);
		Assert.Equal((StateData.fState.ROLEPART, StateData.fsState.MENU, 1, 30), (data.state, data.sstate_now, data.roundNum, data.roundTime));

		SendPackaging end = new SendPackaging(6005);
		end.addInt(0);
		end.addByte(1);
		end.addInt(10);
		end.addByte(0);
		end.addInt(3);
		end.addInt(5);
		Receive(end);
		Assert.Equal(StateData.fState.END, data.state);
		for (int i = 0; i < 60; i++)
			Engine.Step(0.02f);
		UIManager.UIEvent[] screens = { UIManager.UIEvent.CloseAll, UIManager.UIEvent.Battle_Init_Fighters_Info, UIManager.UIEvent.Battle_Reward_Open, UIManager.UIEvent.OpenSaveAll };
		Assert.Equal(screens, UIEvents().Select(m => m.msgID).Where(screens.Contains));
		Assert.False(GameData.Battle.activeSelf);
	}

	[Fact]
	public void AttackFromTheRoleMenuGoesOutOnTheClickedFighter()
	{
		World();
		using Socket peer = Connect(out TcpListener server);
		Seat();
		Round();

		NewBattlePanel_RoleMenuControl atk = new GameObject().AddComponent<NewBattlePanel_RoleMenuControl>();
		atk.Type = NewBattlePanel_RoleMenuControl.ButType.Atk;
		atk.OnClick();
		Assert.Equal(StateData.fsState.TARGET, Battle.battleData.sstate_now);
		GameObject enemy = Battle.We[12].gameObject;
		UIEventListener.Get(enemy).onClick(enemy);

		// 5001: SKILL, the player's fid, the target's fid, the class's common attack.
		byte[] got = new byte[19];
		for (int n = 0; n < got.Length; )
			n += peer.Receive(got, n, got.Length - n, SocketFlags.None);
		Assert.Equal(new byte[] { 0, 0, 0, 19, 0x13, 0x89, 1, 0, 0, 0, 31, 0, 0, 0, 41, 0, 0, 0, 9 }, got);
		// No pet: the round's orders are given. A second click orders nothing.
		Assert.Equal(StateData.fState.WAIT, Battle.battleData.state);
		UIEventListener.Get(enemy).onClick(enemy);
		Thread.Sleep(100);
		Assert.Equal(0, peer.Available);
		NetWorkManager.client.Close();
		server.Stop();
	}

	[Fact]
	public void EachOrderOfTheRoleMenuGoesOutWithItsFields()
	{
		World();
		using Socket peer = Connect(out TcpListener server);
		NetData.player.petlimit = 99;
		NetData.player.bag.Clear();
		NetData.player.bag[0] = new StateData.pBag { fid = 9001, itemid = 700, count = 2 };
		XmlData.itemTemplate[700] = new XmlData.s_itemTemplate { battle = true };
		Seat();

		// A skill from the list on the monster; a potion from the bag on herself; a catch; then the orders
		// that go out at once. With no pet, each ends the round's orders.
		Round();
		Click(Cell<NewBattlePanel_RoleSkillCellControl>("21001"));
		Seat(12);
		Round();
		Click(Cell<NewBattlePanel_RoleItemCellControl>("0"));
		Seat(2);
		Round();
		Click(Role(NewBattlePanel_RoleMenuControl.ButType.Catch));
		Seat(12);
		foreach (var b in new[] { NewBattlePanel_RoleMenuControl.ButType.Def, NewBattlePanel_RoleMenuControl.ButType.ChangePosition, NewBattlePanel_RoleMenuControl.ButType.Escape })
		{
			Round();
			Click(Role(b));
			Engine.Step(0.02f);
			Assert.Equal(StateData.fState.WAIT, Battle.battleData.state);
		}
		(int, byte, int, int, int)[] orders = { (5001, 1, 31, 41, 21001), (5001, 2, 31, 31, 9001), (5001, 5, 31, 41, 0), (5001, 3, 31, 31, 0), (5001, 7, 31, 31, 0), (5001, 8, 31, 31, 0) };
		Assert.Equal(orders, orders.Select(o => Sent(peer)));
		NetWorkManager.client.Close();
		server.Stop();
	}

	[Fact]
	public void ASummonedPetTakesTheFieldAndGivesItsOwnOrders()
	{
		World();
		Seat();
		// One pet, resting (ready to come out); its class's common attack is skill 8. It holds Bite (21003, active)
		// in slot 0 and a passive skill (21005) in slot 1.
		NetData.player.petID = 0;
		NetData.player.pet = new List<int> { 502 };
		NetData.MD.Clear();
		NetData.MD[502] = new MonsterData { id = 502, rid = 300, state = StateData.petState.READY };
		NetData.MD[502].skill[0] = new MonsterData.skillPart { id = 21003, lv = 1 };
		NetData.MD[502].skill[1] = new MonsterData.skillPart { id = 21005, lv = 1 };
		XmlData.skillTemplate[21003] = new XmlData.s_skillTemplate { isActive = true, name = new List<int> { 0 } };
		XmlData.skillTemplate[21005] = new XmlData.s_skillTemplate { name = new List<int> { 0 } };
		XmlData.monsterTemplate[300] = new XmlData.s_monsterTemplate { prefab = "m", commonAttack = 8 };
		using Socket peer = Connect(out TcpListener server);

		// The pet list's cell summons the pet: no pet out, so no one is replaced (0).
		Round();
		Click(Cell<NewBattlePanel_PetListCellControl>("502"));
		Assert.Equal((5001, (byte)6, 31, 0, 502), Sent(peer));
		// The round: the pet fights now (4002), comes in (6008, fid 35 at site 8) and is summoned (6003: one step, 6).
		SendPackaging state = new SendPackaging(4002);
		state.addByte(1);
		state.addInt(502);
		state.addByte((byte)StateData.petState.FIGHT);
		state.addByte(0);
		Receive(state);
		Receive(Joining(0, 35, StateData.fighterType.PET, 502, 8));
		SendPackaging flow = new SendPackaging(6003);
		flow.addByte(1);
		flow.addByte((byte)Battle.orderType.CALL);
		flow.addInt(31);
		flow.addInt(502);
		flow.addInt(0);
		flow.addByte(0);
		flow.addInt(0);
		flow.addByte(0);
		flow.addInt(0);
		flow.addByte(0);
		flow.addByte(0);
		Receive(flow);
		for (int i = 0; i < 60; i++)
			Engine.Step(0.02f);
		Assert.Equal((5002, (byte)0, 0, 0, 0), Sent(peer));
		Assert.Equal((byte)7, Battle.battleData.petSite);

		// Each round the role defends, then the pet's menu gives the pet's order. Skill lists the active skill only
		// (on the battle screen); its cell and a seat give the order.
		NewBattlePanel.Instance.Open();
		var got = new List<(int, byte, int, int, int)>();
		foreach (var b in new[] { NewBattlePanel_PetMenuControl.ButType.Def, NewBattlePanel_PetMenuControl.ButType.Protect, NewBattlePanel_PetMenuControl.ButType.ChangePosition, NewBattlePanel_PetMenuControl.ButType.Atk, NewBattlePanel_PetMenuControl.ButType.Skill })
		{
			Round();
			Click(Role(NewBattlePanel_RoleMenuControl.ButType.Def));
			Assert.Equal((5001, (byte)3, 31, 31, 0), Sent(peer));
			Assert.Equal(StateData.fState.PETPART, Battle.battleData.state);
			Click(Pet(b));
			if (b == NewBattlePanel_PetMenuControl.ButType.Skill)
			{
				Transform grid = NewBattlePanel_PetSkillGroup.Instance.Grid.transform;
				Assert.Equal(new[] { "21003" }, Enumerable.Range(0, grid.childCount).Select(i => grid.GetChild(i).name));
				Click(grid.Find("21003/BG").GetComponent<NewBattlePanel_PetSkillCellControl>());
			}
			if (b == NewBattlePanel_PetMenuControl.ButType.Atk || b == NewBattlePanel_PetMenuControl.ButType.Skill)
				Seat(12);
			got.Add(Sent(peer));
		}
		Assert.Equal(new (int, byte, int, int, int)[] { (5001, 3, 35, 35, 0), (5001, 4, 35, 31, 0), (5001, 7, 35, 35, 0), (5001, 1, 35, 41, 8), (5001, 1, 35, 41, 21003) }, got);
		NetWorkManager.client.Close();
		server.Stop();
	}

	[Fact]
	public void ASecondWaveTakesTheFieldAndItsLineIsSaidAtTheNextRound()
	{
		World();
		XmlData.language[5] = "Onward!";
		Seat();
		NewBattlePanel.Instance.Open();
		// After a round: wave 2 (a monster, fid 51, at wire site 13), its line at the next round's start, round 2.
		Receive(Joining(2, 51, StateData.fighterType.MONSTER, 0, 13));
		SendPackaging talk = new SendPackaging(6007);
		talk.addInt(0);
		talk.addInt(51);
		talk.addInt(5);
		talk.addByte((byte)Battle.talkType.Turn);
		Receive(talk);
		SendPackaging round = new SendPackaging(6002);
		round.addInt(2);
		round.addInt(30);
		round.addByte(0);
		Receive(round);
		Engine.Step(0.02f);
		BattleData data = Battle.battleData;
		Assert.Equal((StateData.fState.ROLEPART, 2, (byte)2, 51), (data.state, data.roundNum, data.roundWave, data.fighters[12].fid));
		Assert.Same(Battle.We[12], data.fighters[12].frame);
		Assert.Contains("Onward!", NewBattle_DialogGroup.Instance.GetComponentsInChildren<UILabel>(true).Select(l => l.text));
	}

	[Fact]
	public void AutoFightGivesTheOrdersOfEachRound()
	{
		World();
		NetData.player.skill.Clear();
		Seat();
		NewBattlePanel.Instance.Open();
		using Socket peer = Connect(out TcpListener server);
		// Round 1: the button turns auto fight on and the code orders at once; the class's common attack on the
		// only foe. Round 2: after the auto wait (3 s), again.
		Round();
		Click(NewBattlePanel.Instance.AutoBut.GetComponent<NewBattlePanel_Control>());
		for (int i = 0; i < 5; i++)
			Engine.Step(0.02f);
		Assert.Equal((5001, (byte)1, 31, 41, 9), Sent(peer));
		Battle.battleData.roundNum = 2;
		Battle.battleData.roundTime = 30;
		Round();
		for (int i = 0; i < 250; i++)
			Engine.Step(0.02f);
		Assert.Equal((5001, (byte)1, 31, 41, 9), Sent(peer));
		Assert.Equal(StateData.fState.WAIT, Battle.battleData.state);
		NetWorkManager.client.Close();
		server.Stop();
	}
}
