/*
 * Plain record of one guild member: public fields, no methods; unset fields keep their type
 * defaults.
 */
namespace StateData
{
	/// <summary>
	/// A guild member.
	/// </summary>
	public class gGuildMember
	{
		public int memberId;
		public string memberName;
		public ocType oc;
		public byte level;
		public GuildJob job;
		public int devote;
		public int todayDevote;
		public bool online;
		public long lastOnlineTime;
	}
}
