namespace StateData
{
	/// <summary>
	/// A request to join the guild.
	/// </summary>
	public class gGuildRequest
	{
		public int requestId;
		public string requestName;
		public ocType oc;
		public short level;
	}
}
