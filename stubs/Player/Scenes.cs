// Stands in for the scenes of the Unity build, built in code as the scripts expect them: the first scene (Logo,
// level 0), what the Login scene holds besides the panels that UIManager builds, the root of the Game scene and the
// tutorial scenes Story1 and Story6 (the Game scene's objects with the story's cast and scripts).
using UnityEngine;

public static class Scenes
{
	public static void Register()
	{
		Application.SceneBuilders["Login"] = BuildLogin;
		Application.SceneBuilders["Game"] = BuildGame;
		Application.SceneBuilders["Story1"] = BuildStory1;
		Application.SceneBuilders["Story6"] = BuildStory6;
	}

	// Logo: GControl, which persists, with the managers (SDKInterface on its own child, as the SDK calls it by
	// that name), and the Logo object with the version check, the table loader and their labels. Each root is
	// built inactive and then switched on, so that every Awake finds its fields set.
	public static void BuildLogo()
	{
		GameObject gc = Root("GControl");
		gc.AddComponent<GControl>();
		gc.AddComponent<UIManager>().UIPrefab = ((GameObject)Resources.Load("UIRoot")).transform;
		gc.AddComponent<NetWorkManager>();
		gc.AddComponent<AudioManager>();
		DownloadManager dm = gc.AddComponent<DownloadManager>();
		dm.enabled = false;
		gc.AddComponent<DestroyManager>();
		gc.AddComponent<AvatarManager>();
		InstancePrefabs(gc.AddComponent<InstanceManager>(), gc.transform);
		Child("SDKInterface", gc.transform).AddComponent<SDKInterface>();

		GameObject go = Root("Logo");
		Logo logo = go.AddComponent<Logo>();
		VersionManager vm = go.AddComponent<VersionManager>();
		XmlManager xm = go.AddComponent<XmlManager>();
		xm.enabled = false;
		logo.x = vm.xm = xm;
		vm.dm = dm;
		vm.versionDown = Child("versionDown", go.transform);
		vm.SizeRatio = Label("SizeRatio", vm.versionDown);
		vm.Ratio = Label("Ratio", vm.versionDown);
		vm.FileName = Label("FileName", vm.versionDown);
		vm.xmlDown = Child("xmlDown", go.transform);
		vm.xmlDown.SetActive(false);
		logo.XmlName = Label("XmlName", vm.xmlDown);
		logo.Ratio = Label("Ratio", vm.xmlDown);
		logo.Notice = Child("Notice", go.transform);
		logo.Title = Label("Title", logo.Notice);
		logo.Content = Label("Content", logo.Notice);
		UIButtonMessage close = Child("Close", logo.Notice.transform).AddComponent<UIButtonMessage>();
		close.target = go;
		close.functionName = "CloseNotice";

		gc.SetActive(true);
		go.SetActive(true);
	}

	// InstanceManager's inspector prefabs, with the scripts that it reads from their copies; kept under an
	// inactive holder, so that only the copies that Instantiate makes run.
	static void InstancePrefabs(InstanceManager im, Transform gc)
	{
		Transform h = Child("Prefabs", gc).transform;
		h.gameObject.SetActive(false);
		GameObject player = Child("Player", h), npc = Child("Npc", h), treasure = Child("Treasure", h), collect = Child("Collect", h);
		player.AddComponent<PlayerAI>();
		player.AddComponent<MoveMotor>();
		player.AddComponent<CharacterController>();
		player.tag = GameData.TAG_OTHER;
		player.layer = GameData.LAYER_OTHER;
		npc.tag = GameData.TAG_NPC;
		npc.layer = GameData.LAYER_NPC;
		treasure.tag = GameData.TAG_TREASURE;
		treasure.layer = GameData.LAYER_TREASURE;
		treasure.AddComponent<SphereCollider>();
		// A collect point lies on the ground: the clicks on the map hit it.
		collect.tag = GameData.TAG_COLLECT;
		collect.layer = GameData.LAYER_PLANE;
		collect.AddComponent<BoxCollider>();
		npc.AddComponent<NpcAI>();
		npc.AddComponent<FNpcAI>();
		npc.AddComponent<MoveMotor>();
		npc.AddComponent<CharacterController>();
		im.playerPrefab = player.transform;
		im.npcPrefab = npc.transform;
		im.monsterPrefab = Child("Monster", h).transform;
		im.collectPrefab = collect.transform;
		im.shadowPrefab = Child("Shadow", h).transform;
		im.treasurePrefab = treasure.transform;
		im.TaskPrefab = new[] { Child("Task0", h).transform, Child("Task1", h).transform, Child("Task2", h).transform };
		im.touchPrefab = Child("Touch", h).transform;
		im.focusPrefab = Child("Focus", h).transform;
		im.targetPrefab = new[] { Child("Target", h).transform };
	}

	// Login: the background picture (TexturePanel, which CreatePanel.Back shows again).
	static void BuildLogin()
	{
		Object.Instantiate(Resources.Load("Panel/TexturePanel")).name = "TexturePanel";
	}

	// Game (loaded additively over the map): the main camera and its rig (CameraControl, which takes the camera and
	// follows the player), the light, the ground "LBTerrain" (a wide box on the ground layer, which the walk and
	// the clicks on the map hit), and under the "Game" root the player's own avatar: MoveMotor, its collider (which enters the gates), then InputControl.
	public static void BuildGame()
	{
		foreach (GameObject g in GameRoots()) g.SetActive(true);
	}

	// The Game scene's roots, not yet active: the camera, the light, the ground, "Game", the camera's rig.
	static GameObject[] GameRoots()
	{
		GameObject cam = Root("Main Camera"), light = Root("Directional light"), ground = Root("LBTerrain"), game = Root("Game"), rig = Root("CameraRig");
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		cam.AddComponent<AudioListener>();
		light.AddComponent<Light>();
		ground.AddComponent<BoxCollider>();
		ground.layer = GameData.LAYER_PLANE;
		ground.transform.position = new Vector3(0f, -0.5f, 0f);
		ground.transform.localScale = new Vector3(10000f, 1f, 10000f);
		GameObject player = Child("Player", game.transform);
		player.tag = GameData.TAG_PLAYER;
		player.AddComponent<MoveMotor>();
		player.AddComponent<CharacterController>();
		player.AddComponent<InputControl>();
		rig.AddComponent<CameraControl>().player = player.transform;
		return new[] { cam, light, ground, game, rig };
	}

	// Story1: the Game scene and "Story" (Story_1), which fills the cast with their models and starts Story1 (level
	// 1) or Story4; each part's Next is the one after it: Story1, Story2 (the first fight), Story3, Story4 (the game
	// until level 4, then the transfer), Story5 (its camera path, then map 5001). The cast: each holds a model; the
	// story's camera.
	static void BuildStory1()
	{
		GameObject[] game = GameRoots();
		Transform r = Root("Story").transform;
		Story_1 s = r.gameObject.AddComponent<Story_1>();
		s.CameraController = game[4]; s.Player = game[3].transform.Find("Player").gameObject;
		StoryCamera(Child("Camera", r));
		s.Door = Child("Door", r);
		s.Boss = Actor("Boss", r); s.FS = Actor("FS", r); s.ZS = Actor("ZS", r); s.SR = Actor("SR", r); s.QS = Actor("QS", r);
		s.X = Actor("X", r); s.PlayerP = Actor("PlayerP", r);
		s.Buff1_1 = Child("Buff1_1", r); s.Buff1_2 = Child("Buff1_2", r); s.Buff1_3 = Child("Buff1_3", r);
		s.Buff1_4 = Child("Buff1_4", r); s.Buff1_5 = Child("Buff1_5", r);
		s.Buff2 = Child("Buff2", r); s.Buff3 = Child("Buff3", r); s.Buff4 = Child("Buff4", r);
		Talk t = new Talk(r);
		GameObject g1 = Part("Story1", r), g2 = Part("Story2", r), g3 = Part("Story3", r), g4 = Part("Story4", r), g5 = Part("Story5", r);
		s.Story1 = g1; s.Story4 = g4;
		Story1 p1 = g1.AddComponent<Story1>();
		p1.P1 = Child("P1", g1.transform); p1.P2 = Child("P2", g1.transform); p1.P3 = Child("P3", g1.transform);
		p1.P4 = Child("P4", g1.transform); p1.P5 = Child("P5", g1.transform);
		p1.Boss = s.Boss; p1.ZS = s.ZS.transform; p1.FS = s.FS.transform; p1.QS = s.QS.transform; p1.SR = s.SR.transform;
		p1.Player = s.PlayerP.transform; p1.Door = s.Door.transform;
		p1.TalkP = t.P; p1.TalkT = t.T; p1.RD = t.RD; p1.LD = t.LD; p1.RU = t.RU; p1.LU = t.LU;
		p1.Effect1 = Part("Effect1", g1.transform); p1.Effect2 = Part("Effect2", g1.transform); p1.Effect3 = Part("Effect3", g1.transform);
		p1.Next = g2;
		Story2 p2 = g2.AddComponent<Story2>();
		p2.TalkP = t.P; p2.TalkT = t.T; p2.RD = t.RD; p2.LD = t.LD; p2.RU = t.RU; p2.LU = t.LU;
		p2.Next = g3;
		Story3 p3 = g3.AddComponent<Story3>();
		p3.Boss = s.Boss; p3.ZS = s.ZS.transform; p3.FS = s.FS.transform; p3.QS = s.QS.transform; p3.SR = s.SR.transform;
		p3.Player = s.PlayerP.transform; p3.X = s.X.transform; p3.Door = s.Door;
		p3.TalkP = t.P; p3.TalkT = t.T; p3.RD = t.RD; p3.LD = t.LD; p3.RU = t.RU; p3.LU = t.LU;
		p3.Next = g4;
		Story4 p4 = g4.AddComponent<Story4>();
		p4.GameController = s.CameraController; p4.Player = s.Player; p4.PlayerP = s.PlayerP;
		p4.ZS = s.ZS; p4.FS = s.FS; p4.QS = s.QS; p4.SR = s.SR;
		p4.Next = g5;
		Story5 p5 = g5.AddComponent<Story5>();
		p5.Effect4 = Part("Effect4", g5.transform);
		p5.ZS = s.ZS.transform; p5.FS = s.FS.transform; p5.QS = s.QS.transform; p5.SR = s.SR.transform;
		p5.Player = s.PlayerP.transform; p5.Door = s.Door;
		p5.TalkP = t.P; p5.TalkT = t.T; p5.RD = t.RD; p5.LD = t.LD; p5.RU = t.RU; p5.LU = t.LU;
		Child("CameraPath", g5.transform).AddComponent<CameraPathAnimator>();
		foreach (GameObject g in game) g.SetActive(true);
		r.gameObject.SetActive(true);
	}

	// Story6 (map 5001 at level 4, after Story5): "Story" (Story_2, which keeps the player's avatar away, fills the
	// cast and starts Story6: the fight with the boss, then map 4) is there before the Game scene's objects.
	static void BuildStory6()
	{
		GameObject[] game = GameRoots();
		Transform r = Root("Story").transform;
		Story_2 s = r.gameObject.AddComponent<Story_2>();
		s.CameraController = game[4]; s.Player = game[3].transform.Find("Player").gameObject;
		s.Boss = Actor("Boss", r); s.FS = Actor("FS", r); s.ZS = Actor("ZS", r); s.QS = Actor("QS", r); s.PlayerP = Actor("PlayerP", r);
		Talk t = new Talk(r);
		GameObject g6 = Part("Story6", r);
		s.Story6 = g6;
		Story6 p6 = g6.AddComponent<Story6>();
		p6.ZS = s.ZS.transform; p6.FS = s.FS.transform; p6.QS = s.QS.transform; p6.Player = s.PlayerP.transform; p6.Boss = s.Boss.transform;
		p6.TalkP = t.P; p6.TalkT = t.T; p6.RD = t.RD; p6.LD = t.LD; p6.RU = t.RU; p6.LU = t.LU;
		p6.Camera1 = Child("Camera1", g6.transform);
		StoryCamera(p6.Camera1);
		p6.CE = p6.Camera1.AddComponent<CameraEffect>();
		r.gameObject.SetActive(true);
		foreach (GameObject g in game) g.SetActive(true);
	}

	static GameObject Root(string name)
	{
		GameObject g = new GameObject(name);
		g.SetActive(false);
		return g;
	}

	static GameObject Child(string name, Transform parent)
	{
		GameObject g = new GameObject(name);
		g.transform.parent = parent;
		return g;
	}

	// A part of the story or an effect: an inactive child that the story switches on.
	static GameObject Part(string name, Transform parent)
	{
		GameObject g = Child(name, parent);
		g.SetActive(false);
		return g;
	}

	// The story's own camera: the main camera while the game's rig is off.
	static void StoryCamera(GameObject g)
	{
		g.tag = "MainCamera";
		g.AddComponent<Camera>();
	}

	// One of the cast: its model (the first child) plays the story's actions on its Animator.
	static GameObject Actor(string name, Transform parent)
	{
		GameObject g = Child(name, parent);
		Child("model", g.transform).AddComponent<Animator>();
		return g;
	}

	// The story's speech bubble: its text and the four tails.
	class Talk
	{
		public Transform P;
		public UILabel T;
		public GameObject RD, LD, RU, LU;
		public Talk(Transform parent)
		{
			P = Child("Talk", parent).transform;
			P.gameObject.SetActive(false);
			T = Label("Text", P.gameObject);
			RD = Child("RD", P); LD = Child("LD", P); RU = Child("RU", P); LU = Child("LU", P);
		}
	}

	static UILabel Label(string name, GameObject parent) { return Child(name, parent.transform).AddComponent<UILabel>(); }
}
