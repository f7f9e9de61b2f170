using UnityEngine;
using System.IO;

namespace AssetBundles
{
	public class Utility
	{
		public static string GetPlatformName()
		{
			return GetPlatformForAssetBundles(Application.platform);
		}

		static string GetPlatformForAssetBundles(RuntimePlatform platform)
		{
			switch (platform)
			{
				case RuntimePlatform.Android:
					return "Android";
				case RuntimePlatform.IPhonePlayer:
					return "iOS";
				case RuntimePlatform.WindowsPlayer:
					return "Windows";
				case RuntimePlatform.OSXPlayer:
					return "OSX";
				default:
					return null;
			}
		}

		// MD5 of a file as lower-case hex, the form of the server's version.txt; empty when the file is not there yet.
		public static string GetMD5(string filePath)
		{
			if (!File.Exists(filePath))
				return string.Empty;
			using (var md5 = System.Security.Cryptography.MD5.Create())
			using (var fs = File.OpenRead(filePath))
			{
				return System.BitConverter.ToString(md5.ComputeHash(fs)).Replace("-", "").ToLower();
			}
		}
	}
}
