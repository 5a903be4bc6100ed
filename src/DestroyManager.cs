/*
 * Tears down objects and data records for queued Destroy messages. The two AddDestroy overloads
 * build a destroyData and post it; the second leaves id at 0 and state at its default value and is
 * used for sounds. MDestroy dispatches on type. Roles, monsters and NPCs are handled at once,
 * while sounds and treasures run as coroutines. complete asks for the full cleanup: removing the
 * record, or unloading the sound asset.
 */
using System.Collections;
using UnityEngine;

public class DestroyManager : MonoBehaviour
{
	public struct destroyData
	{
		public int id;
		public StateData.instanceState state;
		public bool complete;
		public StateData.gameType type;
		public object something;
	}

	private void Awake()
	{
		GControl.AddEvent(GControl.GEvent.Destroy, new GControl.eventHandler(MDestroy));
	}

	public static void AddDestroy(StateData.gameType type, int id, StateData.instanceState state, bool complete, object ob = null)
	{
		destroyData dd = new destroyData();
		dd.type = type;
		dd.id = id;
		dd.complete = complete;
		dd.state = state;
		dd.something = ob;
		GControl.AddMessage(GControl.GEvent.Destroy, id, dd);
	}
	public static void AddDestroy(StateData.gameType type, bool cp, object ob = null)
	{
		destroyData dd = new destroyData();
		dd.complete = cp;
		dd.type = type;
		dd.something = ob;
		// The message argument here is 0f, not an id.
		GControl.AddMessage(GControl.GEvent.Destroy, 0f, dd);
	}

	void MDestroy(Message m)
	{
		destroyData dd = (destroyData)m.obj;
		switch (dd.type)
		{
			//状态为 当前在游戏世界中的状态
			case StateData.gameType.ROLE:
				DestroyRole(dd);
				break;
			case StateData.gameType.MONSTER:
				DestroyMonster(dd);
				break;
			case StateData.gameType.NPC:
				DestroyNpc(dd);
				break;
			case StateData.gameType.SOUND:
				StartCoroutine(DestroySound(dd));
				break;
			case StateData.gameType.TREASURE:
				StartCoroutine(DestroyTreasure(dd));
				break;
		}
	}

	void DestroyRole(destroyData dd)
	{
		switch (dd.state)
		{
			//正常状态,清除相应id的信息.
			case StateData.instanceState.NORMAL:
				// Requires dd.id to be present in NetData.PD, since it is indexed without a check.
				if (NetData.PD[dd.id].frame != null) Destroy(NetData.PD[dd.id].frame.gameObject);
				// If the removed role is the current target, focus and the target panel are
				// cleared.
				if (InputControl.focusID == dd.id)
				{
					InputControl.FocusClear();
					MainPanel.Instance.TargetClose();
				}
				// With complete false the PD entry stays and only its frame object is destroyed.
				if (dd.complete) NetData.PD.Remove(dd.id);
				break;
			//战斗状态，清除相应Role信息
			case StateData.instanceState.BATTLE:
				// Fighters are keyed by byte, so ids wrap: 260 looks up fighter 4.
				if (Battle.battleData.fighters.ContainsKey((byte)dd.id))
				{
					Destroy(Battle.battleData.fighters[(byte)dd.id].mod.gameObject);
					Battle.battleData.fighters.Remove((byte)dd.id);
				}
				break;

			//显示人物信息
			case StateData.instanceState.SHOW:
				
				break;
		}
	}

	void DestroyNpc(destroyData dd)
	{
		switch (dd.state)
		{
			//正常状态
			case StateData.instanceState.NORMAL:
				if (dd.complete) NetData.ND.Remove(dd.id);
				break;
		}
	}

	void DestroyMonster(destroyData dd)
	{
		switch (dd.state)
		{
			//战斗状态
			case StateData.instanceState.BATTLE:
				if (Battle.battleData.fighters.ContainsKey(((byte)dd.id)))
				{
					Destroy(Battle.battleData.fighters[((byte)dd.id)].mod.gameObject);
					Battle.battleData.fighters.Remove((byte)dd.id);
				}
				break;
		}
	}

	IEnumerator DestroyTreasure(destroyData dd)
	{
		if (NetData.RD.ContainsKey(dd.id))
		{
			// Without complete, the open object goes after 3 s and the frame after a 60 s wait.
			if (!dd.complete)
			{
				if (NetData.RD[dd.id].open != null)
				{
					Destroy(NetData.RD[dd.id].open.gameObject, 3f);
				}
				var frame = NetData.RD[dd.id].frame;
				yield return new WaitForSeconds(60f);
				// The frame was captured before waiting, so a chest removed or replaced meanwhile
				// is left alone.
				if (!NetData.RD.ContainsKey(dd.id) || NetData.RD[dd.id].frame != frame) yield break;
			}
			// With complete the frame is removed at once.
			DestroyImmediate(NetData.RD[dd.id].frame.gameObject);
			NetData.RD.Remove(dd.id);
		}
	}

	IEnumerator DestroySound(destroyData dd)
	{
		AudioSource aud = (AudioSource)dd.something;
		if (aud.clip != null)
		{
			float start = aud.volume;
			float end = 0f;
			// At rate 2, t reaches 1 in about 0.5 s, the same value as AudioManager.decreaseTime;
			// Mathf.Lerp clamps t, so the volume stops at 0.
			float rate = 2.0f;
			float t = 0f;
			// The clip name is read before the fade because aud can be destroyed during it.
			string S = aud.clip.name;
			while (t < 1.0f)
			{
				t += Time.deltaTime * rate;
				if (aud != null)
				{
					aud.volume = Mathf.Lerp(start, end, t);
					yield return null;
				}
				else break;
			}
			if (dd.complete)
			{
				// Relies on the clip name matching the key in DownloadManager.sound.
				DownloadManager.sound[S].Unload(true);
				DownloadManager.sound.Remove(S);
			}
		}
		if (aud != null)
		{
			// Only the AudioSource component is removed; its GameObject stays.
			Destroy(aud);
		}
	}
}
