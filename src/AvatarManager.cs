/*
 * Attaches weapon models to character rigs through queued Avatar events. AddAvatar packs its
 * arguments into an avatarData and posts it keyed by id. When the event reaches Avatar, it finds
 * the model to change by checking NetData.PD, then the local player, then ShowPD, and returns if
 * none has a model. For WEAPON it clears the "Bip001 Prop1" bone and places either the named
 * equipment asset or a copy of the class's default weapon there.
 */
using UnityEngine;

public class AvatarManager : MonoBehaviour
{
	public struct avatarData
	{
		public int id;
		public int rid;
		public string name;
		public StateData.equipType equip;
		public DownloadData.Type ptype;
	}


	private void Awake()
	{
		GControl.AddEvent(GControl.GEvent.Avatar, new GControl.eventHandler(Avatar));
	}

	/// <summary>
	/// Only copies the arguments; the model changes when GControl hands the Avatar event to Avatar
	/// below.
	/// </summary>
	public static void AddAvatar(int id, int rid, string name, StateData.equipType equip, DownloadData.Type ptype)
	{
		avatarData a = new avatarData();
		a.id = id;
		a.rid = rid;
		a.name = name;
		a.equip = equip;
		a.ptype = ptype;
		GControl.AddMessage(GControl.GEvent.Avatar, id, a);
	}

	void Avatar(Message m)
	{
		avatarData a = (avatarData)m.obj;
		Transform parent = null;
		StateData.ocType oc = StateData.ocType.NONE;
		// An id found in PD wins over the local player; oc is the class used later to find the
		// default weapon.
		if (NetData.PD.ContainsKey(a.id) && NetData.PD[a.id].mod != null)
		{
			parent = NetData.PD[a.id].mod;
			oc = NetData.PD[a.id].oc;
		}
		else if (NetData.player.roleID == a.id && NetData.player.mod != null)
		{
			parent = NetData.player.mod;
			oc = NetData.player.oc;
		}
		else if (a.id == (int)StateData.myID.SHOW && NetData.ShowPD.mod != null)
		{
			parent = NetData.ShowPD.mod;
			oc = NetData.ShowPD.oc;
		}
		else
		{
			return;
		}

		// Only WEAPON is handled; other equip types do nothing.
		switch (a.equip)
		{
			case StateData.equipType.WEAPON:
				// A nonzero rid puts the equipment asset named by name on the bone; rid 0 puts the
				// class's default weapon back.
				if (a.rid != 0)
				{
					Transform skillLL = Instantiate(((GameObject)DownloadManager.equip[a.name].mainAsset).transform) as Transform;
					Transform PropLL = LBTool.GetChild(parent, "Bip001 Prop1");
					// Children are removed back to front with DestroyImmediate, so indices stay
					// valid and the old weapon is gone before the new one is parented in the same
					// frame.
					for (int i = PropLL.childCount - 1; i >= 0; i--)
					{
						DestroyImmediate(PropLL.GetChild(i).gameObject);
					}
					skillLL.parent = PropLL;
					skillLL.localPosition = Vector3.zero;
					skillLL.localEulerAngles = Vector3.zero;
					skillLL.localScale = Vector3.one;
					// The item's effect goes under the same bone, so the next weapon change clears
					// it too.
					if (XmlData.itemTemplate[a.rid].equipmentEffect != null)
					{
						Transform skillbuff = InstanceManager.InstanceEffect(XmlData.itemTemplate[a.rid].equipmentEffect);
						skillbuff.parent = PropLL;
						skillbuff.localPosition = Vector3.zero;
						skillbuff.localEulerAngles = Vector3.zero;
						skillbuff.localScale = Vector3.one;
					}
					// For the local player or the show model, the package UI is refreshed and the
					// weapon moves to layer 17.
					if (parent == NetData.player.mod || parent == NetData.ShowPD.mod)
					{
						UIManager.AddMessage(UIManager.UIEvent.Refresh_PackageInfo, 0, 0);
						LBTool.SetLayer(PropLL, 17);
					}
				}
				else
				{
					Transform roleMod = DownloadManager.GetDownloaded(StateData.gameType.ROLE, XmlData.roleTemplate[oc].prefab);
					// The first child of the role prefab's Prop1 bone is copied as the default
					// weapon.
					Transform defaultWeapon = Instantiate(LBTool.GetChild(roleMod, "Bip001 Prop1").GetChild(0)) as Transform;
					Transform PropLL = LBTool.GetChild(parent, "Bip001 Prop1");
					for (int i = PropLL.childCount - 1; i >= 0; i--)
					{
						DestroyImmediate(PropLL.GetChild(i).gameObject);
					}
					defaultWeapon.parent = PropLL;
					defaultWeapon.localPosition = Vector3.zero;
					defaultWeapon.localEulerAngles = Vector3.zero;
					defaultWeapon.localScale = Vector3.one;
					if (parent == NetData.player.mod || parent == NetData.ShowPD.mod)
					{
						UIManager.AddMessage(UIManager.UIEvent.Refresh_PackageInfo, 0, 0);
						LBTool.SetLayer(defaultWeapon, 17);
					}
				}
				break;
		}
	}
}
