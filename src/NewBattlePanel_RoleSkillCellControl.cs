/*
 * On click, switches to target selection and queues a skill order; the skill id is parsed from the
 * parent's name and also given to the role target group with TargetType Skill.
 */
using UnityEngine;
using Wnd_Interface;

public class NewBattlePanel_RoleSkillCellControl : MonoBehaviour
{
    private void OnClick()
    {
        Battle.battleData.SubStateChange(StateData.fsState.TARGET);
        Battle.battleData.useSkill = int.Parse(transform.parent.gameObject.name);
        Battle.battleData.useOrder = Battle.orderType.SKILL;
        NewBattlePanel_RoleTargetGroup.Instance.TargetType = NewBattlePanel_RoleTargetGroup.eTargetType.Skill;
        NewBattlePanel_RoleTargetGroup.Instance.id = int.Parse(transform.parent.gameObject.name);
    }
}
