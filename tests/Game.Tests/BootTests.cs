using UnityEngine;
using Xunit;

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
		}
	}
}
