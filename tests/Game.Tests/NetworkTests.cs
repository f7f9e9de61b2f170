using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using LitJson;
using Server;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	[Collection("booted")]
	public class NetworkTests
	{
		readonly BootedGame game;
		public NetworkTests(BootedGame game) { this.game = game; }

		[Fact]
		public void ReplyReachesDataPortBeforeTheCallback()
		{
			long before = DataPort.user.data.gold, seen = -1;
			JsonData reply = null, args = new JsonData();
			args["leaveTime"] = 120;
			SocketController.api("ItemBuy.getCoinLeave", args, r => { reply = r; seen = DataPort.user.data.gold; });
			Assert.True(EnginePlayer.RunUntilRealTime(() => reply != null, 10));
			Assert.Contains("api ItemBuy.getCoinLeave", game.Server.Log);
			Assert.Equal(1, (int)reply["ok"]);
			Assert.True((int)reply["num"] > 0);
			Assert.Equal(before + (int)reply["num"], seen);
		}

		// A server that takes each request and hangs up: the call is sent again on a new connection
		// until the tries are spent, then reported as local_timeout.
		[Fact]
		public void UnansweredCallIsRetriedThenReportedAsTimeout()
		{
			var listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			int requests = 0;
			Task.Run(() =>
			{
				try
				{
					while (true)
						using (TcpClient c = listener.AcceptTcpClient())
							if (c.GetStream().Read(new byte[4096], 0, 4096) > 0) Interlocked.Increment(ref requests);
				}
				catch (SocketException) { }
			});
			JsonData timeout = null;
			System.Action<JsonData> onTimeout = d => timeout = d;
			SocketServer.AddHandle("local_timeout", onTimeout);
			try
			{
				OnLinkTo(listener, connect =>
				{
					Assert.True((bool)connect["state"]);
					bool answered = false;
					SocketController.api("ADS.clickAds", new JsonData(), r => answered = true);
					Assert.True(EnginePlayer.RunUntilRealTime(() => timeout != null, 10));
					Assert.Equal("time out", (string)timeout["msg"]);
					Assert.Equal(3, requests);
					Assert.False(answered);
				});
			}
			finally
			{
				SocketController.RemoveHandle("local_timeout", onTimeout);
			}
		}

		// A call sent again after a hang-up keeps its signature, so the reply sent back to it clears
		// the pending call; otherwise the timeouts would send it again and again.
		[Fact]
		public void ACallSentAgainAfterAHangUpIsAnsweredAndNoLongerPending()
		{
			var listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			int gamePort = GameVO.Port;
			Task.Run(() =>
			{
				try
				{
					using (TcpClient first = listener.AcceptTcpClient())
						first.GetStream().Read(new byte[4096], 0, 4096);
					while (true)
					{
						TcpClient c = listener.AcceptTcpClient(), server = new TcpClient(GameVO.IP, gamePort);
						Task.Run(() => Pipe(c, server));
						Task.Run(() => Pipe(server, c));
					}
				}
				catch (SocketException) { }
			});
			OnLinkTo(listener, connect =>
			{
				int answers = 0;
				SocketController.api("ADS.clickAds", new JsonData(), r => answers++);
				Assert.True(EnginePlayer.RunUntilRealTime(() => answers > 0, 10));
				Assert.Equal(string.Empty, SocketServer.getCurrentAPI());
				Assert.Equal(1, answers);
			});
		}

		// Links the game to the listener with short call timeouts and runs the test on the link, then
		// links it to the game server again. The global timer is held meanwhile: a keep-alive sent in
		// between would be the last call, whose timeout the game does not report.
		static void OnLinkTo(TcpListener listener, System.Action<JsonData> test)
		{
			JsonData connect = null;
			System.Action<JsonData> onConnect = d => connect = d;
			int gamePort = GameVO.Port;
			GameObject timer = TimerGlobal.single ? TimerGlobal.single.gameObject : null;
			try
			{
				if (timer) timer.SetActive(false);
				SocketServer.sendLimitTime = 300;
				GameVO.Port = ((IPEndPoint)listener.LocalEndpoint).Port;
				SocketController.connectGame(onConnect);
				Assert.True(EnginePlayer.RunUntilRealTime(() => connect != null, 5));
				test(connect);
			}
			finally
			{
				listener.Stop();
				SocketServer.sendLimitTime = 5000;
				SocketController.RemoveHandle("local_connect", onConnect);
				GameVO.Port = gamePort;
				SocketController.ensureHost(GameVO.IP, GameVO.Port);
				SocketController.connectGame(null);
				EnginePlayer.RunUntilRealTime(() => SocketServer.connected && SocketServer.getCurPort() == gamePort, 5);
				if (timer) timer.SetActive(true);
			}
		}

		static void Pipe(TcpClient from, TcpClient to)
		{
			try { from.GetStream().CopyTo(to.GetStream()); }
			catch (System.Exception) { }
			to.Close();
		}
	}
}
