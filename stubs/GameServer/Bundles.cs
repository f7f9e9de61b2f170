// A stand-in of the game's CDN content (not the real one): packs Assets/Bundles into the bundle files the
// client downloads, in the form of the engine stand-in's AssetBundle (a zip of the bundle's assets).
//   <root>/<P>/<bundle>          every folder holding files is a bundle named by its path ("loadmanager/resources")
//   <root>/<P>/assetbundleinfo   zip with assetbundleinfo.txt: {"<bundle>": size in bytes, ...}
//   <root>/<P>/<P>               the manifest bundle: AssetBundleManifest.txt, "name hash" a line (hash: md5 of the file)
//   <root>/<P>/version.txt       [md5 of the manifest bundle, size of assetbundleinfo]
// Entries are sorted and carry a fixed time, so the same sources give the same bytes and hashes on every start.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace GameServer
{
	public static class Bundles
	{
		static readonly DateTimeOffset Stamp = new DateTimeOffset(2000, 1, 1, 0, 0, 0, TimeSpan.Zero);

		public static void Pack(string assets, string root, string platform)
		{
			assets = Path.GetFullPath(assets);
			string dir = Path.Combine(root, platform);
			Directory.CreateDirectory(dir);
			Dictionary<string, int> sizes = new Dictionary<string, int>();
			foreach (string folder in Directory.GetDirectories(assets, "*", SearchOption.AllDirectories).OrderBy(d => d, StringComparer.Ordinal))
			{
				string[] files = Directory.GetFiles(folder);
				if (files.Length == 0) continue;
				string name = Path.GetRelativePath(assets, folder).Replace(Path.DirectorySeparatorChar, '/').ToLowerInvariant();
				sizes[name] = Write(Path.Combine(dir, name), files.ToDictionary(Path.GetFileName, File.ReadAllBytes));
			}
			string info = "{" + string.Join(",", sizes.Select(kv => "\"" + kv.Key + "\":" + kv.Value)) + "}";
			int infoSize = Write(Path.Combine(dir, "assetbundleinfo"), new Dictionary<string, byte[]> { { "assetbundleinfo.txt", Encoding.UTF8.GetBytes(info) } });
			StringBuilder manifest = new StringBuilder();
			foreach (string name in sizes.Keys.Append("assetbundleinfo"))
				manifest.Append(name).Append(' ').Append(Md5(File.ReadAllBytes(Path.Combine(dir, name)))).Append('\n');
			string manifestFile = Path.Combine(dir, platform);
			Write(manifestFile, new Dictionary<string, byte[]> { { "AssetBundleManifest.txt", Encoding.UTF8.GetBytes(manifest.ToString()) } });
			File.WriteAllText(Path.Combine(dir, "version.txt"), "[\"" + Md5(File.ReadAllBytes(manifestFile)) + "\",\"" + infoSize + "\"]");
		}

		/// <summary>Writes a zip of the entries (sorted, fixed time) and returns its size.</summary>
		static int Write(string file, Dictionary<string, byte[]> entries)
		{
			Directory.CreateDirectory(Path.GetDirectoryName(file));
			using (MemoryStream m = new MemoryStream())
			{
				using (ZipArchive zip = new ZipArchive(m, ZipArchiveMode.Create, true))
					foreach (KeyValuePair<string, byte[]> e in entries.OrderBy(e => e.Key, StringComparer.Ordinal))
					{
						ZipArchiveEntry entry = zip.CreateEntry(e.Key, CompressionLevel.Optimal);
						entry.LastWriteTime = Stamp;
						using (Stream s = entry.Open()) s.Write(e.Value, 0, e.Value.Length);
					}
				File.WriteAllBytes(file, m.ToArray());
				return (int)m.Length;
			}
		}

		static string Md5(byte[] data) { return string.Concat(MD5.HashData(data).Select(b => b.ToString("x2"))); }
	}
}
