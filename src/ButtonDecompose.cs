/*
 * Routes a click on a decomposition screen button to a panel action, chosen by the style set on
 * the component: start decomposing, open the quality or part filter menu, or toggle every listed
 * row.
 */
using UnityEngine;

public class ButtonDecompose : MonoBehaviour {

	public enum STYLE
	{
		Decompose_Make,//分解
        Decompose_Equip_Choose_Quality,//选择装备品质
        Decompose_Equip_Choose_Part,//选择装备部位
        Decompose_Equip_Choose_All,// 选择全部装备
	}

	public STYLE style = STYLE.Decompose_Make;	// このボタンの機能

	void OnClick()
	{
		switch( style )
		{
            case STYLE.Decompose_Make:
                GameUIDecompose_Fun.Instance.ButtonDecomposeMake();
                break;
            case STYLE.Decompose_Equip_Choose_Quality:
                {
                    // The decompose screen reuses the strengthening screen's filter enum.
                    // GameUIDecompose.Set records that kind and opens the matching choice menu.
                    GameUIDecompose.Instance.Set(GameUIIntensify.chooseType.Equip_Quality);
                }
                break;
            case STYLE.Decompose_Equip_Choose_Part:
                {
                    GameUIDecompose.Instance.Set(GameUIIntensify.chooseType.Equip_Part);
                }
                break;
            case STYLE.Decompose_Equip_Choose_All:
                {
                    GameUIDecompose_Equip.Instance.ButtonChooseAll();
                }
                break;
		}
	}
}
