/*
 * Plain chat-line record with sender and receiver ids and names, its text and bIsCheck.
 */
namespace StateData
{
	/// <summary>
	/// A chat line (2100).
	/// </summary>
	public class pChat
	{
		public ChannelType type;
		public int nSenderId;
		public string sSenderName;
		public int nReceiveId;
		public string sReceiveName;
		public string sContents;
		public bool bIsCheck;
	}
}
