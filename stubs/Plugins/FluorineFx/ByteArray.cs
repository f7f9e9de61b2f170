// A small replacement of the FluorineFx library, not the real library: only the members the game
// calls. ByteArray reads as ActionScript's ByteArray does: big-endian numbers, and UTF strings as an
// unsigned 16-bit big-endian byte length followed by that many UTF-8 bytes.
using System.IO;
using System.Text;

namespace FluorineFx.AMF3
{
	public class ByteArray
	{
		readonly MemoryStream stream;

		public ByteArray(byte[] data)
		{
			stream = new MemoryStream(data, false);
		}

		public int Position
		{
			get { return (int)stream.Position; }
			set { stream.Position = value; }
		}

		public byte ReadByte()
		{
			return Read(1)[0];
		}

		public short ReadShort()
		{
			byte[] b = Read(2);
			return (short)((b[0] << 8) | b[1]);
		}

		public int ReadInt()
		{
			byte[] b = Read(4);
			return (b[0] << 24) | (b[1] << 16) | (b[2] << 8) | b[3];
		}

		public string ReadUTF()
		{
			byte[] b = Read(2);
			return Encoding.UTF8.GetString(Read((b[0] << 8) | b[1]));
		}

		byte[] Read(int count)
		{
			byte[] b = new byte[count];
			if (stream.Read(b, 0, count) < count)
			{
				throw new EndOfStreamException();
			}
			return b;
		}
	}

	/// <summary>
	/// Only the target of an alias that src/EnemyController.cs and src/EnemyCreater.cs declare and never use.
	/// </summary>
	public class AsObject : ASObject
	{
	}
}
