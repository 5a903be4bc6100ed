using UnityEngine;

/// <summary>
/// An ordinary NPC on the map (NetData.ND): walks it to its new place while its data says it moves.
/// </summary>
public class NpcAI : MonoBehaviour
{
	public NpcData nd;

	void Update()
	{
		if (nd.isMove && GetComponent<MoveMotor>().Move(nd.lastPosition, 0f))
			nd.isMove = false;
	}
}
