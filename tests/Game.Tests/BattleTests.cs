using System;
using System.Linq;
using System.Reflection;
using PathologicalGames;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game.Tests.Scene;

namespace Game.Tests
{
	// What the unwritten scenes hold for the battle jobs, built as the scenes would hold it.
	static class Scene
	{
		const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		internal static GameObject Node(GameObject parent, string name, params Type[] components)
		{
			var go = new GameObject(name, components);
			if (parent != null) go.transform.SetParent(parent.transform, false);
			return go;
		}
		internal static T Node<T>(GameObject parent, string name, params Type[] more) where T : Component
		{
			return Node(parent, name, more).AddComponent<T>();
		}
		internal static void Set(object o, string field, object value) { o.GetType().GetField(field, Any).SetValue(o, value); }
		internal static T Field<T>(object o, string field) { return (T)o.GetType().GetField(field, Any).GetValue(o); }

		// Scene_MainCopy's fight tab: the chapter picker (MainSelectCopy) with its play button.
		internal static MainSelectCopy FightTab()
		{
			KeptFromTheCover();
			var root = Node(null, "fightTab");
			root.SetActive(false);
			Node(Node(root, "CanvasUI2"), "container");
			if (!GameObject.Find("edge")) Node<Edge>(root, "edge").blackImg = Node(root, "black");
			var play = Node<PlayBtnSelect>(root, "playBtn");
			foreach (var f in new[] { "img_hurt", "img_lock", "img_play" }) Set(play, f, Node<Image>(play.gameObject, f));
			Set(play, "txt_Right", Node<Text>(play.gameObject, "txt"));
			var stars = new OneStar[5];
			var star5 = Node<Star5Comp>(root, "star5");
			for (int i = 0; i < 5; i++)
			{
				stars[i] = Node<OneStar>(star5.gameObject, "star" + i);
				foreach (var f in new[] { "starNormal", "starW1", "starW2", "starG1", "starG2" }) Set(stars[i], f, Node(stars[i].gameObject, f));
			}
			Set(star5, "starArr", stars);
			var tab = root.AddComponent<MainSelectCopy>();
			tab.bgLoad = Node<ICO_LOAD>(root, "bg", typeof(Image), typeof(TouchMove));
			Set(tab, "paticlesComp", Node(root, "particles"));
			Set(tab, "star5", star5);
			Set(tab, "btn_L", Node<Button>(root, "btn_L"));
			Set(tab, "btn_R", Node<Button>(root, "btn_R"));
			Set(tab, "icoLoadNum", Node<ICO_LOAD>(root, "num", typeof(Image)));
			Set(tab, "icoLoadTitle", Node<ICO_LOAD>(root, "title", typeof(Image)));
			Set(tab, "txt_name", Node<Text>(root, "name"));
			tab.playBtn = play;
			tab.firstBG = Node<FirstBG>(root, "FirstBG"); // the town menu, asleep: only its pet/tower switch is used
			tab.firstBG.gameObject.SetActive(false);
			root.SetActive(true);
			EnginePlayer.Step();
			return tab;
		}

		// The Battle scene: cameras, the places coins and relics fly to, the pools, the tower, the hero's
		// creator, the controls, the level's title and LevelDataInit, which builds the rest when it wakes.
		internal static LevelDataInit BattleScene()
		{
			KeptFromTheCover();
			var root = Node(null, "Battle");
			root.SetActive(false);
			var cam = Node(root, "Main Camera", typeof(Camera));
			cam.tag = "MainCamera";
			var ui = Node(root, "UICamera", typeof(Camera));
			Node(root, "Blood").tag = "Blood";
			Node(root, "ground", typeof(BoxCollider2D)).tag = "ground";
			var holder = Node<SceneObjectHolder>(root, "holder", typeof(AudioSource));
			holder.hit_audio = holder.GetComponent<AudioSource>();
			holder.uifx_camera = Node(root, "uifx").transform;
			holder.pool_fx = Pool(root, "fx/fx_beiji", "fx/fx_siwang", "fx/fx_click", "fx/get_coin");
			holder.pool_num = Pool(root, "uip/txt_normal_1", "uip/txt_heavy_1", "uip/txt_fairy_1", "uip/txt_tower_1");
			holder.pool_item = Pool(root, "chestitem/coin", "chestitem/ui_coin", "chestitem/diamond", "chestitem/treasure", "chestitem/ui_diamond", "chestitem/ui_treasure");
			holder.pool_audio = Pool(root, "sndfx/audio_instance", "sndfx/audio_instance_unlimit");
			holder.pool_enemy = Pool(root);
			holder.ui_ctrl = Node<PlayerUIController>(root, "controls");
			holder.ui_ctrl.leftButton = Node<Button>(holder.ui_ctrl.gameObject, "left");
			holder.ui_ctrl.rightButton = Node<Button>(holder.ui_ctrl.gameObject, "right");
			holder.tower = Node<TowerScript>(root, "tower", typeof(Animator));
			holder.tower.normal_girl = Node(holder.tower.gameObject, "girl", typeof(Rigidbody2D), typeof(Animator), typeof(SpriteRenderer), typeof(GirlScript));
			holder.tower.GetComponent<Animator>().runtimeAnimatorController = Resources.Load<RuntimeAnimatorController>("anim/tower");
			holder.tower.tower_light = Node(holder.tower.gameObject, "light");
			holder.tower.fireObject = Node(holder.tower.gameObject, "fire");
			var turret = Node<TowerBulletCreater>(holder.tower.gameObject, "turret");
			turret.bullet = Resources.Load<GameObject>("items/bullet_tower");
			turret.bulletSpeed = 10;
			turret.girl = holder.tower.normal_girl.GetComponent<GirlScript>();
			holder.tower.bc = turret;
			var level = Node<LevelDataInit>(root, "level");
			level.tag = "manager";
			level.bgms = Node<BGMSelelect>(root, "bgm", typeof(AudioSource));
			level.bps = Node<BgPicSelect>(root, "bg", typeof(SpriteRenderer));
			level.mainCamera = cam;
			level.coinCamera = ui;
			foreach (var f in new[] { "coinTarget", "coinTargetWin", "diamondTarget", "itemTarget", "itemTipsTarget", "coinContainer", "numCanvas" })
				Set(level, f, Node(root, f));
			level.tower = holder.tower.gameObject;
			level.eoc = Node<EnemyOverlayController>(root, "overlay");
			var creater = Node<PlayerCreater>(root, "playerCreater");
			creater.mainCamera = cam.AddComponent<GameMainControl>();
			creater.playUICtrl = holder.ui_ctrl;
			var title = Node<TitleAnimation>(root, "title", typeof(CanvasGroup));
			title.title1 = Node(title.gameObject, "title1", typeof(Text), typeof(CanvasGroup));
			title.title2 = Node(title.gameObject, "title2", typeof(Text), typeof(CanvasGroup));
			root.SetActive(true);
			return level;
		}

		// The player, owning the chapters up to this one, presses the fight tab's play button on it; the Battle scene opens
		// once the chapter's bundle (enemys2 for chapters 5 to 8) is loaded.
		internal static void PlayChapter(int chapter)
		{
			MenuBattleTests.UnlockChapters(chapter);
			MainSelectCopy.OldCid = chapter - 1;
			var tab = FightTab();
			int scenes = EnginePlayer.Scenes.Count;
			tab.playBtn.ClickPlay();
			Assert.True(SceneLoaded(scenes, "Battle"));
			BattleScene();
			EnginePlayer.RunFor(1f);
		}

		// The player picks the chapter on the fight tab and the Battle scene opens (a fight that is not a tutorial).
		internal static void StartBattle(int chapter, bool tutorial = false)
		{
			MainSelectCopy.OldCid = chapter;
			FightTab();
			TeachInit.isTeach = tutorial;
			Application.LoadLevel("Battle");
			EnginePlayer.Step();
			BattleScene();
			EnginePlayer.RunFor(1f);
		}

		// The hero beats every wave; the coins they drop are picked up once they land. Returns the coins picked up.
		internal static int FightToTheWin()
		{
			var hero = PlayerCreater.playerInstance;
			int coins = 0;
			for (int guard = 0; guard < 20 && !GameUtils.isGameWin; guard++)
			{
				foreach (var e in GameGlobal.level_creater.GetEnemyList() ?? new GameObject[0])
					while (e) Hit(hero, e);
				EnginePlayer.RunFor(0.5f);
				foreach (var coin in UnityEngine.Object.FindObjectsOfType<CoinMove>())
				{
					coin.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = GameObject.FindWithTag("ground") });
					coin.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = hero });
					coins++;
				}
				EnginePlayer.RunFor(1f);
			}
			return coins;
		}

		// The hero attacks toward the enemy, as the control the player taps does, and the engine reports their contact.
		internal static void Hit(GameObject hero, GameObject enemy)
		{
			var controls = GameGlobal.playerUICtrl;
			(enemy.transform.position.x < hero.transform.position.x ? controls.leftButton : controls.rightButton).onClick.Invoke();
			enemy.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = hero });
			EnginePlayer.Step();
		}

		// The ad object the cover scene keeps for every later scene.
		static void KeptFromTheCover()
		{
			if (!AdsGoogle.single) Node<AdsGoogle>(null, "AdsGoogle");
		}

		// Runs frames until the scene is loaded anew (the server's answers take real time).
		internal static bool SceneLoaded(int scenesBefore, string name)
		{
			return EnginePlayer.RunUntilRealTime(() => EnginePlayer.Scenes.Count > scenesBefore && EnginePlayer.CurrentScene == name, 20);
		}

		internal static int Lines(string log, string start) { return log.Split('\n').Count(l => l.StartsWith(start)); }

		static SpawnPool Pool(GameObject root, params string[] prefabs)
		{
			var pool = Node<SpawnPool>(root, "pool");
			pool.prefabs = Array.ConvertAll(prefabs, p => Resources.Load<GameObject>(p));
			return pool;
		}
	}

	// A battle job on the booted game: the scripts it runs throw nothing.
	public abstract class BattleJob : IDisposable
	{
		protected readonly BootedGame game;
		readonly int errors = EnginePlayer.Exceptions.Count;
		protected BattleJob(BootedGame game) { this.game = game; }

		public void Dispose()
		{
			var thrown = EnginePlayer.Exceptions.Skip(errors).ToList();
			Assert.True(thrown.Count == 0, string.Join("\n", thrown));
		}
	}

	[Collection("booted")]
	public class BattleTests : BattleJob
	{
		public BattleTests(BootedGame game) : base(game) { }

		[Fact]
		public void Level1001IsBuiltFromTheDatabaseAndTheHerosHitsWinItAndTheResultReachesTheServer()
		{
			long gold = DataPort.user.data.gold;
			StartBattle(0);
			Assert.Equal(1001, LevelDataInit.levelID);
			var title = UnityEngine.Object.FindObjectOfType<TitleAnimation>(); // the chapter's name, on two lines
			Assert.Equal("第一章 幽暗森林", title.title1.GetComponent<Text>().text + " " + title.title2.GetComponent<Text>().text);
			Assert.Equal(3, GameGlobal.level_creater.GetTotalWave()); // base_copy 1001: waves 100101..100103
			Assert.Equal(12, GameGlobal.level_creater.EnemyCount()); // wave 100101: 4 + 2 enemies on each side
			var hero = PlayerCreater.playerInstance;
			var enemy = GameGlobal.level_creater.GetEnemyList()[0].GetComponent<EnemyController>();

			// An attack facing away from the enemy does it no harm.
			(enemy.transform.position.x < hero.transform.position.x ? GameGlobal.playerUICtrl.rightButton : GameGlobal.playerUICtrl.leftButton).onClick.Invoke();
			enemy.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = hero });
			Assert.Equal(enemy.fullHP, enemy.currentHP);

			int kills = GameGlobal.killCount;
			float score = GameGlobal.coinScore;
			int coins = FightToTheWin();
			Assert.True(coins > 0);
			Assert.Equal(kills + 31, GameGlobal.killCount); // 12 + 12 + 7 enemies
			int got = (int)(score + coins * LevelDataInit.coin_value); // a coin is worth GoldOut / goldNum = 10
			Assert.Equal(got, (int)GameGlobal.coinScore);
			Assert.Equal(5, GameGlobal.play_star);
			EnginePlayer.RunFor(3f);
			var win = UnityEngine.Object.FindObjectOfType<PanelRelicBag>();

			// Leaving the win screen for the town sends the result.
			int scenes = EnginePlayer.Scenes.Count;
			win.ClickPause();
			UnityEngine.Object.FindObjectOfType<PauseUI>().ClickExit();
			Assert.True(SceneLoaded(scenes, "Scene_MainCopy"));
			Assert.Contains("api Copy.endFight {\"cid\":1001,\"starNum\":5,\"diamondCount\":0,\"click\":", game.Server.Log);
			Assert.Contains("\"killNum\":" + (kills + 31) + ",\"getGold\":" + got + ",\"getRelics\":\"\",\"openBoxNum\":", game.Server.Log);
			Assert.Equal(gold + got, DataPort.user.data.gold);
			Assert.Equal(1, DataPort.copy.GetSection(1001).isPass);
			Assert.Equal(1002, DataPort.copy.GetCopyAll()[1].copyID);
		}

		[Fact]
		public void TheWinScreenShowsTheStarsAndNextLevelReportsTheWinAndLoadsTheNextChapter()
		{
			StartBattle(0);
			FightToTheWin();
			var win = UnityEngine.Object.FindObjectOfType<PanelRelicBag>();
			Assert.Equal(2 + DataPort.relics.GetRelicsNum(1), Field<Star5Comp>(win, "star5Comp").value); // relics of chapter 1 owned, plus two
			Assert.Equal(1002, MainSelectCopy.COPY_ID); // the next chapter is the one to play now
			var next = Field<PlayBtn>(win, "playBtn");

			// Next, pressed while the result still slides in, does nothing.
			int asked = Lines(game.Server.Log, "api Copy.goFight1 ");
			next.ClickPlay();
			EnginePlayer.RunUntilRealTime(() => false, 0.5); // time for a request to arrive
			Assert.Equal(asked, Lines(game.Server.Log, "api Copy.goFight1 "));

			EnginePlayer.RunFor(2f);
			int scenes = EnginePlayer.Scenes.Count;
			next.ClickPlay();
			Assert.True(SceneLoaded(scenes, "Battle"));
			string log = game.Server.Log;
			Assert.Contains("api Copy.endFight {\"cid\":1001,\"starNum\":5,", log.Substring(log.LastIndexOf("api Copy.goFight1 {")));
			Assert.Equal(1, DataPort.copy.GetSection(1001).isPass);
		}

		[Fact]
		public void TheFirstFightsTutorialHoldsTheEnemiesUntilTheFirstTapAndLeavingTheSecondReportsTheStep()
		{
			int teachID = DataPort.user.data.teachID, stage = TeachManager.teachID;
			try
			{
				DataPort.user.data.teachID = TeachManager.DOINGID_FirstFight; // a player on the first tutorial fight
				StartBattle(0, true);
				var dialog = UnityEngine.Object.FindObjectOfType<TeachDialog>();
				EnginePlayer.RunFor(1f);
				Assert.StartsWith("远古魔龙", dialog.dialog.text);
				var enemies = GameGlobal.level_creater.GetEnemyList();
				Assert.All(enemies, e => Assert.True(e.GetComponent<AI_Base>().Pause_AI));
				while (dialog)
				{
					dialog.OnPointerDown(null); // each tap ends the line being typed, or shows the next
					EnginePlayer.Step();
				}
				var overlay = UnityEngine.Object.FindObjectOfType<UITeachBase>();
				Assert.True(overlay.mask);
				GameGlobal.playerUICtrl.leftButton.onClick.Invoke();
				EnginePlayer.Step();
				Assert.False(overlay.mask);
				Assert.All(enemies, e => Assert.False(e.GetComponent<AI_Base>().Pause_AI));

				// An orb picked up shows the skill tutorial (Teach2); casting its skill ends it (EndTeach2).
				var skill = SkillTests.PickUp(1);
				var skillTeach = GameObject.Find("ui_teach_skill(Clone)");
				Assert.True(skillTeach);
				skill.SkillFight();
				EnginePlayer.Step();
				Assert.False(skillTeach);

				// A step that is not the next one is ignored.
				int reported = Lines(game.Server.Log, "api Mission.nextMission ");
				TeachManager.teachID = 4; // the second fight's stage
				Assert.False(TeachManager.passMission(TeachManager.BtnOpenPet));

				// At the second fight's stage, leaving the fight completes the stage and tells the server.
				int scenes = EnginePlayer.Scenes.Count;
				GameGlobal.fui.ClickPause();
				UnityEngine.Object.FindObjectOfType<PauseUI>().ClickExit();
				Assert.Equal(5, TeachManager.teachID);
				Assert.True(SceneLoaded(scenes, "Scene_MainCopy"));
				Assert.True(EnginePlayer.RunUntilRealTime(() => DataPort.user.data.teachID == teachID + 1, 20));
				Assert.Equal(reported + 1, Lines(game.Server.Log, "api Mission.nextMission "));
			}
			finally
			{
				TeachManager.teachID = stage;
			}
		}
	}
}
