namespace StateData
{
	/// <summary>
	/// A player asking to join the team.
	/// </summary>
	public struct pChooseList
	{
		public int id;
		public string name;
		public ocType oc;
		public byte lv;
		public int power;
	}
}
