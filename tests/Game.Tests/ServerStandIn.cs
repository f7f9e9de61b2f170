using System;
using System.Diagnostics;
using System.IO;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// The server stand-in (stubs/GameServer) on free loopback ports, with the game pointed at it;
	// `settings` are more of its options ("--version 2.5").
	public sealed class ServerStandIn : IDisposable
	{
		readonly Process process;
		public readonly int SocketPort, HttpPort;
		public readonly string Root = Path.Combine(Path.GetTempPath(), "game-tests-cdn", Guid.NewGuid().ToString("N"));

		public ServerStandIn(string settings)
		{
			string bundles = Path.Combine(EnginePlayer.AssetsRoot, "Bundles");
			var info = new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "GameServer.dll") + "\" --port 0 --http-port 0"
				+ " --assets \"" + bundles + "\" --db \"" + Path.Combine(bundles, "db") + "\" --root \"" + Root + "\" " + settings)
			{ RedirectStandardOutput = true, RedirectStandardError = true, UseShellExecute = false };
			process = Process.Start(info);
			process.ErrorDataReceived += (s, e) => { if (e.Data != null) Log += e.Data + "\n"; };
			process.BeginErrorReadLine();
			SocketPort = int.Parse(process.StandardOutput.ReadLine().Split(' ')[1]);
			HttpPort = int.Parse(process.StandardOutput.ReadLine().Split(' ')[1]);
			PointGameAtIt();
		}

		// What the server printed of each request it answered ("api Main.test {...}", "http User.login").
		public string Log { get; private set; } = "";

		public void PointGameAtIt()
		{
			WWW.HostOverride = "127.0.0.1:" + HttpPort;
			GameVO.WorldIP = "127.0.0.1";
			GameVO.WorldPort = GameVO.WorldPortT = SocketPort;
		}

		public void Dispose()
		{
			try { process.Kill(); process.WaitForExit(5000); } catch (InvalidOperationException) { }
			try { Directory.Delete(Root, true); } catch (IOException) { }
		}
	}

	// The game booted once through the launcher's start, as a player would, up to the main scene;
	// the tests of one collection go on from there. A test may boot its own against a server started
	// with other settings, up to what it waits for.
	public sealed class BootedGame : IDisposable
	{
		public readonly ServerStandIn Server;
		public readonly string DataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
		public readonly bool Reached;

		public BootedGame() : this("", () => EnginePlayer.Scenes.Contains("Scene_MainCopy")) { }

		internal BootedGame(string settings, Func<bool> until)
		{
			Server = new ServerStandIn(settings);
			EnginePlayer.Reset();
			Application.persistentDataPath = DataPath;
			Program.Boot();
			Reached = EnginePlayer.RunUntilRealTime(until, 60);
		}

		public void Dispose()
		{
			global::Server.SocketServer.UnInit();
			SocketController.Reset();
			EnginePlayer.Reset();
			// The app's next start has no loader yet: LoadManager's static one would outlive the reset.
			typeof(LoadManager).GetField("instance", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
			Server.Dispose();
			// The game's socket sees the server go and drops itself, before a later boot makes a new one.
			System.Threading.SpinWait.SpinUntil(() => !global::Server.Net.NetChannels.link.connect.connected, 5000);
			try { Directory.Delete(DataPath, true); } catch (IOException) { }
		}
	}

	[CollectionDefinition("booted")]
	public class BootedCollection : ICollectionFixture<BootedGame> { }
}
