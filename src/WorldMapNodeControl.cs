/*
 * Map node that reads its id from its GameObject name at Start; int.Parse throws if that name is
 * not an integer.
 */
using UnityEngine;

public class WorldMapNodeControl : MonoBehaviour 
{
	public UITexture Icon;
	public UISprite But;
	public UILabel Name;

	public WorldMapNodeControl Instance = null;

	public int id;

	public void Start () 
	{
		id = int.Parse( this.gameObject.name );
	}
	
	// Update is called once per frame
	public void Update () 
	{
	
	}

	void Awake()
	{
		Instance = this;
	}

	public void OnClick()
	{

	}
}
