/*
 * Handles one pet command button, whose Type is set on the component. Atk and Skill switch the
 * battle sub state so that a target or a skill is picked next. Def, ChangePosition and Protect
 * send their order at once and post the WAIT battle state.
 */
using UnityEngine;

public class NewBattlePanel_PetMenuControl : MonoBehaviour 
{
	public enum ButType
	{
		Atk,
		Def,
		Skill,
		ChangePosition,
		Protect,
	}
	
	public ButType Type;
	
	public void OnClick()
	{
		BattleData data = Battle.battleData;
		// This runs before the switch, so the pet's position must be a key of fighters. The Atk
		// and Def cases overwrite it with the pet's id.
		Battle.pID = data.fighters [data.petSite ].rid;
		
		switch(Type)
		{
		case ButType.Atk:
			
			// The pet's common attack comes from its monster template and is stored as the skill
			// to use before a target is chosen.
			int atkSkill = XmlData.monsterTemplate[data.fighters[data.petSite].rid].commonAttack;
			data.useSkill = atkSkill;
			data.SubStateChange( StateData.fsState.TARGET);
			Battle.pID = data.fighters[data.petSite].id;
			Battle.psID = atkSkill;
			Battle.battleData.useOrder = Battle.orderType.SKILL;
			NewBattlePanel_PetTargetGroup.Instance.TargetType = NewBattlePanel_PetTargetGroup.eTargetType.Atk;
			break;
			
		case ButType.Def:
			
			// The pet's fid is sent as both the actor and the target.
			NetWorkManager.Battle_Order(Battle.orderType.DEFEND,data.fighters[data.petSite].fid, data.fighters[data.petSite].fid,0);
			
			GControl.AddMessage(GControl.GEvent.BattleState, 0,StateData.fState.WAIT);
			
			Battle.pID = data.fighters[data.petSite].id;
			
			data.useOrder = Battle.orderType.DEFEND;
			break;
			
		case ButType.Skill:
			
			if(Battle.battleData.fighters.ContainsKey(Battle.battleData.petSite))
			{
				
				int skillnumber = 0;
				int id = Battle.battleData.fighters[Battle.battleData.petSite].id;
				int rid = Battle.battleData.fighters[Battle.battleData.petSite].rid;
				if(NetData.MD.ContainsKey(id))
				{
					if(NetData.MD[id].skill != null)
					{
						// Counts skills that are in the skill template and marked active. With
						// none, a message with text id -92232 is shown and the sub state stays the
						// same.
						foreach( MonsterData.skillPart tmp in NetData.MD[id].skill.Values)
						{
							if(XmlData.skillTemplate.ContainsKey(tmp.id))
							{
								if(XmlData.skillTemplate[tmp.id].isActive == true)
								{
									skillnumber ++;
								}
							}
						}
					}
				}
				
				if(skillnumber > 0)
				{
					
					data.SubStateChange(StateData.fsState.SKILL);
				}
				else
				{
					NewBattlePanel_FloatInfoGroup.Instance.AddSkillName(-92232);
				}
			}
			break;
			
		case ButType.ChangePosition:
			
			data.useOrder = Battle.orderType.SITE;
			
			GControl.AddMessage(GControl.GEvent.BattleState, 0,StateData.fState.WAIT);
			
			NetWorkManager.Battle_Order(Battle.orderType.SITE,data.fighters[data.petSite].fid, data.fighters[data.petSite].fid,0);
			
			break;
			
		case ButType.Protect:
			
			// The order is sent only while the player's fighter has HP above 0, but WAIT is posted
			// either way.
			if(Battle.battleData.fighters[Battle.battleData.playerSite].hp > 0)
				NetWorkManager.Battle_Order(Battle.orderType.PROTECT, Battle.battleData.fighters[Battle.battleData.petSite].fid, Battle.battleData.fighters[Battle.battleData.playerSite].fid, 0);
			
			GControl.AddMessage(GControl.GEvent.BattleState, 0,StateData.fState.WAIT);
			
			break;
		}
	}
}
