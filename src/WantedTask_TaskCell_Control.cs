/*
 * Forwards clicks on this object to its task cell's OnClickEvent.
 */
using UnityEngine;

public class WantedTask_TaskCell_Control : MonoBehaviour 
{
	public WantedTask_TaskCell Root;
	
	void OnClick()
	{
		Root.OnClickEvent();
	}
}
