namespace StateData
{
	/// <summary>
	/// A mercenary, recruitable or hired (Lansquenet_List).
	/// </summary>
	public class LansquenetListItem
	{
		public int tempID;
		public int petTempID;
		public Quality petQuality;
		public byte tu;
		public byte shui;
		public byte huo;
		public byte qi;
		public int buyTimes;
		public bool isCan;
		public bool isFight;
		public long time;
	}
}
