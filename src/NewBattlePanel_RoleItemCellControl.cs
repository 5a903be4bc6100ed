/*
 * On click, switches to target selection and queues an item order; the parent's name is a bag
 * index, so the order gets that bag entry's fid while the target group gets the index itself.
 */
using UnityEngine;
using Wnd_Interface;

public class NewBattlePanel_RoleItemCellControl : MonoBehaviour
{
    private void OnClick()
    {
        Battle.battleData.SubStateChange(StateData.fsState.TARGET);
        int index = int.Parse(transform.parent.gameObject.name);
        int id = Battle.battleData.bag[index].fid;
        Battle.battleData.useItem = id;
        Battle.battleData.useOrder = Battle.orderType.ITEM;
        NewBattlePanel_RoleTargetGroup.Instance.TargetType = NewBattlePanel_RoleTargetGroup.eTargetType.Item;
        NewBattlePanel_RoleTargetGroup.Instance.id = int.Parse(transform.parent.gameObject.name);
    }
}
