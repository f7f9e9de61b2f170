// A stand-in of the game's servers (not the real ones): one console program on 127.0.0.1 that is the
// world and game socket server (the protocol of src/Server/) and the HTTP side-services.
//   GameServer [--port N] [--http-port M] [--root DIR] [--assets DIR] [--db FILE|DIR] [--version V] [--notice TEXT]
// 0 (the default) picks a free port; the chosen ones are printed as "socket <port>" and "http <port>".
// --root: the CDN folder served under /cdn/ (a new temp folder when only --assets is given);
// --assets: bundle sources (Assets/Bundles) packed at start into <root>/Android/ (Bundles.cs);
// --db: the game database as SQL text (prices, tables);
// --version: what World.version answers (empty skips the client's version check);
// --notice: the login notice Main.test carries (none when empty).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using LitJson;

namespace GameServer
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			Dictionary<string, string> opt = new Dictionary<string, string>();
			for (int i = 0; i + 1 < args.Length; i += 2)
			{
				if (!args[i].StartsWith("--")) { Console.Error.WriteLine("usage: GameServer [--port N] [--http-port M] [--root DIR] [--assets DIR] [--db FILE|DIR] [--version V] [--notice TEXT]"); return 2; }
				opt[args[i].Substring(2)] = args[i + 1];
			}
			string v;
			if (opt.TryGetValue("db", out v)) Tables.LoadSql(v);
			Api api = new Api();
			if (opt.TryGetValue("version", out v)) api.Version = v;
			if (opt.TryGetValue("notice", out v)) api.Notice = v;
			TcpListener listener = new TcpListener(IPAddress.Loopback, opt.TryGetValue("port", out v) ? int.Parse(v) : 0);
			listener.Start();
			api.SocketPort = ((IPEndPoint)listener.LocalEndpoint).Port;
			string root = opt.TryGetValue("root", out v) ? v : opt.ContainsKey("assets") ? Directory.CreateTempSubdirectory("gameserver-cdn-").FullName : ".";
			if (opt.TryGetValue("assets", out v)) Bundles.Pack(v, root, "Android");
			Http http = new Http(api, root,
				opt.TryGetValue("http-port", out v) ? int.Parse(v) : 0);
			api.HttpPort = http.Port;
			http.Start();
			Console.WriteLine("socket " + api.SocketPort);
			Console.WriteLine("http " + http.Port);
			Console.Out.Flush();
			while (true)
			{
				TcpClient c = listener.AcceptTcpClient();
				Task.Run(() => Serve(api, c));
			}
		}

		static void Serve(Api api, TcpClient c)
		{
			using (c)
			using (NetworkStream s = c.GetStream())
			{
				FrameReader reader = new FrameReader();
				byte[] buf = new byte[4096];
				try
				{
					int n;
					while ((n = s.Read(buf, 0, buf.Length)) > 0)
					{
						foreach (string frame in reader.Feed(buf, n))
						{
							byte[] reply = Answer(api, frame);
							if (reply != null) s.Write(reply, 0, reply.Length);
						}
					}
				}
				catch (Exception e) when (e is System.IO.IOException || e is SocketException || e is ObjectDisposedException)
				{
				}
			}
		}

		/// <summary>
		/// One request frame: {"0":53,...,"api":enc,"parms":enc}. The reply echoes args.sig as "SIG".
		/// A request whose args hold no_callback gets no reply: the client registered no callback for it
		/// and would drop it, while any cmd-8 reply stops the timer of the call in flight.
		/// </summary>
		static byte[] Answer(Api api, string frame)
		{
			try
			{
				JsonData msg = JsonMapper.ToObject(frame);
				if (!msg.IsObject || !msg.ContainsKey("api")) return null;
				string name = Protocol.Decrypt(msg["api"].ToString());
				string parms = msg.ContainsKey("parms") && msg["parms"] != null ? Protocol.Decrypt(msg["parms"].ToString()) : "{}";
				JsonData args = JsonMapper.ToObject(string.IsNullOrEmpty(parms) ? "{}" : parms);
				if (!args.IsObject) { args = new JsonData(); args.SetJsonType(JsonType.Object); }
				string sig = args.IsObject && args.ContainsKey("sig") && args["sig"] != null ? args["sig"].ToString() : "t_0";
				Console.Error.WriteLine("api " + name + " " + parms);
				byte[] reply = api.Call(name, args, sig);
				return args.IsObject && args.ContainsKey("no_callback") ? null : reply;
			}
			catch (Exception e)
			{
				Console.Error.WriteLine("bad request: " + e.Message);
				return null;
			}
		}
	}
}
