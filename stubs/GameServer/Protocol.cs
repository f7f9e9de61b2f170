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
using System.Security.Cryptography;
using System.Text;
using LitJson;

namespace GameServer
{
	public static class Protocol
	{
		/// <summary>MsgCoder.token, the key used while MsgCoder.sectionKey is null.</summary>
		public const string Token = "123456";
		/// <summary>MsgCoder.publicKey as the source has it.</summary>
		public const string PublicKey = "PUBLIC_KEY_PLACEHOLDER";

		public static string Md5Hex(string s)
		{
			byte[] h = MD5.HashData(Encoding.UTF8.GetBytes(s));
			StringBuilder sb = new StringBuilder();
			foreach (byte b in h) sb.Append(b.ToString("x2"));
			return sb.ToString();
		}

		/// <summary>MsgCoder.encrypt (Encoding.Default is UTF-8 on .NET and on Unity's Mono).</summary>
		public static string Encrypt(string data, string key = null)
		{
			string inner = Convert.ToBase64String(Encoding.UTF8.GetBytes(data));
			string md5 = Md5Hex((key ?? Token) + PublicKey);
			return Convert.ToBase64String(Encoding.UTF8.GetBytes(md5 + inner));
		}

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

		/// <summary>A client request frame as ServerCmd.CommonAPI builds it (used by the self-test).</summary>
		public static byte[] Request(string api, JsonData args, string key = null)
		{
			JsonData msg = new JsonData();
			msg["0"] = 53;
			msg["1"] = 0;
			msg["2"] = 0;
			msg["api"] = Encrypt(api, key);
			msg["parms"] = Encrypt(args.ToJson(), key);
			return Frame(msg.ToJson());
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
	/// match and keeps frames split across reads. It also takes a little-endian header (0A 00 00 00 and
	/// a little-endian length), in case the client's ByteBuffer writes that way.
	/// </summary>
	public class FrameReader
	{
		readonly byte[] head = new byte[8];
		int headSize;
		int need = -1;
		bool little;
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
						bool ok;
						if (headSize == 0) { ok = b == 0 || b == 10; little = b == 10; }
						else if (headSize < 3) ok = b == 0;
						else ok = little ? b == 0 : b == 10;
						if (!ok) { headSize = 0; if (b == 10) { little = true; head[headSize++] = b; } continue; }
						head[headSize++] = b;
						continue;
					}
					head[headSize++] = b;
					if (headSize < 8) continue;
					int len = little
						? head[4] | (head[5] << 8) | (head[6] << 16) | (head[7] << 24)
						: (head[4] << 24) | (head[5] << 16) | (head[6] << 8) | head[7];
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
