// Plain stand-in of the Unity engine (not Unity's code): WWW as a real HTTP GET (and file://).
// WWW.HostOverride (setting GAME_HTTP_HOST, e.g. "127.0.0.1:8080") points every http address
// the game names at that host, so that no run reaches the addresses written in the code.
using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : IDisposable
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
		// The host:port that every http(s) address is sent to instead of its own; null: none.
		// Requests the game makes with System.Net directly go to the same host, as to a proxy.
		static string hostOverride;
		public static string HostOverride
		{
			get { return hostOverride; }
			set
			{
				hostOverride = value;
				System.Net.WebRequest.DefaultWebProxy = string.IsNullOrEmpty(value) ? null : new System.Net.WebProxy("http://" + value);
			}
		}
		static WWW() { HostOverride = Environment.GetEnvironmentVariable("GAME_HTTP_HOST"); }

		readonly Task<byte[]> task;
		readonly Hash128 version;
		readonly bool cached;
		AssetBundle bundle;

		public WWW(string url) : this(url, false, default(Hash128)) { }
		WWW(string url, bool cache, Hash128 hash)
		{
			this.url = url;
			cached = cache;
			version = hash;
			string cacheFile = Caching.FileFor(url, hash);
			if (cache && File.Exists(cacheFile)) task = Task.FromResult(File.ReadAllBytes(cacheFile));
			else task = Fetch(Redirect(url));
		}

		public static WWW LoadFromCacheOrDownload(string url, Hash128 hash) { return new WWW(url, true, hash); }

		public static string Redirect(string url)
		{
			if (string.IsNullOrEmpty(HostOverride) || !url.StartsWith("http", StringComparison.OrdinalIgnoreCase)) return url;
			var u = new Uri(url);
			return "http://" + HostOverride + u.PathAndQuery;
		}

		static async Task<byte[]> Fetch(string url)
		{
			if (url.StartsWith("file://")) return File.ReadAllBytes(new Uri(url).LocalPath);
			using (var response = await client.GetAsync(url).ConfigureAwait(false))
			{
				if (!response.IsSuccessStatusCode) throw new HttpRequestException((int)response.StatusCode + " " + response.ReasonPhrase);
				return await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
			}
		}

		public string url { get; private set; }
		public bool isDone { get { return task.IsCompleted; } }
		public float progress { get { return isDone ? 1f : 0f; } }
		public string error
		{
			get
			{
				if (!task.IsCompleted || !task.IsFaulted) return null;
				var e = task.Exception.GetBaseException();
				return e.Message;
			}
		}
		public byte[] bytes { get { task.Wait(); return error == null ? task.Result : new byte[0]; } }
		public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }
		public Texture2D texture { get { var t = new Texture2D(2, 2); t.LoadImage(bytes); return t; } }
		public AssetBundle assetBundle
		{
			get
			{
				if (bundle != null || error != null) return bundle;
				byte[] data = bytes;
				if (cached) Caching.Store(url, version, data);
				bundle = AssetBundle.FromBytes(data, Path.GetFileName(new Uri(url).AbsolutePath));
				return bundle;
			}
		}
		public void Dispose() { }
	}
}
