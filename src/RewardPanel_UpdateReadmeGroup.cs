/*
 * Shows the update notes tab: opening it through SetShow activates the object, then fills the
 * detail label from the about text of the announcement template.
 */
using UnityEngine;

public class RewardPanel_UpdateReadmeGroup : MonoBehaviour 
{
	public static RewardPanel_UpdateReadmeGroup Instance;
	public UILabel Title;
	public UILabel Detail;

	public void SetShow(bool bValue)
	{
		// Only a change of state acts, so opening a tab that is already visible does not reload
		// the text.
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
		Reset();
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

	public void Reset()
	{
		Detail.text = XmlData.announcementTemplate.about;
	}
}
