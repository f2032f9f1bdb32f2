// Stand-in host: builds the scenes that the game's Unity scenes would hold, and taps, touches and shows them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xft;

public static class Scenes {
	/// <summary>
	/// Maps each tap name to the widget whose visibility decides whether it can be tapped, and to
	/// the action run on tap. Registering a name again replaces the earlier entry.
	/// </summary>
	public static readonly Dictionary<string, (GameObject Widget, Action Handler)> Buttons = new Dictionary<string, (GameObject, Action)>();
	/// <summary>
	/// BuildBoot makes one effect object per name under the effect cache; Screen lists those
	/// currently playing.
	/// </summary>
	public static readonly string[] Effects = { "cat_run", "item_pickup", "ui_heal_flare", "finish_fireworks", "dust", "heal", "revival", "ripple", "water_splash", "speed_up", "fire_ball" };
	/// <summary>
	/// Steering directions: tap commands check these names first, and they are also the child names
	/// of each input controller's pad boxes.
	/// </summary>
	public static readonly string[] Pads = { "up", "down", "left", "right" };
	public static GUIManager GUI;
	/// <summary>
	/// Panels that limit taps to their own subtree while active. CanTap takes the first active one,
	/// so the dialog, listed first, wins over the others.
	/// </summary>
	static GameObject[] mModal;

	#region helpers
	/// <summary>
	/// The child takes its parent's layer, so everything under the UI root starts on layer 5.
	/// Activation is set only after parenting.
	/// </summary>
	public static GameObject Make(string name, Transform parent, bool active = true) {
		var go = new GameObject(name);
		if (parent != null) {
			go.transform.parent = parent;
			go.layer = parent.gameObject.layer;
		}
		go.SetActive(active);
		return go;
	}

	public static T Add<T>(GameObject go) where T : Component, new() {
		return go.AddComponent<T>();
	}

	static T Make<T>(string name, Transform parent, bool active = true) where T : Component, new() {
		return Add<T>(Make(name, parent, active));
	}

	static UILabel Label(string name, Transform p, string text = "") {
		var l = Make<UILabel>(name, p);
		l.text = text;
		return l;
	}

	static UISprite Sprite(string name, Transform p, string sprite = null) {
		var s = Make<UISprite>(name, p);
		s.spriteName = sprite;
		return s;
	}

	/// <summary>
	/// The tap key and the object name can differ: the three cat units register as Cat1..Cat3 but
	/// each of their objects is named "Btn".
	/// </summary>
	static GameObject Button(string name, Transform p, Action a, string obj = null) {
		var go = Make(obj ?? name, p);
		Buttons[name] = (go, a);
		return go;
	}

	static NGGems Gems(Transform p) {
		var g = Make<NGGems>("Gems", p);
		Sprite("Icon", g.transform, "gem");
		g.Count = Label("Count", g.transform);
		return g;
	}

	/// <summary>
	/// In a nonzero group a tap always sets the toggle on; in group 0 it flips. For example, the
	/// Sound toggle (group 0) goes from on to off, while a tap on TT (group 1) can only turn it on.
	/// </summary>
	static UIToggle Toggle(string name, Transform p, int group, Action onChange) {
		var t = Make<UIToggle>(name, p);
		t.group = group;
		t.onChange.Add(onChange);
		Buttons[name] = (t.gameObject, () => t.value = group != 0 || !t.value);
		return t;
	}

	/// <summary>
	/// Position is local to the parent and the collider size is in local units. The trigger flag
	/// decides between trigger and collision contacts in Touch.
	/// </summary>
	static GameObject Box(string name, Transform p, float x, float y, float z, bool trigger, float sx = 1, float sy = 1, float sz = 1) {
		var go = Make(name, p);
		go.transform.localPosition = new Vector3(x, y, z);
		var c = Add<BoxCollider>(go);
		c.isTrigger = trigger;
		c.size = new Vector3(sx, sy, sz);
		return go;
	}

	/// <summary>
	/// Gives one material per slot, named after the object plus its index, for example "Switch0"
	/// and "Switch1".
	/// </summary>
	static GameObject Mesh(GameObject go, int materials) {
		var m = new Material[materials];
		for (int i = 0; i < materials; i++) m[i] = new Material(go.name + i);
		Add<MeshRenderer>(go).sharedMaterials = m;
		return go;
	}

	/// <summary>
	/// Depth-first search that checks t itself before its children. It returns the first match in
	/// that order, or null when there is none.
	/// </summary>
	static Transform Find(Transform t, string name) {
		if (t.name == name) return t;
		foreach (Transform c in t) {
			var f = Find(c, name);
			if (f != null) return f;
		}
		return null;
	}
	#endregion

	#region boot scene
	public static void BuildBoot() {
		// Clearing first means a rebuild keeps no entries that point to objects from an earlier
		// build.
		Buttons.Clear();
		var gm = Make("GameManager", null);
		Add<GameConfig>(gm);
		Add<FriendCode>(gm);
		// The entity database sits on the same object and is handed to GameDatabase.
		Add<GameDatabase>(gm).mEntDB = Add<EntityDatabase>(gm);
		var cache = Make<NGEffectCache>("Effects", gm.transform);
		foreach (var n in Effects) Make<XffectComponent>(n, cache.transform);
		Add<GameManager>(gm).EffectCache = cache;

		// The fireball is built once and registered with Resources under "fireball", so game code
		// can load it by that name.
		var fb = Make("fireball", null);
		Add<Rigidbody>(fb);
		Add<SphereCollider>(fb).isTrigger = true;
		Add<FireBall>(fb).Effect = Make<XffectComponent>("Fx", fb.transform);
		Resources.Register("fireball", fb);

		var ui = Make("UI Root", null);
		// Layer 5 is set on the root so that every UI child made through Make inherits it.
		ui.layer = 5;
		var r = ui.transform;
		var g = GUI = Add<GUIManager>(ui);
		var cam = Make<Camera>("Camera", r);
		// The UI camera sees layers 5 and 16. The level camera in BuildLevel culls exactly these
		// two layers.
		cam.cullingMask = 1 << 5 | 1 << 16;
		cam.transform.localPosition = new Vector3(0, 0, -1);
		g.AnchorRightBottom = Make("AnchorRightBottom", r).transform;
		g.AnchorRightBottom.localPosition = new Vector3(1.6f, -0.9f, 0);
		g.DebugInfo = Label("Debug", r);
		g.TransactionBkg = Make("TransactionBkg", r, false);

		// The menu, game UI and overlays must exist first, because the config panel below is wired
		// into both MenuUI and GameUI and the modal list reads their panels.
		BuildMenu(g, r);
		BuildGameUI(g, r);
		BuildOverlays(g, r);
		var mu = g.MenuUI;
		// A single config panel serves both the menu and the game UI.
		var cf = mu.GUIConfig = g.GameUI.ConfigPanel = Make<NGConfig>("Config", r, false);
		var t = cf.transform;
		// Both controller-type toggles are in group 1, so tapping either one can only turn it on.
		cf.TT = Toggle("TT", t, 1, cf.OnControllerTypeChanged);
		cf.TS = Toggle("TS", t, 1, cf.OnControllerTypeChanged);
		cf.SoundToggle = Toggle("Sound", t, 0, cf.OnSoundToggle);
		Button("ConfigClose", t, cf.OnClose);
		Button("ConfigMenu", t, cf.OnMenu);
		Button("ConfigRetry", t, cf.OnRetry);
		g.GUIDlg.transform.parent = r;
		// Order matters, because CanTap uses the first active entry: with the dialog open over the
		// store, only the dialog's buttons can be tapped.
		mModal = new[] { g.GUIDlg.gameObject, cf.gameObject, mu.GUIStore.gameObject, mu.GUIFreeGems.gameObject, mu.GUILevelSelector.gameObject };
		// Three gem counters are listed: the menu's, the free-gems panel's and the dialog's.
		g.Gems = new[] { mu.Gems, mu.GUIFreeGems.Gems, g.GUIDlg.MyGems };
	}

	static void BuildMenu(GUIManager g, Transform r) {
		var mu = g.MenuUI = Make<NGMenuUI>("MenuUI", r, false);
		var m = mu.transform;
		mu.Gems = Gems(m);
		Button("BuyGems", mu.Gems.transform, mu.Gems.OnBuyGems);

		var cs = mu.GUICatSelector = Make<NGCatSelector>("CatSelector", m);
		var c = cs.transform;
		// Stats are indexed by cat id minus 1. PlayerEntity multiplies drag by D, torque by F and
		// force by S; for cat 2 (index 1) that gives drag 1×0.4, torque 20×0.8 = 16 and force
		// 10×0.6 = 6.
		cs.S = new[] { 0.8f, 0.6f, 1f };
		cs.F = new[] { 0.6f, 0.8f, 0.5f };
		cs.D = new[] { 0.5f, 0.4f, 0.6f };
		cs.CatName = Make<NGCatName>("CatName", c);
		cs.CatName.Name = Label("Name", cs.CatName.transform);
		var units = new NGCatSelectorUnit[3];
		for (int i = 0; i < 3; i++) {
			var u = units[i] = Make<NGCatSelectorUnit>("Cat" + (i + 1), c);
			u.Bkg = Sprite("Bkg", u.transform);
			// The frame's sprite name carries the unit's name, for example "chosen:Cat2", so the
			// screen text shows which unit's frame is visible.
			u.Frame = Sprite("Frame", u.transform, "chosen:" + u.name);
			// All three units share one handler. Tap sets UICamera.currentTouch.current to the
			// tapped "Btn" object before running it, which is how the handler can tell the units
			// apart.
			Button(u.name, u.transform, cs.OnSelectCat, "Btn");
		}
		cs.Cat1 = units[0];
		cs.Cat2 = units[1];
		cs.Cat3 = units[2];
		// Each stat bar is tappable under its own name (S, F, D) and opens the attribute info.
		UIProgressBar Stat(string n) {
			var b = Make<UIProgressBar>(n, c);
			Buttons[n] = (b.gameObject, cs.OnClickAttrInfo);
			return b;
		}
		cs.Speed = Stat("S");
		cs.Friction = Stat("F");
		cs.Drag = Stat("D");
		cs.PlayButton = Button("Play", c, mu.OnPlay);
		cs.CatPrize = Label("Prize", c, "12 gems").gameObject;
		cs.CatBuyButton = Button("BuyCat", c, mu.OnBuyCat);

		var mc = cs.MenuCat = Make<NGMenuCat>("MenuCat", r, false);
		mc.Cat1 = Make<Animator>("Cat1", mc.transform);
		mc.Cat2 = Make<Animator>("Cat2", mc.transform);
		mc.Cat3 = Make<Animator>("Cat3", mc.transform);
		mc.BeginPos = Make("BeginPos", mc.transform).transform;
		mc.EndPos = Make("EndPos", mc.transform).transform;
		mc.EndPos.localPosition = new Vector3(1, 0, 0);
		mc.IdleAnims = new[] { "B_wash", "B_lick", "B_yawn" };

		var sl = mu.GUISelectedLevel = Make<NGSelectedLevel>("SelectLevel", m);
		sl.Label = Label("Label", sl.transform);
		sl.LevelSprite = Sprite("Picture", sl.transform);
		// The whole selected-level panel is the tap widget, so SelectLevel can be tapped whenever
		// that panel is shown.
		Buttons["SelectLevel"] = (sl.gameObject, mu.OnSelectLevel);
		cs.GUISelectedLevel = sl.gameObject;

		Button("FreeGems", m, mu.OnClickFreeGems);
		Button("Store", m, mu.OnClickStore);
		Button("Config", m, mu.OnConfig);
		Button("FeedbackFB", m, mu.OnFeedbackFB);
		Button("FeedbackYoutube", m, mu.OnFeedbackYoutube);
		Button("MoreGames", m, mu.OnMoreGames);
		var lb = Make<NGLeaderboardUnit>("LeaderboardRow", m, false);
		lb.Title = Label("Title", lb.transform);
		lb.Cat = Sprite("Cat", lb.transform);
		lb.UsedTime = Label("Time", lb.transform);
		// The menu object serves as the widget, so this can be tapped whenever the menu is up and
		// no modal is open. The row is filled with fixed sample data.
		Buttons["Leaderboard"] = (mu.gameObject, () => lb.Activate(new NGLeaderboardData(1, "Tom", "1232", "")));
		var ld = Make<NGLoadingIdentifier>("Loading", r, false);
		Add<UILabel>(ld.gameObject).text = "loading";
		Buttons["Loading"] = (mu.gameObject, ld.Activate);

		// level selector: chapters S1..S4, each with levels 0..3
		var lv = mu.GUILevelSelector = Make<NGLevels>("Levels", m, false);
		// All four chapters share one Container; each tab is tappable as S1..S4 and each chapter's
		// content starts hidden.
		Add<UIPanel>(lv.gameObject);
		var l = lv.transform;
		lv.SelectedLevel = sl;
		lv.Dark = Sprite("Dark", l);
		lv.Container = Make("Container", l);
		lv.Chapters = new NGChapterSelector[4];
		for (int i = 0; i < 4; i++) {
			var s = lv.Chapters[i] = Make<NGChapterSelector>("S" + (i + 1), lv.Container.transform);
			s.Frame = Sprite("Frame", s.transform);
			s.Bkg = Sprite("Bkg", s.transform);
			Button(s.name, s.transform, lv.OnChapterSelect, "Tab");
			var ch = s.MyChapter = Make<NGChapter>("Chapter" + (i + 1), lv.Container.transform, false);
			ch.Owner = lv;
			var ids = new NGChapterLevel[4];
			for (int j = 0; j < 4; j++) {
				var e = ids[j] = Make<NGChapterLevel>(j.ToString(), ch.transform);
				var et = e.transform;
				e.Owner = ch;
				e.Level = Label("Level", et);
				e.Locked = Label("Locked", et, "locked").gameObject;
				e.NoRecords = Label("NoRecords", et, "no record").gameObject;
				e.Record = Make("Record", et);
				e.RecordText = Label("Text", e.Record.transform);
				e.Tick = Label("Tick", et, "(selected)").gameObject;
				e.Frame = Sprite("Frame", et);
				e.Bkg = Sprite("Bkg", et);
				// Level keys count across chapters: chapter i (0-based) and level j give
				// Lv(i*4+j+1). For example, chapter S2, level 3 is i=1, j=3, which gives Lv8; keys
				// run from Lv1 to Lv16.
				Button("Lv" + (i * 4 + j + 1), et, ch.OnClickLevel, "Btn");
			}
			ch.ID0 = ids[0];
			ch.ID1 = ids[1];
			ch.ID2 = ids[2];
			ch.ID3 = ids[3];
		}
		Button("LevelsClose", l, lv.OnClose);

		// store: gems units and items
		var st = mu.GUIStore = Make<NGStorePanel>("StorePanel", m, false);
		var sp = st.transform;
		st.Dark = Sprite("Dark", sp);
		st.GemsBtn = Sprite("GemsTab", sp);
		Buttons["GemsTab"] = (st.GemsBtn.gameObject, st.OnClickGems);
		st.ItemsBtn = Sprite("ItemsTab", sp);
		Buttons["ItemsTab"] = (st.ItemsBtn.gameObject, st.ActivateItems);
		st.GemsContainer = Make("Units", sp);
		string[] ids5 = { "new_buy_20gems", "new_buy_100gems", "new_remove_ad", "new_buy_cat1", "new_buy_cat3" };
		string[] texts = { "20 gems $0.99", "100 gems $2.99", "no ads $0.99", "Tom $0.99", "Tiger $0.99" };
		Action[] pays = { st.OnPay5, st.OnPay6, st.OnPay7 };
		for (int i = 0; i < 5; i++) {
			var u = st.StoreUnits[i] = Make<NGStoreGemsUnit>(ids5[i], st.GemsContainer.transform);
			u.ProductId = ids5[i];
			u.Currency = Label("Currency", u.transform, texts[i]);
			// Only the first three units get tappable buttons, Pay5 to Pay7, wired to OnPay5 to
			// OnPay7. The last two get a plain "Buy" object with no entry in Buttons.
			u.ButtonObj = i < 3 ? Button("Pay" + (i + 5), u.transform, pays[i]) : Make("Buy", u.transform);
		}
		var it = st.ItemsContainer = Make<NGStoreItemContainer>("Items", sp, false);
		string[] items = { "cat Tom: 12", "cat Tiger: 12", "full HP: 6", "all stages: 12", "no ads: 6" };
		string[] buys = { "BuyCat1", "BuyCat3", "BuyFullHp", "BuyFullStage", "RemoveADs" };
		Action[] acts = { it.BuyCat1, it.BuyCat3, it.BuyFullHp, it.BuyFullStage, it.RemoveADs };
		var iu = new NGStoreItemUnit[5];
		for (int i = 0; i < 5; i++) {
			// Each item unit and its button carry the same name, so Find on that name reaches the
			// unit first.
			var u = iu[i] = Make<NGStoreItemUnit>(buys[i], it.transform);
			Label("Name", u.transform, items[i]);
			u.BuyBtn = Button(buys[i], u.transform, acts[i]);
			u.Bought = Label("Bought", u.transform, "bought").gameObject;
		}
		// These assignments follow the order of the items, buys and acts arrays.
		it.Cat1 = iu[0];
		it.Cat3 = iu[1];
		it.FullHp = iu[2];
		it.UnlockAllStages = iu[3];
		it.RemoveAds = iu[4];
		Button("StoreClose", sp, st.OnClose);

		// free gems and friend code
		var fg = mu.GUIFreeGems = Make<NGFreeGems>("FreeGemsPanel", m, false);
		Add<UIPanel>(fg.gameObject);
		var f = fg.transform;
		fg.Dark = Sprite("Dark", f);
		fg.Title = Label("Title", f, "Free gems");
		fg.Gems = Gems(f);
		fg.Container = Make("Container", f);
		fg.FreeFB = Button("FreeFB", fg.Container.transform, fg.OnGoToFB);
		fg.FreeYoutube = Button("FreeYoutube", fg.Container.transform, fg.OnGoToYoutube);
		Button("FriendCode", fg.Container.transform, fg.OnFriendCode);
		var fc = fg.FriendCode = Make<NGFriendCode>("FriendCodePanel", f, false);
		fc.MyCode = Label("MyCode", fc.transform);
		// This is the only UIInput built, so the type command fills it when the friend-code panel
		// is shown.
		fc.InputedCode = Make<UIInput>("Input", fc.transform);
		fc.SubmitBtn = Button("Submit", fc.transform, fc.OnSubmit);
		Button("Back", fc.transform, fg.OnBackFriendCode);
		Button("FreeGemsClose", f, fg.OnClose);
	}

	static void BuildGameUI(GUIManager g, Transform r) {
		var gu = g.GameUI = Make<NGGameUI>("GameUI", r, false);
		var t = gu.transform;
		var hm = g.GUIHpMgr = gu.HpMgr = Make<NGHpMgr>("Hp", t);
		var hp = new NGHp[5];
		for (int i = 0; i < 5; i++) {
			var h = hp[i] = Make<NGHp>("Hp" + (i + 1), hm.transform);
			h.Back = Sprite("Back", h.transform);
			h.Front = Sprite("Front", h.transform, "hp");
		}
		hm.Hp1 = hp[0];
		hm.Hp2 = hp[1];
		hm.Hp3 = hp[2];
		hm.Hp4 = hp[3];
		hm.Hp5 = hp[4];
		// BuyHp and CancelHp are tappable only while the Hp manager and the game UI are active.
		Button("BuyHp", hm.transform, hm.DoBuyHp);
		Button("CancelHp", hm.transform, hm.DoCancel);
		gu.TimeLimit = Make<NGTimeLimit>("TimeLeft", t);
		Add<UISlider>(gu.TimeLimit.gameObject);
		gu.Tick = Make<NGTick>("Tick", t);
		gu.Tick.T1 = Label("T1", gu.Tick.transform);
		gu.Tick.T2 = Label("T2", gu.Tick.transform);
		gu.ConfigBtn = Sprite("Pause", t);
		// Pause uses the pause sprite itself as its widget.
		Buttons["Pause"] = (gu.ConfigBtn.gameObject, gu.OnConfig);
		Button("NextCheckPoint", gu.Tick.transform, gu.OnNextCheckPoint);

		// input controllers: steering pads on layer 16
		var ic = new NGInputController[4];
		string[] names = { "T_S", "T_L", "S_S", "S_L" };
		// The positions are indexed by pad rather than by controller, so all four controllers
		// place up at (1.3, -0.45), down at (1.3, -0.85), left at (-1.5, -0.7) and right at (-1.1,
		// -0.7).
		float[][] pos = { new[] { 1.3f, -0.45f }, new[] { 1.3f, -0.85f }, new[] { -1.5f, -0.7f }, new[] { -1.1f, -0.7f } };
		for (int i = 0; i < 4; i++) {
			ic[i] = Make<NGInputController>(names[i], t, false);
			// Layer 16 is set after Make, replacing the UI layer inherited from the parent; the UI
			// camera still renders it.
			for (int j = 0; j < 4; j++) Box(Pads[j], ic[i].transform, pos[j][0], pos[j][1], 0, true, 0.3f, 0.3f, 0.1f).layer = 16;
		}
		// T_S starts as the active controller; Pad looks only at GUIInputController.
		g.GUIInputController = g.GUIInputController_T_S = ic[0];
		g.GUIInputController_T_L = ic[1];
		g.GUIInputController_S_S = ic[2];
		g.GUIInputController_S_L = ic[3];

		var em = Make<NGEmotion>("Emotion", t);
		em.EmotionGUI = Make<UISpriteAnimation>("Bubble", em.transform, false);
		// Emotion uses the game UI object as its widget and shows a star bubble over the current
		// player when tapped.
		Buttons["Emotion"] = (gu.gameObject, () => em.Activate(GameManager.Instance.Player, "star", true));
	}

	static void BuildOverlays(GUIManager g, Transform r) {
		var tr = g.GUITransition = Make<NGTransition>("Transition", r, false);
		// Each block gets its own position and alpha tweens.
		UISprite Block(string n) {
			var s = Sprite(n, tr.transform);
			Add<TweenPosition>(s.gameObject);
			Add<TweenAlpha>(s.gameObject);
			return s;
		}
		tr.UpBlock = Block("Up");
		tr.DownBlock = Block("Down");

		var go = g.GUIGo = Make<NGGo>("Go", r, false);
		go.Number = Label("Number", go.transform);
		go.Go = Sprite("Go", go.transform, "go");
		Add<TweenAlpha>(go.Go.gameObject);
		go.GoScale = Sprite("GoScale", go.transform);

		g.GUIFadePanel = Make<NGFadePanel>("Fade", r, false);
		Add<UIPanel>(g.GUIFadePanel.gameObject);

		var sb = g.GUIScoreBoard = Make<NGScoreBoard>("ScoreBoard", r, false);
		var s = sb.transform;
		sb.StageLabel = Label("Stage", s);
		sb.Avatar = Sprite("Avatar", s);
		sb.Time = Label("Time", s);
		var rc = sb.RecordComp = Make<NGRecordComp>("Record", s);
		rc.NewRecord = Label("New", rc.transform, "new record!").gameObject;
		rc.BestRecord = Label("Best", rc.transform, "best:").gameObject;
		rc.RecordLabel = Label("Text", rc.transform);
		// The record text is moved under the best-record label, so hiding that label hides the
		// text as well.
		rc.RecordLabel.transform.parent = rc.BestRecord.transform;
		rc.Effect = Make<XffectComponent>("Fx", rc.transform);
		rc.EffectPos = rc.transform;
		Button("BoardRetry", s, sb.OnRetry);
		Button("BoardNext", s, sb.OnNext);
		Button("BoardMenu", s, sb.OnMenu);
		Button("RateMe", s, sb.OnRateMe);

		var d = g.GUIDlg = Make<NGDialogue>("Dialog", r, false);
		Add<UIPanel>(d.gameObject);
		d.DarkBkg = Sprite("Dark", d.transform);
		d.Container = Make("Container", d.transform);
		var c = d.Container.transform;
		d.Cry = Sprite("Cry", c, "cry").gameObject;
		d.Label = Label("Label", c);
		d.Gem = Sprite("Gem", c, "gem").gameObject;
		d.GemLabel = Label("Count", d.Gem.transform);
		d.InfoPosGems = Make("InfoPosGems", c);
		d.InfoPosNoGems = Make("InfoPosNoGems", c);
		d.MyGems = Gems(c);
		d.Tick = Make<NGTickRevival>("Tick", c, false);
		Add<UILabel>(d.Tick.gameObject);
		d.NormalBtn = Make("Normal", c);
		// Each button row calls the dialog's shared OnOK or OnNo; which row is active decides
		// which names can be tapped.
		Button("OK", d.NormalBtn.transform, d.OnOK);
		Button("No", d.NormalBtn.transform, d.OnNo);
		d.InfoBtn = Make("Info", c);
		Button("InfoOK", d.InfoBtn.transform, d.OnOK);
		d.MenuBtn = Make("Menu", c);
		Button("DlgMenu", d.MenuBtn.transform, d.OnOK);
		Button("DlgRetry", d.MenuBtn.transform, d.OnNo);
		d.RevivalButton = Make("Revival", c);
		Button("ReviveOK", d.RevivalButton.transform, d.OnOK);
		Button("ReviveNo", d.RevivalButton.transform, d.OnNo);
		Button("Video", d.RevivalButton.transform, d.OnWatchVideo);
	}
	#endregion

	#region level scenes
	public static void BuildLevel(string name) {
		// Level-only entries are removed first, so loading any scene, even a non-level one, drops
		// buttons from the previous level.
		Buttons.Remove("FlashBridge");
		Buttons.Remove("Ghost");
		if (!name.StartsWith("Level")) return;
		var cam = Make<Camera>("Main Camera", null);
		cam.tag = "MainCamera";
		// The main camera culls layers 5 and 16, leaving those to the UI camera.
		cam.cullingMask = ~(1 << 5 | 1 << 16);
		Add<CameraController>(cam.gameObject);
		Add<HostContacts>(cam.gameObject);

		var lv = Make<Level>("Level", null);
		var l = lv.transform;
		// "Levelt1" gets a 60 s limit, while "Level1" keeps the default of -1.
		if (name.StartsWith("Levelt")) lv.TimeLimit = 60;
		lv.SkyEffect = Make<XffectComponent>("Sky", l);
		lv.CheckPoints = new Transform[3];
		// Trigger checkpoints sit at z 0, 20 and 40.
		for (int i = 0; i < 3; i++) lv.CheckPoints[i] = Box("CheckPoint" + i, l, 0, 0, i * 20, true, 4, 2, 1).transform;
		// A ground of depth 70 centred at z 30 spans z from -5 to 65, which covers the finish at z
		// 55.
		Box("Ground", l, 0, -0.5f, 30, false, 10, 1, 70);
		// The dead zone lies 10 units below the course; PlayerEntity treats the "Dead" tag as a
		// fall.
		Box("DeadZone", l, 0, -10, 30, true, 100, 1, 100).tag = "Dead";
		Box("Water", l, 0, 0, 10, true, 10, 0.2f, 4).tag = "Water";

		var ball = Make("Ball", l);
		ball.tag = "Player";
		ball.transform.localPosition = new Vector3(0, 0.5f, 0);
		Add<Rigidbody>(ball);
		Add<SphereCollider>(ball);
		Add<PlayerEntity>(ball);
		var cat = Make<CatEntity>("Cat", l);
		cat.Cat1 = Make<Animator>("Cat1", cat.transform);
		cat.Cat2 = Make<Animator>("Cat2", cat.transform);
		cat.Cat3 = Make<Animator>("Cat3", cat.transform);

		var fin = Make<FinishPoint>("Finish", l);
		fin.transform.localPosition = new Vector3(0, 0, 55);
		Add<MeshCollider>(fin.gameObject).isTrigger = true;
		fin.Effect = Make<XffectComponent>("Fx", fin.transform);
		var types = new[] { ItemTrigger.EType.SpeedUp, ItemTrigger.EType.FireBall, ItemTrigger.EType.Heal };
		for (int i = 0; i < 3; i++) {
			// Items sit side by side at x -1, 0 and 1, z 5, named ItemSpeedUp, ItemFireBall and
			// ItemHeal.
			var it = Add<ItemTrigger>(Box("Item" + types[i], l, i - 1, 0.5f, 5, true));
			it.Type = types[i];
			it.ItemEffect = Make<XffectComponent>("Fx", it.transform);
		}

		Add<FallingGround>(Box("FallingGround", l, 0, -0.5f, 25, false, 4, 1, 4));
		Add<DissolveObj>(Mesh(Box("DissolveObj", l, 0, -0.5f, 30, false, 4, 1, 4), 1)).OtherColliders = new Collider[0];
		var fo = Add<FlashObj2>(Mesh(Box("FlashObj2", l, 0, -0.5f, 35, false, 4, 1, 4), 1));
		fo.VisualObj = Make("Visual", fo.transform);
		Add<FireBallTrigger>(Box("FireBallTrigger", l, 3, 0, 40, false));
		// The breakable's box of size 2 at y 5 spans y from 4 to 6 above the fireball trigger at
		// (3, 0, 40); HostContacts reports a fireball inside that box.
		var br = Box("Breakable", l, 3, 5, 40, true, 2, 2, 2);
		br.tag = "Breakable";
		Add<Breakable>(br);
		Add<Switch>(Mesh(Box("Switch", l, -3, 0, 40, true), 2));
		Add<TextureScroll>(Mesh(Make("TextureScroll", l), 1)).Velocity = new Vector2(0, 1);
		Add<RotateConst>(Make("RotateConst", l));
		var fb = Make<FlashBridge>("FlashBridge", l);
		fb.Obj = Mesh(Make("Obj", fb.transform), 1);
		fb.Shell = Mesh(Make("Shell", fb.transform), 1);
		Buttons["FlashBridge"] = (fb.gameObject, fb.OnActivate);

		var gp = Make<GhostPlayer>("Ghost", l, false);
		gp.Ghost1 = Make<XffectComponent>("Ghost1", gp.transform);
		gp.Ghost2 = Make<XffectComponent>("Ghost2", gp.transform);
		gp.Ghost3 = Make<XffectComponent>("Ghost3", gp.transform);
		// The ball's position is read when Ghost is tapped, not when the level is built.
		Buttons["Ghost"] = (lv.gameObject, () => gp.Activate(GameManager.Instance.PData.LevelCatId, ball.transform.position));
	}
	#endregion

	#region input and screen
	/// <summary>
	/// The widget must be active in the hierarchy. If a modal is open, the widget must lie inside
	/// it, checked by walking up the parents; otherwise any active widget can be tapped. For
	/// example, with the store open Play fails and StoreClose passes.
	/// </summary>
	public static bool CanTap(GameObject w) {
		if (w == null || !w.activeInHierarchy) return false;
		var top = mModal.FirstOrDefault(m => m.activeInHierarchy);
		for (var t = w.transform; top != null && t != null; t = t.parent) if (t == top.transform) return true;
		return top == null;
	}

	/// <summary>
	/// Unknown names return false.
	/// </summary>
	public static bool CanTap(string name) {
		return Buttons.TryGetValue(name, out var b) && CanTap(b.Widget);
	}

	// a tap as NGUI would deliver it: the mouse goes down for a frame, then the widget's handler runs
	public static bool Tap(string name) {
		if (!CanTap(name)) return false;
		var b = Buttons[name];
		// The screen point comes from the UI camera, which renders the widget.
		var pos = GUI.UICam.WorldToScreenPoint(b.Widget.transform.position);
		Input.SetMouse(true, pos);
		// The mouse stays down for exactly one engine step before the handler runs. The release
		// follows without a further step, so the next engine run sees the mouse up.
		EngineLoop.Step();
		UICamera.currentTouch.current = b.Widget;
		b.Handler();
		Input.SetMouse(false, pos);
		return true;
	}

	/// <summary>
	/// Only pads of the current GUIInputController count, and each must also pass CanTap.
	/// </summary>
	static Transform Pad(string dir) {
		var ic = GUI.GUIInputController;
		var p = ic == null ? null : Find(ic.transform, dir);
		return p != null && CanTap(p.gameObject) ? p : null;
	}

	// holds a touch on a steering pad of the active input controller (device input)
	public static bool HoldPad(string dir) {
		var p = Pad(dir);
		if (p == null) return false;
		Application.isEditor = false;
		var s = GUI.UICam.WorldToScreenPoint(p.position);
		// The touch is held at the pad's screen point until a later SetTouches call replaces it.
		Input.SetTouches(new Vector2(s.x, s.y));
		return true;
	}

	// the ball touches an object of the level
	public static bool Touch(string name) {
		var lv = UnityEngine.Object.FindObjectOfType<Level>();
		var p = GameManager.Instance.Player;
		// Returns no contact when there is no level, no player, or the player is inactive.
		var t = lv == null || p == null || !p.gameObject.activeInHierarchy ? null : Find(lv.transform, name);
		// The ball cannot touch itself, an inactive object, or an object whose found transform has
		// no Collider.
		var other = t == null || t == p.transform || !t.gameObject.activeInHierarchy ? null : t.GetComponent<Collider>();
		if (other == null) return false;
		var ball = p.GetComponent<Collider>();
		// As with Unity contacts, one trigger collider on either side makes this a trigger
		// contact. Water, a trigger, gets OnTriggerEnter, while Ground gets OnCollisionEnter. Both
		// sides receive the message, each naming the other.
		if (ball.isTrigger || other.isTrigger) {
			t.gameObject.SendMessage("OnTriggerEnter", ball);
			p.gameObject.SendMessage("OnTriggerEnter", other);
		} else {
			t.gameObject.SendMessage("OnCollisionEnter", new Collision(ball));
			p.gameObject.SendMessage("OnCollisionEnter", new Collision(other));
		}
		return true;
	}

	public static UIInput ActiveInput() {
		// In Unity, FindObjectOfType skips inactive objects, so the input is found only while its
		// panel is shown.
		return UnityEngine.Object.FindObjectOfType<UIInput>();
	}

	public static IEnumerable<string> Tappable() {
		// Tappable button keys come first, then any pad names that Pad resolves.
		return Buttons.Keys.Where(CanTap).Concat(Pads.Where(d => Pad(d) != null));
	}

	public static string Screen() {
		var gm = GameManager.Instance;
		// An empty active scene name prints as "Boot"; inside a level the header reads, for
		// example, "== Level1 Game t=3.2 ball=(0.0,0.5,12.3)".
		var sb = new StringBuilder("== " + (SceneManager.GetActiveScene().name is var n && n != "" ? n : "Boot") + " " + gm.mState);
		if (gm.CurLevel != null && gm.Player != null) {
			var p = gm.Player.transform.position;
			sb.AppendFormat(" t={0:0.0} ball=({1:0.0},{2:0.0},{3:0.0})", gm.GameTime, p.x, p.y, p.z);
		}
		// Only cache effects that are active and playing are listed.
		var fx = gm.EffectCache.transform.Cast<Transform>().Where(t => t.gameObject.activeSelf && t.GetComponent<XffectComponent>().IsPlaying).Select(t => t.name);
		sb.Append(" fx: ").Append(string.Join(",", fx));
		var shown = new List<string>();
		Show(GUI.transform, shown);
		sb.Append("\n").Append(string.Join(" | ", shown)).Append("\nbuttons: ").Append(string.Join(" ", Tappable()));
		return sb.ToString();
	}

	static void Show(Transform t, List<string> shown) {
		// Checks activeSelf and returns before any children, so a hidden object's whole subtree is
		// skipped.
		if (!t.gameObject.activeSelf) return;
		string s = null;
		UILabel l = t.GetComponent<UILabel>();
		UISprite sp = t.GetComponent<UISprite>();
		UIProgressBar b = t.GetComponent<UIProgressBar>();
		UIToggle g = t.GetComponent<UIToggle>();
		UIInput i = t.GetComponent<UIInput>();
		UISpriteAnimation a = t.GetComponent<UISpriteAnimation>();
		Animator an = t.GetComponent<Animator>();
		// One entry per object, chosen in this order: label text, a visible named sprite (alpha
		// above 0.01), bar value, toggle state, input text, sprite animation prefix, then animator
		// state.
		if (l != null) s = l.text;
		else if (sp != null && sp.alpha > 0.01f && !string.IsNullOrEmpty(sp.spriteName)) s = "[" + sp.spriteName + "]";
		else if (b != null) s = t.name + "=" + b.value.ToString("0.00");
		else if (g != null) s = t.name + (g.value ? ":on" : ":off");
		else if (i != null) s = "input:" + i.value;
		else if (a != null) s = "(" + a.namePrefix + ")";
		else if (an != null && !string.IsNullOrEmpty(an.CurrentState)) s = t.name + ":" + an.CurrentState;
		// Newlines become spaces so each entry stays inside its " | " separated slot.
		if (!string.IsNullOrEmpty(s)) shown.Add(s.Replace('\n', ' '));
		foreach (Transform c in t) Show(c, shown);
	}
	#endregion
}

// contacts that no command delivers: a falling fireball inside a Breakable's box
public class HostContacts : MonoBehaviour {
	/// <summary>
	/// Only the first FireBall and the first Breakable found are checked. The fireball's offset
	/// from the box centre is compared with the world-space half size, ignoring rotation. For
	/// example, with size 2 and scale 1 the half size is 1, so a fireball at (3, 4.2, 40) against a
	/// breakable at (3, 5, 40) is inside.
	/// </summary>
	void Update() {
		var f = FindObjectOfType<FireBall>();
		var b = FindObjectOfType<Breakable>();
		if (f == null || b == null) return;
		var c = b.GetComponent<BoxCollider>();
		var d = f.transform.position - b.transform.position - c.center;
		var h = Vector3.Scale(c.size, b.transform.lossyScale) / 2;
		if (Mathf.Abs(d.x) <= h.x && Mathf.Abs(d.y) <= h.y && Mathf.Abs(d.z) <= h.z) f.gameObject.SendMessage("OnTriggerEnter", c);
	}
}
