/*
 * Routes one UI click to the shared GameUILiveSkillLearn window, chosen by the style set on the
 * button: Exit hides that window, and each other style calls its matching Button method on the
 * Instance.
 */
using UnityEngine;


public class ButtonLiveSkillLearn : MonoBehaviour
{
	public STYLE style;
	public enum STYLE
	{
		Exit,Make,Learn,ForgetP,ForgetC,StartP,StartC,
	}
	public void OnClick()
	{
		switch(style)
		{
		case STYLE.Exit:
			GameUILiveSkillLearn.Instance.SetShow(false);
			break;
		case STYLE.Make:
			GameUILiveSkillLearn.Instance.ButtonMake();
			break;
		case STYLE.Learn:
			GameUILiveSkillLearn.Instance.ButtonLearn();
			break;
		case STYLE.ForgetP:
			GameUILiveSkillLearn.Instance.ButtonForgetProduction();
			break;
		case STYLE.ForgetC:
			GameUILiveSkillLearn.Instance.ButtonForgetCollection();
			break;
		case STYLE.StartP:
			GameUILiveSkillLearn.Instance.ButtonStartProduction();
			break;
		case STYLE.StartC:
			GameUILiveSkillLearn.Instance.ButtonStartCollection();
			break;
		}
	}
}
