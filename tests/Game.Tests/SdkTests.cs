using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

namespace Game.Tests
{
	// The ad service seen through the gold shop's video cell (the stamina video, sign-in and the unpaid
	// purchase are in TownShopTests and AccountTests).
	[Collection("booted")]
	public class SdkTests
	{
		readonly BootedGame game;
		public SdkTests(BootedGame game) { this.game = game; }

		int Asked(string line) { return game.Server.Log.Split('\n').Count(l => l.StartsWith(line)); }

		[Fact]
		public void FinishedRewardedVideoGivesItsGold()
		{
			// The scene's objects: the canvas the prize opens on, Ads_Google, and the cell with the fields its script reads.
			var canvas = new GameObject("CanvasUI2");
			GameObject ads = AdsGoogle.single ? null : new GameObject("Ads_Google", typeof(AdsGoogle));
			GoldCell cell = new GameObject("goldCell").AddComponent<GoldCell>();
			cell.transform.SetParent(canvas.transform);
			foreach (var f in typeof(GoldCell).GetFields().Where(f => f.FieldType == typeof(GameObject) || f.FieldType.IsSubclassOf(typeof(Component))))
			{
				var child = new GameObject(f.Name);
				child.transform.SetParent(cell.transform);
				f.SetValue(cell, f.FieldType == typeof(GameObject) ? (object)child : child.AddComponent(f.FieldType));
			}
			int teach = TeachManager.teachID;
			TeachManager.teachID = TeachManager.teachIndexArr.Length; // past the tutorial, whose ad step takes no reward
			try
			{
				cell.BaseCostGet = Singleton.Instance.DBH.SelectFirstDB<Base_cost_get>("base_cost_get", "type=2 and isVideo=1", string.Empty);
				long gold = DataPort.user.data.gold;
				float views = DataPort.ads.queueNotSort[0].goldNum;
				int watched = Asked("api ADS.subNum");
				PanelGetPrize[] shown = Object.FindObjectsOfType<PanelGetPrize>();

				cell.btnVideo.onClick.Invoke();
				PanelGetPrize prize = null;
				Assert.True(EnginePlayer.RunUntilRealTime(() => prize = Object.FindObjectsOfType<PanelGetPrize>().Except(shown).FirstOrDefault(), 10), "no reward shown");
				Assert.Equal(watched + 1, Asked("api ADS.subNum"));
				Assert.Contains("\"isComplete\":1", game.Server.Log.Split('\n').Last(l => l.StartsWith("api ADS.subNum")));
				Assert.True(DataPort.user.data.gold > gold);
				Assert.Equal(Func.NumAddUint(DataPort.user.data.gold - gold), prize.transform.Find("normal/normalText").GetComponent<Text>().text);
				Assert.Equal(views - 1, DataPort.ads.queueNotSort[0].goldNum);
				Object.Destroy(prize.gameObject);
			}
			finally
			{
				TeachManager.teachID = teach;
				Object.Destroy(canvas);
				if (ads) Object.Destroy(ads);
				EnginePlayer.Step();
			}
		}
	}
}
