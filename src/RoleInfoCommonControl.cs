/*
 * Handles clicks on the role info panel's buttons by ID: closing the panel, learning a skill,
 * walking to the transfer quest's start NPC, levelling up and using a potion from the bag. For
 * AutoWalk, Start also enables the child image button only at player level 30 or above, reading
 * the level once.
 */
using UnityEngine;

public class RoleInfoCommonControl : MonoBehaviour 
{
	public enum eID
	{
		Exit=0,
		QuickLearnSkill=1,
		LearnSkill=2,
		AutoWalk=3,
		LevelUp=4,
		HPPool=5,
		MPPool=6,
		BattleSite=7,
	}

	public eID ID;

	// Use this for initialization
	void Start () 
	{
		if(this.ID == eID.AutoWalk)
		{
			UIImageButton mImageButton = this.gameObject.GetComponentInChildren<UIImageButton>();
			if(mImageButton != null)
			{
				if(NetData.player.level >= 30)
				{
					mImageButton.isEnabled = true;
				}
				else
				{
					mImageButton.isEnabled = false;
				}
			}
		}
	}


	public void OnClick()
	{
		switch(ID)
		{
//------------------------------------------------
		case eID.Exit:
		{
			RoleInfoPanel.Instance.SetShow(false);
			break;
		}
//------------------------------------------------
		case eID.QuickLearnSkill:
		{

			break;
		}
		case eID.LearnSkill:
		{
			RoleInfo_SkillGroup.Instance.Send_LearnSkill();
			break;
		}
//------------------------------------------------
		case eID.AutoWalk:
		{
			// Walks to the start scene and start NPC of the quest whose id is held in
			// RoleInfo_SkillListCell.TransferQuestId.
			InputControl.Instance.FunctionMove(XmlData.questTemplate[RoleInfo_SkillListCell.TransferQuestId].startNpcScene,
			                                   StateData.gameType.NPC,
			                                   XmlData.questTemplate[RoleInfo_SkillListCell.TransferQuestId].startNpc,
			                                   null);
			break;
		}
		case eID.LevelUp:
		{
			// The basic info view is refreshed right after the level-up request is made.
			NetWorkManager.LevelUp();
			RoleInfo_BasicInfoPanel.Instance.RefreshData();
			break;
		}
		case eID.HPPool:
		{
			// HPPool asks for effect id 17 and MPPool for 18; the same ids pick the not-found
			// message below.
			HP_MP_Pool_Use(17);
			break;
		}
		case eID.MPPool:
		{
			HP_MP_Pool_Use(18);
			break;
		}
		case eID.BattleSite:
		{

			break;
		}
//-----------------------------------------------
		}
	}


	/// <summary>
	/// 使用氢药瓶或盐药瓶.
	/// </summary>
	private void HP_MP_Pool_Use(int id)
	{
		// Records each matching slot with its use level; only its count is read afterwards, to
		// tell whether any match was found.
		System.Collections.Generic.Dictionary<short, int> items = new System.Collections.Generic.Dictionary<short, int>();

		int minLv = -1;
		int mincell = -1;
		foreach(short key in NetData.player.bag.Keys)
		{
			if(!XmlData.itemTemplate.ContainsKey(NetData.player.bag[key].itemid)) continue;
			
			XmlData.s_itemTemplate temp = XmlData.itemTemplate[NetData.player.bag[key].itemid];
			// A slot matches when its item is Medicine, Food and has the requested effect id; the
			// lowest use level is kept, e.g. levels 20, 10, 30 give the level-10 slot.
			if(temp.typeB == StateData.Item_Btype.Medicine && 
			   temp.typeT == StateData.Item_Ttype.Food &&
			   temp.nEffectId == id)
			{
				items.Add(key, temp.uselevel);

				// A use level of 1 or less ends the scan at once, taking that slot even if a later
				// one is lower.
				if(temp.uselevel <= 1)
				{
					mincell = key;
					minLv = temp.uselevel;
					break;
				}
				else
				{
					if(mincell == -1)
					{
						mincell = key;
						minLv = temp.uselevel;
					}
					
					if(temp.uselevel < minLv)
					{
						minLv = temp.uselevel;
						mincell = key;
					}
				}
			}
		}
		
		if(items.Count > 0)
		{
			// The chosen slot's item fid is used on the player's own role.
			NetWorkManager.Item_Use(NetData.player.bag[(short)mincell].fid,
			                        StateData.fighterType.PLAYER,
			                        NetData.player.roleID);
		}
		else
		{
			// With no match, a localized message is shown for effect 17 or 18; any other id shows
			// nothing.
			if(id == 17)
			{
				LBTool.ShowHeadInfo(LBTool.GetLanguage(-50140), false);
			}
			else if(id == 18)
			{
				LBTool.ShowHeadInfo(LBTool.GetLanguage(-50141), false);
			}
		}

		items.Clear();
		items = null;
	}
}
