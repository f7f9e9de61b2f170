using System.Linq;
using UnityEngine;
using Xunit;
using static Game.Tests.Scene;

namespace Game.Tests
{
	// Chapter 9: the dragon (AI_Dragon, DragonStats, DragonEnemyController) and its skills' prefabs under enemys/dragon.
	// There is no animation clip: the test sends the dragon's animation events as the engine would, to the animated body.
	[Collection("booted")]
	public class DragonTests : BattleJob
	{
		public DragonTests(BootedGame game) : base(game) { }

		[Fact]
		public void TheDragonClawsTheHeroAndTheHerosKillIsReportedAsTheWinOfChapterNine()
		{
			int kills = DataPort.user.data.killDragonNum;
			var ai = Dragon(1);
			var hero = PlayerCreater.playerInstance;
			var dragon = ai.GetComponent<DragonEnemyController>();
			var body = dragon.transform.Find("body").gameObject;

			// Its first attack, the claw (the seed picks it): the claw's contact knocks a piece of gear off the hero.
			Assert.True(dragon.animator.GetCurrentAnimatorStateInfo(0).IsName("GD_zhua"));
			var player = hero.GetComponent<PlayerController>();
			body.SendMessage("DragonClaw");
			var claw = Object.FindObjectOfType<DragonClawHitTirgger>();
			claw.SendMessage("OnTriggerStay2D", hero.GetComponent<Collider2D>());
			Assert.Equal(2, player.EquieNum());
			EnginePlayer.RunFor(1f);
			body.SendMessage("DragonClawEnd");
			Assert.Equal(0, ai.CurrentSkillId);

			// A hit while facing away does nothing.
			Strike(hero, dragon, false);
			Assert.Equal(dragon.fullHP, dragon.currentHP);

			for (int i = 0; i < 1000 && dragon.currentHP > 0; i++) Strike(hero, dragon, true);
			Assert.True(EnginePlayer.RunUntil(() => GameUtils.isGameWin, 20));
			EnginePlayer.RunFor(3f);
			var win = Object.FindObjectOfType<PanelRelicBag>();
			int scenes = EnginePlayer.Scenes.Count;
			win.ClickPause();
			Object.FindObjectOfType<PauseUI>().ClickExit();
			Assert.True(SceneLoaded(scenes, "Scene_MainCopy"));
			Assert.Contains("api Copy.endFight {\"cid\":1009,\"starNum\":5,", game.Server.Log);
			Assert.Equal(1, DataPort.copy.GetSection(1009).isPass);
			Assert.Equal(kills + 1, DataPort.user.data.killDragonNum);
		}

		// The armed charge zone kills the hero once: the death body takes the hero's place, the kill effect shows
		// above it, and the loss is reported.
		[Fact]
		public void TheArmedChargeZoneKillsTheHeroOnceAndTheLossIsReported()
		{
			var ai = Dragon(13);
			Assert.Equal(3, ai.CurrentSkillId);
			var hero = PlayerCreater.playerInstance;
			var body = ai.transform.Find("body").gameObject;
			body.SendMessage("Absorption");
			var zone = Object.FindObjectOfType<DragonHitTrigger>();
			body.SendMessage("SKill3");
			int scenes = EnginePlayer.Scenes.Count;
			zone.SendMessage("OnTriggerStay2D", hero.GetComponent<Collider2D>());
			zone.SendMessage("OnTriggerStay2D", hero.GetComponent<Collider2D>());
			Assert.False(hero.activeSelf);
			var fallen = FightData.GetPlayer();
			Assert.Equal("player_die(Clone)", fallen.name);
			var kill = Object.FindObjectsOfType<Transform>().Where(t => t.name == "fx_dragon_kill(Clone)").ToArray();
			Assert.Equal(fallen.transform.position + new Vector3(0.7f, 2.3f, 0), Assert.Single(kill).position);
			Assert.True(SceneLoaded(scenes, "Scene_MainCopy"));
			string end = game.Server.Log.Split('\n').Last(l => l.StartsWith("api Copy.endFight "));
			Assert.Contains("{\"cid\":1009,", end);
			Assert.Contains(",\"win\":false,", end);
			MainSelectCopy.isLose = false;
		}

		// Chapter 9 from the fight tab to the dragon's first attack, which the seed picks.
		static AI_Dragon Dragon(int seed)
		{
			PlayChapter(9);
			Assert.Equal(1009, LevelDataInit.levelID);
			var hero = PlayerCreater.playerInstance;
			foreach (var e in GameGlobal.level_creater.GetEnemyList()) while (e) Hit(hero, e); // wave 100901
			Assert.True(EnginePlayer.RunUntil(() => Object.FindObjectOfType<AI_Dragon>(), 10)); // wave 100902
			var ai = Object.FindObjectOfType<AI_Dragon>();
			Random.InitState(seed);
			Assert.True(EnginePlayer.RunUntil(() => ai.CurrentSkillId != 0, 10));
			return ai;
		}

		// The hero attacks toward the dragon (or away), as the control the player taps does, and the engine reports their contact.
		static void Strike(GameObject hero, Component dragon, bool toward)
		{
			bool left = dragon.transform.position.x < hero.transform.position.x;
			(left == toward ? GameGlobal.playerUICtrl.leftButton : GameGlobal.playerUICtrl.rightButton).onClick.Invoke();
			dragon.SendMessage("OnTriggerEnter2D", hero.GetComponent<Collider2D>());
			EnginePlayer.Step();
		}
	}
}
