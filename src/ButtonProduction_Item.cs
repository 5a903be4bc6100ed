/*
 * Handles a click on one production list entry by acting on components of the referenced obj.
 * Depending on the style, it refreshes the open image, shows tips for the entry's item, or chooses
 * the entry.
 */
using UnityEngine;
using System.Collections.Generic;

using MuGame;
using MuGame.Game;
using MuGame.GameGui;
using MuGame.RYEvent;
using MuGame.GameMessageBox;
using StateData;

public class ButtonProduction_Item : MonoBehaviour
{
	public	enum	STYLE	:	int
	{
		Open,
		Icon,
		Content,
	}
	public	STYLE	style;

	/// <summary>
	/// For Open this object needs ProductionItem_Content, and for Icon and Content it needs
	/// ProductionItem_One.
	/// </summary>
	public	GameObject	obj;
	
	public	void	OnClick()
	{
		switch( style )
		{
		case STYLE.Open:
			{
				obj.GetComponent<ProductionItem_Content>().RefreshOpenImage();
			}
			break;
		case STYLE.Icon:
        {
            int id = obj.GetComponent<ProductionItem_One>().target.outid;
            // The tips window offers Source, Make and Close buttons in that order.
            GameUITips.Instance.ShowTips( id, new List<TipsButtonType>() { TipsButtonType.Source, TipsButtonType.Make, TipsButtonType.Close } );
        }
			break;
		case STYLE.Content:
			{
				obj.GetComponent<ProductionItem_One>().OnChoose( true );
			}
			break;
		default:
			break;
		}
	}
}
