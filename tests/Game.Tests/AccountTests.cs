/*
 * Drives the booted game's account and social flows by calling its panels' own click handlers,
 * then checks the results in the player data, in PlayerPrefs and in game.Server's request log.
 * Each test builds only the GameObjects the panel under test reads and records them in made. The
 * constructor and Dispose both step the engine, so whatever one test leaves behind is destroyed
 * before the next one builds its objects. Asynchronous work is awaited with Until, which steps the
 * engine until a condition holds or the limit of 15 runs out. Server calls are checked by counting
 * log lines with a given prefix before and after an action.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using cn.sharesdk.unity3d;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

namespace Game.Tests
{
	// Account and social jobs on the booted game: guest account, share, settings and gift
	// codes, e-mail binding, notification texts.
	[Collection("booted")]
	public class AccountTests : IDisposable
	{
		readonly BootedGame game;
		/// <summary>
		/// Every object a test creates through Make; Dispose destroys these along with the panels
		/// the game opened by itself.
		/// </summary>
		readonly List<GameObject> made = new List<GameObject>();

		public AccountTests(BootedGame game)
		{
			this.game = game;
			EnginePlayer.Step(); // what earlier tests destroyed goes first: the panels look the canvas up by name
			Make("CanvasUI2");
		}

		public void Dispose()
		{
			// Tips, settings, mail-binding and prize panels spawned by the game are not in made,
			// so they are found by type. The truthiness check skips objects that are already
			// destroyed, such as a binding panel that closed itself.
			foreach (GameObject go in made.Concat(new[] { typeof(TipPanel), typeof(Setting), typeof(PanelBinDingMail), typeof(PanelGetPrize) }
				.SelectMany(t => Object.FindObjectsOfType(t)).Select(c => ((Component)c).gameObject)))
				if (go) Object.Destroy(go);
			// Destruction takes effect on a step, so this step finishes the cleanup before the
			// fixture is reused.
			EnginePlayer.Step();
		}

		GameObject Make(string name) { var go = new GameObject(name); made.Add(go); return go; }
		static bool Until(Func<bool> done) { return EnginePlayer.RunUntilRealTime(done, 15); }
		/// <summary>
		/// Counts the log lines that start with the prefix. Tests read it before and after an
		/// action, so the difference is the number of requests that action made.
		/// </summary>
		int Asked(string line) { return game.Server.Log.Split('\n').Count(l => l.StartsWith(line)); }
		/// <summary>
		/// Searches inactive children too. First throws if no Text has that name, which fails the
		/// test at that point.
		/// </summary>
		static string Txt(Component root, string name) { return root.GetComponentsInChildren<Text>(true).First(t => t.name == name).text; }
		static T Shown<T>() where T : Object { return Object.FindObjectOfType<T>(); }
		static PanelGetPrize[] Prizes(string title) { return Object.FindObjectsOfType<PanelGetPrize>().Where(p => Txt(p, "title") == title).ToArray(); }
		static bool Tipped(string text) { return Object.FindObjectsOfType<TipPanel>().Any(t => t.infoText.text == text); }

		// The town's FirstBG, left inactive: the buttons used here touch none of its scene wiring.
		FirstBG Town()
		{
			GameObject go = Make("FirstBG");
			go.SetActive(false);
			return go.AddComponent<FirstBG>();
		}

		// The cover scene's login panel, with the objects its fields name.
		LoginPanel Cover()
		{
			GameObject go = Make("CanvasLogin");
			LoginPanel panel = go.AddComponent<LoginPanel>();
			// Each public GameObject field of LoginPanel gets a child of the same name with a
			// Text. Fields ending in Login or Register also get an InputField, so the panel can
			// read and fill the typed name and password.
			foreach (var f in typeof(LoginPanel).GetFields().Where(f => f.FieldType == typeof(GameObject)))
			{
				GameObject child = new GameObject(f.Name);
				child.transform.SetParent(go.transform);
				child.AddComponent<Text>();
				if (f.Name.EndsWith("Login") || f.Name.EndsWith("Register")) child.AddComponent<InputField>();
				f.SetValue(panel, child);
			}
			panel.loginToggle = go.AddComponent<Toggle>();
			panel.registerToggle = new GameObject("registerToggle").AddComponent<Toggle>();
			panel.registerToggle.transform.SetParent(go.transform);
			// One step lets the panel start with all its fields wired before the test clicks
			// anything.
			EnginePlayer.Step();
			return panel;
		}

		[Fact]
		public void GuestAccountSignsInAndEntersTheZone()
		{
			LoginPanel login = Cover();
			int scenes = EnginePlayer.Scenes.Count, verified = Asked("http SDK.login");
			string openid = UserVO.openid;
			login.onClickRegister1();
			// The guest button fills the login fields itself; those values are then compared with
			// what it saved to PlayerPrefs.
			string guest = login.userNameLogin.GetComponent<InputField>().text, pass = login.passwordLogin.GetComponent<InputField>().text;
			Assert.StartsWith("guest", guest);
			Assert.Equal(guest, PlayerPrefs.GetString("userNameLogin"));
			Assert.Equal(pass, PlayerPrefs.GetString("passwordLogin"));
			// A successful sign-in loads a scene, so a rising scene count is the sign that the
			// guest got in.
			Assert.True(Until(() => EnginePlayer.Scenes.Count > scenes), "the guest did not reach the town");
			Assert.Equal("Scene_MainCopy", EnginePlayer.CurrentScene);
			Assert.NotEqual(openid, UserVO.openid);
			// Exactly one more SDK.login request, made for the new guest account.
			Assert.True(Until(() => Asked("http SDK.login") == verified + 1));

			// A wrong password: the account service refuses it, the tip says so and nothing signs in.
			login = Cover();
			string session = UserVO.sessionkey;
			// Only the password is changed, made one character longer than the right one.
			login.passwordLogin.GetComponent<InputField>().text = pass + "x";
			login.onClickLogin();
			Assert.True(Until(() => Tipped("Wrong password.")), "no tip for a wrong password");
			Assert.Equal(verified + 1, Asked("http SDK.login"));
			Assert.Equal(session, UserVO.sessionkey);
		}

		[Fact]
		public void ShareGivesGemsOnlyWhenTheServiceReportsSuccess()
		{
			GameObject service = Make("ShareSDK");
			service.AddComponent<ShareSDK>();
			service.AddComponent<InitShareSDK>().edge = Make("shareEdge");
			// The step lets both share components start before the panel is opened and the handler
			// is called.
			EnginePlayer.Step();
			// The town's share button opens the panel as FirstBG.GetTexture does.
			GameObject shareCanvas = Object.Instantiate(Resources.Load<GameObject>("prefab/ShareCompCanvas"));
			made.Add(shareCanvas);
			SharePanel panel = shareCanvas.transform.Find("ShareComp").GetComponent<SharePanel>();
			panel.CopyID = -1;
			long spar = DataPort.user.data.spar;
			int asked = Asked("api Share.shareCompletePrize");
			// The reward is 30 when shareCity is 0 and 5 otherwise. The same figure must appear on
			// the label and later be added to spar, e.g. 100 becomes 130.
			string reward = DataPort.user.data.shareCity == 0 ? "30" : "5";
			Assert.Equal(reward, Txt(panel, "getSpar"));

			// The share stand-in reports failure: a tip, no reward asked for.
			panel.onClickShare2();
			Assert.True(Until(() => Tipped("Share failed")), "no tip for a failed share");
			Assert.Equal(asked, Asked("api Share.shareCompletePrize"));
			Assert.Equal(spar, DataPort.user.data.spar);

			// A share the service reports done, through the game's handler as the SDK calls it.
			InitShareSDK.ssdk.shareHandler(2, ResponseState.Success, PlatformType.Twitter, new Hashtable());
			Assert.True(Until(() => shareCanvas.GetComponentInChildren<PanelGetPrize>()), "no reward shown");
			Assert.Equal(reward, Txt(shareCanvas.GetComponentInChildren<PanelGetPrize>(), "normalText"));
			// int.Parse turns the expected label text back into the amount credited.
			Assert.Equal(spar + int.Parse(reward), DataPort.user.data.spar);
			Assert.True(Until(() => Asked("api Share.shareCompletePrize") == asked + 1));
			Assert.Equal("1", DataPort.user.data.shareNum[1]);
		}

		[Fact]
		public void SettingsSwitchSoundAndRedeemAGiftCode()
		{
			Town().onClickSetting();
			Setting setting = Shown<Setting>();
			EnginePlayer.Step();
			// The shown id is the uid offset by 50000, e.g. uid 7 shows "50007".
			Assert.Equal((50000 + DataPort.user.data.uid).ToString(), Txt(setting, "uid"));
			Button music = setting.transform.Find("soundBG").GetComponent<Button>();
			bool on = SoundManage.SWITCH_BG;
			music.onClick.Invoke();
			Assert.Equal(!on, SoundManage.SWITCH_BG);
			// Pressed a second time to restore the switch for later tests.
			music.onClick.Invoke();

			// An unknown code gives nothing; the good one after it gives its three prizes in one pop-up.
			long gold = DataPort.user.data.gold, spar = DataPort.user.data.spar;
			int action = DataPort.user.data.action, asked = Asked("api Gift.getPrize");
			InputField code = setting.GetComponentInChildren<InputField>();
			code.text = "NO-SUCH-CODE";
			// The unknown code is sent too: the count below expects two Gift.getPrize requests,
			// one per click.
			setting.onClickGetCodeItem();
			code.text = "WELCOME";
			setting.onClickGetCodeItem();
			Assert.True(Until(() => Prizes(Language.Get("Setting.4")).Length > 0), "no prize shown");
			// Exactly one pop-up, so the unknown code showed no prize panel of its own.
			Assert.Single(Prizes(Language.Get("Setting.4")));
			Assert.Equal(gold + 1000, DataPort.user.data.gold);
			Assert.Equal(spar + 50, DataPort.user.data.spar);
			Assert.Equal(action + 5, DataPort.user.data.action);
			Assert.True(Until(() => Asked("api Gift.getPrize") == asked + 2));
		}

		[Fact]
		public void RegisteredAccountBindsAnEmail()
		{
			// Registered on the cover's login panel, which remembers the account.
			LoginPanel login = Cover();
			// A fresh eight-character hex suffix each run, so every run registers a name it has
			// not used before.
			string name = "mail" + Guid.NewGuid().ToString("N").Substring(0, 8);
			login.userNameRegister.GetComponent<InputField>().text = name;
			login.passwordRegister.GetComponent<InputField>().text = "secret";
			login.registerToggle.isOn = true;
			login.onClickRegister();
			Assert.True(Until(() => PlayerPrefs.GetString("userNameLogin") == name), "the account was not registered");

			// The town's ranking button opens the mail-binding panel for the remembered account.
			Town().onClickRanking();
			PanelBinDingMail panel = Shown<PanelBinDingMail>();
			EnginePlayer.Step();
			Assert.Equal(name, Txt(panel, "name"));
			// The password is never shown; the label holds six asterisks.
			Assert.Equal("******", Txt(panel, "password"));
			InputField email = panel.GetComponentInChildren<InputField>();

			// A bad address is refused before anything is sent.
			int asked = Asked("http User.boundEmail");
			email.text = "a@b";
			panel.onClickBanDing();
			// Checked without waiting because the refusal is immediate. The later check for asked
			// + 1 shows that the bad address sent no request.
			Assert.True(Tipped(Language.Get("PanelBinDingMail.5")));

			email.text = "player@mail.test";
			panel.onClickBanDing();
			Assert.True(Until(() => Tipped(Language.Get("PanelBinDingMail.6"))), "the binding was not confirmed");
			Assert.True(Until(() => Asked("http User.boundEmail") == asked + 1));
			// The panel destroys itself once the binding succeeds, and a destroyed object tests as
			// false.
			Assert.False(panel);
		}

		[Fact]
		public void NotificationTextsComeFromTheLanguageTableAndTheSwitchTurnsThemOff()
		{
			Assert.Equal(Language.Get("PushMessage.1"), PushMessage.messageInfoAction);
			// Range(2, 9) yields PushMessage.2 through PushMessage.10, nine texts in order.
			Assert.Equal(Enumerable.Range(2, 9).Select(i => Language.Get("PushMessage." + i)), PushMessage.messageInfoThreeDay);
			// None of the ten notification texts may be empty.
			Assert.DoesNotContain(string.Empty, PushMessage.messageInfoThreeDay.Append(PushMessage.messageInfoAction));

			Town().onClickSetting();
			Button notice = Shown<Setting>().transform.Find("notice").GetComponent<Button>();
			EnginePlayer.Step();
			bool on = Setting.SWITCH_NOTICE;
			notice.onClick.Invoke();
			// The switch is saved at once: 0 after turning an enabled switch off, 1 after turning
			// it on.
			Assert.Equal(on ? 0 : 1, PlayerPrefs.GetInt("_SWITCH_NOTICE"));
			// Pressed again so the setting is left as it was.
			notice.onClick.Invoke();
			Assert.Equal(on, Setting.SWITCH_NOTICE);
		}
	}
}
