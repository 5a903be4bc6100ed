using System.Collections.Generic;

namespace StateData
{
	/// <summary>
	/// What a battle brings (6005, 6009).
	/// </summary>
	public class Battle_Award
	{
		public BattleResultType type;
		public int exp;
		public int exp_Pet;
		public int money;
		public List<sAwardItem> item;
	}
}
