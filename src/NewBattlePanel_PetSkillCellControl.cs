/*
 * On click, switches the battle to target selection and queues a skill order whose id is parsed
 * from the parent object's name, then tells the pet target group which skill to show.
 */
using UnityEngine;
using Wnd_Interface;

public class NewBattlePanel_PetSkillCellControl : MonoBehaviour
{
    private void OnClick()
    {
        Battle.battleData.SubStateChange(StateData.fsState.TARGET);
        Battle.battleData.useSkill = int.Parse(transform.parent.gameObject.name);
        Battle.battleData.useOrder = Battle.orderType.SKILL;
        NewBattlePanel_PetTargetGroup.Instance.TargetType = NewBattlePanel_PetTargetGroup.eTargetType.Skill;
        NewBattlePanel_PetTargetGroup.Instance.id = int.Parse(transform.parent.gameObject.name);
    }
}
