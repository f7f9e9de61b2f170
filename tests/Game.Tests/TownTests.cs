using System;
using System.Linq;
using System.Reflection;
using LitJson;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game.Tests.Scene;

namespace Game.Tests
{
	// The town of the booted game (Scene_MainCopy): the objects the town scripts find by name, built as
	// the unwritten scene holds them (CanvasUI2 with its container and top bar, the camera, Ads_Google);
	// the panels come from Assets/Resources. Each test reads the shared player state before it acts.
	public abstract class TownScene : IDisposable
	{
		protected readonly BootedGame game;
		protected readonly GameObject canvas;
		protected readonly ContronllerTopBar topBar;
		readonly GameObject camera, ads;
		readonly int teachID = TeachManager.teachID, playerTeachID = DataPort.user.data.teachID, errors;
		readonly bool lost = MainSelectCopy.isLose;

		protected TownScene(BootedGame game)
		{
			this.game = game;
			camera = new GameObject("Main Camera", typeof(Camera)) { tag = "MainCamera" };
			if (!AdsGoogle.single) ads = new GameObject("Ads_Google").AddComponent<AdsGoogle>().gameObject;
			canvas = new GameObject("CanvasUI2");
			Node("container", canvas.transform);
			topBar = Node("topBar", canvas.transform).AddComponent<ContronllerTopBar>();
			topBar.txtGold = Make<Text>("gold", topBar.transform);
			topBar.txtGems = Make<Text>("gems", topBar.transform);
			topBar.txtAction = Make<Text>("action", topBar.transform);
			topBar.txtActionNum = Make<Text>("actionNum", topBar.transform);
			topBar.goldTip = Node("goldTip", topBar.transform);
			EnginePlayer.RunFor(0.5f);
			errors = EnginePlayer.Exceptions.Count;
		}

		public virtual void Dispose()
		{
			foreach (var o in new[] { canvas, camera, ads }) if (o) UnityEngine.Object.Destroy(o);
			foreach (var tip in UnityEngine.Object.FindObjectsOfType<TipPanel>()) UnityEngine.Object.Destroy(tip.gameObject);
			TeachManager.teachID = teachID;
			Player.teachID = playerTeachID;
			MainSelectCopy.isLose = lost;
			EnginePlayer.Step();
			// Errors of the scripts while the test ran; OnDestroy of a torn-down panel may find its children gone.
			var thrown = EnginePlayer.Exceptions.Skip(errors).Where(e => !e.StackTrace.Contains(".OnDestroy()")).ToList();
			Assert.True(thrown.Count == 0, string.Join("\n", thrown));
		}

		// The town screen as the scene holds it: FirstBG with its menu tabs, the hero, tower and fairy cards and
		// the offline-gold offer, for a player past the tutorial. FirstBG opens the hero panel when it wakes.
		protected FirstBG Town()
		{
			Player.teachID = TeachManager.teachComplete + 1;
			MainSelectCopy.isLose = false;
			var root = Node("ui", canvas.transform);
			root.SetActive(false);
			var bg = Make<FirstBG>("FirstBG", root.transform);
			var menu = Node("menu", root.transform);
			var btns = Node("btns", menu.transform).transform;
			var tabs = new[] { "btn_city", "btn_hero", "btn_fight", "btn_skill", "btn_bag" }.Select(n => Node(n, btns)).ToArray();
			foreach (var tab in tabs) { Node("enabled", tab.transform); Node("disabled", tab.transform); }
			var buttons = Node("buttonPanel", root.transform);
			foreach (var n in new[] { "rankingList", "score", "setting", "lock" }) Node(n, buttons.transform);
			buttons.AddComponent<ButtonPanel>();
			var leave = Node("coinLeave", root.transform);
			Set(leave.AddComponent<GetCoinLeave>(), "partS", Node("partS", leave.transform), "partM", Node("partM", leave.transform), "partB", Node("partB", leave.transform));
			Func<string, GameObject> faded = n => { var g = Node(n, root.transform); g.AddComponent<CanvasGroup>(); g.AddComponent<Image>(); return g; };
			Set(bg, "starItem", faded("starItem"), "endLessComp", faded("endLess"), "panel1", faded("panel1"), "bg2", faded("bg2"),
				"topMenu", Node("topMenu", root.transform), "YWCJ", Node("YWCJ", root.transform), "ui2Move", Node("ui2Move", root.transform),
				"enabledBar", Node("enabledBar", root.transform), "getCoinLeave", leave.GetComponent<GetCoinLeave>(), "btnArr", tabs, "menuBtnComp", menu,
				"hero", Card(0, root), "tower", Card(1, root), "pet", Card(2, root), "buttonPanel", buttons.transform,
				"barTongYongA_txt", Make<Text>("barA", root.transform).gameObject, "barTongYongB_txt", Make<Text>("barB", root.transform).gameObject);
			root.SetActive(true);
			EnginePlayer.RunFor(0.3f);
			return bg;
		}

		// The equipment screen of the town: the gold and gem chests and the hero's three slots.
		protected static EquipBox Equipment(FirstBG town)
		{
			var root = Node("equipBox", town.transform.parent);
			root.SetActive(false);
			Func<string, Chest> chest = n =>
			{
				var c = Node(n, root.transform);
				Node("GameObject", c.transform);
				var buy = Make<Button>("buy", c.transform);
				Node("btn_Enabled", buy.transform);
				return Set(c.AddComponent<Chest>(), "txt_lock", Make<Text>("lock", c.transform), "img_goldBox", Make<Image>("goldBox", c.transform), "btn_buy", buy,
					"img_sparBox", Make<Image>("sparBox", c.transform), "img_goldBtn", Make<Image>("goldBtn", c.transform), "img_sparBtn", Make<Image>("sparBtn", c.transform),
					"txt_nomey", Make<Text>("money", c.transform));
			};
			Func<string, GameObject> slot = n =>
			{
				var s = Node(n, root.transform);
				s.AddComponent<Button>();
				Stars(s.transform);
				var ico = Node("loadIco", s.transform).transform;
				Make<Image>("ICO_LOAD", ico).gameObject.AddComponent<ICO_LOAD>();
				Make<Image>("ICO_LOAD_JY", ico).gameObject.AddComponent<ICO_LOAD>();
				return s;
			};
			var box = Set(root.AddComponent<EquipBox>(), "chest1", chest("chest1"), "chest2", chest("chest2"), "equip1", slot("equip1"), "equip2", slot("equip2"), "equip3", slot("equip3"));
			root.SetActive(true);
			EnginePlayer.Step();
			return box;
		}

		static Star5Comp Stars(Transform parent)
		{
			var comp = Node("Star5Comp", parent);
			var stars = Enumerable.Range(0, 5).Select(i =>
			{
				var s = Node("star" + i, comp.transform);
				var one = s.AddComponent<OneStar>();
				foreach (var k in new[] { "starNormal", "starW1", "starW2", "starG1", "starG2" }) Set(one, k, Node(k, s.transform));
				return one;
			}).ToArray();
			return Set(comp.AddComponent<Star5Comp>(), "starArr", stars);
		}

		// A card of the town: 0 the hero, 1 the tower, 2 the fairy (sleeping until unlocked).
		static HeroObj Card(int type, GameObject root)
		{
			var card = Node("card" + type, root.transform);
			card.AddComponent<Button>();
			if (type == 2)
			{
				Node("petSleep", card.transform).AddComponent<Image>();
				Make<Image>("petWakeUp", Make<Animator>("petWakeUpComp", card.transform).transform);
				Node("petNormal", card.transform);
			}
			return Set(card.AddComponent<HeroObj>(), "Type", type, "txt_lv", Make<Text>("lv", card.transform), "txt_atk", Make<Text>("atk", card.transform),
				"txtComp", Node("txt", card.transform), "paticles", Make<ParticleSystem>("fx", card.transform).gameObject, "anim", Make<Animator>("anim", card.transform));
		}

		protected static GameObject Node(string name, Transform parent = null)
		{
			var go = new GameObject(name);
			if (parent) go.transform.SetParent(parent, false);
			return go;
		}

		protected static T Make<T>(string name, Transform parent = null) where T : Component
		{
			return Node(name, parent).AddComponent<T>();
		}

		// Sets the serialized fields a scene object has in the unwritten scene: name, value, name, value...
		protected static T Set<T>(T target, params object[] fields)
		{
			for (int i = 0; i < fields.Length; i += 2)
				typeof(T).GetField((string)fields[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, fields[i + 1]);
			return target;
		}

		// How many requests of this API the server stand-in has answered so far.
		protected int Calls(string api)
		{
			return game.Server.Log.Split('\n').Count(l => l.StartsWith("api " + api + " ") || l == "http " + api);
		}

		protected static void Wait(Func<bool> condition, string what)
		{
			Assert.True(EnginePlayer.RunUntilRealTime(condition, 10), what);
		}

		// Sends an API as the game does and waits for its reply (the reply's player state is in DataPort then).
		protected static JsonData Api(string api, JsonData args)
		{
			JsonData reply = null;
			SocketController.api(api, args, r => reply = r);
			Wait(() => reply != null, api + " answered");
			return reply;
		}

		protected static User Player { get { return DataPort.user.data; } }

		protected static JsonData Json(params object[] kv)
		{
			var j = new JsonData();
			for (int i = 0; i < kv.Length; i += 2) j[(string)kv[i]] = kv[i + 1] is int ? new JsonData((int)kv[i + 1]) : new JsonData(kv[i + 1].ToString());
			return j;
		}

		// What a fight reports when it ends (GameUtils.WinData): the gold, gems, kills and relics picked up.
		protected static void Fight(long gold = 0, long gems = 0, long kills = 0, string relics = "")
		{
			Api("Copy.endFight", Json("cid", 1001, "starNum", 0, "diamondCount", (int)gems, "click", 0, "killNum", (int)kills, "getGold", (int)gold,
				"getRelics", relics, "openBoxNum", 0, "win", 0, "playtime", 60));
		}

		protected static void EnsureGold(long gold) { if (Player.gold < gold) Fight(gold: gold - Player.gold); }

		protected static void EnsureGems(long gems) { if (Player.spar < gems) Fight(gems: gems - Player.spar); }

		// Spends gems on gold (20 a bag) until fewer than the given number are left.
		protected static void SpendGemsBelow(long gems) { while (Player.spar >= gems) Api("ItemBuy.buyGold", Json("id", 6)); }

		// Raises the hero as its level-up button does, until it has the given level.
		protected static void HeroAtLeast(int lv)
		{
			while (DataPort.pet.GetRoleLv() < lv)
			{
				EnsureGold(1000);
				Api("Pet.upLVdata", Json("p_id", 1001));
			}
		}

		// The player's action must send nothing to the server.
		protected void NoCall(string api, Action act)
		{
			int before = Calls(api);
			act();
			EnginePlayer.RunFor(0.5f);
			System.Threading.Thread.Sleep(300);
			Assert.Equal(before, Calls(api));
		}

		protected static T[] Rows<T>() where T : Component { return SystemOpen.currOpen.GetComponentsInChildren<T>(); }

		// The player presses a tab of the town menu: 0 city, 1 hero, 2 fight, 3 skills, 4 bag.
		protected static void Tab(FirstBG town, int i)
		{
			Field<GameObject[]>(town, "btnArr")[i].GetComponent<Button>().onClick.Invoke();
			EnginePlayer.RunFor(0.5f);
		}

		protected static T Shown<T>() where T : Component
		{
			return UnityEngine.Object.FindObjectsOfType<T>().FirstOrDefault(c => c.gameObject.activeInHierarchy);
		}

		protected static T Open<T>(SystemOpen.SystemType type) where T : Component
		{
			SystemOpen.SelectType(type, GameObject.Find("CanvasUI2").transform.Find("container").gameObject);
			EnginePlayer.Step();
			return SystemOpen.currOpen.GetComponent<T>();
		}

		protected static PanelGetPrize Prize { get { return UnityEngine.Object.FindObjectOfType<PanelGetPrize>(); } }

		protected static string PrizeText { get { return Prize.transform.Find("normal/normalText").GetComponent<Text>().text; } }
	}

	[Collection("booted")]
	public class TownTests : TownScene
	{
		public TownTests(BootedGame game) : base(game) { }

		// The global timer made at login keeps the link alive every 100 server seconds and asks for
		// stamina once a refill step is due, taking the server's count.
		[Fact]
		public void TimerKeepsTheLinkAliveAndAsksForDueStamina()
		{
			Assert.NotNull(TimerGlobal.single);
			int holds = Calls("Main.socket_hold_link");
			EnginePlayer.RunFor(101);
			Wait(() => Calls("Main.socket_hold_link") > holds, "keep-alive sent");

			int asks = Calls("ItemBuy.actionAddAuto");
			Player.action = 9;
			long due = Player.actionTime = TimerGlobal.SEVER_TIME - 1;
			Wait(() => Calls("ItemBuy.actionAddAuto") > asks && Player.actionTime != due, "refill asked and merged");
		}

		[Fact]
		public void TimerAsksNoStaminaWhenFull()
		{
			int action = Player.action;
			long time = Player.actionTime;
			Player.action = 10;
			Player.actionTime = TimerGlobal.SEVER_TIME - 5000;
			NoCall("ItemBuy.actionAddAuto", () => EnginePlayer.RunFor(3));
			Player.action = action;
			Player.actionTime = time;
		}

		// Entering the town shows the player's money and stamina, the cards' levels and the hero panel;
		// the menu tabs switch panels and a card opens its info panel.
		[Fact]
		public void TownShowsThePlayerAndItsMenuOpensThePanels()
		{
			FirstBG town = Town();
			Assert.Equal(Func.NumAddUint(Player.gold), topBar.txtGold.text);
			Assert.Equal(Func.NumAddUint(Player.spar), topBar.txtGems.text);
			Assert.Equal(Func.NumAddUint(Player.action), topBar.txtActionNum.text);
			Assert.Equal("Lv." + DataPort.pet.GetRoleLv(), Field<Text>(town.Hero, "txt_lv").text);
			Assert.NotNull(town.PanelProterty.GetComponent<PanelPro>());

			Tab(town, 3);
			Assert.NotNull(town.PanelProterty.GetComponent<PanelSkill>());
			Assert.False(Shown<PanelPro>());

			town.Hero.OnClickHero();
			EnginePlayer.Step();
			Assert.Equal("Lv." + DataPort.pet.GetRoleLv(), PropertyRoleController.single.txtTop[0].text);
		}

		[Fact]
		public void LockedTowerCardTellsTheLevelItNeeds()
		{
			Assert.True(DataPort.pet.GetRoleLv() < BtnHeroTowerLv.openTower && DataPort.pet.GetUserPetBuyPID(1002) == null);
			FirstBG town = Town();
			town.Tower.OnClickHero();
			Assert.Equal(Language.Get("HeroObj.2", BtnHeroTowerLv.openTower + ""), TipPanel.Instance.infoText.text);
			Assert.False(Shown<PropertyTowerController>());
		}

		// The hero's level-up button of the hero panel pays the price it shows and raises the hero.
		[Fact]
		public void HeroLevelUpPaysItsPriceAndRaisesTheHero()
		{
			FirstBG town = Town();
			var button = town.PanelProterty.transform.Find("Scroll/Move/MiddleBarSprite/Button001").GetComponent<BtnHeroTowerLv>();
			long price = Field<Vo_PetBtn>(button, "vo").needMoney;
			Assert.Equal(Func.NumAddUint(price), Field<Text>(button, "txt_money").text);
			EnsureGold(price);
			int lv = DataPort.pet.GetRoleLv();
			long gold = Player.gold;
			button.onClickBtn();
			Wait(() => DataPort.pet.GetRoleLv() == lv + 1, "hero raised");
			Assert.Equal(gold - price, Player.gold);
			Assert.Equal("Lv." + (lv + 1), Field<Text>(town.Hero, "txt_lv").text);
			Assert.Equal(Func.NumAddUint(Field<Vo_PetBtn>(button, "vo").needMoney), Field<Text>(button, "txt_money").text);
		}

		[Fact]
		public void TowerCannotBeUnlockedBelowItsHeroLevel()
		{
			Assert.True(DataPort.pet.GetRoleLv() < BtnHeroTowerLv.openTower);
			FirstBG town = Town();
			var tower = town.PanelProterty.transform.Find("Scroll/Move/MiddleBarSprite/Button001 (1)").GetComponent<BtnHeroTowerLv>();
			Assert.Equal(Language.Get("Chest.1", BtnHeroTowerLv.openTower + ""), Field<Text>(tower, "txt_Lock").text);
			NoCall("Pet.unLock", tower.onClickBtn);
		}

		// The skills tab lists the skills; upgrading an open one pays its price and raises it.
		[Fact]
		public void SkillUpgradePaysItsPriceAndRaisesTheSkill()
		{
			HeroAtLeast(2);
			FirstBG town = Town();
			Tab(town, 3);
			ITEM_BAR row = SkillSprite.single.skillBarList.Select(b => b.GetComponent<ITEM_BAR>()).First(b => b.vo.id == 101);
			int lv = row.vo.lv;
			long price = row.vo.moneyLvUp;
			EnsureGold(price);
			long gold = Player.gold;
			row.OnClickLvUp();
			Wait(() => DataPort.skill.GetUserSkillBuySkillID(101).lv == lv + 1, "skill raised");
			Assert.Equal(gold - price, Player.gold);
			Assert.Equal("Lv." + (lv + 1), Field<Text>(row, "txt_lv").text);
		}

		[Fact]
		public void LockedBattleItemIsNotBought()
		{
			FirstBG town = Town();
			ITEM_BUY_BAR item = town.PanelProterty.GetComponentsInChildren<ITEM_BUY_BAR>().First(b => b.vo.id == 103);
			Assert.True(item.vo.openLV > DataPort.pet.GetRoleLv());
			NoCall("ItemBuy.buy", item.OnClickBuy);
		}

		// The gold chest costs the price it shows and rolls an item, which the player puts on; the
		// slot and the bag then show it worn.
		[Fact]
		public void GoldChestRollsAnItemThatThePlayerPutsOn()
		{
			HeroAtLeast(5);
			EquipBox box = Equipment(Town());
			Chest chest = Field<Chest>(box, "chest1");
			EnsureGold(chest.VO.needMoney);
			long gold = Player.gold;
			box.onClickBox(chest);
			PanelGetEquip panel = Shown<PanelGetEquip>();
			Assert.Equal(Func.NumAddUint(chest.VO.needMoney), Field<Text>(panel, "txt_money").text);
			EnginePlayer.Step();
			panel.onClickBuyEnter();
			var vo = Field<PanelGetEquip_VO>(panel, "vo");
			Wait(() => vo.voBaseEquip != null, "chest opened");
			Assert.Equal(gold - chest.VO.needMoney, Player.gold);
			EnginePlayer.RunFor(2.5f);
			panel.onClickEnter();
			panel.OnClickPutOn();
			User_equip item = DataPort.equip.GetAllUserEquip().First(e => e.e_id == vo.voBaseEquip.id);
			Wait(() => DataPort.pet.GetUserPetBuyPID(1001).equip[item.type - 1] == item.id + "", "item worn");
			Assert.NotEmpty(DataPort.equip.getEquipProperty(item.id)); // the stats of its base equip
			Image slot = Field<GameObject>(box, "equip" + item.type).transform.Find("loadIco/ICO_LOAD").GetComponent<Image>();
			Assert.Equal(vo.voBaseEquip.urlPic, slot.sprite.name);

			PanelEquipBag.ShowPanel(item.type);
			EnginePlayer.Step();
			var cell = Shown<PanelEquipBag>().GetComponentsInChildren<CellEquipSingle>().First(c => Field<User_equip>(c, "baseData").id == item.id);
			Assert.True(Field<GameObject>(cell, "tip_comp").activeSelf);
		}

		[Fact]
		public void GemChestWithoutEnoughGemsOpensTheGemShop()
		{
			HeroAtLeast(5);
			EquipBox box = Equipment(Town());
			Chest chest = Field<Chest>(box, "chest2");
			SpendGemsBelow(chest.VO.needMoney);
			NoCall("Box.getEquipBox", () => box.onClickBox(chest));
			Assert.Equal((int)SystemOpen.SystemType.BuyGems, SystemOpen.isOpenType);
			Assert.False(Shown<PanelGetEquip>());
		}

		// Back in town after two hours away, the offline-gold offer pays the gold the server grants.
		[Fact]
		public void OfflineGoldIsPaidAfterTwoHoursAway()
		{
			TimerGlobal.COINLEAVE_TIME = TimerGlobal.SEVER_TIME - 7300;
			TimerGlobal.LeaveTimeRun = 0;
			GetCoinLeave offer = Field<GetCoinLeave>(Town(), "getCoinLeave");
			Assert.True(Field<GameObject>(offer, "partM").activeInHierarchy);
			long gold = Player.gold;
			offer.ClickGetCoin();
			Wait(() => Prize, "prize shown");
			Assert.True(Player.gold > gold);
			Assert.Equal(Func.NumAddUint(Player.gold - gold), PrizeText);
			Assert.False(offer.gameObject.activeSelf);
			Assert.Equal(0, TimerGlobal.COINLEAVE_TIME);
		}

		[Fact]
		public void NoOfflineGoldAfterAShortAbsence()
		{
			long left = TimerGlobal.COINLEAVE_TIME;
			TimerGlobal.COINLEAVE_TIME = TimerGlobal.SEVER_TIME - 30;
			TimerGlobal.LeaveTimeRun = 0;
			Assert.False(Field<GetCoinLeave>(Town(), "getCoinLeave").gameObject.activeSelf);
			TimerGlobal.COINLEAVE_TIME = left;
		}
	}
}
