// Plain stand-in of the Unity engine (not Unity's code): an asset bundle here is a zip of its assets,
// stored as Resources/ stores them (prefabs in the text form of Resources.cs, text files as TextAsset).
// The manifest bundle holds "AssetBundleManifest.txt": a line per bundle, "name hash dependency...".
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace UnityEngine
{
	public class AssetBundle : Object
	{
		readonly Dictionary<string, byte[]> entries = new Dictionary<string, byte[]>(StringComparer.OrdinalIgnoreCase);
		readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		internal static AssetBundle FromBytes(byte[] data, string name)
		{
			var bundle = new AssetBundle { name = name };
			using (var zip = new ZipArchive(new MemoryStream(data), ZipArchiveMode.Read))
				foreach (var e in zip.Entries)
				{
					if (e.FullName.EndsWith("/")) continue;
					using (var s = e.Open()) using (var m = new MemoryStream()) { s.CopyTo(m); bundle.entries[e.FullName] = m.ToArray(); }
				}
			return bundle;
		}


		string Entry(string assetName)
		{
			return entries.Keys.FirstOrDefault(k => string.Equals(k, assetName, StringComparison.OrdinalIgnoreCase))
				?? entries.Keys.FirstOrDefault(k => string.Equals(Path.GetFileNameWithoutExtension(k), Path.GetFileNameWithoutExtension(assetName), StringComparison.OrdinalIgnoreCase));
		}

		public bool Contains(string assetName) { return Entry(assetName) != null; }

		public T LoadAsset<T>(string assetName) where T : Object { return LoadAsset(assetName, typeof(T)) as T; }
		public Object LoadAsset(string assetName) { return LoadAsset(assetName, null); }
		public Object LoadAsset(string assetName, Type type)
		{
			string key = assetName + "|" + type;
			Object o;
			if (loaded.TryGetValue(key, out o)) return o;
			string entry = Entry(assetName);
			if (entry == null) return null;
			string ext = Path.GetExtension(entry).ToLowerInvariant();
			string name = Path.GetFileNameWithoutExtension(entry);
			if (type == typeof(AssetBundleManifest)) o = new AssetBundleManifest(System.Text.Encoding.UTF8.GetString(entries[entry])) { name = name };
			else if (ext == ".prefab" && (type == null || type.IsAssignableFrom(typeof(GameObject)))) o = Prefab.Build(System.Text.Encoding.UTF8.GetString(entries[entry]), name);
			else if (type == null || type.IsAssignableFrom(typeof(TextAsset)) && ext != ".prefab") o = new TextAsset(entries[entry]) { name = name };
			else o = Resources.Placeholder(type, name);
			loaded[key] = o;
			return o;
		}
		public AssetBundleRequest LoadAssetAsync<T>(string assetName) where T : Object { return LoadAssetAsync(assetName, typeof(T)); }
		/// <summary>
		/// The load runs at once, so the request is finished before it is returned, whereas Unity
		/// loads the asset in the background and finishes the request on a later frame.
		/// </summary>
		public AssetBundleRequest LoadAssetAsync(string assetName, Type type)
		{
			var r = new AssetBundleRequest();
			r.Finish(LoadAsset(assetName, type));
			return r;
		}
		// Prefabs count as GameObjects, every other entry as a TextAsset (as LoadAsset reads them).
		public Object[] LoadAllAssets() { return LoadAllAssets(typeof(Object)); }
		public T[] LoadAllAssets<T>() where T : Object { return LoadAllAssets(typeof(T)).Cast<T>().ToArray(); }
		public Object[] LoadAllAssets(Type type)
		{
			return entries.Keys.Where(k => type.IsAssignableFrom(k.EndsWith(".prefab", StringComparison.OrdinalIgnoreCase) ? typeof(GameObject) : typeof(TextAsset)))
				.Select(k => LoadAsset(k, type == typeof(Object) ? null : type)).Where(o => o != null).ToArray();
		}
		public AssetBundleRequest LoadAllAssetsAsync() { return LoadAllAssetsAsync(typeof(Object)); }
		public AssetBundleRequest LoadAllAssetsAsync<T>() where T : Object { return LoadAllAssetsAsync(typeof(T)); }
		public AssetBundleRequest LoadAllAssetsAsync(Type type)
		{
			var r = new AssetBundleRequest { allAssets = LoadAllAssets(type) };
			r.Finish(r.allAssets.FirstOrDefault());
			return r;
		}
		public void Unload(bool unloadAllLoadedObjects)
		{
			if (unloadAllLoadedObjects) foreach (var o in loaded.Values) if (o) EnginePlayer.DestroyNow(o);
			loaded.Clear();
			destroyed = true;
		}
	}

	public class AssetBundleRequest : AsyncOperation
	{
		public Object asset { get; internal set; }
		public Object[] allAssets { get; internal set; }
		internal override void Finish(Object result)
		{
			asset = result;
			if (allAssets == null) allAssets = result == null ? new Object[0] : new[] { result };
			base.Finish(result);
		}
	}

	public class AssetBundleManifest : Object
	{
		readonly Dictionary<string, string[]> rows = new Dictionary<string, string[]>();
		internal AssetBundleManifest(string text)
		{
			foreach (var line in text.Split('\n'))
			{
				var parts = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
				if (parts.Length >= 2) rows[parts[0]] = parts.Skip(1).ToArray();
			}
		}
		public string[] GetAllAssetBundlesWithVariant() { return rows.Keys.Where(k => k.Contains('.')).ToArray(); }
		public Hash128 GetAssetBundleHash(string name) { string[] r; return rows.TryGetValue(name, out r) ? Hash128.Parse(r[0]) : default(Hash128); }
		public string[] GetAllDependencies(string name) { string[] r; return rows.TryGetValue(name, out r) ? r.Skip(1).ToArray() : new string[0]; }
	}

	public struct Hash128
	{
		readonly string value;
		Hash128(string v) { value = v; }
		public static Hash128 Parse(string hash) { return new Hash128((hash ?? "").Trim().ToLowerInvariant()); }
		public bool isValid { get { return !string.IsNullOrEmpty(value) && value.Any(ch => ch != '0'); } }
		public override string ToString() { return value ?? "00000000000000000000000000000000"; }
		public override bool Equals(object o) { return o is Hash128 && ((Hash128)o).ToString() == ToString(); }
		public override int GetHashCode() { return ToString().GetHashCode(); }
	}

	// Bundles downloaded with WWW.LoadFromCacheOrDownload, kept under Application.persistentDataPath.
	public static class Caching
	{
		internal static string FileFor(string url, Hash128 hash)
		{
			string name = Path.GetFileName(new Uri(url).AbsolutePath);
			return Path.Combine(Application.persistentDataPath, "Caching", name + "_" + hash);
		}
		internal static void Store(string url, Hash128 hash, byte[] data)
		{
			string file = FileFor(url, hash);
			Directory.CreateDirectory(Path.GetDirectoryName(file));
			File.WriteAllBytes(file, data);
		}
		public static bool IsVersionCached(string url, Hash128 hash) { return File.Exists(FileFor(url, hash)); }
	}
}
