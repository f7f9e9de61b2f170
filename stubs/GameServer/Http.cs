// A stand-in of the game's servers (not the real ones): the HTTP side-services, on 127.0.0.1 only.
//   GET .../GetUrlAll.php?channelid=&version=        -> plain text: this server's CDN base URL (http://<Host>/cdn/)
//   GET /cdn/<path>                                   -> a file under --root
//   GET .../auth/amfphp/Services/Server.php?api=...   -> JSON: User.login, User.register, User.register1,
//       User.boundEmail, SDK.login (the verify step) and Charge.genOrder (an order id; never paid).
// Errors are {"err":"text"} (what StarBaseSDK, LoginPanel and PanelBinDingMail read), User.register1 adds
// "msg", Charge.genOrder answers {"err_code":..}.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using LitJson;

namespace GameServer
{
	/// <summary>
	/// Serves HTTP on the loopback address; a port of 0 lets the system pick one, which Port then
	/// reports. Start runs an accept loop that hands each connection to its own task. Serve reads
	/// until the blank line that ends the headers, giving up if 64 KB fill first, ignores any body,
	/// routes by path and closes the connection after one reply. Accounts exist only in memory and
	/// are read and changed under one lock. SDK.login writes the openid into the shared Api, whose
	/// World.servers then returns it.
	/// </summary>
	public class Http
	{
		class Account { public string Name, Password, Email, Openid, Session; }

		readonly Api api;
		readonly string root;
		readonly TcpListener listener;
		readonly object gate = new object();
		readonly Dictionary<string, Account> accounts = new Dictionary<string, Account>();
		int nextOpenid = 100001, nextOrder = 1;
		public readonly int Port;

		public Http(Api api, string root, int port)
		{
			this.api = api;
			this.root = Path.GetFullPath(root ?? ".");
			listener = new TcpListener(IPAddress.Loopback, port);
			listener.Start();
			Port = ((IPEndPoint)listener.LocalEndpoint).Port;
		}

		public void Start() { Task.Run(Accept); }

		async Task Accept()
		{
			while (true)
			{
				TcpClient c = await listener.AcceptTcpClientAsync();
				_ = Task.Run(() => Serve(c));
			}
		}

		async Task Serve(TcpClient c)
		{
			using (c)
			using (NetworkStream s = c.GetStream())
			{
				try
				{
					byte[] buf = new byte[65536];
					int n = 0, end;
					while ((end = Find(buf, n)) < 0)
					{
						int k = await s.ReadAsync(buf, n, buf.Length - n);
						if (k <= 0 || n + k >= buf.Length) return;
						n += k;
					}
					string[] lines = Encoding.ASCII.GetString(buf, 0, end).Split(new[] { "\r\n" }, StringSplitOptions.None);
					string[] req = lines[0].Split(' ');
					string host = lines.Where(l => l.StartsWith("Host:", StringComparison.OrdinalIgnoreCase))
						.Select(l => l.Substring(5).Trim()).FirstOrDefault() ?? "127.0.0.1:" + Port;
					string target = req.Length > 1 ? req[1] : "/";
					int q = target.IndexOf('?');
					string path = Uri.UnescapeDataString(q < 0 ? target : target.Substring(0, q));
					Dictionary<string, string> query = Query(q < 0 ? string.Empty : target.Substring(q + 1));
					int status = 200;
					string type = "application/json; charset=utf-8";
					byte[] body;
					if (path.EndsWith("/GetUrlAll.php"))
					{
						type = "text/plain; charset=utf-8";
						body = Encoding.UTF8.GetBytes("http://" + host + "/cdn/");
					}
					else if (path.EndsWith("/Server.php"))
					{
						string k;
						body = Encoding.UTF8.GetBytes(Service(query.TryGetValue("api", out k) ? k : string.Empty, query).ToJson());
						Console.Error.WriteLine("http " + k);
					}
					else if (path.StartsWith("/cdn/") && (body = File(path.Substring(5))) != null)
						type = path.EndsWith(".txt") ? "text/plain; charset=utf-8" : "application/octet-stream";
					else
					{
						status = 404;
						type = "text/plain";
						body = Encoding.UTF8.GetBytes("not found");
					}
					string headers = "HTTP/1.1 " + status + (status == 200 ? " OK" : " Not Found") + "\r\nContent-Type: " + type +
						"\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n";
					byte[] h = Encoding.ASCII.GetBytes(headers);
					await s.WriteAsync(h, 0, h.Length);
					if (req[0] != "HEAD") await s.WriteAsync(body, 0, body.Length);
				}
				catch (Exception e)
				{
					Console.Error.WriteLine("http error: " + e.Message);
				}
			}
		}

		static int Find(byte[] b, int n)
		{
			for (int i = 3; i < n; i++)
				if (b[i - 3] == '\r' && b[i - 2] == '\n' && b[i - 1] == '\r' && b[i] == '\n') return i - 3;
			return -1;
		}

		static Dictionary<string, string> Query(string q)
		{
			Dictionary<string, string> d = new Dictionary<string, string>();
			foreach (string p in q.Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
			{
				int e = p.IndexOf('=');
				string k = Decode(e < 0 ? p : p.Substring(0, e));
				d[k] = e < 0 ? string.Empty : Decode(p.Substring(e + 1));
			}
			return d;
		}

		static string Decode(string s) { return Uri.UnescapeDataString(s.Replace('+', ' ')); }

		/// <summary>A file under the root.</summary>
		byte[] File(string rel)
		{
			string full = Path.GetFullPath(Path.Combine(root, rel));
			if (!full.StartsWith(root.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar)) return null;
			return System.IO.File.Exists(full) ? System.IO.File.ReadAllBytes(full) : null;
		}

		JsonData Service(string name, Dictionary<string, string> q)
		{
			Func<string, string> P = k => { string v; return q.TryGetValue(k, out v) ? v.Trim() : string.Empty; };
			JsonData r = new JsonData();
			r.SetJsonType(JsonType.Object);
			lock (gate)
			{
				Account acc;
				accounts.TryGetValue(P("username"), out acc);
				switch (name)
				{
					case "User.login":
						if (P("username") == string.Empty || P("password") == string.Empty) return Err(r, "Please enter your user name and password.");
						if (acc == null) return Err(r, "This user name does not exist.");
						if (acc.Password != P("password")) return Err(r, "Wrong password.");
						acc.Session = Guid.NewGuid().ToString("N");
						r["uid"] = acc.Openid;
						r["sessionkey"] = acc.Session;
						r["username"] = acc.Name;
						return r;
					case "User.register":
						if (P("username") == string.Empty || P("password") == string.Empty) return Err(r, "Please enter your user name and password.");
						if (acc != null) return Err(r, "This user name is already taken.");
						acc = NewAccount(P("username"), P("password"), P("email"));
						r["uid"] = acc.Openid;
						r["username"] = acc.Name;
						return r;
					case "User.register1":
						string guest;
						do guest = "guest" + nextOpenid; while (accounts.ContainsKey(guest));
						acc = NewAccount(guest, RandomNumberGenerator.GetInt32(100000, 1000000).ToString(), string.Empty);
						r["name"] = acc.Name;
						r["initPass"] = acc.Password;
						return r;
					case "User.boundEmail":
						if (P("username") == string.Empty || P("password") == string.Empty) return Err(r, "Please enter your user name and password.");
						if (acc == null) return Err(r, "This user name does not exist.");
						if (acc.Password != P("password")) return Err(r, "Wrong password.");
						if (P("email").Length < 5 || P("email").IndexOf('@') <= 0) return Err(r, "Please enter a valid e-mail address.");
						acc.Email = P("email");
						r["ok"] = 1;
						r["email"] = acc.Email;
						return r;
					case "SDK.login":
						if (P("openid") == string.Empty || P("sessionkey") == string.Empty) return Err(r, "Login failed: no account or session.");
						Account known = accounts.Values.FirstOrDefault(x => x.Openid == P("openid"));
						if (known != null && known.Session != P("sessionkey")) return Err(r, "Login expired, please log in again.");
						api.LastOpenid = P("openid");
						r["openid"] = P("openid");
						r["sessionkey"] = P("sessionkey");
						return r;
					case "Charge.genOrder":
						bool listed = Tables.Rows("base_charge").Any(c => c.Str("fpid") == P("fpid"));
						if (P("fpid") == string.Empty || !listed) { r["err_code"] = 1; return Err(r, "No such product."); }
						if (P("sessionkey") == string.Empty) { r["err_code"] = 2; return Err(r, "Not logged in."); }
						r["id"] = DateTime.UtcNow.ToString("yyyyMMdd") + (nextOrder++).ToString("D6");
						return r;
				}
				return Err(r, "Unknown api " + name);
			}
		}

		Account NewAccount(string name, string pass, string email)
		{
			Account a = new Account { Name = name, Password = pass, Email = email, Openid = (nextOpenid++).ToString(), Session = string.Empty };
			accounts[name] = a;
			return a;
		}

		static JsonData Err(JsonData r, string text) { r["err"] = text; r["msg"] = text; return r; }
	}
}
