using UnityEngine;

/// <summary>
/// Another player's avatar: walks it to where the server last put that player (2010, 2011, team
/// moves).
/// </summary>
public class PlayerAI : MonoBehaviour
{
	public PlayerSData pd;

	void Update()
	{
		if (GetComponent<MoveMotor>().Move(pd.lastPosition, 0f))
			pd.isMove = false;
	}
}
