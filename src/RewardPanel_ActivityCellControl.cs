/*
 * Click handler on a row's buttons; its Type picks whether the owning row shows its detail or
 * enters the activity.
 */
using UnityEngine;

public class RewardPanel_ActivityCellControl : MonoBehaviour 
{
	public enum eType
	{
		Detail,
		Enter
	}

	public RewardPanel_ActivityCell Root;
	public eType Type;

	void OnClick()
	{
		switch(Type)
		{
		case eType.Detail:
		{
			Root.ShowDetail();
			break;
		}
		case eType.Enter:
		{
			Root.Enter();
			break;
		}
		}
	}
}
