using System.Collections.Generic;
using System.Text;

/// <summary>
/// Builds one packet for the game server.
/// Wire format (both directions): int32 total length in bytes (these 4 bytes included), int16 protocol
/// number, then the fields in order: byte = 1 byte, short = int16, int = int32, long = int64,
/// string = int16 byte count + UTF-8 bytes. Big-endian (network order) throughout.
/// </summary>
public class SendPackaging
{
	/// <summary>
	/// The account id given by the login server (cmd 6); sent as the user name in 1001.
	/// </summary>
	public static int AccountID;

	private List<byte> data = new List<byte>();

	public SendPackaging(int protocol)
	{
		addShort((short)protocol);
	}

	public void addByte(byte b)
	{
		data.Add(b);
	}

	public void addShort(short s)
	{
		data.Add((byte)(s >> 8));
		data.Add((byte)s);
	}

	public void addInt(int i)
	{
		addShort((short)(i >> 16));
		addShort((short)i);
	}

	public void addString(string s)
	{
		byte[] b = Encoding.UTF8.GetBytes(s);
		addShort((short)b.Length);
		data.AddRange(b);
	}

	/// <summary>
	/// The packet as sent: the total length in front of the protocol number and fields.
	/// </summary>
	public byte[] getSend()
	{
		int n = data.Count + 4;
		List<byte> packet = new List<byte>(n) { (byte)(n >> 24), (byte)(n >> 16), (byte)(n >> 8), (byte)n };
		packet.AddRange(data);
		return packet.ToArray();
	}
}
