using UnityEngine;

/// <summary>
/// Root of the reward panel. Its pages (continuous login, codes, update notes, ...) are the
/// RewardPanel_*Group scripts under it; each opening starts on the continuous-login page.
/// </summary>
public class RewardPanel : MonoBehaviour
{
	public static RewardPanel Instance;

	void Awake()
	{
		Instance = this;
	}

	void Start()
	{
		// Hidden after every page's Awake has run, so their Instances are set.
		SetShow(false);
	}

	public void SetShow(bool bValue)
	{
		gameObject.SetActive(bValue);
		if (bValue)
		{
			RewardPanel_ContinuesLoginGroup.Instance.Open();
		}
	}
}
