namespace StateData
{
	/// <summary>
	/// A collect or produce skill (2300). A value, as the crafting screens and the maps read it: a player who has learnt
	/// none holds level 0.
	/// </summary>
	public struct pLiveSkill
	{
		public liveSKillSubType type;
		public byte level;
		public int exp;
	}
}
