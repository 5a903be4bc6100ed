/*
 * Drives one world/area tab: OnActivate recolours its label for the checked or unchecked state,
 * and OnClick uses Type to either open the player's area map or return to the world view.
 */
using UnityEngine;

public class WorldMap_CheckBox : MonoBehaviour 
{
	public enum eType
	{
		Area = 0,
		World = 1,
	}

	//由UICheckbox调用
	void OnActivate(bool b)
	{
		// Unchecked tabs get dark text with a pale effect colour; checked tabs get bright cyan
		// text with a blue effect colour.
		if( b == false ) 
		{
			lb.color = new Color(35/255F, 45/255F, 45/255F, 255F/255);
			lb.effectColor = new Color(165/255F, 193/255F, 214/255F, 255/255F);
		}
		else
		{
			lb.color = new Color(109/255F, 255/255F, 250/255F, 255/255F);
			lb.effectColor = new Color( 1/255F, 58/255F, 165/255F, 255/255F );
		}
	}

	//由UICheckbox中点击
	void OnClick()
	{
		if( Type == eType.Area )
		{
			WorldMapBG.Instance.GoToPlayerAreaMap();
		}
		else if( Type == eType.World )
		{
			WorldMapPanel.Instance.ChangeState( WorldMapPanel.eState.WorldMap );
		}
	}

	//改按钮对应区域地图还是世界地图
	public eType Type;
	public UILabel lb ;
}
