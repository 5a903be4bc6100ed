using UnityEngine;
using Xunit;

[Collection("Engine")]
public class FriendTests
{
	static string[] Names()
	{
		return GameUIFriend.Instance.grid.GetComponentsInChildren<Friend_One>().Select(f => f.target.sPlayerName).ToArray();
	}

	// The main screen's Friend button lists the friends of 12003 (11003), the Online switch the online ones only; a
	// typed name is asked (11001) and added; another's request (12001) is answered Yes in its box (11002); a chosen
	// friend is deleted (11004) and leaves the list.
	[Fact]
	public void FriendsAreListedAskedAnsweredAndDeleted()
	{
		Drive.InGame(s =>
		{
			Drive.Click("MainPanel/RightDown/16_Friend");
			Assert.True(Drive.RunUntil(() => Names().Length == 2, 5));
			Assert.Equal(new[] { "Moss", "Sage" }, Names());
			Drive.Click("FriendPanel/Root/Friend/ButtonShowOnline");
			Assert.Equal(new[] { "Moss" }, Names());
			Drive.Click("FriendPanel/Root/Friend/ButtonShowOnline");

			Assert.True(UICamera.Type(Drive.Find("FriendPanel/Root/Friend/Input"), "Rook"));
			Drive.Click("FriendPanel/Root/Friend/Add");
			Assert.Equal(new[] { "game <- 11001 s:\"Rook\"" }, Drive.Got(s, 11001));
			Assert.True(Drive.RunUntil(() => GameUIMessageBox.Instance.IsMessageBoxShow("FriendRequest") != null, 5));
			Drive.Click("MessageBoxPanel/FriendRequest/Yes");
			Assert.Equal(new[] { "game <- 11002 b:1 i:10004" }, Drive.Got(s, 11002));
			Assert.True(Drive.RunUntil(() => Names().Length == 4, 5));
			Assert.Equal(new[] { "Moss", "Sage", "Rook", "Ivy" }, Names());

			Drive.Click("FriendPanel/Root/Friend/Grid/2");
			Drive.Click("FriendPanel/Root/Friend/Delete");
			Assert.Equal(new[] { "game <- 11004 s:\"Rook\"" }, Drive.Got(s, 11004));
			Assert.True(Drive.RunUntil(() => Names().Length == 3, 5));
			Assert.DoesNotContain("Rook", Names());
		});
	}
}
