/*
 * MD5 helpers. ToMD5Hash hashes the Encoding.Default bytes of a string and formats the 16-byte
 * digest as 32 lowercase hex characters, two per byte via "x2".
 */
using System.Security.Cryptography;
using System.Text;

namespace Server.Protocal
{
	public class MD5Coder
	{
		public MD5Coder()
		{
		}

		public static byte[] ToMD5Bytes(byte[] data)
		{
			MD5 mD5 = new MD5CryptoServiceProvider();
			return mD5.ComputeHash(data);
		}

		public static string ToMD5Hash(string str)
		{
			MD5 mD5 = new MD5CryptoServiceProvider();
			byte[] numArray = mD5.ComputeHash(Encoding.Default.GetBytes(str));
			StringBuilder stringBuilder = new StringBuilder();
			for (int i = 0; i < (int)numArray.Length; i++)
			{
				stringBuilder.Append(numArray[i].ToString("x2"));
			}
			return stringBuilder.ToString();
		}
	}
}
