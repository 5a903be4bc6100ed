namespace StateData
{
	/// <summary>
	/// The state of an NPC on the map.
	/// </summary>
	public class npcState
	{
	}
}
