/*
 * An exit button handler that closes the wanted-task panel through its singleton instance.
 */
using UnityEngine;

public class WantedTask_Control : MonoBehaviour 
{
	public enum eID
	{
		Exit = 0,
	}
	public eID ID;

	void Start() 
	{
	
	}

	public void OnClick()
	{
		switch (ID)
		{
			case eID.Exit:
				{
					WantedTaskPanel.Instance.Close();
				}
				break;
		}
	}
}
