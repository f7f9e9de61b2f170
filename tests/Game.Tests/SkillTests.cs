using System.Linq;
using LitJson;
using UnityEngine;
using Xunit;
using static Game.Tests.Scene;

namespace Game.Tests
{
	// Battle skills: the orb FightUI drops, the button it becomes, the eight skills it casts.
	[Collection("booted")]
	public class SkillTests : BattleJob
	{
		public SkillTests(BootedGame game) : base(game) { }

		// FightUI drops an orb; its skill, random in the game, is set to the one asked for.
		static GainSkill Drop(int orb)
		{
			var before = UnityEngine.Object.FindObjectsOfType<GainSkill>();
			GameGlobal.fui.SendMessage("GainSkill");
			EnginePlayer.Step();
			var ball = UnityEngine.Object.FindObjectsOfType<GainSkill>().Except(before).Single(g => g.GetType() == typeof(GainSkill));
			Set(ball, "skillId", orb);
			return ball;
		}

		// The hero touches the orb, as the engine reports it; returns the skill button it made, if any.
		static SkillButton Touch(GainSkill ball)
		{
			var before = UnityEngine.Object.FindObjectsOfType<SkillButton>();
			ball.GetComponentInChildren<SkillBallHit>().SendMessage("OnTriggerStay2D", PlayerCreater.playerInstance.GetComponent<Collider2D>());
			EnginePlayer.Step();
			return UnityEngine.Object.FindObjectsOfType<SkillButton>().Except(before).SingleOrDefault();
		}

		internal static SkillButton PickUp(int orb)
		{
			var ball = Drop(orb);
			EnginePlayer.RunFor(1.1f); // an orb can be picked up after its first second
			return Touch(ball);
		}

		// The skills a player of a high level owns, as the server hands them over; returns those added here.
		static User_skill[] Own(params int[] skills)
		{
			var added = skills.Where(id => DataPort.skill.GetUserSkillBuySkillID(id) == null).ToArray();
			foreach (int id in added) DataPort.skill.Load(JsonMapper.ToObject("{\"id\":" + id + ",\"uid\":0,\"skillid\":" + id + ",\"lv\":1}"));
			return added.Select(DataPort.skill.GetUserSkillBuySkillID).ToArray();
		}

		// A skill object touches an enemy, as the engine reports it: the enemy is hurt.
		static EnemyController Hurts(Component skill, string message)
		{
			var enemy = GameGlobal.level_creater.GetEnemyList()[0].GetComponent<EnemyController>();
			float hp = enemy.currentHP;
			skill.SendMessage(message, message.Contains("Collision") ? (object)new Collision2D { gameObject = enemy.gameObject } : enemy.GetComponent<Collider2D>());
			Assert.True(enemy.currentHP < hp, skill.GetType().Name);
			return enemy;
		}

		// The player leaves the fight for the town, as every battle job ends.
		static void Leave()
		{
			int scenes = EnginePlayer.Scenes.Count;
			GameGlobal.fui.ClickPause();
			UnityEngine.Object.FindObjectOfType<PauseUI>().ClickExit();
			Assert.True(SceneLoaded(scenes, "Scene_MainCopy"));
		}

		// The skill just cast starts, then the hero attacks.
		static void Attack()
		{
			EnginePlayer.Step();
			GameGlobal.playerUICtrl.leftButton.onClick.Invoke();
			EnginePlayer.Step();
		}

		[Fact]
		public void EachOrbPickedUpBecomesAButtonThatCastsItsSkillOnTheEnemies()
		{
			var added = Own(101, 102, 103, 104, 105, 106, 107, 108);
			try
			{
				StartBattle(0);
				var hero = PlayerCreater.playerInstance.GetComponent<PlayerController>();
				var enemies = GameGlobal.level_creater.GetEnemyList().Select(e => e.GetComponent<EnemyController>()).ToArray();
				foreach (var e in enemies) e.hp = 100 * LevelDataInit.playerDamage; // enemies that outlast a hit

				// 1 rage: the hero's hits are stronger while it lasts.
				float damage = hero.damage;
				PickUp(1).SkillFight();
				EnginePlayer.RunFor(0.5f);
				Assert.Equal(damage * FightData.GetSkillData(101).addPerValue(), hero.damage, 3);

				// 2 burst, 5 stun: each attack sends a wave, or a strike that also stuns.
				PickUp(2).SkillFight();
				Attack();
				Hurts(UnityEngine.Object.FindObjectOfType<SkillBurstTrigger>(), "OnTriggerEnter2D");
				PickUp(5).SkillFight();
				Attack();
				Assert.True(Hurts(UnityEngine.Object.FindObjectOfType<SkillVertigoTrigger>(), "OnTriggerEnter2D").GetComponent<AI_Base>().IsVertigo);

				// 3 clones that fight beside the hero; 4 a tornado that lifts the enemies; 6 a rain of fireballs.
				PickUp(3).SkillFight();
				EnginePlayer.Step();
				Hurts(UnityEngine.Object.FindObjectOfType<SkillCopyTrigger>(), "OnCollisionEnter2D");
				PickUp(4).SkillFight();
				Assert.True(Hurts(UnityEngine.Object.FindObjectOfType<SkillTornado>(), "OnTriggerStay2D").GetComponent<AI_Base>().IsTornado);
				PickUp(6).SkillFight();
				EnginePlayer.RunFor(0.2f);
				Hurts(UnityEngine.Object.FindObjectOfType<SkillFireBallTrigger>(), "OnTriggerEnter2D");

				// 7 ice freezes and hurts every enemy; 8 the dragon's call pulls them in and hurts them.
				var hp = enemies.Select(e => e.currentHP).ToArray();
				PickUp(7).SkillFight();
				EnginePlayer.Step();
				Assert.All(enemies, e => Assert.True(e.GetComponent<AI_Base>().IsCongelation));
				Assert.All(enemies.Select((e, i) => e.currentHP < hp[i]), Assert.True);
				hp = enemies.Select(e => e.currentHP).ToArray();
				PickUp(8).SkillFight();
				EnginePlayer.RunFor(0.5f);
				Assert.All(enemies, e => Assert.True(e.GetComponent<AI_Base>().IsDeath));
				EnginePlayer.RunFor(3f);
				Assert.All(enemies.Select((e, i) => e.currentHP < hp[i]), Assert.True);
				Assert.Equal(damage, hero.damage, 3); // the stun ended inside the rage; both worn off, the hits are as before
				Leave();
			}
			finally
			{
				DataPort.skill.queueNotSort.RemoveAll(added.Contains);
			}
		}

		[Fact]
		public void AnOrbIsNotPickedUpInItsFirstSecondAndWithTheFourSlotsFullItLeavesNoButton()
		{
			StartBattle(0);
			var ball = Drop(1);
			EnginePlayer.RunFor(0.5f);
			Assert.Null(Touch(ball));
			EnginePlayer.RunFor(0.6f);
			Assert.NotNull(Touch(ball));
			for (int i = 0; i < 3; i++) Assert.NotNull(PickUp(1));
			Assert.All(GameGlobal.fui.skillButton, slot => Assert.True(slot.GetComponent<SkillButtonBg>().isUse));

			ball = Drop(1);
			EnginePlayer.RunFor(1.1f);
			Assert.Null(Touch(ball));
			Assert.False(ball); // the orb is used up
			Leave();
		}
	}
}
