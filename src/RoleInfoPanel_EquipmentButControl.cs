/*
 * Handles a click on an equipment slot button by reading the slot tag from the parent's name. For
 * a nonzero tag, it searches the equipped items for entries whose fid equals that tag. For each
 * match it shows the tips window with take-off, sell and cancel buttons.
 */
using UnityEngine;
using System.Collections.Generic;

// 人物装备栏
public class RoleInfoPanel_EquipmentButControl : MonoBehaviour {
	
	// 点击事件
	void OnClick () {
        int tag = int.Parse(this.transform.parent.gameObject.name);
        // Tag 0 is ignored. Every equipped entry whose fid matches opens the tips window once.
        if (tag != 0)
        {
            foreach (StateData.equipType t in NetData.player.equip.Keys)
            {
                StateData.pBag p = NetData.player.equip[t];
                if (p.fid == tag)
                {
                   
                    List<StateData.TipsButtonType> typeList = new List<StateData.TipsButtonType>();
                    typeList.Add(StateData.TipsButtonType.cancelTakeOff);
                    typeList.Add(StateData.TipsButtonType.Sell);
                    typeList.Add(StateData.TipsButtonType.Cancel);
                    GameUITips.Instance.ShowTips(p,typeList);
                    typeList.Clear();
                }
            }

           
        }
	}
}
