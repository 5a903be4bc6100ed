namespace StateData
{
	/// <summary>
	/// An auction listing (19003 search results and own sales).
	/// </summary>
	public class AuctionItem
	{
		public int id;
		public int auctionId;
		public int itemId;
		public int num;
		public Quality quality;
		public MoneyType moneyType;
		public int price;
		public int sendPersonId;
		public long time;
	}
}
