// Stands in for the scenes of the Unity build, built in code as the scripts expect them: the first scene (Logo,
// level 0), what the Login scene holds besides the panels that UIManager builds, and the root of the Game scene.
using UnityEngine;

public static class Scenes
{
	public static void Register()
	{
		Application.SceneBuilders["Login"] = BuildLogin;
		Application.SceneBuilders["Game"] = BuildGame;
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
		foreach (GameObject g in new[] { cam, light, ground, game, rig }) g.SetActive(true);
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

	static UILabel Label(string name, GameObject parent) { return Child(name, parent.transform).AddComponent<UILabel>(); }
}
