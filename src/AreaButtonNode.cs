/*
 * Clicking opens the area map whose ID is this node's parent object name, parsed at Start, but
 * only from the world-map state.
 */
using UnityEngine;

public class AreaButtonNode : MonoBehaviour 
{
	public int ID = 0;

	void Start() 
	{
		ID = int.Parse(gameObject.transform.parent.name);
	}

	void Update() 
	{

	}

	public void OnClick()
	{
		if (WorldMapPanel.Instance.State == WorldMapPanel.eState.WorldMap)
		{
			WorldMapBG.Instance.GoToAreaMap(ID);
		}
		
	}
}
