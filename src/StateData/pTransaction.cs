namespace StateData
{
	/// <summary>
	/// One side of a trade.
	/// </summary>
	public class pTransaction
	{
	}
}
