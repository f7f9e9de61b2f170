// A stand-in of the game's servers (not the real ones): the socket protocol codec.
// Read off src/Server/ (ServerCmd, JsonCoder, MsgCoder, Base64Coder, MD5Coder, SigMaker).
//
// Frame (both ways): 00 00 00 0A | payload length, big-endian int32, in UTF-8 bytes | UTF-8 JSON.
// Request  (cmd 53): {"0":53,"1":0,"2":0,"api":enc(name),"parms":enc(args JSON)}
// Reply    (cmd 8) : {"0":8,"1":{...,"serverTime":<int seconds>},"SIG":<args.sig>}, not encrypted.
// enc(s) = Base64(MD5hex(key + publicKey) + Base64(s)), key = MsgCoder.sectionKey or MsgCoder.token.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using LitJson;

namespace GameServer
{
	public static class Protocol
	{
		/// <summary>
		/// MsgCoder.decrypt, tolerant of any key: the outer Base64 holds a 32-char MD5 hex prefix and
		/// then the inner Base64. A field sent in plain text (MsgCoder.isSecret false) is returned as is.
		/// </summary>
		public static string Decrypt(string field)
		{
			if (string.IsNullOrEmpty(field) || field.StartsWith("{") || field.IndexOf('.') >= 0) return field;
			try
			{
				string outer = Encoding.UTF8.GetString(Convert.FromBase64String(field));
				if (outer.Length < 32) return field;
				foreach (char c in outer.Substring(0, 32))
					if (!Uri.IsHexDigit(c)) return field;
				return Encoding.UTF8.GetString(Convert.FromBase64String(outer.Substring(32)));
			}
			catch (FormatException)
			{
				return field;
			}
		}

		/// <summary>ServerCmd.GetByteArray, with the int32 fields big-endian as JsonCoder reads them.</summary>
		public static byte[] Frame(string json)
		{
			byte[] body = Encoding.UTF8.GetBytes(json);
			byte[] buf = new byte[body.Length + 8];
			buf[3] = 10;
			buf[4] = (byte)(body.Length >> 24);
			buf[5] = (byte)(body.Length >> 16);
			buf[6] = (byte)(body.Length >> 8);
			buf[7] = (byte)body.Length;
			Buffer.BlockCopy(body, 0, buf, 8, body.Length);
			return buf;
		}

		/// <summary>The reply frame: {"0":8,"1":content,"SIG":sig}.</summary>
		public static byte[] Reply(JsonData content, string sig)
		{
			JsonData msg = new JsonData();
			msg["0"] = 8;
			msg["1"] = content;
			msg["SIG"] = sig;
			return Frame(msg.ToJson());
		}
	}

	/// <summary>
	/// Byte-by-byte frame reader like JsonCoder.ByteDecoder: it resyncs on a header byte that does not
	/// match and keeps frames split across reads.
	/// </summary>
	public class FrameReader
	{
		readonly byte[] head = new byte[8];
		int headSize;
		int need = -1;
		MemoryStream body;

		public List<string> Feed(byte[] data, int count)
		{
			List<string> frames = new List<string>();
			for (int i = 0; i < count; i++)
			{
				byte b = data[i];
				if (need < 0)
				{
					if (headSize < 4)
					{
						if (b != (headSize < 3 ? 0 : 10)) { headSize = 0; continue; }
						head[headSize++] = b;
						continue;
					}
					head[headSize++] = b;
					if (headSize < 8) continue;
					int len = (head[4] << 24) | (head[5] << 16) | (head[6] << 8) | head[7];
					headSize = 0;
					if (len < 0) continue;
					need = len;
					body = new MemoryStream();
					if (need == 0) { frames.Add(string.Empty); need = -1; }
					continue;
				}
				body.WriteByte(b);
				if (body.Length >= need)
				{
					frames.Add(Encoding.UTF8.GetString(body.ToArray()));
					need = -1;
					body = null;
				}
			}
			return frames;
		}
	}
}
