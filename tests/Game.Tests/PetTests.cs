/*
 * Drives the pet screens end to end. Each test resets the shared pet map and player, starts a
 * session through Drive.Play and waits for the three pets to load. It then clicks its way into a
 * screen and checks both what is logged as sent to the game server and what the labels show. Sent
 * checks outgoing lines and Refusal reads the popup's last label. The tests share static NetData,
 * and xUnit does not run tests of the Engine collection in parallel with each other.
 */
using UnityEngine;
using Xunit;

// The pet jobs against the stand-in servers with stubs/Servers/pets.json (Wren at level 20 with three pets), each from
// the program's start through the pet screen (or the pet book) to what goes out and what the screen shows.
[Collection("Engine")]
public class PetTests
{
	// Enters with Wren (Drive.Play with pets.json), opens the screen by the main screen's button (if any), then the job.
	internal static void Play(string button, Action<Servers> job)
	{
		NetData.MD.Clear(); // the pets of an earlier start in this process
		// A fresh PlayerData, so no player state from an earlier test carries into this start.
		NetData.player = new PlayerData();
		Drive.Play("pets.json", s =>
		{
			// All three pets must be in before any click, so a job never runs against a partial
			// list.
			Assert.True(Drive.RunUntil(() => NetData.MD.Count == 3, 10));
			// A null button leaves the job on the main screen.
			if (button != null) Drive.Click(button);
			job(s);
		});
	}

	internal static void Sent(Servers s, string line)
	{
		// This is a substring match on "game <- " plus the line, so text logged after the expected
		// line still passes; the line doubles as the failure message.
		Assert.True(Drive.RunUntil(() => s.Log.Contains("game <- " + line), 10), line);
		// The condition is never true, so this just runs the engine a further 0.3 with the result
		// ignored before the caller's asserts.
		Drive.RunUntil(() => false, 0.3);
	}

	/// <summary>
	/// Null when the popup has no label, which the RunUntil polls treat as not yet matching.
	/// </summary>
	internal static string Refusal() { return GameUIShowGetItem.Instance.GetComponentsInChildren<UILabel>().LastOrDefault()?.text; }

	[Fact]
	public void DeployedPetFollowsOnTheMainScreenAndARestingOneIsReleasedAndAssists() => Play("MainPanel/RightDown/2_Pet", s =>
	{
		Assert.Equal("[FFFFFF]Stone Turtle", Drive.Text("PetPanel/List/Scroll/Grid/1/name"));
		Drive.Click("PetPanel/List/Scroll/Grid/1/Ready");
		// The same 3001 line for pet 902 carries b:1 for Ready, b:2 for Fight and later b:4 for
		// Rest.
		Sent(s, "3001 i:902 b:1");
		Drive.Click("PetPanel/List/Scroll/Grid/1/Fight");
		Sent(s, "3001 i:902 b:2");
		Assert.Equal("Stone Turtle", PetAvatar.Instance.PetrName.text);
		Drive.Click("PetPanel/Base/Drop");
		// Drop on the pet that now fights must give this refusal; the second row (903) is then
		// picked and released.
		Assert.True(Drive.RunUntil(() => Refusal() == "Only a resting pet can be released.", 5));
		Drive.Click("PetPanel/List/Scroll/Grid/2");
		Drive.Click("PetPanel/Base/Drop");
		Drive.Click("MessageBoxPanel/FreePetHandle/Yes");
		Sent(s, "1002 b:2 i:903");
		Assert.False(NetData.MD.ContainsKey(903));
		Drive.Click("PetPanel/List/Scroll/Grid/1/Fight"); // Rest, now that it fights
		Sent(s, "3001 i:902 b:4");
		Assert.False(PetAvatar.Instance.gameObject.activeSelf);
		Drive.Click("PetPanel/Tabs/3");
		Drive.Click("PetPanel/HelpFight/Idle/0");
		Drive.Click("PetPanel/HelpFight/Seats/0");
		Sent(s, "3001 i:901 b:3 hex:01");
		Assert.Equal("[FFFFFF]Ember Fox", Drive.Text("PetPanel/HelpFight/Seats/0/yesName"));
	});

	[Fact]
	public void SkillBookIsLearntIntoTheEmptySlotAndASkillDeleted() => Play("MainPanel/RightDown/2_Pet", s =>
	{
		Drive.Click("PetPanel/Tabs/1");
		Drive.Click("PetPanel/Skill/Update");
		// Update with no book chosen must be refused before slot 1 and the first book are picked.
		Assert.True(Drive.RunUntil(() => Refusal() == "请选择右侧技能书", 5));
		Drive.Click("PetPanel/Skill/Have/1");
		Drive.Click("PetPanel/Skill/Books/Grid/0");
		Drive.Click("PetPanel/Skill/Update");
		Sent(s, "3009 i:901 b:6 b:1 i:501");
		Assert.Equal("[40FF40]Flame Bite", Drive.Text("PetPanel/Skill/Have/1/name"));
		// After the learn the book list is one shorter, so its second row is hidden.
		Assert.False(Drive.Find("PetPanel/Skill/Books/Grid/1").activeSelf);
		Drive.Click("PetPanel/Skill/Have/0");
		Drive.Click("PetPanel/Skill/Delete");
		Sent(s, "3002 i:901 b:5");
		Assert.Equal("", Drive.Text("PetPanel/Skill/Have/0/name"));
	});

	[Fact]
	public void TrainingTrainsSpeedsUpAndOpensAPlaceForGold() => Play("MainPanel/RightDown/2_Pet", s =>
	{
		Drive.Click("PetPanel/Tabs/2");
		// The tab itself sends 3012; the trailing space makes this match any 3012 line with
		// arguments.
		Sent(s, "3012 ");
		Drive.Click("PetPanel/Train/0/rootDownTrain/Train");
		Sent(s, "3007 i:901 b:1 b:1");
		Assert.Equal("70/300", Drive.Text("PetPanel/Train/0/rootUpTrain/expLabel"));
		Drive.Click("PetPanel/Train/0/rootDownTrain/Speed");
		Drive.Click("MessageBoxPanel/IfClearTime/Yes");
		Sent(s, "3013 b:1");
		Drive.Click("PetPanel/Train/2/rootDownLock/Open");
		Drive.Click("MessageBoxPanel/OpenResule/Yes");
		// The first option is refused; twoBox switches to the other, and only then does 3008 b:4
		// b:1 go out.
		Assert.True(Drive.RunUntil(() => Refusal() == "Not enough items.", 5));
		Drive.Click("MessageBoxPanel/OpenResule/twoBox");
		Drive.Click("MessageBoxPanel/OpenResule/Yes");
		Sent(s, "3008 b:4 b:1");
		Assert.Equal("请放入宠物", Drive.Text("PetPanel/Train/2/rootUpMsg/msg"));
	});

	[Fact]
	public void AdvanceAndQualityUpShowTheAttributesAfter() => Play("MainPanel/RightDown/2_Pet", s =>
	{
		Drive.Click("PetPanel/Tabs/4");
		Drive.Click("PetPanel/List/Scroll/Grid/1");
		Drive.Click("PetPanel/Plant/Up");
		Assert.True(Drive.RunUntil(() => Refusal() == "宠物达到2级才能培养", 5));
		Drive.Click("PetPanel/List/Scroll/Grid/0");
		// Before the advance the cost reads 2 in green; afterwards it reads 4 in red.
		Assert.Equal("[00FF00]2", Drive.Text("PetPanel/Plant/itemNum"));
		Drive.Click("PetPanel/Plant/Up");
		Sent(s, "3005 i:901");
		Assert.Equal(("2阶", "[FF0000]4"), (Drive.Text("PetPanel/Plant/subLabel"), Drive.Text("PetPanel/Plant/itemNum")));
		Drive.Click("PetPanel/Tabs/5");
		// The preview captured here must reappear as the current value once the upgrade goes
		// through.
		string after = Drive.Text("PetPanel/UpQuality/New0");
		Drive.Click("PetPanel/UpQuality/Update");
		Assert.True(Drive.RunUntil(() => Refusal() == "请选择下方宠物或碎片", 5));
		Drive.Click("PetPanel/UpQuality/Grid/0");
		Drive.Click("PetPanel/UpQuality/Update");
		Sent(s, "3003 i:901 b:1 b:0 i:903 i:1"); // the resting second fox
		Assert.Equal(after, Drive.Text("PetPanel/UpQuality/Old0"));
	});

	[Fact]
	public void PetBookComposesAPetFromEnoughShards() => Play("MainPanel/RightUp/PetMap", s =>
	{
		const string items = "PetMapPanel/rootList/Scroll/Grid/0/New Game Object/";
		Assert.Equal("3/10", Drive.Text(items + "0/petPartsLabel"));
		// The water filter puts Mist Heron first, and All restores the full list before the card
		// is opened.
		Drive.Click("PetMapPanel/rootList/Attrs/Water");
		Assert.Equal("[FFFFFF]Mist Heron", Drive.Text(items + "0/petName"));
		Drive.Click("PetMapPanel/rootList/Attrs/All");
		Drive.Click(items + "0/Card");
		Drive.Click("PetMapPanel/rootShow/Change");
		Assert.True(Drive.RunUntil(() => Refusal() == "碎片数量不足", 5));
		Drive.Click("PetMapPanel/rootShow/Back");
		// This card is picked after Back, so its base tab must be refreshed rather than keep the
		// first card's element.
		Drive.Click(items + "2/Card");
		// The second card's base tab shows its own element (8103, water), not the first card's.
		Assert.Equal("ShuiShuXingKuang", Drive.Find("PetMapPanel/rootShow/baseRoot/BaseInline/Base/Element1").GetComponent<UISprite>().spriteName);
		Drive.Click("PetMapPanel/rootShow/Change");
		Sent(s, "3017 i:8103");
		// The composed pet appears under key 904 with rid 8103.
		Assert.Equal(8103, NetData.MD[904].rid);
	});
}
