namespace StateData
{
	/// <summary>
	/// The strengthen level of one equipment slot (2402).
	/// </summary>
	public class pStrengthenDate
	{
		public int level;
		public int exp;
	}
}
