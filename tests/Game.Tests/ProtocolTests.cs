/*
 * Checks the packet format and NetWorkManager's private receive path. SendPackaging builds
 * packets, and ReceiveParse, Analyse or ServerReceive reads them back. The private methods are
 * called by reflection on a NetWorkManager made without a constructor. Their handlers write into
 * static state (NetData.player, LBTool.serverDateTime), which the assertions then read.
 */
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.CompilerServices;
using Xunit;

public class ProtocolTests
{
	// NetWorkManager's own dispatch: parses the packet at the front of the read, returns its length.
	static int Analyse(byte[] read)
	{
		// GetUninitializedObject runs no constructor, so Analyse works on an instance whose fields
		// all hold their defaults.
		object net = RuntimeHelpers.GetUninitializedObject(typeof(NetWorkManager));
		return (int)typeof(NetWorkManager).GetMethod("Analyse", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(net, new object[] { read });
	}

	[Fact]
	public void PacketReadsBackFieldByField()
	{
		SendPackaging sp = new SendPackaging(1003);
		sp.addString("Hé");
		sp.addByte(200);
		sp.addShort(-2);
		sp.addInt(-123456);
		byte[] bytes = sp.getSend();
		// Big-endian throughout: 4 length bytes, then 1003 as 0x03EB, then the string as a 2-byte
		// length 3 and its UTF-8 bytes (é is C3 A9), then 200, then -2 as FF FE. The length 18
		// counts the header too: 4+2+2+3+1+2+4.
		Assert.Equal(new byte[] { 0, 0, 0, 18, 0x03, 0xEB, 0, 3, (byte)'H', 0xC3, 0xA9, 200, 0xFF, 0xFE }, bytes[..14]);
		ReceiveParse rp = new ReceiveParse(bytes);
		Assert.Equal((18, 1003), (rp.length, rp.protocolNumber));
		Assert.Equal("Hé", rp.getString());
		Assert.Equal(200, rp.getByte());
		Assert.Equal(-2, rp.getShort());
		Assert.Equal(-123456, rp.getInt());
	}

	[Fact]
	public void TwoPacketsInOneReadReachTheirHandlers()
	{
		// 2002: one role (id 77, the newest login), then 28001: the server time in ms; a long goes
		// out as its high and low int.
		SendPackaging roles = new SendPackaging(2002);
		roles.addByte(1);
		roles.addInt(77);
		roles.addString("Ab");
		roles.addByte(1);
		roles.addByte(1);
		roles.addByte(5);
		roles.addByte(0);
		roles.addInt(0);
		roles.addInt(9);
		roles.addInt(1001);
		SendPackaging time = new SendPackaging(28001);
		time.addInt(0x18B);
		// 0x018BCFE56800 splits into high 0x18B and low 0xCFE56800; the low half exceeds
		// int.MaxValue, hence the unchecked cast.
		time.addInt(unchecked((int)0xCFE56800));
		byte[] first = roles.getSend();
		byte[] read = first.Concat(time.getSend()).ToArray();
		int count = Analyse(read);
		Assert.Equal(first.Length, count);
		// Analyse returns the bytes it consumed, so the second packet is parsed from the slice
		// after the first.
		count += Analyse(read[count..]);
		Assert.Equal(read.Length, count);
		Assert.Equal(77, NetData.player.roleID);
		Assert.Equal(LBTool.GetDateTime(0x018BCFE56800L), LBTool.serverDateTime);
	}

	// The receive loop on a socket: a packet whose second half comes in a later read reaches its handler whole.
	[Fact]
	public void APacketSplitAcrossTwoReadsReachesItsHandler()
	{
		var listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		NetWorkManager.client = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
		NetWorkManager.client.Connect((IPEndPoint)listener.LocalEndpoint);
		using Socket server = listener.AcceptSocket();
		listener.Stop();
		object net = RuntimeHelpers.GetUninitializedObject(typeof(NetWorkManager));
		MethodInfo receive = typeof(NetWorkManager).GetMethod("ServerReceive", BindingFlags.NonPublic | BindingFlags.Instance);
		// The loop's exception when the socket closes is swallowed; as a background thread it does
		// not hold the test process open.
		new Thread(() => { try { receive.Invoke(net, null); } catch (TargetInvocationException) { } }) { IsBackground = true }.Start();
		SendPackaging time = new SendPackaging(28001);
		time.addInt(0x18C);
		time.addInt(0);
		byte[] packet = time.getSend();
		// Five bytes carry the whole length field but only half the protocol number, so the loop
		// must wait for the next read.
		server.Send(packet[..5]);
		Thread.Sleep(200);
		server.Send(packet[5..]);
		Assert.True(SpinWait.SpinUntil(() => LBTool.serverDateTime == LBTool.GetDateTime(0x018C00000000L), 5000));
		NetWorkManager.client.Close();
	}
}
