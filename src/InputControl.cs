using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's own avatar in the game scene (NetData.player.frame, under the world's root): the
/// clicks on the map, the focused target and the walk. A walk goes straight to its point; on the
/// way the position goes to the server (1011) every MOVE_SEND_TIME seconds, and once where it ends.
/// FunctionMove walks to a target of any scene and, once there, does what the target is for.
/// </summary>
public class InputControl : MonoBehaviour
{
	public static InputControl Instance;
	/// <summary>
	/// The focus marker; its parent is the focused object's frame.
	/// </summary>
	public static Transform focus;
	public static StateData.gameType focusType;
	public static int focusID;
	/// <summary>
	/// The quest that the last auto-walk was for; the NPC screen puts it first.
	/// </summary>
	public static int focusTask;
	/// <summary>
	/// The scene of FunctionMove's target, 0 when there is none. A walk that has to change maps goes
	/// on when the player enters that scene.
	/// </summary>
	public static int functionScene;
	/// <summary>
	/// Whether the server runs the auto-walk loop (the flag sent with 1065).
	/// </summary>
	public static bool Contact;
	static StateData.gameType goType;
	static int goID;
	Transform goTf;
	MoveMotor motor;
	bool walking;
	Vector3 dest;
	float stop, sendTime = -GameData.MOVE_SEND_TIME;
	int wayIndex;
	List<Vector3> way;

	void Awake()
	{
		Instance = this;
		NetData.player.frame = transform;
		GameData.Normal = transform.parent.gameObject;
		GControl.AddEvent(GControl.GEvent.PlayerState, PlayerState);
		// The avatar's arrival in the game scene is the Game state, taken at once: the screens built with the map see it when they start.
		GControl.Instance.GameStateChange(new Message(GControl.GEvent.GameState, 0, GControl.gameState.Game));
	}
	void Start()
	{
		motor = GetComponent<MoveMotor>();
		transform.position = NetData.player.lastPosition;
		if (functionScene == NetData.player.sceneID)
			FunctionMove(functionScene, goType, goID);
	}
	void PlayerState(Message m)
	{
		NetData.player.state = (StateData.pState)m.obj;
		InstanceManager.InstanceState((int)m.arg3, NetData.player.state);
	}
	void Update()
	{
		if (!walking)
		{
			// Moved by the server, as a team member follows its leader.
			if (NetData.player.isMove && motor.Move(NetData.player.lastPosition, 0f))
				NetData.player.isMove = false;
			return;
		}
		bool there = motor.Move(dest, stop);
		if (there || Time.time - sendTime >= GameData.MOVE_SEND_TIME)
		{
			sendTime = Time.time;
			NetWorkManager.Logic_Move(transform.position);
		}
		if (!there)
			return;
		// Looking for monsters goes round the map's way points until something ends it.
		if (way != null)
		{
			wayIndex = (wayIndex + 1) % way.Count;
			dest = way[wayIndex];
			return;
		}
		walking = false;
		if (goType != StateData.gameType.NONE && goType != StateData.gameType.GATE)
			Arrive();
	}
	/// <summary>
	/// The player's collider enters a gate (InstanceManager.InstanceGate): the server carries the
	/// player through it (1015). A walk to a target in that gate's map goes on there.
	/// </summary>
	void OnTriggerEnter(Collider other)
	{
		if (other.tag != GameData.TAG_GATE)
			return;
		walking = false;
		NetWorkManager.Transfer_NpcOrGate(1, int.Parse(other.name));
		if (functionScene == NetData.player.sceneID)
		{
			functionScene = 0;
			goType = StateData.gameType.NONE;
		}
	}
	/// <summary>
	/// A press on the map's background: walks to the ground point, or to the NPC, treasure or collect
	/// point under the pointer (the gathering screen open for another point closes); another player is
	/// only focused.
	/// </summary>
	public void ClickJuage()
	{
		RaycastHit hit;
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		if (!Physics.Raycast(ray.origin, ray.direction, out hit, 1000f, (int)GameData.LayerMask_CanClick))
			return;
		Transform t = hit.transform;
		switch (t.tag)
		{
			case GameData.TAG_NPC:
				// Walking up by hand: no quest of an auto-walk comes first on his screen.
				focusTask = 0;
				FunctionMove(NetData.player.sceneID, StateData.gameType.NPC, int.Parse(t.name), t);
				break;
			case GameData.TAG_TREASURE:
				FunctionMove(NetData.player.sceneID, StateData.gameType.TREASURE, int.Parse(t.name), t);
				break;
			case GameData.TAG_OTHER:
				Focus(t, StateData.gameType.ROLE, int.Parse(t.name));
				break;
			case GameData.TAG_COLLECT:
				GameUICollectPanel.Instance.CloseCollect();
				FunctionMove(NetData.player.sceneID, StateData.gameType.COLLECT, XmlData.mapTemplate[NetData.player.sceneID].collect.FindIndex(c => c.vec.Equals(t.position)));
				break;
			default:
				if (goType != StateData.gameType.NONE)
					GControl.AddMessage(GControl.GEvent.PlayerState, NetData.player.roleID, StateData.pState.NORMAL);
				GoEnd(false);
				InstanceManager.InstanceTouch(hit.point);
				MainPanel.Instance.TargetClose();
				Walk(hit.point, 0f);
				break;
		}
	}
	/// <summary>
	/// Walks to a target: an NPC (id), a map's collect point (its index in the map's list), a gate
	/// (id), or the map's way points to meet monsters. In another scene it goes through the gate that
	/// leads there, or has the server carry the player there (1015). tf is the target's object when
	/// it was clicked.
	/// </summary>
	public void FunctionMove(int scene, StateData.gameType type, int id, Transform tf = null)
	{
		GoEnd(false);
		if (type == StateData.gameType.NONE)
			return;
		functionScene = scene;
		goType = type;
		goID = id;
		goTf = tf;
		GControl.AddMessage(GControl.GEvent.PlayerState, NetData.player.roleID, StateData.pState.AUTOMOVE);
		XmlData.s_mapTemplate map = XmlData.mapTemplate[NetData.player.sceneID];
		if (scene != NetData.player.sceneID)
		{
			if (map.gate != null)
				foreach (int g in map.gate.Keys)
					if (XmlData.gateTemplate[g].targetMapId == scene)
					{
						Walk(map.gate[g], 0f);
						return;
					}
			NetWorkManager.Transfer_NpcOrGate(0, scene, id);
			return;
		}
		if (tf != null)
			Focus(tf, type, id);
		switch (type)
		{
			case StateData.gameType.NPC:
				Walk(tf != null ? tf.position : NpcSpot(map, id), XmlData.npcTemplate[id].bhw.y + GameData.RoleW);
				break;
			case StateData.gameType.TREASURE:
				Walk(tf.position, GameData.TreasureW + GameData.RoleW);
				break;
			case StateData.gameType.COLLECT:
				Walk(map.collect[id].vec, 0f);
				break;
			case StateData.gameType.GATE:
				Walk(map.gate[id], 0f);
				break;
			case StateData.gameType.MONSTER:
				if (map.way == null || map.way.Count == 0)
					return;
				for (int i = 1; i < map.way.Count; i++)
					if (Vector3.Distance(map.way[i], transform.position) < Vector3.Distance(map.way[wayIndex], transform.position))
						wayIndex = i;
				way = map.way;
				Walk(way[wayIndex], 0f);
				break;
		}
	}
	/// <summary>
	/// Stops the walk where the player stands and drops FunctionMove's target; send tells the server
	/// where the player stopped.
	/// </summary>
	public void GoEnd(bool send)
	{
		if (walking && send)
			NetWorkManager.Logic_Move(transform.position);
		walking = false;
		way = null;
		wayIndex = 0;
		goType = StateData.gameType.NONE;
		functionScene = 0;
	}
	public static void FocusClear()
	{
		if (focus != null)
			Destroy(focus.gameObject);
		focus = null;
		focusType = StateData.gameType.NONE;
		focusID = 0;
	}
	void Walk(Vector3 p, float s)
	{
		dest = p;
		stop = s;
		walking = true;
	}
	/// <summary>
	/// The map's spot of NPC id nearest to the player (a collect NPC may stand at several).
	/// </summary>
	Vector3 NpcSpot(XmlData.s_mapTemplate map, int id)
	{
		Vector3 p = transform.position;
		float best = float.MaxValue;
		foreach (XmlData.s_npcInfo n in map.npc)
			if (n.id == id && Vector3.Distance(n.vec, transform.position) < best)
			{
				best = Vector3.Distance(n.vec, transform.position);
				p = n.vec;
			}
		return p;
	}
	void Focus(Transform tf, StateData.gameType type, int id)
	{
		float w = type == StateData.gameType.NPC ? XmlData.npcTemplate[id].bhw.y : type == StateData.gameType.ROLE ? GameData.RoleW : GameData.TreasureW;
		focus = InstanceManager.InstanceFocus(tf, w);
		focusType = type;
		focusID = id;
		if (type != StateData.gameType.TREASURE)
			MainPanel.Instance.TargetRefresh();
	}
	/// <summary>
	/// At FunctionMove's target: an NPC's screen opens; a quest's collect spot is gathered (1080) and
	/// a trigger spot counts for the quest that it is bound to (1063), both after the gathering bar;
	/// a collect point opens its gathering screen; a treasure is opened (25001).
	/// </summary>
	void Arrive()
	{
		StateData.gameType t = goType;
		int id = goID;
		goType = StateData.gameType.NONE;
		functionScene = 0;
		GControl.AddMessage(GControl.GEvent.PlayerState, NetData.player.roleID, StateData.pState.NORMAL);
		switch (t)
		{
			case StateData.gameType.NPC:
				if (NetData.ND.ContainsKey(id))
				{
					Focus(NetData.ND[id].frame, t, id);
					NewNpcPanel.Instance.Open();
				}
				else if (NetData.FD.ContainsKey(id))
				{
					Transform tf = goTf;
					foreach (Transform f in NetData.FD[id].frame)
						if (tf == null || Vector3.Distance(f.position, transform.position) < Vector3.Distance(tf.position, transform.position))
							tf = f;
					Focus(tf, t, id);
					if (XmlData.npcTemplate[id].type == StateData.NpcType.COLLECT)
						GameUICollectPanel.Instance.OpenCollect(id, 1);
					else
						foreach (int q in NetData.FD[id].bindTask)
							if (NetData.player.quest.ContainsKey(q) && NetData.player.quest[q] == StateData.questState.WAITING)
								for (int i = 0; i < XmlData.questTemplate[q].target.Count; i++)
									if (XmlData.questTemplate[q].target[i].id == id)
										GameUICollectPanel.Instance.OpenCollect(id, 1, q, i);
				}
				break;
			case StateData.gameType.COLLECT:
				GameUICollectPanel.Instance.OpenCollect(XmlData.mapTemplate[NetData.player.sceneID].collect[id].id, 0);
				break;
			case StateData.gameType.TREASURE:
				NetWorkManager.Treasure_Open(id);
				break;
		}
	}
}
