/*
 * Maps a click to a strengthening panel action by its style. It either runs the strengthen action
 * or opens one of four filter menus, for equipment quality or part and item quality or type,
 * through GameUIIntensify.Set.
 */
using UnityEngine;

public class ButtonIntensify : MonoBehaviour {

	public enum STYLE
	{
		Exit,
		Intensify_Make,
        Intensify_CloseMessage,
		Intensify_Equip_Choose_Quality,
		Intensify_Equip_Choose_Part,
		Intensify_Item_Choose_Quality,
		Intensify_Item_Choose_Type
	}

	public STYLE style = STYLE.Exit;	// このボタンの機能

	void OnClick()
	{
		switch( style )
		{
		case STYLE.Exit:{
            }break;
		case STYLE.Intensify_Make:{
				GameUIIntensify_Fun.Instance.ButtonIntensifyMake();
			}break;
		case STYLE.Intensify_Equip_Choose_Quality:{
				// Each Set call stores the filter kind on GameUIIntensify and opens the choice
				// menu for that kind.
				GameUIIntensify.Instance.Set(GameUIIntensify.chooseType.Equip_Quality);
			}break;
		case STYLE.Intensify_Equip_Choose_Part:{
				GameUIIntensify.Instance.Set(GameUIIntensify.chooseType.Equip_Part);
			}break;
		case STYLE.Intensify_Item_Choose_Quality:{
                GameUIIntensify.Instance.Set(GameUIIntensify.chooseType.Item_Quality);
            }break;
		case STYLE.Intensify_Item_Choose_Type:{
                GameUIIntensify.Instance.Set(GameUIIntensify.chooseType.Item_Type);
			}break;
		}
	}
}
