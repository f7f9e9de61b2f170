/*
 * Static codec settings plus the content cipher. FromByteArray reads one message in a fixed field
 * order and decrypts its content chunks with the session key. encrypt and decrypt wrap a Base64
 * payload behind an MD5 marker derived from the key and publicKey. All state is static, so changes
 * to isSecret or _sectionKey apply to every caller, including changes made through
 * SocketServer.isSecret and secretKey.
 */
using System;
using FluorineFx;
using FluorineFx.AMF3;
using System.Text;

namespace Server.Protocal
{
	public class MsgCoder
	{
		public static bool isAuth;

		public static bool isSecret;

		public static string token;
		private static string _sectionKey;
		private static string publicKey;

		static MsgCoder()
		{
            isAuth = true;
			isSecret = true;
			token = "123456";
			publicKey = "PUBLIC_KEY_PLACEHOLDER";
		}

		public MsgCoder()
		{
		}

		public static ASObject FromByteArray(ByteArray byteArr)
		{
			ASObject aSObject = new ASObject();
			int num = 0;
			string str = string.Empty;
			// Reading restarts at position 0, and the field order below must match the writer
			// exactly.
			byteArr.Position = 0;
			aSObject.Add("cmd", byteArr.ReadByte());
			aSObject.Add("mark", byteArr.ReadShort());
			aSObject.Add("dtype", byteArr.ReadByte());
			aSObject.Add("id", byteArr.ReadShort());
			aSObject.Add("type", byteArr.ReadShort());
			aSObject.Add("sid", byteArr.ReadUTF());
			aSObject.Add("gid", byteArr.ReadUTF());
			aSObject.Add("name", byteArr.ReadUTF());
			aSObject.Add("line", byteArr.ReadUTF());
			aSObject.Add("index", byteArr.ReadInt());
			aSObject.Add("boardCast", byteArr.ReadShort());
			// packages is a chunk count. Each chunk is decrypted separately and the plain texts
			// are joined into content, so the count must be read before the chunks.
			num = byteArr.ReadInt();
			aSObject.Add("packages", num);
			for (int i = 0; i < num; i++)
			{
				str = string.Concat(str, MsgCoder.decrypt(byteArr.ReadUTF(), _sectionKey));
			}
			aSObject.Add("content", str);
			aSObject.Add("sig", byteArr.ReadUTF());
			aSObject.Add("xxxobj", byteArr.ReadUTF());
			return aSObject;
		}

		public static void SetSecret(bool isEncrypt)
		{
			isSecret = isEncrypt;
		}

		public static void SetSectionKey(string sk)
		{
			_sectionKey = sk;
		}

		/// <summary>
		/// Reverses encrypt. For key "k", let m = ToMD5Hash("k" + publicKey). The input Base64(m +
		/// "YWJj") decodes to m + "YWJj"; removing m leaves "YWJj", which decodes to "abc". A null
		/// sk falls back to token. Replace removes every occurrence of the marker.
		/// </summary>
		public static string decrypt(string data, string sk)
		{
			if (!isSecret)
			{
				return data;
			}
			string str = sk;
			if (str == null)
			{
				str = token;
			}
			string str1 = Encoding.Default.GetString(Base64Coder.FromBase64Str(data));
			string str2 = MD5Coder.ToMD5Hash(string.Concat(str, publicKey));
			str1 = str1.Replace(str2, string.Empty);
			return Encoding.UTF8.GetString(Base64Coder.FromBase64Str(str1));
		}

		public static string encrypt(string data, string sk)
		{
			if (!isSecret)
			{
				return data;
			}
			string str = sk;
			if (str == null)
			{
				str = token;
			}
			string base64Str = Base64Coder.ToBase64Str(data);
			string str1 = MD5Coder.ToMD5Hash(string.Concat(str, publicKey));
			return Base64Coder.ToBase64Str(string.Concat(str1, base64Str));
		}

        public static string sectionKey
        {
            get
            {
                return _sectionKey;
            }
            set
            {
                _sectionKey = value;
            }
        }
    }
}
