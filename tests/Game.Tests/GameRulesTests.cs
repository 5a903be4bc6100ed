using StateData;
using Xunit;

public class GameRulesTests
{
	[Fact]
	public void ServerErrorCodesMeetTheNamesServerErrorTests()
	{
		// 2001 carries the code: 404 logs the account out, 1315 fails a pet's quality up, 2908 to 3005
		// are the auction's answers (sold out, sold already, bought).
		Assert.Equal(new short[] { 404, 1315, 2908, 2909, 3005 }, new[] { NetData.Error.Replace, NetData.Error.PetEvolutionFail,
			NetData.Error.AuctionPriceError, NetData.Error.AuctionSearchError, NetData.Error.AuctionNotExit }.Select(e => (short)e));
	}

	[Fact]
	public void MoneyIconWithoutSizeIsTheSmallOne()
	{
		Assert.Equal(new[] { "Gold", "YuanBaoBangDingXiao" }, new[] { LBTool.GetMoneyTypeIcon(MoneyType.Gold), LBTool.GetMoneyTypeIcon(MoneyType.BindMoney) });
	}
}
