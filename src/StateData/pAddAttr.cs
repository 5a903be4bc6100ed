namespace StateData
{
	/// <summary>
	/// An extra attribute rolled on an item.
	/// </summary>
	public class pAddAttr
	{
		public pAttribute bAttrIndex;
		public int nAttrValue;
	}
}
