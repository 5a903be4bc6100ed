/*
 * Handles a click on one button of the player's battle command menu, with the branch chosen by
 * Type as set on the component. Attack and, when there is room for another pet, catch move the
 * battle substate to TARGET and record the order. Skill and item open their substates only when
 * the player has active skills or bag entries, and the pet list opens its substate. Defend, escape
 * and position change send the order through NetWorkManager.Battle_Order at once and post PETPART.
 */
using UnityEngine;
using Wnd_Interface;

public class NewBattlePanel_RoleMenuControl : MonoBehaviour 
{
    public enum ButType
    {
        Atk,
        Def,
        Skill,
        Item,
        Catch,
        ChangePosition,
        Escape,
        PetList,
    }
	public ButType Type;

    public void OnClick() 
	{
        BattleData battleDate = Battle.battleData;
        switch(Type)
		{
		case ButType.Atk:
            {
                // The plain attack is queued as a skill order using the role's nCommonAttack id,
                // also stored in Battle.rsID, so target selection handles it like any skill.
                int AtkID = XmlData.roleTemplate[NetData.player.oc].nCommonAttack;
                battleDate.SubStateChange(StateData.fsState.TARGET);
                battleDate.useSkill = (AtkID);
                battleDate.useOrder = Battle.orderType.SKILL;
                Battle.rsID = AtkID;
                Battle.Auto = false;
                NewBattlePanel_RoleTargetGroup.Instance.TargetType = NewBattlePanel_RoleTargetGroup.eTargetType.Atk;
            }
			break;
		case ButType.Def:
            battleDate.useOrder = Battle.orderType.DEFEND;
            // No target step: the player's own fid is passed as both source and target with 0 as
            // the last argument, then a BattleState message with PETPART moves on.
            NetWorkManager.Battle_Order(Battle.orderType.DEFEND, battleDate.fighters[battleDate.playerSite].fid, battleDate.fighters[battleDate.playerSite].fid, 0);
			GControl.AddMessage(GControl.GEvent.BattleState, 0.0f, StateData.fState.PETPART);
            Battle.Auto = false;
            break;
		case ButType.Skill:
                //是否存在主动技能
                int count = 0;
                // Counts the player's skills that are in the template and isActive; one is enough
                // to open the skill substate, otherwise a float message is shown and the menu
                // stays.
                foreach (int key in NetData.player.skill.Keys)
                {
                    int lv = NetData.player.skill[key];
                    if (XmlData.skillTemplate.ContainsKey(key))
                    {                        
                        if (XmlData.skillTemplate[key].isActive)
						{
                            count++;
						}
                    }
                }
                if (count > 0)
                {
                    battleDate.SubStateChange(StateData.fsState.SKILL);
                }
                else
                {
                    NewBattlePanel_FloatInfoGroup.Instance.AddSkillName(-92232);
                }
            Battle.Auto = false;
			break;
		case ButType.Item:
			// A null or empty bag gives the same message; only a bag with entries opens the item
			// substate.
			if(Battle.battleData.bag == null)
			{
				NewBattlePanel_FloatInfoGroup.Instance.AddSkillName( -92235 );
			}
			else
			{
				if(Battle.battleData.bag.Count < 1)
				{
					NewBattlePanel_FloatInfoGroup.Instance.AddSkillName( -92235 );
				}
				else
				{
					battleDate.SubStateChange(StateData.fsState.ITEM);
				}
			}
            
            Battle.Auto = false;
			break;
		case ButType.Catch:
            if (battleDate != null){
                // Catch acts only in ROLEPART. At petlimit no order is set and a message shows,
                // yet TargetType still becomes Catch and Auto is cleared.
                if (battleDate.state == StateData.fState.ROLEPART)
                {
                    if (NetData.player.pet.Count < NetData.player.petlimit)
                    {
                        battleDate.useOrder = Battle.orderType.CATCH;
                        battleDate.SubStateChange(StateData.fsState.TARGET);
                    }
                    else
                    {
                        NewBattlePanel_FloatInfoGroup.Instance.AddSkillName( -90200 );
                    }
                    NewBattlePanel_RoleTargetGroup.Instance.TargetType = NewBattlePanel_RoleTargetGroup.eTargetType.Catch;
                    Battle.Auto = false;
                }
            }
			break;
		case ButType.Escape:
			battleDate.useOrder = Battle.orderType.RUN;
			NetWorkManager.Battle_Order(Battle.orderType.RUN, battleDate.fighters[battleDate.playerSite].fid, battleDate.fighters[battleDate.playerSite].fid, 0);
			GControl.AddMessage(GControl.GEvent.BattleState, 0.0f, StateData.fState.PETPART);
            Battle.Auto = false;
			break;
			
		case ButType.ChangePosition:
			battleDate.useOrder = Battle.orderType.SITE;
			NetWorkManager.Battle_Order(Battle.orderType.SITE, battleDate.fighters[battleDate.playerSite].fid, battleDate.fighters[battleDate.playerSite].fid, 0);
			GControl.AddMessage(GControl.GEvent.BattleState, 0.0f, StateData.fState.PETPART);
            Battle.Auto = false;
			break;
		case ButType.PetList:
            // The only branch that leaves Battle.Auto unchanged.
            battleDate.SubStateChange(StateData.fsState.CALL);
			break;
		}
	}
}
