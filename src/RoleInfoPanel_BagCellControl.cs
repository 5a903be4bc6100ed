/*
 * Forwards a click on this child object to the RoleInfoPanel_BagCell on its parent, and does
 * nothing if the parent has no such component.
 */
using UnityEngine;

public class RoleInfoPanel_BagCellControl : MonoBehaviour 
{
	void OnClick ()
	{
		GameObject parentCell= this.transform.parent.gameObject;
		
		RoleInfoPanel_BagCell roleIfo_BagCell = parentCell.GetComponent<RoleInfoPanel_BagCell>();
		if(roleIfo_BagCell != null)
		{
			roleIfo_BagCell.Click ();
			
		}
	}
}
