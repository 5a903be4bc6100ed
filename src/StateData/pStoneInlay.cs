namespace StateData
{
	/// <summary>
	/// A gem socket of an item.
	/// </summary>
	public class pStoneInlay
	{
		public byte bGrooveState;
		public int nStoneId;
	}
}
