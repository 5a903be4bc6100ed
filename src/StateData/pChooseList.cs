namespace StateData
{
	/// <summary>
	/// A player asking to join the team.
	/// </summary>
	public class pChooseList
	{
		public int id;
		public string name;
		public ocType oc;
		public byte lv;
		public int power;
	}
}
