/*
 * Category tab of the mall. A click checks its checkbox and makes MallPanel rebuild the grid for
 * this tab's Type. OnActivate switches the title, outline and icon colors between a selected set
 * and an unselected set.
 */
using UnityEngine;

public class Mall_TitleCell : MonoBehaviour
{
	public UISprite BG;
	public UISprite Icon;
	public UILabel Title;
	public UICheckbox cb;
	
	/// <summary>
	/// Must match a mallTemplate key for the grid to fill; MallPanel.Init clicks TitleCell[Type -
	/// 1].
	/// </summary>
	public MallPanel.eType Type;
	
	public void OnClick()
	{
		cb.isChecked = true;
		MallPanel.Instance.Refresh(Type);
	}
	
	public void OnActivate(bool b)
	{
		if (b) {
			Title.color = new Color ((float)0xfe / (float)0xff, (float)0xfb / (float)0xff, (float)0xb6 / (float)0xff, 1.0f);
			Title.effectColor = new Color ((float)0x0f / (float)0xff, (float)0x26 / (float)0xff, (float)0x09 / (float)0xff, 1.0f);
			Icon.color = new Color (1.0f, 1.0f, 1.0f, 1.0f);
		} else {
			Title.color = new Color ((float)0x7a / (float)0xff, (float)0xc4 / (float)0xff, (float)0xab / (float)0xff, 1.0f);
			Title.effectColor = new Color ((float)0x14 / (float)0xff, (float)0x14 / (float)0xff, (float)0x14 / (float)0xff, 1.0f);
			Icon.color = new Color (0.0f, 1.0f, 1.0f, 1.0f);
		}
	}
	
}
