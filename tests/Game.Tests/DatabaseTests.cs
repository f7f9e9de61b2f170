/*
 * Reads rows through the game's own helpers (DBUtils, FightEnemyData, GameDataPraser, and the DBH
 * and sqlManager of Singleton.Instance) and checks what they return for rows that exist and rows
 * that don't; all tests share the booted collection's open database.
 */
using System.Collections.Generic;
using Xunit;

namespace Game.Tests
{
	// The shipped database (Assets/Bundles/db/_db.sql) as the booted game opened it, read as the jobs read it.
	[Collection("booted")]
	public class DatabaseTests
	{
		public DatabaseTests(BootedGame game) { }

		[Fact]
		public void EveryChapterHasItsWavesAndTheirEnemies()
		{
			Base_copy copy = DBUtils.SelectOne<Base_copy>("1003");
			Assert.Equal("第三章 石像峡谷", copy.name);
			// A coin's worth is GoldOut divided by goldNum, which comes to 30 for chapter 3.
			Assert.Equal(30f, copy.GoldOut / copy.goldNum);
			Assert.Equal(new List<int> { 100301, 100302, 100303 }, FightEnemyData.getCopyData(1003).c_Wave);

			List<Base_copy> chapters = Singleton.Instance.sqlManager.Query<Base_copy>("select * from base_copy where EndLess=?", Base_copy.TYPE_NORMAL);
			Assert.Equal(9, chapters.Count);
			foreach (Base_copy c in chapters)
			{
				// Each id in a chapter's comma-separated Wave column must parse into wave data
				// whose enemies all have base_enemy rows.
				foreach (string wave in FightEnemyData.GetBaseCopy(c.id.ToString()).Wave.Split(','))
				{
					F_WaveData wd = GameDataPraser.BaseFight(FightEnemyData.GetBaseFight(wave));
					Assert.True(wd != null, "copy " + c.id + ": no wave " + wave);
					foreach (F_EnemyData e in wd.enemys)
						Assert.True(Singleton.Instance.DBH.GetBaseData<Base_enemy>(e.id) != null, "wave " + wave + ": no enemy " + e.id);
				}
			}
		}

		[Fact]
		public void EnemyCacheKeepsFoundRowsOnly()
		{
			var cache = new DBItemCache<Base_enemy>();
			Base_enemy boss = cache.GetItem("9001");
			Assert.Equal("enemys/9001", boss.url);
			// The second lookup returns the same object; the null row for 1003 is not stored, so
			// Length stays 1.
			Assert.Same(boss, cache.GetItem("9001"));
			Assert.Null(cache.GetItem("1003"));
			Assert.Equal(1, cache.Length);
		}

		[Fact]
		public void MissingRowsGiveNothing()
		{
			Assert.Null(Singleton.Instance.DBH.SelectFirstDB<Base_pet_bonus>("base_pet_bonus", "iid=1001 and openLv=0", string.Empty));
			Assert.Null(Singleton.Instance.DBH.GetBaseData<Base_achieve>(999));
			var manager = new DBManager();
			manager.init(Singleton.Instance.sqlManager);
			// With no matching row, SelectFirstDB2 gives a one-element array holding null, not an
			// empty array.
			Assert.Equal(new Base_copy[] { null }, manager.SelectFirstDB2<Base_copy>("base_copy", "id=1"));
		}
	}
}
