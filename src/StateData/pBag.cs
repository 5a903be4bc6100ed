using System.Collections.Generic;

namespace StateData
{
	/// <summary>
	/// An item in a bag, storage, equipment or mail slot (2020).
	/// </summary>
	public struct pBag
	{
		public int fid;
		public int itemid;
		public short count;
		public byte bind;
		public Quality quality;
		public int nDurableValue;
		public int nDurableMaxValue;
		public List<pAddAttr> addAttr;
		public List<pStoneInlay> stoneInlay;
	}
}
