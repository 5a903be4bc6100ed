/*
 * Runs the game's global event loop and scene flow on one object that survives scene loads.
 * AddEvent registers one handler per GEvent in EventPool, AddMessage appends messages to EventList
 * from anywhere, and Update drains that list in order each frame, calling each message's handler.
 * GameStateChange sets nowState. For Login and Load it fades and loads the scene named after the
 * state; for Game it sets up gates, collectables, terrain, lighting and camera and queues the
 * player, team and NPC downloads through DownloadManager. Other handlers toggle the heartbeat
 * timers, parse quest packets into the player's quests and template progress, and run screen
 * fades.
 */
using System;						 
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GControl : MonoBehaviour
{
	/// <summary>
	/// Member names double as scene names: LoadScene loads nowState.ToString(), so Login loads the
	/// scene called Login.
	/// </summary>
	public enum gameState
	{
		Logo,
		Login,
		Load,
		Game
	}
	public enum GEvent
	{
		None,
		GameState,
		PlayerState,
		BattleState,
		Task,
		Heart,
		Instance,
		Audio,
		Destroy,
		Avatar,
		Fade
	}
	public static GControl Instance;
	public static gameState nowState;
	/// <summary>
	/// One handler per event; AddEvent replaces any earlier one.
	/// </summary>
	static Dictionary<GControl.GEvent,eventHandler> EventPool = new Dictionary<GEvent, eventHandler>();
	/// <summary>
	/// Queued messages, handled oldest first by Update.
	/// </summary>
	static List<Message> EventList = new List<Message>();
	public Texture2D Fight;
	/// <summary>
	/// Counts the heartbeats sent by Heart.
	/// </summary>
	int ds=0;
	GameUIYesNoBox gover;
	public int num;
	void OnApplicationQuit()
	{
		NetWorkManager.Instance.DisConnect();
	}
	/// <summary>
	/// Spawns the NPCs listed in the current map template. COLLECT and TRIGGER NPCs are merged by
	/// id into NetData.FD, collecting one position and rotation per listing. Every other NPC
	/// becomes its own NpcData in NetData.ND, gets an instance and, if it has a prefab, a download;
	/// ND.Add throws if the same ordinary NPC id is listed twice.
	/// </summary>
	void NpcInit()
	{
		if(XmlData.mapTemplate[NetData.player.sceneID].npc!=null)
		{
			for(int i =0 ;i < XmlData.mapTemplate[NetData.player.sceneID].npc.Count ; i ++)
			{
				int npcId = XmlData.mapTemplate[NetData.player.sceneID].npc[i].id;
				Vector3 pos = XmlData.mapTemplate[NetData.player.sceneID].npc[i].vec;
				float rota = XmlData.mapTemplate[NetData.player.sceneID].npc[i].nRotate;
				if(XmlData.npcTemplate[npcId].type == StateData.NpcType.COLLECT||XmlData.npcTemplate[npcId].type == StateData.NpcType.TRIGGER)
				{
					if(!NetData.FD.ContainsKey(npcId))
					{ // 队列当中该NPC还没有

						FNpcData fd = new FNpcData();
						fd.name = XmlData.language[XmlData.npcTemplate[npcId].name];
						fd.bindTask = XmlData.npcTemplate[npcId].bindTask;
						NetData.FD.Add(npcId,fd);
					}
					NetData.FD[npcId].lastPosition.Add(pos);
					NetData.FD[npcId].rotation.Add(rota);
				}
				else
				{
					NpcData npc = new NpcData();
					npc.lastPosition = pos;
					npc.npcid = npcId;

					npc.rotation = rota;
					NetData.ND.Add(npcId,npc);
                    InstanceManager.AddInstance(StateData.gameType.NPC,npcId,LBTool.GetLanguage(XmlData.npcTemplate[npcId].name),StateData.instanceState.NORMAL,false);
					if(XmlData.npcTemplate[npcId].prefab!=null)
					{
                        DownloadManager.AddDown(npcId, StateData.gameType.NPC,StateData.instanceState.NORMAL);
					}
				}
			}
			// Merged NPCs each get one instance and one download after all listings are gathered.
			// This loop also covers FD entries that existed before the call.
			foreach(int npcid in NetData.FD.Keys)
			{
                InstanceManager.AddInstance(StateData.gameType.NPC,npcid, NetData.FD[npcid].name, StateData.instanceState.NORMAL, false); 
                if (XmlData.npcTemplate[npcid].prefab != null)
                    DownloadManager.AddDown(npcid, StateData.gameType.NPC,StateData.instanceState.NORMAL);
			}
		}
	}
	/// <summary>
	/// The equipment type is passed boxed as e, and DownloadManager later unboxes it.
	/// </summary>
	void AvatarInit()
	{
		if(NetData.player.equip.ContainsKey(StateData.equipType.WEAPON))
			DownloadManager.AddDown(NetData.player.roleID,NetData.player.equip[StateData.equipType.WEAPON].itemid,StateData.gameType.EQUIP,StateData.equipType.WEAPON);
		if(NetData.player.equip.ContainsKey(StateData.equipType.COAT))
			DownloadManager.AddDown(NetData.player.roleID,NetData.player.equip[StateData.equipType.COAT].itemid,StateData.gameType.EQUIP,StateData.equipType.COAT);
	}
	/// <summary>
	/// Every player in NetData.PD gets an instance and a role download in NORMAL state.
	/// </summary>
	void TeamInit()
	{
		foreach(int rid in NetData.PD.Keys)
		{
			InstanceManager.AddInstance(StateData.gameType.ROLE,rid,NetData.PD[rid].name,StateData.instanceState.NORMAL,false);
			DownloadManager.AddDown(rid,StateData.gameType.ROLE,StateData.instanceState.NORMAL);
		}
	}
	/// <summary>
	/// Resets the player, the NetData collections and the arena and main panel data; LoadScene
	/// calls it when the new state is Login.
	/// </summary>
	void ClearAllData()
	{
		GameData.First=true;

		NetData.player = new PlayerData();
		NetData.MD.Clear();
		NetData.PD.Clear();
		NetData.ND.Clear();
		NetData.FD.Clear();
		NetData.TD.Clear();
		ArenaPanel.ClearData();
		MainPanel.Clear();  // 组队的数据也理一理
	}

	public void GameStateChange(Message m)
	{
		// m.obj holds the state as a boxed int. nowState is set before the switch because
		// LoadScene and OnLevelWasLoaded read it.
		gameState state = (gameState)((int)m.obj);
		nowState = state;
		switch(state)
		{
		case gameState.Login:
            StartCoroutine(LoadScene());
			break;
		case gameState.Load:
            StartCoroutine(LoadScene());
			break;
		case gameState.Game:
            InstanceManager.AddInstance(StateData.gameType.GATE, NetData.player.sceneID, null, StateData.instanceState.NORMAL, true);
            InstanceManager.AddInstance(StateData.gameType.COLLECT, NetData.player.sceneID, null, StateData.instanceState.NORMAL, true);

            GameObject.Find("LBTerrain").transform.parent = NetData.player.frame.parent;
            if (GameObject.Find("Directional light") != null)
            {
                GameObject.Find("Directional light").GetComponent<Light>().cullingMask = ~GameData.LayerMask_UI;
            }
            if (Camera.main != null)
            {
                // -2049 is ~2048, which is every layer except layer 11; F12 in Update toggles the
                // UI camera between this mask and 2048.
                Camera.main.cullingMask = -2049;
                if (Camera.main.GetComponent<AudioListener>() != null)
                {
                    DestroyImmediate(Camera.main.GetComponent<AudioListener>());
                }
            }
            // 进入游戏则+个人信息、头像、组队信息、NPC的加载
            DownloadManager.AddDown(NetData.player.roleID, StateData.gameType.ROLE, StateData.instanceState.NORMAL);
            // The player's role download is queued just above, so it comes before weapons, team
            // members and NPCs in DownloadManager's queue.
            AvatarInit();
            TeamInit();
            NpcInit();
			// Load_Finish is reported here only when neither story object exists.
			if(Story1.S1 == null && Story6.S6 == null)
			{
				NetWorkManager.Load_Finish();
			}
			break;
		case gameState.Logo:

			break;
		}

	}
	IEnumerator LoadScene()
	{ 

		if(AudioManager.Main_Audio != null)
		{
            // Before the fade, the main audio is handed to DestroyManager.
            DestroyManager.AddDestroy(StateData.gameType.AUDIO, false, AudioManager.Main_Audio);

		}
		// Waits the full 0.2 second fade before the scene is switched.
		yield return StartCoroutine(Fade(BlackScreen.fadeType.fade_in,0.2f));
		Application.LoadLevel(nowState.ToString());
		// Login clears all player data as its scene loads: the game's screens read it until the fade ends.
		if(nowState == gameState.Login) ClearAllData();
		// The NORMAL texture slot is unloaded on every scene change, so the next NORMAL texture
		// request downloads it again.
		if(DownloadManager.texture!=null)
		{
			DownloadManager.texture.Unload(true);
			DownloadManager.texture=null;
		}
	}
	void AddHeart(Message m)
	{
		// Each Heart message toggles the timers. The first starts Heart every 60 seconds after a
		// 60 second delay and TimeKeeping every second starting now; the next cancels both. The
		// message content is ignored.
		if(!IsInvoking("Heart"))
		{
			InvokeRepeating("Heart",60,60);
			InvokeRepeating("TimeKeeping",0,1);
		}
		else
		{
			CancelInvoke("Heart");
			CancelInvoke("TimeKeeping");
		}
	}

	void AddTask(Message m)
	{
		// Reads the packet in this order: a short count, then per quest an int id and a byte
		// state, and a long only for AUTOFINISH while in Game. WAITING, COMPLETE and FAIL quests
		// then add a byte target count, one progress byte per target and a byte reward count. Each
		// read advances the same ReceiveParse, so the order must match.
		ReceiveParse rp = (ReceiveParse)m.obj;
		ArrayList questIdTemp = new ArrayList ();
		short numTemp = rp.getShort ();
		for (int i = 0; i<numTemp; i++) 
		{
			int idTemp = rp.getInt ();
			questIdTemp.Add (idTemp);
			StateData.questState state = (StateData.questState)rp.getByte ();
			XmlData.s_questTemplate temp = XmlData.questTemplate [idTemp];

			if (nowState == gameState.Game && state == StateData.questState.AUTOFINISH) {

				MercenaryQuestPanel.MercenaryQuestAutoFinishID = idTemp;

				// The long is an offset in milliseconds: 30000 read at local time T gives a finish
				// time of T + 30000.
				MercenaryQuestPanel.MercenaryQuestAutoFinishTime = rp.getLong() + LBTool.GetMilliseconds(DateTime.Now);
			}

			// FINISH removes the quest, and other states add or overwrite it. Only an overwrite to
			// WAITING asks the guide panel to check.
			if(state != StateData.questState.FINISH)
			{
				// 如果包里没有此任务的话
				if(!NetData.player.quest.ContainsKey(idTemp))
				{
					NetData.player.quest.Add(idTemp,state);
				}
				else
				{
					NetData.player.quest[idTemp] = state;  
					if(state == StateData.questState.WAITING)
					{
						UIManager.AddMessage(UIManager.UIEvent.Guide_Judge, idTemp, 0, GuidePanel.guideTriggle.Task);
					}
				}
			}
			else
			{
				if(NetData.player.quest.ContainsKey(idTemp))
				{
					NetData.player.quest.Remove(idTemp);
				}
			}

			// 是否在场景中要加入有颜色任务符号的元素，
			if(nowState == gameState.Game)
			{

				// Both the start and end NPC of the quest get a marker instance, and collect and
				// trigger quests also update their FNpcs.
				InstanceManager.AddInstance(StateData.gameType.QUENPC,XmlData.questTemplate[idTemp].startNpc,LBTool.GetLanguage(XmlData.questTemplate[idTemp].name),StateData.instanceState.SHOW,true);

				InstanceManager.AddInstance(StateData.gameType.QUENPC,XmlData.questTemplate[idTemp].endNpc,LBTool.GetLanguage(XmlData.questTemplate[idTemp].name),StateData.instanceState.SHOW,true);
				if(temp.type == StateData.questType.questCollect||temp.type == StateData.questType.trigger)
				{
					RefreshFNpc(idTemp,state);
				}
			}

			// 对于任务进度开始更新
			if(state == StateData.questState.WAITING||state == StateData.questState.COMPLETE||state==StateData.questState.FAIL)  // 如果还没有完成 或者直接完成/失败的话需要进度信息
			{
				byte targetNum = rp.getByte();
				for(int j = 0;j<targetNum;j++)
				{
					byte progress = rp.getByte();
					// Progress j goes into template target j, so the template needs at least
					// targetNum targets.
					XmlData.s_questTemplate_target targetData = temp.target[j];
					targetData.now=progress;
					temp.target[j]=targetData;
				}
				// The reward count is read only to advance the reader.
				byte rewardNum = rp.getByte();
			}

		}
		UIManager.AddMessage(UIManager.UIEvent.TaskView_RefreshList);
	}
	public void RefreshFNpc(int questid,StateData.questState state)
	{
		// For each FNpc bound to the quest, WAITING enables the controller, name and effect on all
		// its spawned frames, and any other state disables them.
		foreach(int i in NetData.FD.Keys)
		{
			FNpcData temp = NetData.FD[i];
			if(temp.bindTask!=null && temp.bindTask.Contains(questid))
			{ // 当前队列中存在FNPC
				if(state == StateData.questState.WAITING)
				{
					for(int j = 0 ; j < temp.frame.Count ; j ++)
					{
                        temp.frame[j].GetComponent<CharacterController>().enabled = true;
                        temp.frame[j].GetComponent<FNpcAI>().namePrefab.gameObject.SetActive(true);
                        temp.frame[j].GetComponent<FNpcAI>().effectPrefab.gameObject.SetActive(true);
					}
				}
				else
				{
                    for (int j = 0; j < temp.frame.Count; j++)
                    {
                        temp.frame[j].GetComponent<CharacterController>().enabled = false;
                        temp.frame[j].GetComponent<FNpcAI>().namePrefab.gameObject.SetActive(false);
                        temp.frame[j].GetComponent<FNpcAI>().effectPrefab.gameObject.SetActive(false);
					}
				}
			}
		}
	}
	void Heart()
	{
		ds++;
		NetWorkManager.Heart_Beat();
	}
	
	IEnumerator Fade(BlackScreen.fadeType t , float tm)
	{
		// Replaces any BlackScreen on this object with a new one set to fade type t over tm
		// seconds, then waits tm seconds so callers can yield on the fade.
		Destroy(transform.GetComponent<BlackScreen>());

		BlackScreen bs =  gameObject.AddComponent<BlackScreen>();  // 战斗黑屏转变挂这里
		bs.Fight=Fight;
		bs.fade=t;
		bs.time=tm;
		yield return new WaitForSeconds(bs.time);
	}
	void AddFade(Message m)
	{
		// m.obj holds the fade type as a boxed int, and arg3 the duration.
		StartCoroutine(Fade((BlackScreen.fadeType)((int)m.obj),m.arg3));
	}
	public static void AddEvent(GControl.GEvent e,eventHandler eh)
	{
		if(EventPool.ContainsKey(e))
			EventPool.Remove(e);
		EventPool.Add(e,eh);
	}
	public delegate void eventHandler(Message msg);
	public static void AddMessage(GControl.GEvent e, float a = 0, object b = null)
	{
		// Only queues the message. The handler runs in GControl's next Update, or in the current
		// one if the queue is being drained, because the drain loop rechecks the count.
		Message temp = new Message(e,a,b);
		EventList.Add(temp);
	}
	void Awake()
	{
		// runInBackground keeps Update and the invoked timers running without focus, and
		// DontDestroyOnLoad keeps this object and its handlers through LoadLevel.
		Application.runInBackground = true;
		DontDestroyOnLoad(gameObject);
		AddEvent(GEvent.GameState,GameStateChange);
		AddEvent(GEvent.Heart,AddHeart);
		AddEvent(GEvent.Fade,AddFade);
		AddEvent(GEvent.Task,AddTask);
		AddEvent(GEvent.BattleState,Battle.StateChange);
		Instance = this;
	}
	void TimeKeeping()
	{
		UIManager.AddMessage(UIManager.UIEvent.RefreshTime);
		NetData.player.onlineTime++;
		// Advances the local copy of server time by one second per call.
		LBTool.serverDateTime = LBTool.serverDateTime.AddSeconds(1);
	}
	void OnLevelWasLoaded(int level)
	{
		// Fades out after each scene load except during Load.
		if(GControl.nowState!=GControl.gameState.Load)
			StartCoroutine(Fade(BlackScreen.fadeType.fade_out,0.2f));
	}
	void Update()
	{
		// Handles messages oldest first, including ones added by handlers during this loop; a
		// message whose event has no handler is dropped.
		while(EventList.Count >0)
		{
			if(EventPool.ContainsKey(EventList[0].ge)&&EventPool[EventList[0].ge]!=null)
				EventPool[EventList[0].ge](EventList[0]);
			EventList.RemoveAt(0);
		}

		if(Input.GetKeyUp (KeyCode.F12))
		{
            if (UIManager.UIMainCamera != null)
            {
                if (UIManager.UIMainCamera.camera.cullingMask != -2049)
                {
                    UIManager.UIMainCamera.camera.cullingMask = -2049;
                }
                else
                {
                    UIManager.UIMainCamera.camera.cullingMask = 2048;
                }
            }
		}	
		else if(Input.GetKeyUp(KeyCode.Escape))
		{
			// Escape quits only on the Login screen.
			if(nowState == gameState.Login)
				Application.Quit();
		}

	}
	void GameOver(GameUIYesNoBox box,bool y)
	{
		// Quits on yes; in either case the box reference is cleared.
		if(y)
		{
			Application.Quit();
		}
		
		gover = null;
	}

}
