/*
 * A reward item cell: Reset shows the template icon, quality frame and count, and a click opens
 * the shared item tips with no action buttons.
 */
using UnityEngine;
using System.Collections.Generic;

public class WantedTask_ItemCell : MonoBehaviour 
{
	int Id = 0;
	StateData.Quality Q;

	public UILabel Count;
	public UISprite Icon;
	public UISprite Quality;

	public void Reset(int id, byte count, StateData.Quality quality)
	{
		// An unknown ID leaves the cell unfilled, with Id still 0.
		if (XmlData.itemTemplate.ContainsKey(id))
		{
			Id = id;
			
			LBTool.SetIcon(Icon, XmlData.itemTemplate[id].icon);
			
			Quality.SetQuality(quality);
			
			
			// A count of 0 or 1 hides the label rather than showing x1.
			if (count > 1)
			{
				Count.text = "x" + count;
			}
			else
			{
				Count.gameObject.SetActive(false);
			}
		}

	}

	void OnClick()
	{
		List<StateData.TipsButtonType> buttons = new List<StateData.TipsButtonType>();
		buttons.Add(StateData.TipsButtonType.None);
		GameUITips.Instance.ShowTips(Id, buttons);
		GameUITips.Instance.SetShow(true);
	}
}
