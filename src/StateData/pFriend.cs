/*
 * Value-type record of one friend; assigning it copies every field.
 */
namespace StateData
{
	/// <summary>
	/// A friend.
	/// </summary>
	public struct pFriend
	{
		public int nPlayerId;
		public string sPlayerName;
		public ocType oc;
		public byte bLevel;
		public int guildId;
		public requestType online;
	}
}
