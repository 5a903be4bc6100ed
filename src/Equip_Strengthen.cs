/*
 * Tab for one equipment part on the strengthen screen. Its activate handler swaps the child focus
 * and pressed visuals, and when the tab becomes active it tells GameUIStrengthen which part type
 * to show.
 */
using UnityEngine;

public class Equip_Strengthen : MonoBehaviour {
	public StateData.equipType type;

	public void OnActivate(bool bValue)
	{
		GameObject Focus = gameObject.transform.FindChild("Focus").gameObject;
		GameObject LineNormal = gameObject.transform.FindChild("LineNormal").gameObject;
		GameObject LinePressed  = gameObject.transform.FindChild("LinePressed").gameObject;
		GameObject ImageNormal = gameObject.transform.FindChild("ImageNormal").gameObject;
		GameObject ImagePressed  = gameObject.transform.FindChild("ImagePressed").gameObject;

		if(bValue)
		{
			Focus.SetActive(false);
			LinePressed.SetActive(true);
			ImagePressed.SetActive(true);
            GameUIStrengthen.Instance.ButtonChoosePart(type);
		}
		else
		{
			Focus.SetActive(true);
			LinePressed.SetActive(false);
			ImagePressed.SetActive(false);
		}

	}

	void OnPress(bool isPressed){
		// On an object named ImageNormal, a press checks the parent's UICheckbox, so pressing the
		// image also selects the tab.
		if (isPressed && gameObject.name.Equals("ImageNormal"))
		{
			gameObject.transform.parent.GetComponent<UICheckbox>().isChecked = true;
		}
	}


}
