/*
 * Shows or hides the pet command menu. Showing caches Battle.battleData and, when petSite is not
 * 100, sets the menu icon from that pet's monster template. SetShow acts only on a real change of
 * state.
 */
using UnityEngine;

public class NewBattlePanel_PetMenuGroup : MonoBehaviour 
{
	public static NewBattlePanel_PetMenuGroup Instance;
	public static BattleData battleData;
	public float CloseTime = 0;
	
	public UISprite Icon;
	
	public void SetShow(bool bValue)
	{
		if(bValue == true && GetShow() == false)
		{
			gameObject.SetActive(bValue);
			Init();
		}
		else if(bValue == false && GetShow() == true)
		{
			Clear();
			gameObject.SetActive(bValue);
		}
	}
	
	public bool GetShow()
	{
		return gameObject.activeSelf;
	}
	
	public void Open(float OpenTime = 0)
	{
		new WaitForSeconds(OpenTime);
		SetShow (true);
	}
	
	public float Close()
	{
		SetShow (false);
		return CloseTime;
	}
	
	public void Init()
	{
		battleData = Battle.battleData;
		
		// A petSite of 100 leaves the icon as it was.
		if(battleData.petSite == 100)
			return;
		
		int id = Battle.battleData.fighters[Battle.battleData.petSite].id;
		int rid = Battle.battleData.fighters[Battle.battleData.petSite].rid;
		
		
		// Both lookups must succeed; otherwise the icon keeps its previous sprite.
		if(NetData.MD.ContainsKey(id) && XmlData.monsterTemplate.ContainsKey(rid))
		{
			LBTool.SetIcon(Icon,XmlData.monsterTemplate[rid].icon);
		
			Icon.MakePixelPerfect();
		
			// The fixed scale of 100 replaces the size MakePixelPerfect set from the sprite.
			Icon.transform.localScale = new Vector3(100,100,1);
		}
	}
	
	public void Clear()
	{
	}
		
	void Awake()
	{
		Instance = this;
	}
	
	// Use this for initialization
	void Start () 
	{
		battleData = Battle.battleData;
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	void LateUpdate ()
	{
	}
}
