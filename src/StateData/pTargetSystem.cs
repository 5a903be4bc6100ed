namespace StateData
{
	/// <summary>
	/// A target of the target system (10801).
	/// </summary>
	public class pTargetSystem
	{
		public TargetSystemState state;
		public int count;
	}
}
