using System.Collections.Generic;
using System.Linq;
using LitJson;
using UnityEngine;
using Xunit;
using static Game.Tests.Scene;

namespace Game.Tests
{
	// The fight's own objects: the tower's bullet, the chest and the relic it holds.
	[Collection("booted")]
	public class FightPickupTests : BattleJob
	{
		public FightPickupTests(BootedGame game) : base(game) { }

		[Fact]
		public void TheTowersBulletHitsAnEnemyAndARelicFromAChestIsReportedOnce()
		{
			DataPort.pet.Load(JsonMapper.ToObject("{\"id\":1002,\"uid\":1,\"p_id\":1002,\"lv\":1,\"equip\":\"0,0,0\"}")); // the tower, bought
			try
			{
				StartBattle(0);
				TowerBulletMove bullet = null;
				Assert.True(EnginePlayer.RunUntil(() => bullet = Object.FindObjectOfType<TowerBulletMove>(), 5));
				Vector2 flight = bullet.GetComponent<Rigidbody2D>().velocity;
				Assert.Equal(10, flight.magnitude, 3);
				Assert.Equal(flight.x < 0, GameUtils.GetGirl().transform.localScale.x < 0); // the girl faces the shot

				// The bullet bursts on the ground; the burst hurts the enemy in it.
				bullet.SendMessage("OnTriggerEnter2D", GameObject.FindWithTag("ground").GetComponent<Collider2D>());
				var blast = Object.FindObjectOfType<BulletExplode>();
				Assert.Equal(LevelDataInit.towerDamage, blast.damage);
				var enemy = GameGlobal.level_creater.GetEnemyList()[0].GetComponent<EnemyController>();
				float hp = enemy.currentHP;
				// It holds the chest its wave's data can roll (base_wave 100102: Hallows_1); killed, it drops it.
				// A stack of gold beside it spawns for longer than the relic's.
				enemy.rt_chests = new List<RT_Chest> { new RT_Chest("2") { items = new List<RT_Item> { new RT_Item("Hallows", 1), new RT_Item("gold", 80) } } };
				blast.SendMessage("OnTriggerEnter2D", enemy.GetComponent<Collider2D>());
				Assert.Equal(System.Math.Max(0, hp - blast.damage), enemy.currentHP);

				var hero = PlayerCreater.playerInstance;
				while (enemy) Hit(hero, enemy.gameObject);
				var chest = Object.FindObjectOfType<ChestScript>();
				chest.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = GameObject.FindWithTag("ground") });
				chest.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = hero });
				Assert.NotNull(Object.FindObjectOfType<ChestAni>());
				EnginePlayer.RunFor(0.5f);

				// The relic the chest throws is not picked up before it lands.
				var thrown = Object.FindObjectsOfType<CoinMove>().Single(c => c.type == ItemType.Treasure);
				thrown.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = hero });
				Assert.Empty(GameGlobal.relicsList);
				EnginePlayer.RunFor(2.5f);
				Assert.Null(Object.FindObjectOfType<ChestScript>()); // gone once every stack has spawned
				FightToTheWin();
				EnginePlayer.RunFor(5f); // the relic's flight to the fight's bar
				int relic = Assert.Single(GameGlobal.relicsList);
				Assert.Contains(LevelDataInit.relicsList, r => r.id == relic);

				int scenes = EnginePlayer.Scenes.Count;
				Object.FindObjectOfType<PanelRelicBag>().ClickPause();
				Object.FindObjectOfType<PauseUI>().ClickExit();
				Assert.True(SceneLoaded(scenes, "Scene_MainCopy"));
				Assert.Contains("\"getRelics\":\"" + relic + "\",", game.Server.Log);
			}
			finally
			{
				DataPort.pet.RemoveUserPet(1002);
			}
		}
	}
}
