using System.Text;

/// <summary>
/// Reads one packet from the game server, field by field in the order written.
/// Wire format (both directions): int32 total length in bytes (these 4 bytes included), int16 protocol
/// number, then the fields in order: byte = 1 byte, short = int16, int = int32, long = int64,
/// string = int16 byte count + UTF-8 bytes. Big-endian (network order) throughout.
/// The packet starts at index 0 of the bytes given; bytes past its length belong to the next packet.
/// </summary>
public class ReceiveParse
{
	public int length;
	public int protocolNumber;

	private byte[] data;
	private int pos;

	public ReceiveParse(byte[] bytes)
	{
		data = bytes;
		length = getInt();
		protocolNumber = (ushort)getShort();
	}

	public byte getByte()
	{
		return data[pos++];
	}

	public short getShort()
	{
		return (short)(getByte() << 8 | getByte());
	}

	public int getInt()
	{
		return getShort() << 16 | (ushort)getShort();
	}

	public long getLong()
	{
		return (long)getInt() << 32 | (uint)getInt();
	}

	public string getString()
	{
		int n = (ushort)getShort();
		string s = Encoding.UTF8.GetString(data, pos, n);
		pos += n;
		return s;
	}
}
