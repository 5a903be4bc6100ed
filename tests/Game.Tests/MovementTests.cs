/*
 * Drives the player's click-to-walk and quest auto-walk towards NPC 100 in scene 1 through engine
 * steps, then checks the focus, the NPC screen and the packets sent. World rebuilds the shared
 * static game state each time and hooks the game's client socket to a loopback server end. Sent
 * drains that end and splits the bytes into packets with BE. Walk advances the engine long enough
 * for a walk to finish, so a test calls World, then gives its input, then Walk, then Sent.
 */
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

/// <summary>
/// Tests in the same xUnit collection never run in parallel, which these need because World resets
/// static engine and game data.
/// </summary>
[Collection("Engine")]
public class MovementTests
{
	const int Npc = 100, Quest = 900;
	/// <summary>
	/// The accepted end of the loopback connection; World replaces it each time and Sent reads from
	/// it.
	/// </summary>
	static Socket server;

	// Scene 1: the player at the origin, NPC 100 five units away, the NPC screen and the main screen's
	// target bar, and a server end that takes the packets.
	static NpcData World()
	{
		// Clearing first matters because every test shares the static engine, tables and panels,
		// and leftovers from an earlier test would change the focus and the packets.
		Engine.Reset();
		NetData.ND.Clear();
		NetData.FD.Clear();
		InputControl.functionScene = 0;
		NetData.player = new PlayerData { roleID = 7, sceneID = 1 };
		XmlData.mapTemplate[1] = new XmlData.s_mapTemplate { npc = new List<XmlData.s_npcInfo> { new XmlData.s_npcInfo { id = Npc, vec = new Vector3(5f, 0f, 0f) } } };
		XmlData.npcTemplate[Npc] = new XmlData.s_npcTemplate { type = StateData.NpcType.NORMAL, bhw = new Vector2(1.5f, 0.5f) };
		new GameObject().AddComponent<GControl>();
		new GameObject().AddComponent<GuidePanel>();
		GameObject npcScreen = new GameObject();
		npcScreen.AddComponent<NewNpcPanel>();
		GameObject hidden = new GameObject();
		hidden.SetActive(false);
		// The main screen and its target bar sit under an inactive parent, so they are not active
		// in the scene while the TargetIcon, TargetLevel and TargetName children can still be
		// reached.
		MainPanel.Instance = Child("MainPanel", hidden.transform).AddComponent<MainPanel>();
		MainPanel.Instance.TargetToggle = Child("Target", hidden.transform).transform;
		Child("TargetIcon", MainPanel.Instance.TargetToggle).AddComponent<UISprite>();
		Child("TargetLevel", MainPanel.Instance.TargetToggle).AddComponent<UILabel>();
		Child("TargetName", MainPanel.Instance.TargetToggle).AddComponent<UILabel>();
		InstanceManager.focus = new GameObject("Focus").transform;
		// The MainCamera tag lets Camera.main find this camera when the click test turns the NPC's
		// position into a screen point.
		new GameObject().AddComponent<Camera>().tag = "MainCamera";

		// Named by its id and given the NPC tag and layer; in Unity the CharacterController is
		// also a collider, and the position matches the map template's 5 units.
		GameObject npc = new GameObject(Npc.ToString()) { tag = GameData.TAG_NPC, layer = GameData.LAYER_NPC };
		npc.AddComponent<CharacterController>();
		npc.transform.position = new Vector3(5f, 0f, 0f);
		NetData.ND[Npc] = new NpcData { npcid = Npc, frame = npc.transform };
		GameObject player = Child("Player", new GameObject("Game").transform);
		player.AddComponent<MoveMotor>();
		player.AddComponent<InputControl>();

		// Port 0 lets the system pick a free port; the listener is stopped once the one connection
		// is accepted, and the accepted socket keeps working.
		TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		NetWorkManager.client = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
		NetWorkManager.client.Connect(IPAddress.Loopback, ((IPEndPoint)listener.LocalEndpoint).Port);
		server = listener.AcceptSocket();
		listener.Stop();
		// The screens' Start runs as when the game builds them; the NPC screen's parts are not here.
		Engine.Step(0.05f);
		// Turned off only after its Start has run, so each test begins with the NPC screen hidden.
		npcScreen.SetActive(false);
		return NetData.ND[Npc];
	}

	static GameObject Child(string name, Transform parent)
	{
		GameObject g = new GameObject(name);
		g.transform.parent = parent;
		return g;
	}

	// The packets that reached the server: protocol number and the fields' bytes.
	static List<(int proto, byte[] body)> Sent()
	{
		List<byte> all = new List<byte>();
		byte[] buf = new byte[4096];
		// Poll waits up to 200000 microseconds (0.2 s) for more bytes, so the loop ends once the
		// client has been quiet that long.
		while (server.Poll(200000, SelectMode.SelectRead) && server.Available > 0)
			all.AddRange(buf.Take(server.Receive(buf)));
		List<(int, byte[])> packets = new List<(int, byte[])>();
		// Each packet begins with a 4-byte big-endian length that counts its own 6-byte header,
		// then a 2-byte protocol number; a length of 10 gives a 4-byte body from i+6 and the next
		// packet at i+10.
		for (int i = 0; i < all.Count; i += BE(all, i, 4))
			packets.Add((BE(all, i + 4, 2), all.Skip(i + 6).Take(BE(all, i, 4) - 6).ToArray()));
		return packets;
	}

	/// <summary>
	/// Reads n bytes starting at at as a big-endian number, so 0x01 0x02 gives 258; with n of 2 the
	/// result is sign-extended through short, so 0xFF 0xFE gives -2.
	/// </summary>
	static int BE(IList<byte> b, int at, int n)
	{
		int v = 0;
		for (int i = 0; i < n; i++)
			v = v << 8 | b[at + i];
		return n == 2 ? (short)v : v;
	}

	static void Walk()
	{
		// 40 steps of 0.05 s give two seconds of game time for the walk.
		for (int i = 0; i < 40; i++)
			Engine.Step(0.05f);
	}

	[Fact]
	public void ClickOnAnNpcFocusesItWalksThereAndOpensItsScreen()
	{
		NpcData nd = World();
		// Puts the pointer on the NPC's screen position so that ClickJuage picks the NPC.
		Input.mousePosition = Camera.main.WorldToScreenPoint(nd.frame.position);
		InputControl.Instance.ClickJuage();
		Assert.Equal((StateData.gameType.NPC, Npc), (InputControl.focusType, InputControl.focusID));
		// Focusing alone does not open the screen; it opens only once the walk arrives.
		Assert.False(NewNpcPanel.Instance.GetShow());

		Walk();
		Assert.True(NewNpcPanel.Instance.GetShow());
		Assert.Same(nd, NewNpcPanel.Instance.NpcData);
		Assert.Same(nd.frame, InputControl.focus.parent);
		// It stops where the two touch: the NPC's width (0.5) and the player's (0.8) from its centre.
		Assert.InRange(NetData.player.frame.position.x, 3.6f, 3.7f);
	}

	[Fact]
	public void AutoWalkToAQuestsNpcSendsTheMovesAndOpensTheDialogueThere()
	{
		NpcData nd = World();
		// The quest starts at NPC 100 in scene 1 and the player may take it, so GetAutoWalkInfo
		// can fill scene, npc and type from it.
		XmlData.questTemplate[Quest] = new XmlData.s_questTemplate { label = StateData.questLabel.main, startNpc = Npc, startNpcScene = 1 };
		NetData.player.quest[Quest] = StateData.questState.CANDO;
		int scene = -1, npc = -1;
		StateData.gameType type = StateData.gameType.NONE;
		UIDataShare.GetAutoWalkInfo(Quest, ref scene, ref npc, ref type);
		Assert.True(UIDataShare.StartAutoWalk(npc, scene, type, Quest));
		Assert.False(NewNpcPanel.Instance.GetShow());

		Walk();
		List<(int proto, byte[] body)> sent = Sent();
		// The first packet out must be 1065, ahead of the 1011 moves, and at least two moves are
		// expected.
		Assert.Equal(1065, sent[0].proto);
		List<byte[]> moves = sent.Where(p => p.proto == 1011).Select(p => p.body).ToList();
		Assert.True(moves.Count >= 2);
		// The last move's body must begin with a big-endian int between 360 and 370.
		Assert.InRange(BE(moves.Last(), 0, 4), 360, 370);
		Assert.True(NewNpcPanel.Instance.GetShow());
		Assert.Same(nd, NewNpcPanel.Instance.NpcData);
		Assert.Equal(Quest, InputControl.focusTask);
	}
}
