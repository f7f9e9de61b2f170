using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game.Tests.Scene;

namespace Game.Tests
{
	// The battle jobs as the player starts them from the menu of Scene_MainCopy.
	[Collection("booted")]
	public class MenuBattleTests
	{
		readonly BootedGame game;
		public MenuBattleTests(BootedGame game) { this.game = game; }

		[Fact]
		public void PickingAnOwnedLevelAndPressingPlayStartsTheFight()
		{
			var tab = FightTab();
			var play = tab.playBtn;
			int owned = DataPort.copy.GetCopyAll().Count, sent = Lines(game.Server.Log, "api Copy.goFight ");

			// A locked level: the lock shows and pressing play sends nothing.
			tab.onClickBtnR();
			EnginePlayer.RunFor(0.3f);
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
		}
	}
}
