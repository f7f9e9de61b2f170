using System.Linq;
using LitJson;
using UnityEngine;
using Xunit;
using static Game.Tests.Scene;

namespace Game.Tests
{
	// The enemies' own kinds and the chapters' bosses, who use their skills on the hero.
	[Collection("booted")]
	public class EnemyKindsTests : BattleJob
	{
		public EnemyKindsTests(BootedGame game) : base(game) { }

		// Chapter 4's boss (4004, BossIceControl) drops its ice on the hero, who stays frozen for 3 s; the ice
		// lands and the boss goes on until its next skill.
		[Fact]
		public void TheFourthChaptersBossFreezesTheHeroWithItsIce()
		{
			var boss = IceOnTheHero();
			var hero = PlayerCreater.playerInstance.GetComponent<PlayerController>();
			Assert.True(FightData.e_Ice);
			Assert.Equal(RigidbodyConstraints2D.FreezeAll, hero.GetComponent<Rigidbody2D>().constraints);
			EnginePlayer.RunFor(2.5f);
			Assert.False(hero.enabled);
			EnginePlayer.RunFor(0.7f);
			Assert.True(hero.enabled);
			Assert.False(FightData.e_Ice);
			Assert.Equal(RigidbodyConstraints2D.FreezeRotation, hero.GetComponent<Rigidbody2D>().constraints);
			Assert.False(boss.IsBossSKill);
		}

		// The bought battle item 102 shortens the freeze to 2.1 s.
		[Fact]
		public void WithItem102TheHeroThawsSooner()
		{
			DataPort.itembuy.Load(JsonMapper.ToObject("{\"id\":0,\"uid\":0,\"itemid\":102}")); // as the server reports the purchase
			try
			{
				IceOnTheHero();
				EnginePlayer.RunFor(2.5f);
				Assert.True(PlayerCreater.playerInstance.GetComponent<PlayerController>().enabled);
			}
			finally { DataPort.itembuy.queue.RemoveAll(i => i.itemid == 102); }
		}

		// Chapter 7's sand worms of wave 100702 charge (crash 1: the FightUI's AI_SprintControl swaps their AI for AI_Sprint and
		// sends them one at a time); one that reaches the fort stands there until its time runs out and the fort falls.
		[Fact]
		public void ChapterSevensChargerRunsAtTheFortAndBringsItDown()
		{
			PlayChapter(7);
			var hero = PlayerCreater.playerInstance;
			AI_Sprint sprint = null;
			for (int guard = 0; guard < 20 && !sprint; guard++)
			{
				foreach (var e in GameGlobal.level_creater.GetEnemyList() ?? new GameObject[0]) while (e) Hit(hero, e);
				EnginePlayer.RunFor(1f);
				sprint = Object.FindObjectOfType<AI_Sprint>();
			}
			Assert.Equal(7001, sprint.EnemyId());
			Assert.False(sprint.GetComponent<AI_Enemy3>());
			Assert.True(EnginePlayer.RunUntil(() => sprint.IsStart, 5));
			var body = sprint.GetComponent<Rigidbody2D>();
			Assert.True(body.velocity.x * sprint.transform.position.x < -25f * 15f); // far out and fast, toward the fort
			for (int i = 0; i < 100 && Mathf.Abs(sprint.transform.position.x) > 3.8f; i++)
			{
				sprint.transform.position += (Vector3)body.velocity * Time.fixedDeltaTime; // as the physics would move it
				EnginePlayer.Step();
			}
			Assert.NotNull(sprint.GetComponent<EnemyController>().over_time_bar);
			Assert.True(EnginePlayer.RunUntil(() => GameUtils.isGameOver, 40));
		}

		// Chapter 3's boss (3004, BossShockContral) stomps: its animation's Shock_Scane throws the hero up without the
		// controls and shows the stomp's effect; landed, the hero is stunned for 1 s and then free, and the effect hides after 2 s.
		[Fact]
		public void TheThirdChaptersBossStompStunsTheHeroAndThenFreesHim()
		{
			var ai = LandedBoss(3, 3004);
			Assert.True(EnginePlayer.RunUntil(() => ai.IsBossSKill, 12f));
			var hero = PlayerCreater.playerInstance.GetComponent<PlayerController>();
			ai.SendMessage("Shock_Scane");
			var stomp = FightData.BossTxArray[FightData.BossTxArray.Count - 1];
			Assert.Equal("boss_shock_tx(Clone)", stomp.name);
			Assert.True(stomp.activeSelf);
			Assert.False(Field<bool>(hero, "isPlay"));
			EnginePlayer.Step(2);
			Assert.True(FightData.PlayerDizzy);
			EnginePlayer.RunFor(1.1f);
			Assert.False(FightData.PlayerDizzy);
			Assert.True(Field<bool>(hero, "isPlay"));
			EnginePlayer.RunFor(1f);
			Assert.False(stomp.activeSelf);
			ai.SendMessage("Skill_Shock_End");
			Assert.False(ai.IsBossSKill);
		}

		// Chapter 8's boss (8005, BossFireControl) casts its fireball: its animation's AddTx shows both of the cast's effects,
		// one ahead of the boss and one behind it, and hides them after 0.5 s.
		[Fact]
		public void TheEighthChaptersBossShowsBothFireEffectsForHalfASecond()
		{
			var ai = LandedBoss(8, 8005);
			Assert.True(EnginePlayer.RunUntil(() => ai.IsBossSKill, 12f));
			ai.SendMessage("AddTx");
			var fire = FightData.BossTxArray.GetRange(FightData.BossTxArray.Count - 2, 2);
			Assert.Equal(0f, fire.Sum(t => t.transform.position.x - ai.transform.position.x));
			Assert.All(fire, t => Assert.True(t.activeSelf && Mathf.Abs(t.transform.position.x - ai.transform.position.x) == 1f));
			EnginePlayer.RunFor(0.6f);
			Assert.All(fire, t => Assert.False(t.activeSelf));
		}

		// Chapter 4 until its boss comes; the boss lands, casts its ice, and the ice hits the hero and then the ground.
		static AI_Base IceOnTheHero()
		{
			var ai = LandedBoss(4, 4004);
			var hero = PlayerCreater.playerInstance;
			var ground = GameObject.FindWithTag("ground");
			Assert.True(EnginePlayer.RunUntil(() => Object.FindObjectOfType<BossIceTrigger>(), 12f));
			Assert.True(ai.IsBossSKill);
			var ice = Object.FindObjectOfType<BossIceTrigger>();
			ice.SendMessage("OnTriggerEnter2D", hero.GetComponent<Collider2D>());
			ice.SendMessage("OnTriggerEnter2D", ground.AddComponent<BoxCollider2D>());
			EnginePlayer.Step();
			return ai;
		}

		// The chapter until its boss comes, the hero beating the other enemies; the boss lands on the ground.
		static AI_Base LandedBoss(int chapter, int id)
		{
			PlayChapter(chapter);
			var hero = PlayerCreater.playerInstance;
			GameObject boss = null;
			for (int guard = 0; guard < 20 && !boss; guard++)
			{
				foreach (var e in GameGlobal.level_creater.GetEnemyList() ?? new GameObject[0])
					if (e.GetComponent<EnemyController>().isBoss) boss = e;
					else while (e) Hit(hero, e);
				EnginePlayer.RunFor(1f);
			}
			var ai = boss.GetComponent<AI_Base>();
			Assert.Equal(id, ai.EnemyId());
			boss.transform.position = new Vector3(8f, 2f, 0f);
			boss.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = GameObject.FindWithTag("ground") });
			return ai;
		}
	}
}
