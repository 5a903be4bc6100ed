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

	// The game object that holds GControl, and one fighter on each side: the player (fid 31) and a
	// monster (fid 41).
	static void World()
	{
		Engine.Reset();
		UIEvents().Clear();
		Queue(typeof(GControl)).Clear();
		Battle.Auto = false;
		Battle.isShow = false;
		GameData.Battle = null;
		new GameObject().AddComponent<GControl>();
		GameObject panel = new GameObject();
		panel.AddComponent<NewBattlePanel>();
		panel.AddComponent<NewBattlePanel_RoleTargetGroup>();
		panel.SetActive(false);
		NetData.player.roleID = 7;
		NetData.player.oc = StateData.ocType.APPRENTICE;
		XmlData.roleTemplate[StateData.ocType.APPRENTICE] = new XmlData.s_roleTemplate { prefab = "r", nCommonAttack = 9 };
		XmlData.monsterTemplate[300] = new XmlData.s_monsterTemplate { prefab = "m" };
		XmlData.mapTemplate[NetData.player.sceneID] = new XmlData.s_mapTemplate { sBattleMap = "b" };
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
		TcpListener server = new TcpListener(IPAddress.Loopback, 0);
		server.Start();
		NetWorkManager.client = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
		NetWorkManager.client.Connect(IPAddress.Loopback, ((IPEndPoint)server.LocalEndpoint).Port);
		using Socket peer = server.AcceptSocket();
		peer.ReceiveTimeout = 5000;

		Battle.battleData = new BattleData();
		Battle.battleData.playerSite = 2;
		Battle.battleData.fighters[2] = new FighterData { fid = 31, id = 7, type = StateData.fighterType.PLAYER, hp = 100, hpmax = 100 };
		Battle.battleData.fighters[12] = new FighterData { fid = 41, rid = 300, type = StateData.fighterType.MONSTER, hp = 50, hpmax = 50 };
		Battle.battleData.mapReady = true;
		GControl.AddMessage(GControl.GEvent.BattleState, 0, StateData.fState.ROLEPART);
		Engine.Step(0.02f);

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
}
