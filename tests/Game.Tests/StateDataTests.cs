using System.Reflection;
using System.Runtime.CompilerServices;
using StateData;
using Xunit;

public class StateDataTests
{
	static void Receive(SendPackaging sp)
	{
		object net = RuntimeHelpers.GetUninitializedObject(typeof(NetWorkManager));
		typeof(NetWorkManager).GetMethod("Analyse", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(net, new object[] { sp.getSend() });
	}

	[Fact]
	public void QueuedNamesAreTheKindsTheManagersHandle()
	{
		// LoadPanel's tips and area map, TexturePanel, the NPC portrait, the map screens and 2004's
		// half-body picture are all textures.
		Assert.All(new[] { gameType.SCENE, gameType.Texture, gameType.Icon, gameType.AREA_MAP, gameType.load, gameType.PLAYER_HALF },
			t => Assert.Equal(gameType.TEXTURE, t));
		Assert.Equal(new[] { gameType.EFFECT, gameType.EQUIP, gameType.ROLE, gameType.MAP, gameType.TREASURE, gameType.SOUND, gameType.QUEST, gameType.NPC },
			new[] { gameType.SpecialAffects, gameType.AVATAR, gameType.PLAYER_MAIN, gameType.WAR_SCENE, gameType.BOOK, gameType.AUDIO, gameType.QUENPC, gameType.HALFSTORY });
		Assert.Equal(new[] { instanceState.SHOW, instanceState.EMPLOY, instanceState.BATTLE, instanceState.NORMAL, instanceState.NONE, instanceState.BIND },
			new[] { instanceState.FINISH, instanceState.MAP, instanceState.NORMAL_2, instanceState.Each, instanceState.GUI, instanceState.NOLOAD });
		// A pet model refresh carries the byte of MONSTER, which GameUIBaseInline takes as 2.
		Assert.Equal(new byte[] { 2, 2 }, new[] { (byte)gameType.MONSTER, (byte)MODRefresh.PetModel });
	}

	[Fact]
	public void NumbersFromPacketsAndTablesMeetTheirNames()
	{
		// New roles are 7, 13, 19, 25 (preview effects), school n * 6 to n * 6 + 5; gunner and priest get female names.
		Assert.Equal(new byte[] { 7, 13, 19, 25 }, new[] { ocType.PRIMARYWARRIOR, ocType.ENCHANTER, ocType.PRIMARY, ocType.JUNIORMINISTER }.Select(o => (byte)o));
		Assert.True(ocType.ENCHANTER < ocType.GUNNER && ocType.GUNNER <= ocType.PRIMARY && ocType.JUNIORMINISTER <= ocType.SUPERBREAKER);
		Assert.Equal(ocType.NONE, ocType._有_);
		// 2100 private channel 5, 2020 weapon slot 1 and space 1, white to orange 1 to 5, the role panels' attributes 11 and 12.
		Assert.Equal(new byte[] { 5, 1, 9, 1, 1, 5 }, new[] { (byte)ChannelType.Private, (byte)equipType.WEAPON, (byte)equipType.CRYSTAL, (byte)spaceType.EQUIP, (byte)Quality.WHITE, (byte)Quality.ORANGE });
		Assert.Equal((pAttribute.MAXHP, pAttribute.MP), ((pAttribute)11, (pAttribute)12));
		// A quest under way is 0 to GetQuestList and MainPanel; 2060 sends it as WAITING, the panels read DOING.
		Assert.Equal(new byte[] { 0, 0 }, new[] { (byte)questState.WAITING, (byte)questState.DOING });
	}

	[Fact]
	public void BattleEndAndTargetsReadIntoTheirStates()
	{
		SendPackaging end = new SendPackaging(6005);
		end.addInt(0); end.addByte(1); end.addInt(30); end.addByte(1);
		end.addInt(500); end.addByte(2); end.addByte(5); end.addInt(7); end.addInt(9);
		Receive(end);
		Battle_Award award = NetData.player.battleAward;
		Assert.Equal((BattleResultType.SUCCESS, 30, Quality.ORANGE, 9), (award.type, award.exp, award.item[0].quality, award.money));
		// PART is a target under way, OVER one whose reward waits; any other state drops it.
		SendPackaging targets = new SendPackaging(10801);
		targets.addInt(3);
		targets.addInt(71); targets.addByte(1); targets.addInt(4);
		targets.addInt(72); targets.addByte(2); targets.addInt(10);
		targets.addInt(73); targets.addByte(3);
		Receive(targets);
		Assert.Equal((TargetSystemState.JinXingZhong, TargetSystemState.WeiLingJiang), (NetData.player.targetSystemList[71].state, NetData.player.targetSystemList[72].state));
		Assert.False(NetData.player.targetSystemList.ContainsKey(73));
	}
}
