namespace StateData
{
	/// <summary>
	/// An item attached to a mail.
	/// </summary>
	public class sMailAttachment
	{
		public int objId;
		public int templateId;
		public int num;
		public Quality quality;
	}
}
