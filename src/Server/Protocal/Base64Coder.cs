/*
 * Base64 helpers. Encoding first turns the string into bytes with Encoding.Default; decoding
 * returns raw bytes for the caller to interpret.
 */
using System;
using System.Text;

namespace Server.Protocal
{
	public class Base64Coder
	{
		public Base64Coder()
		{
		}

		public static byte[] FromBase64Str(string str)
		{
			return Convert.FromBase64String(str);
		}

		public static string ToBase64Str(string str)
		{
			return Convert.ToBase64String(Encoding.Default.GetBytes(str));
		}
	}
}
