using UnityEngine;

/// <summary>
/// A treasure chest on the current map, kept in NetData.RD by its id as 26001 reports it; its
/// objects are built by InstanceManager.InstanceTreasure.
/// </summary>
public class TreasureData
{
	public int rid; //treasureTemplate的ID
	public StateData.treasureState state;
	public Vector3 lastPosition;
	public Transform frame; //场景中的宝箱
	public Transform mod; //模型
	public Transform open; //模型下的"O"，开启后显示
	public Transform protect; //模型下的"P"，保护中显示
}
