namespace StateData
{
	/// <summary>
	/// An item won in battle.
	/// </summary>
	public class sAwardItem
	{
		public int rid;
		public byte count;
		public Quality quality;
	}
}
