/*
 * Click handler whose only type, Exit, closes the activity detail popup.
 */
using UnityEngine;

public class RewardPanel_ActivityControl : MonoBehaviour 
{
	public enum eType
	{
		Exit
	}

	public eType Type;

	void OnClick()
	{
		switch(Type)
		{
		case eType.Exit:
		{
			RewardPanel_ActivityGroup.Instance.CloseDetail();
			break;
		}
		}
	}
}
