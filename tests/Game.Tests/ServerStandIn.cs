using System;
using System.Diagnostics;
using System.IO;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// The server stand-in (stubs/GameServer) on free loopback ports, with the game pointed at it.
	public sealed class ServerStandIn : IDisposable
	{
		readonly Process process;
		public readonly int SocketPort, HttpPort;
		public readonly string Root = Path.Combine(Path.GetTempPath(), "game-tests-cdn", Guid.NewGuid().ToString("N"));

		public ServerStandIn()
		{
			string bundles = Path.Combine(EnginePlayer.AssetsRoot, "Bundles");
			var info = new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "GameServer.dll") + "\" --port 0 --http-port 0"
				+ " --assets \"" + bundles + "\" --db \"" + Path.Combine(bundles, "db") + "\" --root \"" + Root + "\"")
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
	// the tests of one collection go on from there.
	public sealed class BootedGame : IDisposable
	{
		public readonly ServerStandIn Server = new ServerStandIn();
		public readonly string DataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
		public readonly bool Reached;

		public BootedGame()
		{
			EnginePlayer.Reset();
			Application.persistentDataPath = DataPath;
			Program.Boot();
			Reached = EnginePlayer.RunUntilRealTime(() => EnginePlayer.Scenes.Contains("Scene_MainCopy"), 60);
		}

		public void Dispose()
		{
			global::Server.SocketServer.UnInit();
			SocketController.Reset();
			EnginePlayer.Reset();
			Server.Dispose();
			try { Directory.Delete(DataPath, true); } catch (IOException) { }
		}
	}

	[CollectionDefinition("booted")]
	public class BootedCollection : ICollectionFixture<BootedGame> { }
}
