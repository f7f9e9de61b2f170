// A stand-in of the game's servers (not the real ones): one player's state and the API handlers.
// Each reply carries the fields its client callback reads, serverTime, and the player-state objects
// that changed under the keys user, user_pet, user_equip, user_copy, user_relics, user_skill,
// user_itemBuy, user_achieve, user_gift, user_ads (one changed record as an object, several as an
// array; Main.test sends every collection as an array). A failure is {ok:0, err:"..."} plus the
// fields a callback reads unguarded. No purchase is ever granted: no payment is confirmed here.
using System;
using System.Collections.Generic;
using System.Linq;
using LitJson;

namespace GameServer
{
	/// <summary>
	/// Keeps the one player's state in memory as LitJson records and turns each request into a
	/// reply frame. Call holds a single lock over all state and remembers the last 64 replies whose
	/// sig starts with "t_" (other than "t_0"), so a repeated sig gets its stored bytes back
	/// without the handler running again. Handle answers World.* calls without touching the player.
	/// Any other call first refills stamina, then goes to helpers that charge costs through Pay,
	/// change records and report what changed. Achievements are recomputed from the kill, gold and
	/// dragon counters after fights, hero level-ups, shares and logins.
	/// </summary>
	public class Api
	{
		public const int Uid = 1;
		public const int MaxAction = 10, ActionStep = 900, AdViews = 8, AdCooldown = 300, AdRefill = 86400;
		static readonly int[] ChestGold = { 478, 998, 1582, 5190, 18161, 66190, 217114, 506432, 1107454 }; // EquipBox.goldArr
		const int ChestSpar = 150; // EquipBox: gem chest

		public int SocketPort, HttpPort;
		public string Version = string.Empty, Notice = string.Empty;
		public string LastOpenid = "0";
		readonly object gate = new object();
		readonly Random rnd = new Random();
		readonly HashSet<string> usedCodes = new HashSet<string>();
		readonly Dictionary<string, byte[]> recent = new Dictionary<string, byte[]>();
		readonly Queue<string> recentOrder = new Queue<string>();
		readonly string dsessionkey = Guid.NewGuid().ToString("N");
		JsonData user;
		List<JsonData> pets = new List<JsonData>(), equips = new List<JsonData>(), copies = new List<JsonData>(),
			relics = new List<JsonData>(), skills = new List<JsonData>(), itemBuys = new List<JsonData>(),
			achieves = new List<JsonData>(), gifts = new List<JsonData>(), ads = new List<JsonData>();
		int lastCid = 1001, kills, goldEarned;
		int now;

		public Api() { NewPlayer(); }

		public static int Now() { return (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds(); }

		void NewPlayer()
		{
			now = Now();
			user = Obj("uid", Uid, "name", "player" + Uid, "lv", 1, "exp", 0, "avatar", "1", "action", MaxAction,
				"actionTime", now, "timeLogin", now, "teachID", 0, "spar", 50, "gold", 1000, "isRelicsMsg", 0,
				"goldenNum", 0, "RMBTotal", 0, "totalCharge", 0, "shareNum", "0,0,0", "actionDay", 0,
				"killDragonNum", 0, "waveNum", 0, "shareCity", 0);
			pets.Add(Obj("id", 1, "uid", Uid, "p_id", 1001, "lv", 1, "equip", "0,0,0"));
			copies.Add(NewCopy(1001));
			foreach (Row s in Tables.Rows("base_skill")) if (s.Int("openLV") <= 1) NewSkill(s.Int("id"));
			foreach (int copy in Tables.Rows("base_relics").Select(r => r.Int("copy")).Distinct().OrderBy(c => c))
			{
				int slots = Math.Max(8, Tables.Rows("base_relics").Count(r => r.Int("copy") == copy));
				relics.Add(Obj("id", relics.Count + 1, "uid", Uid, "copy", copy, "relics", string.Join(",", Enumerable.Repeat("0", slots))));
			}
			ads.Add(Obj("id", 1, "uid", Uid, "goldTimer", now + AdRefill, "goldCurrTime", 0, "goldNum", AdViews,
				"actionTimer", now + AdRefill, "actionCurrTime", 0, "actionNum", AdViews));
			foreach (Row r in Tables.Rows("base_achieve").Where(r => r.Int("lv") == 1))
				achieves.Add(Obj("id", achieves.Count + 1, "uid", Uid, "aid", r.Int("id"), "type", r.Int("type"), "progress", 0, "status", 0));
		}

		JsonData NewCopy(int cid) { return Obj("id", copies.Count + 1, "uid", Uid, "copyID", cid, "starNum", 0, "share", "0,0,0", "isPass", 0, "isFirst", 0); }

		/// <summary>
		/// Handles one request and builds the reply frame under the state lock. SocketServer re-sends a
		/// timed-out call with the same args, so the same sig: that gets the first reply again, unapplied.
		/// </summary>
		public byte[] Call(string api, JsonData args, string sig)
		{
			lock (gate)
			{
				byte[] reply;
				if (recent.TryGetValue(sig, out reply)) return reply;
				JsonData r = Handle(api, args);
				r["serverTime"] = Now();
				reply = Protocol.Reply(r, sig);
				if (sig.StartsWith("t_") && sig != "t_0")
				{
					recent[sig] = reply;
					recentOrder.Enqueue(sig);
					if (recentOrder.Count > 64) recent.Remove(recentOrder.Dequeue());
				}
				return reply;
			}
		}

		JsonData Handle(string api, JsonData a)
		{
			now = Now();
			JsonData r = new JsonData();
			r.SetJsonType(JsonType.Object);
			if (api.StartsWith("World."))
			{
				switch (api)
				{
					case "World.version":
						r["version"] = Version;
						r["updateHost"] = HttpPort > 0 ? "http://127.0.0.1:" + HttpPort + "/" : string.Empty;
						return r;
					case "World.servers":
						if (a.ContainsKey("openid") && a["openid"] != null) LastOpenid = a["openid"].ToString();
						r["dsessionkey"] = dsessionkey;
						r["openid"] = LastOpenid;
						r["lastzone"] = "1";
						JsonData list = Arr();
						for (int i = 1; i <= 5; i++) list.Add(Obj("id", i, "name", "zone " + i, "ip", "localhost", "port", SocketPort, "status", 1));
						r["servers"] = list;
						return r;
					case "World.enterZone":
						r["uid"] = Uid;
						return r;
				}
				return Fail(r, "unknown api " + api);
			}
			Refill();
			r["user"] = user;
			switch (api)
			{
				case "Main.test": return Login(r);
				case "Main.socket_hold_link":
				case "ItemBuy.actionAddAuto":
				case "ADS.clickAds": r["ok"] = 1; return r;
				case "Mission.nextMission": Set(user, "teachID", I(user, "teachID") + 1); r["ok"] = 1; return r;
				case "Copy.goFight":
					if (Copy((int)L(a, "cid")) == null) return Fail(r, "chapter locked");
					return GoFight(r, (int)L(a, "cid"), 1);
				case "Copy.goFight1": // the next chapter, before the finished fight's Copy.endFight
					if (NextCopy(lastCid) == 0) { r["ok"] = 1; return r; }
					return GoFight(r, NextCopy(lastCid), 1);
				case "Copy.goFightEndLess":
					if (copies.Count < 6) return Fail(r, "endless needs 6 chapters");
					return GoFight(r, lastCid, 2);
				case "Copy.endFight": return EndFight(r, a, false);
				case "Copy.endFightEndLess": return EndFight(r, a, true);
				case "Pet.unLock": return PetUp(r, (int)L(a, "p_id"), true);
				case "Pet.upLVdata": return PetUp(r, (int)L(a, "p_id"), false);
				case "Skill.updata": return SkillUp(r, (int)L(a, "skillid"));
				case "ItemBuy.buy": return BuyItem(r, (int)L(a, "itemid"));
				case "Box.getEquipBox": return OpenBox(r, (int)L(a, "typeBox", 1));
				case "Box.addEquip": return AddEquip(r, (int)L(a, "iid"), S(a, "property"));
				case "Equip.putOn": return PutOn(r, new[] { (int)L(a, "uEid") });
				case "Equip.putOnSuit":
					Row suit = Tables.Find("base_equipSuit", "id", (int)L(a, "eSuitID"));
					if (suit == null) return Fail(r, "no such suit");
					List<int> ids = new List<int>();
					foreach (string e in suit.Str("eids").Split(','))
					{
						JsonData ue = equips.FirstOrDefault(x => I(x, "e_id").ToString() == e.Trim());
						if (ue == null) return Fail(r, "suit not complete");
						ids.Add(I(ue, "id"));
					}
					return PutOn(r, ids.ToArray());
				case "Equip.takeOff":
					JsonData hero = Pet(1001);
					string[] slots = S(hero, "equip").Split(',');
					for (int i = 0; i < slots.Length; i++) if (slots[i] == L(a, "uEid").ToString()) slots[i] = "0";
					Set(hero, "equip", string.Join(",", slots));
					r["ok"] = 1;
					r["user_pet"] = hero;
					return r;
				case "ItemBuy.buyGold": return BuyWithGems(r, (int)L(a, "id"), 2);
				case "ItemBuy.buyAction": return BuyWithGems(r, (int)L(a, "id"), 1);
				case "ItemBuy.getSpar":
					r["num"] = 0;
					return Fail(r, "no confirmed payment");
				case "ItemBuy.getCoinLeave":
					long away = L(a, "leaveTime");
					if (away < 60) { r["num"] = 0; return Fail(r, "too short"); }
					int coins = (int)(Math.Min(away, 86400) / 60) * 2 * copies.Count;
					Add("gold", coins);
					r["ok"] = 1;
					r["num"] = coins;
					return r;
				case "ADS.updata": return AdsUpdate(r, (int)L(a, "type"));
				case "ADS.subNum": return AdsWatched(r, (int)L(a, "id"), (int)L(a, "type"), (int)L(a, "isComplete", 1));
				case "Achieve.getAwards": return Award(r, (int)L(a, "id"));
				case "Relics.openRelics":
					HashSet<string> which = new HashSet<string>(S(a, "relicsStr").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries));
					List<JsonData> changed = new List<JsonData>();
					foreach (JsonData rel in relics)
					{
						if (which.Count > 0 && !which.Contains(I(rel, "id").ToString())) continue;
						string[] s = S(rel, "relics").Split(',');
						if (!s.Any(v => v != "0" && v != "1")) continue;
						Set(rel, "relics", string.Join(",", s.Select(v => v == "0" ? "0" : "1")));
						changed.Add(rel);
					}
					Set(user, "isRelicsMsg", 0);
					Put(r, "user_relics", changed);
					r["ok"] = 1;
					return r;
				case "Share.shareCompletePrize": return Share(r, (int)L(a, "index"), (int)L(a, "copyID", -1));
				case "Gift.getPrize":
					string key = S(a, "cdkey").Trim();
					Row code = Tables.Rows("gift_code").FirstOrDefault(c => c.Str("cdkey") == key);
					if (key.Length == 0) return Fail(r, "empty code");
					if (code == null) return Fail(r, "unknown code");
					if (!usedCodes.Add(key)) return Fail(r, "code already used");
					Grant(code.Str("prizes"));
					r["prizes"] = code.Str("prizes");
					r["ok"] = 1;
					return r;
			}
			return Fail(r, "unknown api " + api);
		}

		JsonData Login(JsonData r)
		{
			Set(user, "timeLogin", now);
			r["noticeIsShow"] = Notice.Length > 0 ? 1 : 0;
			r["noticeInfo"] = Notice;
			r["user_pet"] = ToArr(pets);
			r["user_equip"] = ToArr(equips);
			r["user_copy"] = ToArr(copies);
			r["user_relics"] = ToArr(relics);
			r["user_skill"] = ToArr(skills);
			r["user_itemBuy"] = ToArr(itemBuys);
			RefreshAchieve();
			r["user_achieve"] = ToArr(achieves);
			r["user_gift"] = ToArr(gifts);
			r["user_ads"] = ToArr(ads);
			return r;
		}

		// ---- stamina ("action"): actionTime is when the next point is due (TimerGlobal asks once it has passed)
		void Refill()
		{
			int act = I(user, "action"), due = I(user, "actionTime");
			if (act >= MaxAction || now < due) return;
			int steps = (now - due) / ActionStep + 1;
			Set(user, "action", Math.Min(MaxAction, act + steps));
			Set(user, "actionTime", I(user, "action") >= MaxAction ? now : due + steps * ActionStep);
		}

		bool SpendAction(int n)
		{
			if (I(user, "actionDay") > now) return true; // unlimited-stamina pass
			int act = I(user, "action");
			if (act < n) return false;
			if (act >= MaxAction && act - n < MaxAction) Set(user, "actionTime", now + ActionStep);
			Set(user, "action", act - n);
			return true;
		}

		// ---- fights
		int NextCopy(int cid)
		{
			List<int> ids = Tables.Rows("base_copy").Where(c => c.Int("EndLess") == 1).Select(c => c.Int("id")).Where(i => i > cid).OrderBy(i => i).ToList();
			return ids.Count > 0 ? ids[0] : 0;
		}

		JsonData GoFight(JsonData r, int cid, int cost)
		{
			if (!SpendAction(cost)) return Fail(r, "not enough stamina");
			lastCid = cid;
			r["ok"] = 1;
			return r;
		}

		JsonData EndFight(JsonData r, JsonData a, bool endless)
		{
			int cid = (int)L(a, "cid");
			bool win = a.ContainsKey("win") && a["win"] != null && (a["win"].IsBoolean ? (bool)a["win"] : L(a, "win") != 0);
			Add("gold", Math.Max(0, L(a, "getGold")));
			goldEarned += (int)Math.Max(0, L(a, "getGold"));
			Add("spar", Math.Max(0, L(a, "diamondCount")));
			kills += (int)Math.Max(0, L(a, "killNum"));
			List<JsonData> changedCopies = new List<JsonData>(), changedRelics = new List<JsonData>();
			foreach (string id in S(a, "getRelics").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
			{
				int rid;
				Row br = int.TryParse(id.Trim(), out rid) ? Tables.Find("base_relics", "id", rid) : null;
				JsonData ur = br == null ? null : relics.FirstOrDefault(x => I(x, "copy") == br.Int("copy"));
				if (ur == null) continue;
				string[] s = S(ur, "relics").Split(',');
				int slot = br.Int("relicsId");
				if (slot < 0 || slot >= s.Length || s[slot] != "0") continue;
				s[slot] = "2";
				Set(ur, "relics", string.Join(",", s));
				Set(user, "isRelicsMsg", 1);
				if (!changedRelics.Contains(ur)) changedRelics.Add(ur);
			}
			if (endless)
			{
				int wave = (int)L(a, "waveNum"), best = I(user, "waveNum");
				if (wave > best) { Add("spar", wave - best); Set(user, "waveNum", wave); }
				if (L(a, "goOnEndLess") == 1 && !SpendAction(2)) r["actionErr"] = 1;
			}
			else if (win)
			{
				JsonData uc = Copy(cid);
				if (uc != null)
				{
					Set(uc, "isPass", 1);
					Set(uc, "starNum", Math.Max(I(uc, "starNum"), (int)L(a, "starNum")));
					changedCopies.Add(uc);
					int next = NextCopy(cid);
					if (next != 0 && Copy(next) == null) { JsonData nc = NewCopy(next); copies.Add(nc); changedCopies.Add(nc); }
				}
				if (cid == 1009) Set(user, "killDragonNum", I(user, "killDragonNum") + 1);
			}
			Put(r, "user_copy", changedCopies);
			Put(r, "user_relics", changedRelics);
			Put(r, "user_achieve", RefreshAchieve());
			r["ok"] = 1;
			return r;
		}

		// ---- hero (1001), tower (1002, hero level 15, 1500 gold) and fairy (1003, hero level 3, 500 gold): Vo_PetBtn prices
		JsonData PetUp(JsonData r, int pid, bool unlock)
		{
			JsonData pet = Pet(pid);
			if (pet != null) r["user_pet"] = pet; // the hero callback reads user_pet.lv unguarded
			if (pid != 1001 && pid != 1002 && pid != 1003) return Fail(r, "no such pet");
			if (unlock && pet != null) return Fail(r, "already unlocked");
			if (unlock)
			{
				int need = pid == 1002 ? 15 : 3;
				if (I(Pet(1001), "lv") < need) return Fail(r, "hero level too low");
				long price = pid == 1002 ? 1500 : 500;
				if (!Pay(1, price)) return Fail(r, "not enough gold");
				pet = Obj("id", pets.Count + 1, "uid", Uid, "p_id", pid, "lv", 1, "equip", "0,0,0");
				pets.Add(pet);
				r["user_pet"] = pet;
				r["ok"] = 1;
				return r;
			}
			if (pet == null) return Fail(r, "pet locked");
			int lv = I(pet, "lv");
			if (lv >= 100) return Fail(r, "max level");
			bool main = pid == 1001;
			int num = (lv + 1) % 10 == 0 ? (main ? 300 : 150) : (main ? 100 : 50);
			if (!Pay(1, (long)(Math.Pow(1.159, Convert.ToDouble(lv - 1)) * num))) return Fail(r, "not enough gold");
			Set(pet, "lv", lv + 1);
			if (main)
			{
				List<JsonData> opened = new List<JsonData>();
				foreach (Row s in Tables.Rows("base_skill"))
					if (s.Int("openLV") <= lv + 1 && Skill(s.Int("id")) == null) { JsonData us = NewSkill(s.Int("id")); opened.Add(us); }
				Put(r, "user_skill", opened);
				Put(r, "user_achieve", RefreshAchieve());
			}
			r["ok"] = 1;
			return r;
		}

		JsonData NewSkill(int id)
		{
			JsonData us = Obj("id", skills.Count + 1, "uid", Uid, "skillid", id, "lv", 1);
			skills.Add(us);
			return us;
		}

		// ---- skills: price moneyLvUp * 1.2^(lv-1) in gold (moneyType 1) or gems (2), as Vo_SkillBar shows
		JsonData SkillUp(JsonData r, int id)
		{
			r["type"] = "fail";
			Row b = Tables.Find("base_skill", "id", id);
			if (b == null) return Fail(r, "no such skill");
			if (b.Int("openLV") > I(Pet(1001), "lv")) return Fail(r, "hero level too low");
			JsonData us = Skill(id);
			int lv = us == null ? 1 : Math.Min(I(us, "lv"), b.Int("maxLv"));
			if (lv >= b.Int("maxLv")) return Fail(r, "max level");
			if (!Pay(b.Int("moneyType"), (long)(b.Int("moneyLvUp") * Math.Pow(1.2, Convert.ToDouble(lv - 1)))))
				return Fail(r, b.Int("moneyType") == 2 ? "not enough gems" : "not enough gold");
			if (us == null) us = NewSkill(id);
			Set(us, "lv", lv + 1);
			r["user_skill"] = us;
			r["ok"] = 1;
			r["type"] = "upData";
			return r;
		}

		JsonData BuyItem(JsonData r, int id)
		{
			Row b = Tables.Find("base_itembuy", "id", id);
			if (b == null) return Fail(r, "no such item");
			if (b.Int("openLV") > I(Pet(1001), "lv")) return Fail(r, "hero level too low");
			if (itemBuys.Any(x => I(x, "itemid") == id)) return Fail(r, "already bought");
			if (!Pay(b.Int("moneyType"), b.Int("moneyLvUp"))) return Fail(r, b.Int("moneyType") == 2 ? "not enough gems" : "not enough gold");
			JsonData ui = Obj("id", itemBuys.Count + 1, "uid", Uid, "itemid", id);
			itemBuys.Add(ui);
			r["user_itemBuy"] = ui;
			r["ok"] = 1;
			return r;
		}

		// ---- equipment: chest prices as EquipBox shows them; the star cap follows EquipBox's star steps
		JsonData OpenBox(JsonData r, int typeBox)
		{
			int n = copies.Count;
			bool gold = typeBox == 1;
			if (!Pay(gold ? 1 : 2, gold ? ChestGold[Math.Max(0, Math.Min(n - 1, ChestGold.Length - 1))] : ChestSpar))
				return Fail(r, gold ? "not enough gold" : "not enough gems");
			int cap = !gold ? 5 : n <= 2 ? 1 : n <= 4 ? 2 : n == 5 ? 3 : n == 6 ? 4 : 5;
			List<Row> pool = Tables.Rows("base_equip").Where(e => e.Int("star") <= cap).ToList();
			if (pool.Count == 0) pool = Tables.Rows("base_equip");
			if (pool.Count == 0) return Fail(r, "no equipment table");
			Row b = pool[rnd.Next(pool.Count)];
			bool fresh = !equips.Any(e => I(e, "e_id") == b.Int("id"));
			if (fresh) r["user_equip"] = NewEquip(b, b.Str("property"));
			r["iid"] = b.Int("id");
			r["newEquip"] = fresh ? 1 : 0;
			r["ok"] = 1;
			return r;
		}

		JsonData NewEquip(Row b, string property)
		{
			JsonData ue = Obj("id", equips.Count + 1, "uid", Uid, "e_id", b.Int("id"), "e_lv", 1, "type", b.Int("type"), "star", b.Int("star"), "property", property);
			equips.Add(ue);
			return ue;
		}

		JsonData AddEquip(JsonData r, int iid, string property)
		{
			Row b = Tables.Find("base_equip", "id", iid);
			if (b == null) return Fail(r, "no such equipment");
			JsonData ue = equips.FirstOrDefault(e => I(e, "e_id") == iid);
			if (ue == null) ue = NewEquip(b, property.Length > 0 ? property : b.Str("property"));
			else if (property.Length > 0) Set(ue, "property", property);
			r["user_equip"] = ue;
			return PutOn(r, new[] { I(ue, "id") });
		}

		/// <summary>Puts user_equip rows on the hero: slot (type - 1) of user_pet.equip holds the user_equip id.</summary>
		JsonData PutOn(JsonData r, int[] ids)
		{
			JsonData hero = Pet(1001);
			string[] slots = S(hero, "equip").Split(',');
			foreach (int id in ids)
			{
				JsonData ue = equips.FirstOrDefault(e => I(e, "id") == id);
				int t = ue == null ? 0 : I(ue, "type");
				if (t < 1 || t > slots.Length) return Fail(r, "no such equipment");
				slots[t - 1] = id.ToString();
			}
			Set(hero, "equip", string.Join(",", slots));
			r["user_pet"] = hero;
			r["ok"] = 1;
			return r;
		}

		// ---- gold and stamina for gems (base_cost_get: cost in gems, get = amount; gold per chapter count)
		JsonData BuyWithGems(JsonData r, int id, int type)
		{
			r["num"] = 0;
			Row b = Tables.Find("base_cost_get", "id", id);
			if (b == null || b.Int("type") != type || b.Int("isVideo") != 0) return Fail(r, "not for sale");
			if (!Pay(2, b.Int("cost"))) return Fail(r, "not enough gems");
			int num = Amount(b);
			Add(type == 2 ? "gold" : "action", num);
			r["num"] = num;
			r["ok"] = 1;
			return r;
		}

		int Amount(Row b)
		{
			string[] get = b.Str("get").Split(',');
			int v;
			return int.TryParse(get[Math.Max(0, Math.Min(copies.Count - 1, get.Length - 1))].Trim(), out v) ? v : 0;
		}

		// ---- ads: 8 views a day, a cooldown between views; the 4th-from-last on are worth half (GetCoinsButton)
		JsonData AdsUpdate(JsonData r, int type)
		{
			JsonData ad = ads[0];
			string k = type == 0 ? "gold" : "action";
			if (I(ad, k + "Num") <= 0 && now >= I(ad, k + "Timer"))
			{
				Set(ad, k + "Num", AdViews);
				Set(ad, k + "Timer", now + AdRefill);
				Set(ad, k + "CurrTime", 0);
			}
			r["user_ads"] = ad;
			r["ok"] = 1;
			return r;
		}

		JsonData AdsWatched(JsonData r, int id, int type, int complete)
		{
			JsonData ad = ads[0];
			string k = type == 0 ? "gold" : "action";
			r["isComplete"] = complete;
			r["num"] = 0;
			r["user_ads"] = ad;
			Row b = Tables.Find("base_cost_get", "id", id);
			if (b == null || b.Int("isVideo") != 1) return Fail(r, "not an ad reward");
			int left = I(ad, k + "Num");
			if (left <= 0 || now < I(ad, k + "CurrTime")) return Fail(r, "no ad view left now");
			int num = Amount(b);
			if (type == 0 && left <= 3) num /= 2;
			if (complete == 0) num /= 2;
			Set(ad, k + "Num", left - 1);
			Set(ad, k + "CurrTime", now + AdCooldown);
			Add(type == 0 ? "gold" : "action", num);
			r["num"] = num;
			r["ok"] = 1;
			return r;
		}

		// ---- achievements: progress by type, as base_achieve names them (1 gold earned in fights, 2 dragons, 3 kills)
		int Progress(int type)
		{
			switch (type)
			{
				case 1: return goldEarned;
				case 2: return I(user, "killDragonNum");
				case 3: return kills;
			}
			return 0;
		}

		List<JsonData> RefreshAchieve()
		{
			List<JsonData> changed = new List<JsonData>();
			foreach (JsonData ua in achieves)
			{
				if (I(ua, "status") == 2) continue;
				Row b = Tables.Find("base_achieve", "id", I(ua, "aid"));
				if (b == null) continue;
				int p = Math.Min(Progress(I(ua, "type")), b.Int("goal")), st = p >= b.Int("goal") ? 1 : 0;
				if (p == I(ua, "progress") && st == I(ua, "status")) continue;
				Set(ua, "progress", p);
				Set(ua, "status", st);
				changed.Add(ua);
			}
			return changed;
		}

		JsonData Award(JsonData r, int id)
		{
			r["id"] = id;
			JsonData ua = achieves.FirstOrDefault(x => I(x, "id") == id);
			if (ua == null) return Fail(r, "no such achievement");
			if (I(ua, "status") != 1) return Fail(r, "not completed");
			Row b = Tables.Find("base_achieve", "id", I(ua, "aid"));
			Grant(b.Str("prizes"));
			Row next = Tables.Rows("base_achieve").FirstOrDefault(x => x.Int("type") == b.Int("type") && x.Int("lv") == b.Int("lv") + 1);
			if (next == null) Set(ua, "status", 2);
			else { Set(ua, "aid", next.Int("id")); Set(ua, "status", 0); Set(ua, "progress", -1); }
			RefreshAchieve();
			r["user_achieve"] = ua;
			r["ok"] = 1;
			return r;
		}

		// ---- sharing: 30 gems the first time, else 5 (SharePanel); once per platform
		JsonData Share(JsonData r, int index, int copyID)
		{
			r["num"] = 0;
			JsonData uc = copyID == -1 ? null : Copy(copyID);
			if (copyID != -1 && uc == null) return Fail(r, "chapter locked");
			string[] s = (uc == null ? S(user, "shareNum") : S(uc, "share")).Split(',');
			if (index < 0 || index >= s.Length) return Fail(r, "no such platform");
			if (s.Any(v => v != "0")) return Fail(r, "already shared");
			s[index] = "1";
			int num;
			if (uc == null)
			{
				num = I(user, "shareCity") == 0 ? 30 : 5;
				Set(user, "shareNum", string.Join(",", s));
				Set(user, "shareCity", I(user, "shareCity") + 1);
			}
			else
			{
				num = I(uc, "isFirst") == 0 ? 30 : 5;
				Set(uc, "share", string.Join(",", s));
				Set(uc, "isFirst", 1);
				r["user_copy"] = uc;
			}
			Add("spar", num);
			Put(r, "user_achieve", RefreshAchieve());
			r["num"] = num;
			r["ok"] = 1;
			return r;
		}

		// ---- helpers
		void Grant(string prizes)
		{
			foreach (string p in prizes.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
			{
				string[] kv = p.Split(':');
				int n;
				if (kv.Length == 2 && int.TryParse(kv[1].Trim(), out n) && (kv[0] == "gold" || kv[0] == "spar" || kv[0] == "action")) Add(kv[0].Trim(), n);
			}
		}

		bool Pay(int moneyType, long price)
		{
			string k = moneyType == 2 ? "spar" : "gold";
			if (L(user, k) < price) return false;
			Add(k, -price);
			return true;
		}

		void Add(string k, long n)
		{
			if (k == "action" && I(user, "action") < MaxAction && I(user, "action") + n >= MaxAction) Set(user, "actionTime", now);
			long v = L(user, k) + n;
			if (v >= int.MinValue && v <= int.MaxValue) user[k] = (int)v; else user[k] = v;
		}

		JsonData Pet(int pid) { return pets.FirstOrDefault(p => I(p, "p_id") == pid); }
		JsonData Copy(int cid) { return copies.FirstOrDefault(c => I(c, "copyID") == cid); }
		JsonData Skill(int id) { return skills.FirstOrDefault(s => I(s, "skillid") == id); }

		static JsonData Fail(JsonData r, string err) { r["ok"] = 0; r["err"] = err; return r; }

		static void Put(JsonData r, string key, List<JsonData> rows)
		{
			if (rows.Count == 1) r[key] = rows[0];
			else if (rows.Count > 1) r[key] = ToArr(rows);
		}

		static JsonData ToArr(List<JsonData> rows) { JsonData a = Arr(); foreach (JsonData x in rows) a.Add(x); return a; }
		static JsonData Arr() { JsonData a = new JsonData(); a.SetJsonType(JsonType.Array); return a; }

		static JsonData Obj(params object[] kv)
		{
			JsonData o = new JsonData();
			o.SetJsonType(JsonType.Object);
			for (int i = 0; i < kv.Length; i += 2)
			{
				object v = kv[i + 1];
				if (v is int) o[(string)kv[i]] = (int)v;
				else if (v is long) o[(string)kv[i]] = (long)v;
				else o[(string)kv[i]] = v == null ? null : v.ToString();
			}
			return o;
		}

		static void Set(JsonData o, string k, int v) { o[k] = v; }
		static void Set(JsonData o, string k, string v) { o[k] = v; }
		static int I(JsonData o, string k) { return (int)L(o, k); }

		/// <summary>A number from a request or record, whatever JSON type it came as (int, long, double, bool, string).</summary>
		public static long L(JsonData o, string k, long def = 0)
		{
			if (o == null || !o.IsObject || !o.ContainsKey(k) || o[k] == null) return def;
			JsonData v = o[k];
			if (v.IsBoolean) return (bool)v ? 1 : 0;
			long n;
			double d;
			string s = v.ToString();
			if (long.TryParse(s, out n)) return n;
			return double.TryParse(s, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out d) ? (long)d : def;
		}

		static string S(JsonData o, string k)
		{
			return o == null || !o.IsObject || !o.ContainsKey(k) || o[k] == null ? string.Empty : o[k].ToString();
		}
	}
}
