using System.Collections.Generic;

namespace StateData
{
	/// <summary>
	/// What a battle brings (6005, 6009); a value, INVALID until a battle ends.
	/// </summary>
	public struct Battle_Award
	{
		public BattleResultType type;
		public int exp;
		public int exp_Pet;
		public int money;
		public List<sAwardItem> item;
	}
}
