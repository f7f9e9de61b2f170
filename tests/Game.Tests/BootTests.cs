using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

namespace Game.Tests
{
	[Collection("booted")]
	public class BootTests
	{
		readonly BootedGame game;
		public BootTests(BootedGame game) { this.game = game; }

		[Fact]
		public void BootUpdatesSignsInLogsInAndAsksForTheMainScene()
		{
			Assert.True(game.Reached, "the boot did not reach Scene_MainCopy");
			Assert.True(LogoScript.isOk);
			Assert.NotNull(DataPort.user.data);
			Assert.Equal(1, DataPort.user.data.uid);
			Assert.Contains("api Main.test", game.Server.Log);
			Assert.True(Caching.IsVersionCached("http://127.0.0.1:" + game.Server.HttpPort + "/cdn/Android/db",
				AssetBundles.AssetBundleManager.AssetBundleManifestObject.GetAssetBundleHash("db")));

			LitJson.JsonData told = null; // the SDK's init tells its caller when it is done
			VelvaRaSDK.Instance.initSDK(r => told = r);
			Assert.True(EnginePlayer.RunUntil(() => told != null, 1));
			Assert.Equal(0, (int)told["flag"]);
		}
	}

	// Boots of their own, each against a server stand-in started with its settings.
	public class OwnBootTests
	{
		// The update check: a newer server version asks for the update (its button, Cover.updateVersion, opens
		// the update page and quits) before any login; an older one (a build the stores still review) goes to
		// the test world.
		[Fact]
		public void ANewerServerVersionAsksForTheUpdateAndAnOlderOneGoesToTheTestWorld()
		{
			using (var game = new BootedGame("--version 2.5", () => Object.FindObjectOfType<TipPanel>() != null))
			{
				TipPanel tip = Object.FindObjectOfType<TipPanel>();
				Assert.Equal(Language.Get("Cover.1"), tip.infoText.text);
				Assert.Equal("http://127.0.0.1:" + game.Server.HttpPort + "/", GameVO.updateHost);
				Assert.DoesNotContain("api Main.test", game.Server.Log);
				tip.closeUI();
				Assert.Equal(GameVO.updateHost, EnginePlayer.OpenedURL);
				Assert.True(EnginePlayer.QuitRequested);
			}
			try
			{
				using (var game = new BootedGame("--version 0.5", () => EnginePlayer.Scenes.Contains("Scene_MainCopy")))
				{
					Assert.True(game.Reached);
					Assert.False(GameVO.curStatus);
				}
			}
			finally
			{
				GameVO.curStatus = true;
			}
		}

		// The login notice: the login reply carries one, Cover shows it on the login canvas and loads the main
		// scene only once the player closes it.
		[Fact]
		public void LoginNoticeShowsItsTextAndGoesOnWhenClosed()
		{
			using (var game = new BootedGame("--notice 今晚维护", () => Object.FindObjectOfType<NoticeTip>() != null))
			{
				NoticeTip tip = Object.FindObjectOfType<NoticeTip>();
				Text[] texts = tip.GetComponentsInChildren<Text>(true);
				Assert.Equal("今晚维护", texts.First(t => t.name == "info").text);
				Assert.Same(GameObject.Find("CanvasLogin").transform, tip.transform.parent);
				EnginePlayer.RunFor(1f);
				Assert.Equal(Language.Get("NoticeTip.1"), texts.First(t => t.name == "title").text);
				Assert.DoesNotContain("Scene_MainCopy", EnginePlayer.Scenes);
				tip.onClickClose();
				Assert.True(EnginePlayer.RunUntilRealTime(() => EnginePlayer.Scenes.Contains("Scene_MainCopy"), 20));
			}
		}

		// The global timer lives across scenes: after the SDK reports a logout and the player logs in again there
		// is one timer, not one more per login.
		[Fact]
		public void LoggingOutAndInAgainLeavesOneTimer()
		{
			using (new BootedGame())
			{
				Object.FindObjectOfType<VelvaRaSDK>().SendMessage("LogoutSucceed", "");
				Assert.True(EnginePlayer.RunUntil(() => EnginePlayer.CurrentScene == "CoverRe", 5));
				int scenes = EnginePlayer.Scenes.Count;
				Program.Boot(); // the cover scene again
				Assert.True(EnginePlayer.RunUntilRealTime(() => EnginePlayer.Scenes.Count > scenes && EnginePlayer.CurrentScene == "Scene_MainCopy", 60));
				Assert.Single(Object.FindObjectsOfType<TimerGlobal>());
			}
		}
	}
}
