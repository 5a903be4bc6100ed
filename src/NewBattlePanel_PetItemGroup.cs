/*
 * Shows or hides a pet item panel and caches Battle.battleData when it is shown or started.
 * SetShow acts only when the requested state differs from the current one.
 */
using UnityEngine;

public class NewBattlePanel_PetItemGroup : MonoBehaviour 
{
	public static NewBattlePanel_PetItemGroup Instance;
	public static BattleData battleData;
	public float CloseTime = 0;
	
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
		new WaitForSeconds (OpenTime);
		SetShow (true);
	}
	
	/// <summary>
	/// Hides the panel and returns CloseTime to the caller.
	/// </summary>
	public float Close()
	{
		SetShow (false);
		return CloseTime;
	}
	
	public void Init()
	{
		battleData = Battle.battleData;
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
