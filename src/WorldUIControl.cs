using UnityEngine;

/// <summary>
/// Holds the world and area toggle labels; its Instance is checked by WorldMapPanel.ChangeState.
/// </summary>
public class WorldUIControl : MonoBehaviour 
{
	public static WorldUIControl Instance = null;

	public UILabel World;
	public UILabel Area;
	public UISprite WorldBut;
	public UISprite AreaBut;
	// Use this for initialization
	void Start () 
	{
		// Label text comes from UIDataShare by numeric key.
		UIDataShare.SetText(World, -91602);
		UIDataShare.SetText(Area, -91601);

		Instance = this;
	}

	void Awake()
	{
		Instance = this;
	}

	// Update is called once per frame
	void Update () 
	{
	
	}
}
