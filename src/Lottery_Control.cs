/*
 * Closes LotteryPanel when a button with Type Exit is clicked.
 */
using UnityEngine;

public class Lottery_Control : MonoBehaviour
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
				LotteryPanel.Instance.Close();
				break;
		}
	}
}
