namespace StateData
{
	/// <summary>
	/// A collect or produce skill (2300); a value: level 0 until one is learned.
	/// </summary>
	public struct pLiveSkill
	{
		public liveSKillSubType type;
		public byte level;
		public int exp;
	}
}
