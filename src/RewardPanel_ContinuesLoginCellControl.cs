using UnityEngine;

/// <summary>
/// Claim button in a login cell. The request is type 1 with no day argument, so the server decides
/// which day is claimed.
/// </summary>
public class RewardPanel_ContinuesLoginCellControl : MonoBehaviour 
{
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{	
	}

	void OnClick()
	{
		// This parse still needs the parent's name to be numeric, or it throws.
		int i = int.Parse(this.transform.parent.gameObject.name);
		NetWorkManager.Send_DailyRewardSelect(1, null, null);
	}
}
