namespace StateData
{
	/// <summary>
	/// A collect or produce skill (2300).
	/// </summary>
	public class pLiveSkill
	{
		public liveSKillSubType type;
		public byte level;
		public int exp;
	}
}
