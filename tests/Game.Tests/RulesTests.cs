using System.Text;
using LitJson;
using Server.API;
using Server.Net;
using Server.Protocal;
using Xunit;

namespace Game.Tests
{
	// The game's global helpers that its texts and its socket rest on (the booted game has run Language.Init).
	[Collection("booted")]
	public class RulesTests
	{
		public RulesTests(BootedGame game) { }

		[Fact]
		public void NumbersGetUnitsAndTimesGetClockTexts()
		{
			Assert.Equal("999", Func.NumAddUint(999));
			Assert.Equal("1.5K", Func.NumAddUint(1500));
			Assert.Equal("1.23M", Func.NumAddUint(1234567));
			Assert.Equal("2B", Func.NumAddUint(2e9));

			Assert.Equal("01:02:05", Func.dateFormat("xx:xx:xx", 3725));
			Assert.Equal("02:05", Func.dateFormat("xx:xx", 125));
		}

		[Fact]
		public void LanguageTextsTakeTheirReplacementsInOrder()
		{
			Assert.Equal("10%几率触发，效果提升50%", Language.Get("ITEM_BAR.3", "10", "50"));
			Assert.Equal("角色5级开放", Language.Get("HeroObj.2", "5"));
			Assert.Equal("点击左侧", Language.Get("UITeachBase.1", null));
			// A text without marks stays as it is; a missing replacement leaves its mark empty; an unknown key gives "".
			Assert.Equal("金币", Language.Get("gold", "x"));
			Assert.Equal("10%几率触发，效果提升%", Language.Get("ITEM_BAR.3", "10"));
			Assert.Equal("", Language.Get("no.such.key"));
		}

		[Fact]
		public void PropertiesStartAtZeroAndAddUpByKey()
		{
			JsonData p = Func.initAddProperty();
			Assert.Equal(Func.propertyStr.Length, p.Count);
			Func.propertyMerge(p, JsonMapper.ToObject("{\"heroCrit\":0.1}"));
			Func.propertyMerge(p, JsonMapper.ToObject("{\"heroCrit\":0.05,\"towerAtkAdd\":0.2}"));
			Func.propertyMerge(p, null);
			Assert.Equal(0.15, double.Parse(p["heroCrit"].ToString()), 6);
			Assert.Equal(0.2, double.Parse(p["towerAtkAdd"].ToString()), 6);
			Assert.Equal(0.0, double.Parse(p["heroAtkAdd"].ToString()));
		}

		// A wave's enemies: their spawn places pair off around the centre, and each sure drop of a chest keeps its count.
		[Fact]
		public void SpawnPlacesPairAroundTheCentreAndAChestEntryDropsItsCount()
		{
			Assert.Equal(-4.32f, CreatePosition.GetPosition(8).x, 3);
			Assert.Equal(4.32f, CreatePosition.GetPosition(9).x, 3);
			// id|num|positions|chests|?|loop|boss; a chest is "key:id_count_chance/...$select$chance".
			EnemyRuntimeData enemy = CreateEnemyData.MakeEnemyData("e1|2|8_9|2:gold_80_100$1$100|0|0|0")[0];
			Assert.Equal(80, enemy.case_items["2"][0].num);
		}

		[Fact]
		public void RequestFramesAreReadBackWholeAcrossSplitReadsAndAfterJunk()
		{
			JsonData msg = JsonMapper.ToObject("{\"0\":53,\"api\":\"炎龙王\"}");
			byte[] frame = ServerCmd.GetByteArray(msg);
			int len = Encoding.UTF8.GetByteCount(msg.ToJson());
			Assert.Equal(new byte[] { 0, 0, 0, 10, 0, 0, 0, (byte)len }, frame[..8]);

			byte[] wire = new byte[frame.Length + 3];
			wire[0] = 7; wire[1] = 0; wire[2] = 10;
			frame.CopyTo(wire, 3);
			var coder = new JsonCoder();
			var queue = new MsgQueue<JsonData>();
			coder.ByteDecoder(wire[..12], 12, queue);
			Assert.Equal(0, queue.size);
			coder.ByteDecoder(wire[12..], wire.Length - 12, queue);
			Assert.Equal(1, queue.size);
			Assert.Equal("炎龙王", (string)queue.Dequeue()["api"]);

			// A body that is not JSON is refused, and the frame after it is read whole.
			byte[] bad = { 0, 0, 0, 10, 0, 0, 0, 3, (byte)'{', (byte)'x', (byte)'}' };
			Assert.ThrowsAny<JsonException>(() => coder.ByteDecoder(bad, bad.Length, queue));
			coder.ByteDecoder(frame, frame.Length, queue);
			Assert.Equal("炎龙王", (string)queue.Dequeue()["api"]);
		}
	}
}
