using System.IO;

/// <summary>
/// Frame builder for the socket: ints are written big-endian, as JsonCoder reads the header.
/// </summary>
public class ByteBuffer
{
	MemoryStream stream;

	public static ByteBuffer Allocate(int capacity)
	{
		ByteBuffer buffer = new ByteBuffer();
		buffer.stream = new MemoryStream(capacity);
		return buffer;
	}

	public void WriteInt(int value)
	{
		stream.WriteByte((byte)(value >> 24));
		stream.WriteByte((byte)(value >> 16));
		stream.WriteByte((byte)(value >> 8));
		stream.WriteByte((byte)value);
	}

	public void WriteBytes(byte[] bytes)
	{
		stream.Write(bytes, 0, bytes.Length);
	}

	public byte[] ToArray()
	{
		return stream.ToArray();
	}
}
