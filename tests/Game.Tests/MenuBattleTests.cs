using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game.Tests.Scene;

namespace Game.Tests
{
	// The battle jobs as the player starts them from the menu of Scene_MainCopy, and the keys and switches around them.
	[Collection("booted")]
	public class MenuBattleTests : BattleJob
	{
		public MenuBattleTests(BootedGame game) : base(game) { }

		[Fact]
		public void PickingAnOwnedLevelAndPressingPlayStartsTheFight()
		{
			UnlockChapters(6); // the newest chapter is past the fourth: its enemies come from the bundle enemys2
			var tab = FightTab();
			var play = tab.playBtn;
			int owned = DataPort.copy.GetCopyAll().Count, sent = Lines(game.Server.Log, "api Copy.goFight ");

			// Past the chapters owned, a locked one: the lock shows and pressing play sends nothing.
			for (int i = 0; i < 9 && !Field<Image>(play, "img_lock").gameObject.activeSelf; i++)
			{
				tab.onClickBtnR();
				EnginePlayer.RunFor(0.3f);
			}
			Assert.Equal(owned + 1, MainSelectCopy.SelectID);
			Assert.True(Field<Image>(play, "img_lock").gameObject.activeSelf);
			play.ClickPlay();
			EnginePlayer.RunFor(0.5f);
			Assert.Equal(sent, Lines(game.Server.Log, "api Copy.goFight "));

			tab.onClickBtnL();
			EnginePlayer.RunFor(0.3f);
			Assert.True(Field<Image>(play, "img_play").gameObject.activeSelf);
			int action = DataPort.user.data.action, cid = DataPort.copy.GetCopyAll()[owned - 1].copyID;
			int scenes = EnginePlayer.Scenes.Count;
			play.ClickPlay();
			Assert.True(SceneLoaded(scenes, "Battle"));
			Assert.Contains("api Copy.goFight {\"cid\":" + cid + ",", game.Server.Log);
			Assert.Equal(action - 1, DataPort.user.data.action);
			BattleScene();
			EnginePlayer.RunFor(1f);
			Assert.Equal(cid, LevelDataInit.levelID);
			Assert.True(GameGlobal.level_creater.EnemyCount() > 0);

			scenes = EnginePlayer.Scenes.Count; // leaving again, the fight is reported
			GameGlobal.fui.ClickPause();
			UnityEngine.Object.FindObjectOfType<PauseUI>().ClickExit();
			Assert.True(SceneLoaded(scenes, "Scene_MainCopy"));
		}

		[Fact]
		public void WithoutStaminaPlayOpensTheStaminaShopOnceThroughSystemOpenAndItCloses()
		{
			var tab = FightTab();
			var play = tab.playBtn;
			int action = DataPort.user.data.action, sent = Lines(game.Server.Log, "api Copy.goFight ");
			long actionDay = DataPort.user.data.actionDay, actionTime = DataPort.user.data.actionTime;
			try
			{
				DataPort.user.data.action = 0; // a player out of stamina, its next point not due, without the unlimited pass
				DataPort.user.data.actionTime = TimerGlobal.SEVER_TIME + 900;
				DataPort.user.data.actionDay = 0;
				EnginePlayer.RunFor(1.1f); // the button looks at the stamina every second
				Assert.True(Field<Image>(play, "img_hurt").gameObject.activeSelf);
				play.ClickPlay();
				play.ClickPlay();
				EnginePlayer.Step();
				var shop = Assert.Single(UnityEngine.Object.FindObjectsOfType<ControllerAction>());
				Assert.Same(shop.gameObject, SystemOpen.currOpen);
				Assert.Equal((int)SystemOpen.SystemType.BuyAction, SystemOpen.isOpenType);
				Assert.Equal("container", shop.transform.parent.name);
				Assert.Equal(sent, Lines(game.Server.Log, "api Copy.goFight "));
				shop.CloseUI();
				EnginePlayer.Step();
				Assert.Null(SystemOpen.currOpen);
				Assert.Equal(SystemOpen.TYPE_NORMAL, SystemOpen.isOpenType);
			}
			finally
			{
				DataPort.user.data.action = action;
				DataPort.user.data.actionDay = actionDay;
				DataPort.user.data.actionTime = actionTime;
			}
		}

		[Fact]
		public void EndlessRunsTheSectionsWavesAndItsSummaryReportsTheWavesReached()
		{
			UnlockChapters(6);
			var tab = FightTab();

			// With fewer than six chapters (here four) the button is greyed and only says why.
			var owned = DataPort.copy.GetCopyAll();
			var later = owned.GetRange(4, owned.Count - 4);
			owned.RemoveRange(4, owned.Count - 4);
			var grey = EndlessButton(tab);
			owned.AddRange(later);
			Assert.Equal("GreyMaterial", Field<GameObject>(grey, "btn").GetComponent<Image>().material.name);
			int asked = Lines(game.Server.Log, "api Copy.goFightEndLess ");
			grey.onClickCycle();
			Assert.Equal(Language.Get("BtnGoEndLess.1"), TipPanel.Instance.infoText.text);

			int best = DataPort.user.data.waveNum, scenes = EnginePlayer.Scenes.Count;
			long spar = DataPort.user.data.spar;
			EndlessButton(tab).onClickCycle();
			Assert.True(SceneLoaded(scenes, "Battle"));
			Assert.Equal(asked + 1, Lines(game.Server.Log, "api Copy.goFightEndLess "));
			Assert.Equal(GameMode.All, GameGlobal.mode);
			BattleScene();
			EnginePlayer.RunFor(1f);
			Assert.Equal(10001, LevelDataInit.levelID); // the first section
			Assert.Equal(12, GameGlobal.level_creater.EnemyCount()); // its first wave, 100101
			var hero = PlayerCreater.playerInstance;
			foreach (var e in GameGlobal.level_creater.GetEnemyList()) while (e) Hit(hero, e);
			EnginePlayer.RunFor(1f);
			Assert.Equal(2, GameGlobal.topWave);

			// An enemy stands at the tower until its time runs out: the run is over.
			GameGlobal.level_creater.GetEnemyList()[0].transform.position = Vector3.zero;
			Assert.True(EnginePlayer.RunUntil(() => UnityEngine.Object.FindObjectOfType<SummaryEndLess>() != null, 30));
			var summary = UnityEngine.Object.FindObjectOfType<SummaryEndLess>();
			Assert.Equal(Language.Get("SummaryEndLess.1", "2"), Field<Text>(summary, "txt_currWave").text);
			Assert.Equal("+" + Math.Max(0, 2 - best), Field<Text>(summary, "txt_Spar").text);

			scenes = EnginePlayer.Scenes.Count;
			summary.onClickBack();
			Assert.True(SceneLoaded(scenes, "Scene_MainCopy"));
			Assert.Contains("\"waveNum\":2,\"goOnEndLess\":0", game.Server.Log);
			Assert.Equal(Math.Max(best, 2), DataPort.user.data.waveNum);
			Assert.Equal(spar + Math.Max(0, 2 - best), DataPort.user.data.spar);
		}

		[Fact]
		public void TheBackKeyPausesAndLeavesTheFightAndInTownAsksOnceBeforeQuitting()
		{
			var global = Node<Global>(null, "Global"); // kept from the cover scene
			try
			{
				StartBattle(0);
				Input.PressKey(KeyCode.Escape);
				EnginePlayer.Step();
				var pause = UnityEngine.Object.FindObjectOfType<PauseUI>();
				Assert.Equal(0f, Time.timeScale);
				Assert.True(GameUtils.isPause);
				pause.ClickContinue();
				EnginePlayer.Step();
				Assert.Equal(1f, Time.timeScale);
				Assert.False(GameUtils.isPause);

				// Back twice: pause, then leave the fight; the lost fight is reported.
				int scenes = EnginePlayer.Scenes.Count;
				Input.PressKey(KeyCode.Escape);
				EnginePlayer.Step();
				Input.PressKey(KeyCode.Escape);
				Assert.True(SceneLoaded(scenes, "Scene_MainCopy"));
				string log = game.Server.Log;
				Assert.Contains("\"win\":false,", log.Substring(log.LastIndexOf("api Copy.endFight ")));

				// In town the back key asks first, once however often it is pressed.
				for (int i = 0; i < 2; i++)
				{
					Input.PressKey(KeyCode.Escape);
					EnginePlayer.Step();
				}
				var ask = Assert.Single(UnityEngine.Object.FindObjectsOfType<TipQuitPanel>());
				Assert.Equal(Language.Get("TipQuitPanel.2"), ask.content_txt.GetComponent<Text>().text);
				ask.Cancel();
				EnginePlayer.Step();
				Assert.Empty(UnityEngine.Object.FindObjectsOfType<TipQuitPanel>());
				Input.PressKey(KeyCode.Escape);
				EnginePlayer.Step();
				UnityEngine.Object.FindObjectOfType<TipQuitPanel>().Sure();
				Assert.True(EnginePlayer.QuitRequested);
			}
			finally
			{
				UnityEngine.Object.Destroy(global.gameObject);
				foreach (var ask in UnityEngine.Object.FindObjectsOfType<TipQuitPanel>()) ask.Cancel();
				VelvaRaSDK.Instance.initSDK(); // the next start signs the SDK in again
			}
		}

		[Fact]
		public void TheMusicAndSoundSwitchesSilenceTheGameUntilSwitchedBackOn()
		{
			var sound = SoundManage.single;
			var music = Field<AudioSource>(sound, "soundRource_BG");
			try
			{
				StartBattle(0);
				var bgm = GameGlobal.bgmCtrl.GetComponent<AudioSource>();
				Assert.True(bgm.isPlaying);
				Assert.Equal("bgm_1", bgm.clip.name); // chapter 1's music
				int scenes = EnginePlayer.Scenes.Count;
				GameGlobal.fui.ClickPause();
				UnityEngine.Object.FindObjectOfType<PauseUI>().ClickExit();
				Assert.True(SceneLoaded(scenes, "Scene_MainCopy"));

				var tab = FightTab();
				Assert.True(music.isPlaying);
				Assert.Equal(SoundManage.NAME_BG_OS1, sound.currName_BG);
				tab.firstBG.onClickSetting();
				EnginePlayer.Step();
				var setting = UnityEngine.Object.FindObjectOfType<Setting>();
				var musicSwitch = Field<ButtonOnOff>(setting, "btnSoundBG").GetComponent<Button>();
				var soundSwitch = Field<ButtonOnOff>(setting, "btnSoundEFF").GetComponent<Button>();
				musicSwitch.onClick.Invoke();
				soundSwitch.onClick.Invoke();
				Assert.False(music.isPlaying);
				Assert.Equal(0, PlayerPrefs.GetInt("_SWITCH_BG") + PlayerPrefs.GetInt("_SWITCH_EFF"));
				int sources = sound.GetComponents<AudioSource>().Length;
				sound.PlaySoundEF(SoundManage.NAME_EF_CLICK);
				Assert.Equal(sources, sound.GetComponents<AudioSource>().Length);

				// Music off: the tab asking for its tune again plays nothing; switched on, the tune comes back.
				tab.changeCloseProperty();
				Assert.False(music.isPlaying);
				musicSwitch.onClick.Invoke();
				soundSwitch.onClick.Invoke();
				Assert.True(music.isPlaying);
				Assert.Equal("bg_os1", music.clip.name);
				Assert.Equal(2, PlayerPrefs.GetInt("_SWITCH_BG") + PlayerPrefs.GetInt("_SWITCH_EFF"));
			}
			finally
			{
				SoundManage.SWITCH_BG = SoundManage.SWITCH_EFF = true;
			}
		}

		// The endless button of the fight tab (it counts the chapters owned when it starts).
		static BtnGoEndLess EndlessButton(MainSelectCopy tab)
		{
			var button = Node<BtnGoEndLess>(tab.gameObject, "btnEndLess");
			Set(button, "btn", Node(button.gameObject, "btn", typeof(Image), typeof(Animator)));
			EnginePlayer.Step();
			return button;
		}

		// The wins of the earlier chapters, reported as the game reports a won fight, until the player owns n chapters.
		internal static void UnlockChapters(int n)
		{
			while (DataPort.copy.GetCopyAll().Count < n)
			{
				bool answered = false;
				GameGlobal.mode = GameMode.Normal;
				GameGlobal.level_id = DataPort.copy.GetCopyAll().Last().copyID;
				GameGlobal.isSaveData = GameUtils.isGameWin = true;
				GameUtils.WinData(p => answered = true);
				Assert.True(EnginePlayer.RunUntilRealTime(() => answered, 20));
			}
		}
	}
}
