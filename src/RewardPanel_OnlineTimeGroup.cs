/*
 * Singleton tab toggle; Awake sets Instance so other code can reach it, and Open and Close both go
 * through SetShow.
 */
using UnityEngine;

public class RewardPanel_OnlineTimeGroup : MonoBehaviour 
{
	public static RewardPanel_OnlineTimeGroup Instance;

	public void SetShow(bool bValue)
	{
		// Acts only on a change: showing activates and then runs Init, while hiding runs Clear
		// first and then deactivates.
		if(bValue && !GetShow())
		{
			this.gameObject.SetActive(bValue);
			Init();
		}
		else if(!bValue && GetShow())
		{
			Clear();
			this.gameObject.SetActive(bValue);
		}
	}

	public bool GetShow()
	{
		return this.gameObject.activeSelf;
	}
	
	public void Open()
	{
		SetShow(true);
	}
	
	public void Close()
	{
		SetShow(false);
	}

	public void Init()
	{
	}

	public void Clear()
	{
	}
	
	// Use this for initialization
	void Awake () 
	{
		Instance = this;
	}
	
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
}
