using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game.Tests.Scene;

namespace Game.Tests
{
	// The town's shops (gold, stamina, ads, gems), achievements and relics, opened as the top bar and the
	// menu open them.
	[Collection("booted")]
	public class TownShopTests : TownScene
	{
		public TownShopTests(BootedGame game) : base(game) { }

		// The gold shop of the top bar trades gems for the gold its row shows.
		[Fact]
		public void GoldShopTradesGemsForGold()
		{
			EnsureGems(20);
			topBar.OnBuyGold(null);
			EnginePlayer.Step();
			GoldCell row = Rows<GoldCell>().First(c => c.baseCostGet.id == 6);
			long gold = Player.gold, gems = Player.spar;
			row.buyGold();
			Wait(() => Prize, "prize shown");
			Assert.Equal(gems - row.baseCostGet.cost, Player.spar);
			Assert.Equal(Func.NumAddUint(Player.gold - gold), PrizeText);
			Assert.Contains(PrizeText + Language.Get("gold"), row.timeCD.text);
			Assert.Equal(Func.NumAddUint(Player.gold), topBar.txtGold.text);
			Prize.onClickYes();
			EnginePlayer.Step();
			Assert.False(Prize);
		}

		[Fact]
		public void GoldShopWithoutEnoughGemsOpensTheGemShop()
		{
			SpendGemsBelow(100);
			topBar.OnBuyGold(null);
			EnginePlayer.Step();
			NoCall("ItemBuy.buyGold", Rows<GoldCell>().First(c => c.baseCostGet.cost == 100).buyGold);
			Assert.Equal((int)SystemOpen.SystemType.BuyGems, SystemOpen.isOpenType);
		}

		// The stamina shop of the top bar trades gems for stamina.
		[Fact]
		public void StaminaShopTradesGemsForStamina()
		{
			EnsureGems(20);
			topBar.OnBuyAction(null);
			EnginePlayer.Step();
			ActionCell row = Rows<ActionCell>().First(c => c.baseCostGet.id == 2);
			int action = Player.action;
			long gems = Player.spar;
			row.buyAction();
			Wait(() => Prize, "prize shown");
			Assert.Equal(action + int.Parse(row.baseCostGet.get), Player.action);
			Assert.Equal(gems - row.baseCostGet.cost, Player.spar);
			Assert.Equal(row.baseCostGet.get, PrizeText);
			Assert.Equal(Func.NumAddUint(Player.action), topBar.txtActionNum.text);
		}

		[Fact]
		public void StaminaShopWithoutEnoughGemsOpensTheGemShop()
		{
			SpendGemsBelow(50);
			topBar.OnBuyAction(null);
			EnginePlayer.Step();
			NoCall("ItemBuy.buyAction", Rows<ActionCell>().First(c => c.baseCostGet.cost == 50).buyAction);
			Assert.Equal((int)SystemOpen.SystemType.BuyGems, SystemOpen.isOpenType);
		}

		// The stamina shop's video row gives stamina for a watched ad; then it counts down its cooldown
		// and cannot be pressed.
		[Fact]
		public void WatchedAdGivesStaminaThenCoolsDown()
		{
			topBar.OnBuyAction(null);
			EnginePlayer.RunFor(1.5f);
			ActionCell row = Rows<ActionCell>().First(c => c.baseCostGet.isVideo == 1);
			Assert.True(row.btnVideo.interactable);
			int action = Player.action;
			row.btnVideo.onClick.Invoke();
			Wait(() => Prize, "prize shown");
			Assert.Equal(action + int.Parse(row.baseCostGet.get), Player.action);
			Assert.Equal(row.baseCostGet.get, PrizeText);

			EnginePlayer.RunFor(1.5f);
			Assert.False(row.btnVideo.interactable);
			Assert.Matches(@"^0[45]:\d\d$", row.timeCD.text);
		}

		// A gem pack goes to the store with an order from the server; the store never confirms a
		// payment here, so the player gets its refusal and no gems.
		[Fact]
		public void GemPackPurchaseStaysUnpaid()
		{
			topBar.OnBuyGems(null);
			EnginePlayer.Step();
			GemsCell pack = Rows<GemsCell>().First(c => c.baseCharge.picid == "spar1");
			Assert.Equal("¥" + pack.baseCharge.price, pack.txtBtnBuyValue.text);
			long gems = Player.spar;
			int orders = Calls("Charge.genOrder"), claims = Calls("ItemBuy.getSpar");
			pack.getSpar();
			Wait(() => Shown<TipPanel>() && Calls("Charge.genOrder") > orders, "store answered");
			Assert.Contains("not paid", Shown<TipPanel>().infoText.text);
			Assert.Equal(gems, Player.spar);
			Assert.Equal(claims, Calls("ItemBuy.getSpar"));
		}

		[Fact]
		public void FirstPurchaseOfferStaysUnpaid()
		{
			PanelBuyEquip.ShowPanel(2);
			PanelBuyEquip offer = Shown<PanelBuyEquip>();
			Base_charge pack = Singleton.Instance.DBH.SelectFirstDB<Base_charge>("base_charge", "id=2", "");
			Assert.Equal(pack.name, Field<Text>(offer, "txt_nameEquip").text);
			Assert.Equal(pack.price + "", Field<Text>(offer, "txt_money").text);
			int equips = DataPort.equip.GetAllUserEquip().Count, claims = Calls("ItemBuy.getSpar");
			offer.OnClickBuy();
			Wait(() => Shown<TipPanel>(), "store answered");
			Assert.Equal(equips, DataPort.equip.GetAllUserEquip().Count);
			Assert.Equal(claims, Calls("ItemBuy.getSpar"));
		}

		// A finished achievement pays its gems from the achievements panel and moves on to its next level.
		[Fact]
		public void FinishedAchievementPaysItsGemsAndMovesOn()
		{
			User_achieve kills = Enumerable.Range(0, 99).Select(DataPort.achieve.GetUserAchieveIndex).First(a => a != null && a.type == 3);
			Base_achieve goal = Singleton.Instance.DBH.GetBaseData<Base_achieve>(kills.aid);
			if (kills.status == 0) Fight(kills: goal.goal - kills.progress);
			var panel = Open<ControllerAchieve>(SystemOpen.SystemType.Achieve);
			AchieveCell cell = panel.GetComponentsInChildren<AchieveCell>().First(c => c.UserAchieve.id == kills.id);
			Assert.Equal(kills.progress + "/" + goal.goal, cell.txtCompelet.text);
			long gems = Player.spar;
			cell.clickGetPrize();
			Wait(() => Player.spar == gems + int.Parse(goal.prizes.Split(':')[1]), "gems paid");
			Base_achieve next = Singleton.Instance.DBH.GetBaseData<Base_achieve>(cell.UserAchieve.aid);
			Assert.Equal(goal.lv + 1, next.lv);
			Assert.Equal(next.name.Replace("#", next.goal + ""), cell.txtTitleName.text);
			Assert.Equal(Func.NumAddUint(Player.spar), panel.sparText.text);
		}

		[Fact]
		public void UnfinishedAchievementPaysNothing()
		{
			var panel = Open<ControllerAchieve>(SystemOpen.SystemType.Achieve);
			AchieveCell cell = panel.GetComponentsInChildren<AchieveCell>().First(c => c.UserAchieve.status == 0);
			Assert.True(cell.offObj.activeSelf);
			NoCall("Achieve.getAwards", cell.clickGetPrize);
		}

		// A relic found in a fight shows as new in the relics panel; closing the panel tells the server,
		// after which it is plainly owned and a second close has nothing to tell.
		[Fact]
		public void NewRelicShowsAndIsReportedOnClose()
		{
			Base_relics relic = Singleton.Instance.DBH.SelectDB<Base_relics>("base_relics", "copy = 1")
				.First(r => DataPort.relics.GetUserRelicsCopy(1).relics[r.relicsId] == "0");
			Fight(relics: relic.id + "");
			Assert.True(Player.isRelicsMsg);
			Assert.True(DataPort.relics.checkRelicsHave(relic.id)); // owned while still flagged new, so a fight's pickup is no new find
			var panel = Open<ControllerRelicsN>(SystemOpen.SystemType.Relics);
			RelicsCell cell = panel.GetComponentsInChildren<RelicsCell>(true).First(c => c.BaseRelicse.id == relic.id);
			Assert.True(cell.imageNew.gameObject.activeSelf);
			Assert.Equal(DataPort.relics.getRelicsAllNum() + "/" + 8 * DataPort.relics.GetUserRelics().Count, panel.textNum.text);
			int opens = Calls("Relics.openRelics");
			panel.closeUI();
			Wait(() => Calls("Relics.openRelics") > opens && DataPort.relics.GetUserRelicsCopy(1).relics[relic.relicsId] == "1", "relic reported");
			Assert.False(Player.isRelicsMsg);

			NoCall("Relics.openRelics", () => { EnginePlayer.Step(); Open<ControllerRelicsN>(SystemOpen.SystemType.Relics).closeUI(); });
		}
	}
}
