using Xunit;

[Collection("Engine")]
public class ShopTests
{
	// Mabel's Shop button opens her goods; a good chosen, 3 of it bought (1050 with her id), the bag holds it and
	// the gold is what 2050 says; ticked on the Sell tab and sold (1051), its slot is empty.
	[Fact]
	public void NpcShopBuysIntoTheBagAndSellsFromIt() => Drive.InGame(s =>
	{
		Drive.Press(14, 30);
		Assert.True(Drive.RunUntil(() => NewNpcPanel.Instance.GetShow(), 10));
		Drive.Click("NewNpcPanel/Function");
		Assert.True(Drive.RunUntil(() => StorePanel.Instance.GetShow(), 5));
		Drive.Click("StorePanel/BuyGroup/SubTitleGrid/08");
		Drive.Click("StorePanel/BuyGroup/Grid/19001");
		Drive.Click("StorePanel/BuyGroup/Add");
		Drive.Click("StorePanel/BuyGroup/Add");
		Drive.Click("StorePanel/BuyGroup/Buy");
		Assert.Equal(new[] { "game <- 1050 i:19001 b:3 b:6 hex:000007E3" }, Drive.Got(s, 1050));
		Assert.True(Drive.RunUntil(() => Store_BuyGroup.Instance.Gold.text == "70", 5));
		Assert.Equal((19001, 3), (NetData.player.bag[0].itemid, NetData.player.bag[0].count));

		Drive.Click("StorePanel/TitleGrid/3");
		Drive.Click("StorePanel/SellGroup/Grid/501/Check");
		Drive.Click("StorePanel/SellGroup/Sell");
		Assert.Equal(new[] { "game <- 1051 b:1 h:0 hex:000007E3" }, Drive.Got(s, 1051));
		Assert.True(Drive.RunUntil(() => !NetData.player.bag.ContainsKey(0) && Store_SellGroup.Instance.Grid.transform.Find("501") == null, 5));
	});

	// The main screen's Mall: the Medicine tab's Red Potion costs 10 in the quick-buy box, and six of it, more than
	// the 50 held, are refused; the Box tab's dear good is refused; the Hot tab's Red Potion: + makes the price
	// 2 x 10; Yes sends 1050 as a VipShop buy.
	[Fact]
	public void MallBuysThroughTheQuickBuyBox() => Drive.InGame(s =>
	{
		Drive.Click("MainPanel/RightUp/Mall");
		Drive.Click("ShopPanel/Tabs/1");
		Drive.Click("ShopPanel/List/Grid/1/Buy");
		Assert.Equal("[00FF00]50[-]/10", Drive.Text("MessageBoxPanel/quickBuyRoot(Clone)/pay"));
		for (int i = 0; i < 5; i++)
			Drive.Click("MessageBoxPanel/quickBuyRoot(Clone)/Add");
		Drive.Click("MessageBoxPanel/quickBuyRoot(Clone)/Yes");
		Assert.True(Drive.Shows("Not enough money.", 5));
		Drive.Click("ShopPanel/Tabs/3");
		Drive.Click("ShopPanel/List/Grid/1/Buy");
		Assert.False(GameUIMessageBox.Instance.GetShow());
		BuyTwoOfTheFirstTabsGood("[00FF00]50[-]/20");
		Assert.Equal(new[] { "game <- 1050 i:19001 b:2 b:7" }, Drive.Got(s, 1050));
	});

	// The arena's honour shop (duel.json: Wren, 40 honour): the Medicine tab's good at 90 honour is refused; two Red
	// Potions at 10 through the quick-buy box are sent as a HonorShop buy (1050) and land in the bag.
	[Fact]
	public void HonourShopPaysInHonour() => Drive.Play("duel.json", s =>
	{
		Drive.Click("MainPanel/RightUp/Arena");
		Drive.Click("ArenaPanel/Arena/OpenShop");
		Drive.Click("ShopPanel/Tabs/1");
		Drive.Click("ShopPanel/List/Grid/1/Buy");
		Assert.True(Drive.Shows("荣誉值不足", 5));
		BuyTwoOfTheFirstTabsGood("[00FF00]40[-]/20");
		Assert.Equal(new[] { "game <- 1050 i:19001 b:2 b:8" }, Drive.Got(s, 1050));
		Assert.True(Drive.RunUntil(() => NetData.player.bag.ContainsKey(0) && NetData.player.bag[0].itemid == 19001, 5));
	});

	// The shop's first tab: its first good's Buy, + in the quick-buy box, which shows pay, and Yes.
	static void BuyTwoOfTheFirstTabsGood(string pay)
	{
		Drive.Click("ShopPanel/Tabs/0");
		Drive.Click("ShopPanel/List/Grid/1/Buy");
		Drive.Click("MessageBoxPanel/quickBuyRoot(Clone)/Add");
		Assert.Equal(pay, Drive.Text("MessageBoxPanel/quickBuyRoot(Clone)/pay"));
		Drive.Click("MessageBoxPanel/quickBuyRoot(Clone)/Yes");
	}

	// Sage (veteran.json, level 20) opens the auction from the main screen: the search (19003) lists two goods; the
	// first bought after the yes/no box (19002), the list searched again; the keyword "Ore" opens its menu, whose Iron
	// Ore is chosen, and the type menu's wheel, dragged three rows on, gives Materials, whose sub-type menu names its
	// ninth row: the search carries both; the bag's ore put up at 40 gold (19001); my sales (19007) list it and
	// CanelBuy takes it back (19006).
	[Fact]
	public void AuctionSearchesBuysSellsAndTakesBack() => Drive.Play("veteran.json", s =>
	{
		Drive.Click("MainPanel/RightDown/10_Auction");
		Assert.True(Drive.RunUntil(() => Drive.Find("AuctionPanel/Search/List/Grid").transform.childCount == 2, 5));
		Assert.Equal("[40FF40]Blue Potion", Drive.Text("AuctionPanel/Search/List/Grid/0/name"));
		Drive.Click("AuctionPanel/Search/List/Grid/0/Buy");
		Drive.Click("MessageBoxPanel/But_Result/Yes");
		Assert.Equal(new[] { "game <- 19002 i:7001" }, Drive.Got(s, 19002));
		Assert.True(Drive.RunUntil(() => s.Log.Count(t => t.StartsWith("game <- 19003 ")) == 2, 5));

		Assert.True(UICamera.Type(Drive.Find("AuctionPanel/Search/KeyWord"), "Ore"));
		Drive.Click("ChooseMenuPanel/List/Grid/0");
		Drive.Click("AuctionPanel/Search/TypeB");
		Assert.True(UICamera.Drag(Drive.Find("ChooseMenuPanel/List/Grid/0"), 0f, -300f));
		Drive.Click("ChooseMenuPanel/List/Grid/3");
		Assert.True(Drive.RunUntil(() => !GameUIAuction.Instance.Search_Ing.activeSelf, 5));
		Drive.Click("AuctionPanel/Search/TypeS");
		Assert.Equal("Crafting material", Drive.Text("ChooseMenuPanel/List/Grid/9/Label"));
		Drive.Click("ChooseMenuPanel/Exit");
		Drive.Click("AuctionPanel/Search/Search");
		Assert.True(Drive.RunUntil(() => s.Log.Contains("game <- 19003 b:3 b:0 b:0 b:0 b:0 b:0 b:0 i:19003 h:1 b:0 b:0"), 5));
		Assert.True(Drive.RunUntil(() => !GameUIAuction.Instance.Search_Ing.activeSelf, 5));
		Assert.True(UICamera.Type(Drive.Find("AuctionPanel/Search/KeyWord"), ""));
		Drive.Click("AuctionPanel/Search/Search");
		Assert.True(Drive.RunUntil(() => s.Log.Contains("game <- 19003 b:3 b:0 b:0 b:0 b:0 b:0 b:0 i:0 h:1 b:0 b:0"), 5));

		Drive.Click("AuctionPanel/Choose/Grid/1");
		Drive.Click("AuctionPanel/Sell/RootBag/PackagePanel(Clone)/ItemGrid/0");
		Assert.True(UICamera.Type(Drive.Find("AuctionPanel/Sell/Price"), "40"));
		Drive.Click("AuctionPanel/Sell/Sell");
		Assert.Equal(new[] { "game <- 19001 i:601 b:1 i:40" }, Drive.Got(s, 19001));

		Drive.Click("AuctionPanel/Choose/Grid/2");
		Assert.True(Drive.RunUntil(() => Drive.Find("AuctionPanel/Mine/List/Grid").transform.childCount == 1, 5));
		Drive.Click("AuctionPanel/Mine/List/Grid/0/CanelBuy");
		Assert.Equal(new[] { "game <- 19006 i:7003" }, Drive.Got(s, 19006));
	});
}
