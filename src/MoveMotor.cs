using UnityEngine;

/// <summary>
/// Walks its object over the ground in a straight line, one step a frame, facing the way it goes.
/// </summary>
public class MoveMotor : MonoBehaviour
{
	public float speed = 4f;

	/// <summary>
	/// Steps toward p and tells whether the object now stands within stop of it (heights aside).
	/// </summary>
	public bool Move(Vector3 p, float stop)
	{
		Vector3 o = transform.position, t = new Vector3(p.x, o.y, p.z);
		float d = Vector3.Distance(o, t), s = Mathf.Clamp(speed * Time.deltaTime, 0f, d - stop);
		if (s > 0f)
		{
			transform.LookAt(t);
			transform.position = Vector3.Lerp(o, t, s / d);
			LBTool.PositionCorect(transform, transform.position);
		}
		return d - s <= stop + GameData.MOVE_STOP_DISTANCE;
	}
}
