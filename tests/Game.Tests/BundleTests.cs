using System;
using System.Collections;
using System.Linq;
using AssetBundles;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

namespace Game.Tests
{
	// Bundles, texts and scenes through LoadManager on the booted game (the boot's update run has
	// downloaded and cached db, language and loadmanager/resources: BootTests).
	[Collection("booted")]
	public class BundleTests
	{
		public BundleTests(BootedGame game) { }

		// One update run as the level select starts it for the later chapters; asked is how often it had to go to the network.
		static int Run(params string[] bundles)
		{
			int asked = 0;
			bool done = false;
			Func<AssetBundleUpdate, IEnumerator> confirm = u => { asked++; u.downloadNetworkYes = true; return null; };
			LoadManager.LoadAssetBundle(bundles, "fight", confirm, null, (u, names) => done = true);
			Assert.True(EnginePlayer.RunUntilRealTime(() => done, 20), "the update run did not finish");
			return asked;
		}

		[Fact]
		public void UpdateCachesANewBundleAndFindsItCachedOnTheNextRun()
		{
			string url = AssetBundleManager.BaseDownloadingURL + "enemys2";
			Hash128 hash = AssetBundleManager.AssetBundleManifestObject.GetAssetBundleHash("enemys2");
			bool cached = Caching.IsVersionCached(url, hash);
			Assert.Equal(cached ? 0 : 1, Run("enemys2"));
			Assert.True(Caching.IsVersionCached(url, hash));
			Assert.NotNull(LoadManager.GetBundleAsset<GameObject>("enemys2", "5001"));

			Assert.Equal(0, Run("enemys2", "db", "language"));
		}

		[Fact]
		public void LanguageInitAddsTheTableOfTheLanguageBundle()
		{
			Language[] before = Object.FindObjectsOfType<Language>();
			Language.Init();
			Language table = Object.FindObjectsOfType<Language>().Except(before).Single();
			Assert.Contains("<item key=\"Cover.1\">" + Language.Get("Cover.1") + "</item>", table.GetComponent<Text>().text);
			Assert.NotEqual("", Language.Get("Cover.1"));
			Object.Destroy(table.gameObject);
		}

		[Fact]
		public void SceneLoadShowsItsProgressScreenUntilDone()
		{
			LoadProgressUI screen = LoadManager.Instance.LoadSceneUI;
			bool done = false;
			LoadManager.LoadLevelAsync("Scene_MainCopy", () => done = true);
			Assert.True(screen.gameObject.activeSelf);
			Assert.True(EnginePlayer.RunUntil(() => done && !screen.gameObject.activeSelf, 5));
			Assert.Equal(1f, screen.progressBar.value);
			Assert.Equal("100%", screen.progressText.text);
			Assert.Equal("Scene_MainCopy", EnginePlayer.CurrentScene);
		}
	}
}
