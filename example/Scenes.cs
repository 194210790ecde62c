// The two scenes of the game (0: loading screen, 1: the game), built in code the way Unity would
// load them from the scene files: every object, name, tag, layer, clip and inspector value the
// scripts look up. Art is blank (clips with lengths, empty materials, textures and sounds).
// The world (maps, zombies, boxes, signs) comes from World.Build.
using UnityEngine;

public static class Scenes
{
	// ---------------------------------------------------------------- helpers
	static GameObject Make(string name, Transform parent, Vector3 localPos)
	{
		// The new object's layer is copied from its parent only here, at creation. Changing a
		// parent's layer later does not reach children that already exist, which is why UIAnchor
		// sets the root's layer before it makes the Anchor.
		GameObject go = new GameObject(name);
		if (parent != null)
		{
			go.transform.parent = parent;
			go.layer = parent.gameObject.layer;
		}
		// These values are set after parenting, so they are relative to the parent. Rotation and
		// scale are reset to identity, which keeps each child's coordinates in the parent's units.
		go.transform.localPosition = localPos;
		go.transform.localRotation = Quaternion.identity;
		go.transform.localScale = Vector3.one;
		return go;
	}

	static T Add<T>(GameObject go) where T : Component { return go.AddComponent<T>(); }

	static UIPanel Panel(string name, Transform parent, float x, float y) { return Add<UIPanel>(Make(name, parent, new Vector3(x, y, 0))); }

	/// <summary>
	/// Widgets made without a size are 100 by 100.
	/// </summary>
	static UISprite Sprite(string name, Transform parent, float x, float y, int w = 100, int h = 100)
	{
		UISprite s = Add<UISprite>(Make(name, parent, new Vector3(x, y, 0)));
		s.width = w;
		s.height = h;
		return s;
	}

	/// <summary>
	/// Every label starts 120 by 30; callers that need a narrower one change the width afterwards,
	/// as the score digits do with 28.
	/// </summary>
	static UILabel Label(string name, Transform parent, float x, float y, string text)
	{
		UILabel l = Add<UILabel>(Make(name, parent, new Vector3(x, y, 0)));
		l.text = text;
		l.width = 120;
		l.height = 30;
		return l;
	}

	// A button: a sprite with a collider whose click sends the message to the target.
	static UISprite Button(string name, Transform parent, float x, float y, GameObject target, string message, int w = 120, int h = 60)
	{
		// The collider has the same width and height as the sprite and a depth of 1. Look finds
		// buttons through such colliders on widgets and prints their centre shifted by (+400,
		// +240). For example, a collider centred at (-310, -50) under a panel at the origin prints
		// as 90,190. The pause button at (462, 294) is left out while its panel sits at the
		// origin, because |462| > 400.
		UISprite s = Sprite(name, parent, x, y, w, h);
		Add<BoxCollider>(s.gameObject).size = new Vector3(w, h, 1);
		// The target may be null here. ButtonReload gets its target later, once the gun exists.
		UIButtonMessage click = Add<UIButtonMessage>(s.gameObject);
		click.target = target;
		click.functionName = message;
		return s;
	}

	/// <summary>
	/// Each slot gets its own blank clip; n = 0 gives an empty array.
	/// </summary>
	static AudioClip[] Sounds(int n)
	{
		AudioClip[] a = new AudioClip[n];
		for (int i = 0; i < n; i++) a[i] = new AudioClip();
		return a;
	}

	/// <summary>
	/// Returns the Anchor, not the root, so callers reach the root through anchor.parent. The
	/// root's name is the one Program.Look and FindAny look up.
	/// </summary>
	static Transform UIAnchor()
	{
		GameObject root = Make("UI Root (2D)", null, Vector3.zero);
		// Set before the Anchor is made, so Make copies layer 5 to the Anchor and to every widget
		// created under it later.
		root.layer = 5;
		return Make("Anchor", root.transform, Vector3.zero).transform;
	}

	// A blank particle effect prefab that removes itself when it has played.
	static ParticleSystem Particle(string name, Transform holder)
	{
		// The one-second duration gives the auto-destruct component a finite effect to wait for.
		GameObject go = Make(name, holder, Vector3.zero);
		ParticleSystem ps = Add<ParticleSystem>(go);
		ps.duration = 1f;
		Add<CFX_AutoDestructShuriken>(go);
		Add<CFX_ShurikenThreadFix>(go);
		return ps;
	}

	// A floating score prefab: root / LabelAddScores (tweens to moveto, then the root goes) and moveto.
	static GameObject ScorePrefab(string name, Transform holder)
	{
		GameObject go = Make(name, holder, Vector3.zero);
		Add<addScore>(Label("LabelAddScores", go.transform, 0, 0, "+0").gameObject);
		// The tween target sits 60 units above the prefab's root.
		Make("moveto", go.transform, new Vector3(0, 60, 0));
		return go;
	}

	// ---------------------------------------------------------------- level 0: loading screen
	public static void Level0()
	{
		// The whole loading screen hangs off one panel at the view's centre, so Look prints it.
		Transform panel = Panel("PanelLoading", UIAnchor(), 0, 0).transform;
		Sprite("SpriteBG", panel, 0, 0, 800, 480);
		GameObject strip = Sprite("shamo", panel, -395, -97, 2400, 120).gameObject;
		Add<YLshamoMove>(strip);
		UISprite sun = Sprite("sun", panel, 300, 160, 120, 120);
		GameObject guy = Make("aGuyOnAHourse", panel, new Vector3(-60, -60, 0));
		// Five frames of the rider, hourse1 to hourse5, share one spot; only hourse1 starts
		// active.
		for (int i = 1; i <= 5; i++) Sprite("hourse" + i, guy.transform, 0, 0, 200, 150).gameObject.SetActive(i == 1);
		UISprite bar = Sprite("loadingBullet", panel, -370, -200, 10, 20);
		// A left pivot makes the position mark the bar's left edge at x -370. A change of width
		// therefore stretches it to the right, towards the bullet sprite placed at -360.
		bar.pivot = UIWidget.Pivot.Left;
		UISprite bullet = Sprite("bullet", panel, -360, -200, 40, 20);
		UILabel loading = Label("LabelLoading", panel, 0, -160, "Loading...");
		Add<AnimatedAlpha>(loading.gameObject);
		Add<LoadingShanshuo>(loading.gameObject);

		// YLUIManager sits outside the UI root. Its four fields are filled in right after it is
		// added, with objects made above.
		YLUIManager yl = Add<YLUIManager>(Make("YLUIManager", null, Vector3.zero));
		yl.sun = sun.gameObject;
		yl.aGuyOnAHourse = guy;
		yl.loadingBullet = bar;
		yl.bullet = bullet;
	}

	// ---------------------------------------------------------------- level 1: the game
	public static void Level1()
	{
		// Start runs in creation order. LevelManager.Start sets LevelManager.self, which
		// SceneManager.Start and UIManager.Start read; SceneManager.Start fills the clip
		// (changegun) before UIManager.Start draws the round icons, so both come before UIManager.
		LevelManager lm = Add<LevelManager>(Make("LevelManager", null, Vector3.zero));
		SceneManager sm = Add<SceneManager>(Make("SceneManager", null, Vector3.zero));
		// Buttons store the target GameObject rather than a component, so they can point at uiGo
		// before UIManager is added to it.
		GameObject uiGo = Make("UIManager", null, Vector3.zero); // the buttons' target; its scripts come last

		Transform anchor = UIAnchor();
		// KVUImanagerGame and UICamera go on the root itself, not on the Anchor.
		GameObject uiRoot = anchor.parent.gameObject;
		Add<KVUImanagerGame>(uiRoot);
		Add<UICamera>(uiRoot);

		// Prefabs of the UI: under an inactive holder.
		GameObject uiPrefabs = Make("UIPrefabs", anchor, new Vector3(0, 2000, 0));
		// Deactivating the holder also deactivates everything created under it. Look skips
		// inactive panels, and the y 2000 offset keeps these prefabs out of the view bounds as
		// well.
		uiPrefabs.SetActive(false);
		GameObject addGreen = ScorePrefab("addGreenScore", uiPrefabs.transform);
		GameObject addYellow = ScorePrefab("addYellowScore", uiPrefabs.transform);
		GameObject addRed = ScorePrefab("addRedScore", uiPrefabs.transform);
		GameObject onebullet1 = Sprite("onebullet_1", uiPrefabs.transform, 0, 0, 26, 40).gameObject;
		GameObject onebullet2 = Sprite("onebullet_2", uiPrefabs.transform, 0, 0, 26, 40).gameObject;

		// ---- PanelGun: its children start where UIManager.gunPanelGone puts them.
		UIPanel panelGun = Panel("PanelGun", anchor, 0, 0);
		Transform gp = panelGun.transform;
		UISprite scoreBar = Sprite("SpriteScore", gp, 0, 275, 320, 60);
		UISprite fenshuScore = Sprite("fenshuScore", scoreBar.transform, 0, 0, 300, 40);
		// Nine digit labels run from right to left: LabelScore1 at x 120 and LabelScore9 at x
		// -120, 30 apart. Each is narrowed to 28 so neighbours do not overlap.
		for (int i = 1; i <= 9; i++) Label("LabelScore" + i, fenshuScore.transform, 120 - (i - 1) * 30, 0, "0").width = 28;
		Transform withgun = Make("withgun", gp, new Vector3(-300, -100, 0)).transform;
		Sprite("SpriteGunArt", withgun, 250, -170, 300, 140);
		GameObject danjia = Make("danjia", withgun, new Vector3(-260, -200, 0)); // no UISprite here: deletebullet destroys every UISprite under it
		// Made with a null target; the target is set to the gun object near the end of Level1.
		UISprite reloadButton = Button("ButtonReload", withgun, -340, -120, null, "reloadForButton", 90, 90); // its target, "gun", comes later
		Add<reloadrotate>(Sprite("reloadIcon", reloadButton.transform, 0, 0, 70, 70).gameObject);
		Button("SpritePAUSE", gp, 462, 294, uiGo, "gamePause", 70, 70);
		UISprite money = Sprite("SpriteMONEY", gp, -550, 280, 160, 50);
		UILabel coinLabel = Label("LabelMoney", money.transform, 20, 0, "0");
		Transform bg = Sprite("SpriteBG", gp, 760, -320, 300, 120).transform;
		UISprite healthbar = Sprite("healthbar", bg, -200, 40, 168, 24);
		healthbar.pivot = UIWidget.Pivot.Left;
		// The three bonus icons sit at x -220, -160 and -100 under SpriteBG. Each has a ring child
		// and starts hidden. The order bing, huo, jian matches gf.bing, gf.huo and gf.jian.
		UISprite[] bonus = new UISprite[3];
		string[] bonusNames = { "bing", "huo", "jian" };
		for (int i = 0; i < 3; i++)
		{
			bonus[i] = Sprite(bonusNames[i], bg, -220 + i * 60, 100, 50, 50);
			Add<AnimatedAlpha>(bonus[i].gameObject);
			Add<NcUvAnimation>(Sprite("ring", bonus[i].transform, 0, 0, 56, 56).gameObject);
			bonus[i].gameObject.SetActive(false);
		}
		// The hint holder is a plain object 480 below the panel, not a sprite.
		Transform noBulletPanel = Make("SpriteNoBullet", gp, new Vector3(0, -480, 0)).transform;
		GameObject noBullet1 = Sprite("noBullet_1", noBulletPanel, 0, -60, 200, 50).gameObject; // "reload!" hint, blinking
		NoBulletUI blink = Add<NoBulletUI>(noBullet1);
		// NoBulletUI gets its two halves as children of noBullet_1, so hiding noBullet_1 hides
		// both.
		blink.noBullet1 = Sprite("hintReload", noBullet1.transform, 0, 0, 180, 40).gameObject;
		blink.noBullet2 = Sprite("hintArrow", noBullet1.transform, -250, -80, 60, 60).gameObject;
		GameObject noBullet2 = Sprite("noBullet_2", noBulletPanel, 0, -20, 200, 50).gameObject; // "no ammo" hint
		// Both hints start hidden.
		noBullet1.SetActive(false);
		noBullet2.SetActive(false);
		UISprite firecross = Sprite("firecross", gp, 0, 0, 64, 64);
		UISprite spark = Sprite("spark", firecross.transform, 0, 0, 80, 80);
		// fireWhite covers the full 800 by 480 view.
		UISprite fireWhite = Sprite("fireWhite", gp, 0, 0, 800, 480);

		// Knife marks (Flyknife) go here.
		Panel("PanelTips", anchor, 0, 0);

		// ---- menu panels. Hidden panels wait off the view (y 480; the gift panel at x 800).
		UIPanel panelGotoplay = Panel("panelGotoplay", anchor, 0, 0);
		// This is the only menu panel that starts at the origin, so it is what Look shows first.
		// Panels at y 480 or x 800 fail Look's |x| < 400 and |y| < 240 test and are not printed.
		Transform menu = panelGotoplay.transform;
		Button("SpriteGift", menu, -310, -50, uiGo, "menuGift");
		Button("SpriteUpgrade", menu, -325, -185, uiGo, "menuUpgrade");
		UISprite play = Button("SpritePlay", menu, -10, 47, uiGo, "gamePlay", 200, 100);
		// The blink period is 5 seconds, and the PLAY label is a child of the button.
		Add<UIshanshuo>(play.gameObject).shanshuoTime = 5f;
		Label("LabelPlay", play.transform, 0, 0, "PLAY");
		GameObject star = Sprite("menuStar", play.transform, 0, 0, 240, 240).gameObject; // a spinning glow
		// The glow spins about its own transform.
		Add<CFX_Demo_RotateCamera>(star).rotationCenter = star.transform;
		Button("SpriteShop", menu, 330, -185, uiGo, "menuShop");
		Button("SpriteExit", menu, -350, 190, uiGo, "Exit", 80, 60);
		Button("SpriteMore", menu, 330, 40, uiGo, "MoreGame", 80, 60);
		Button("SpriteRate", menu, 330, 110, uiGo, "Rate", 80, 60);
		Button("SpriteShare", menu, 325, 180, uiGo, "Share", 80, 60);

		UIPanel panelGift = Panel("panelGift", anchor, 800, 0);
		Button("giftbacktomenu", panelGift.transform, -350, 190, uiGo, "giftbacktomenu", 80, 60);
		Button("giftCode", panelGift.transform, -120, -120, uiGo, "giftCode", 160, 60);
		Button("giftSpree", panelGift.transform, 120, -120, uiGo, "giftSpree", 160, 60);

		UIPanel panelShop = Panel("panelShop", anchor, 0, 480);
		Transform shop = panelShop.transform;
		// The four back buttons share one spot. Their object names ("shopBacktoMenu") differ from
		// their messages ("shopBackToMenu"), so Look lists four buttons at the same point and send
		// needs the object name.
		foreach (string n in new[] { "Menu", "Pause", "Ifrelive", "Upgrade" }) Button("shopBackto" + n, shop, -350, 190, uiGo, "shopBackTo" + n, 80, 60);
		Button("shopToMenu", shop, 350, 190, uiGo, "shopToMenu", 80, 60);
		// Several objects are named LabelMoney, one in each of four places. A bare name can
		// therefore match any of them, while a path such as "panelShop/LabelMoney" picks one.
		UILabel shopMoney = Label("LabelMoney", shop, 0, 190, "0");
		UILabel[] buyCoinsNum = new UILabel[4];
		int[] packs = { 1000, 3000, 6000, 12000 };
		// Buy1 to Buy4 sit at x -270, -90, 90 and 270. The array holds the pack labels inside the
		// buttons, not the buttons.
		for (int i = 0; i < 4; i++) buyCoinsNum[i] = Label("LabelCoins", Button("Buy" + (i + 1), shop, -270 + i * 180, 0, uiGo, "Buy" + (i + 1), 150, 200).transform, 0, 40, "" + packs[i]);

		UIPanel panelUpgrade = Panel("panelUpgrade", anchor, 0, 480);
		Transform up = panelUpgrade.transform;
		// Three back buttons overlap at (-350, 190); each one's name is also its message.
		foreach (string n in new[] { "upgradeBackGameover", "upgradeBackPause", "upgradeBackMenu" }) Button(n, up, -350, 190, uiGo, n, 80, 60);
		Button("upgradeToShop", up, 350, 190, uiGo, "upgradeToShop", 80, 60);
		UILabel upgradeMoney = Label("LabelMoney", up, 0, 200, "0");
		GameObject scrollCam = Make("UpgradeScroll", up, new Vector3(110, 2259, 0)); // the scroll view's position
		Add<Screenforsmoothcamera>(scrollCam);
		// The scrollbar is nudged 1.5 left inside a holder at x 380.
		GameObject scrollbar = Sprite("scrollbar", Make("SpriteScroll", up, new Vector3(380, 0, 0)).transform, -1.5f, 0, 12, 45).gameObject;
		Add<Tiaotiaomove>(scrollbar).moveCam = scrollCam.transform;
		// Index i must mean the same row in rows, buy, the three widget arrays and the
		// LevelManager assignments below. Reordering one array alone would mismatch the rows.
		string[] rows = { "lifeStars", "maxBullet", "scoreTimes", "shieldTime", "reloadTime", "doubleScoreTime", "headshotScoreTimes", "powerupTime" };
		string[] buy = { "upgradeLifestars", "upgradeMaxbullet", "upgradeScoreTimes", "upgradeShieldTime", "upgradeReloadTime", "upgradeDoubleScoreTime", "upgradeHeadshotScoretimes", "upgradePowerupTime" };
		UISprite[] bars = new UISprite[8], icons = new UISprite[8];
		UILabel[] prices = new UILabel[8];
		for (int i = 0; i < 8; i++)
		{
			// Rows go down 40 apart, from y 140 for row 0 to y -140 for row 7.
			Transform row = Make(rows[i], up, new Vector3(-300, 140 - i * 40, 0)).transform;
			icons[i] = Sprite(rows[i] + "Icon", row, 0, 0, 36, 36); // shaken around the local origin by LevelManager
			// Each bar starts with width 0 and a left pivot, so its left edge stays at x 40
			// whatever width it gets.
			bars[i] = Sprite(rows[i] + "_Sprite", row, 40, 0, 0, 30);
			bars[i].pivot = UIWidget.Pivot.Left;
			prices[i] = Label(rows[i] + "_Label", row, 330, 0, "0");
			Button(buy[i], row, 470, 0, uiGo, buy[i], 100, 36);
		}
		// Each LevelManager field group takes one row index: 0 is lifeStars and 7 is powerupTime.
		lm.lifeStars_Sprite = bars[0]; lm.lifeStars_Label = prices[0]; lm.lifestars = icons[0];
		lm.maxBullet_Sprite = bars[1]; lm.maxBullet_Label = prices[1]; lm.maxbullet = icons[1];
		lm.scoreTimes_Sprite = bars[2]; lm.scoreTimes_Label = prices[2]; lm.scoretimes = icons[2];
		lm.shieldTime_Sprite = bars[3]; lm.shieldTime_Label = prices[3]; lm.shieldtime = icons[3];
		lm.reloadTime_Sprite = bars[4]; lm.reloadTime_Label = prices[4]; lm.reloadtime = icons[4];
		lm.doubleScoreTime_Sprite = bars[5]; lm.doubleScoreTime_Label = prices[5]; lm.doublescore = icons[5];
		lm.headshotScoreTimes_Sprite = bars[6]; lm.headshotScoreTimes_Label = prices[6]; lm.headshotscore = icons[6];
		lm.powerupTime_Sprite = bars[7]; lm.powerupTime_Label = prices[7]; lm.powerup = icons[7];

		UIPanel panelIfExchange = Panel("panelIfExchange", anchor, 0, 480);
		Label("LabelExchange", panelIfExchange.transform, 0, 60, "Not enough coins. Get more?");
		Button("ifexchangeYes", panelIfExchange.transform, -120, -60, uiGo, "ifexchangeYes");
		Button("ButtonNotoIfrelive", panelIfExchange.transform, 120, -60, uiGo, "ifexchangeNotoIfrelive");
		// Both No buttons sit at (120, -60) and send different messages.
		Button("ButtonNotoUpgrade", panelIfExchange.transform, 120, -60, uiGo, "ifexchangeNotoUpgrde");

		UIPanel panelIfRelive = Panel("panelIfRelive", anchor, 0, 480);
		UILabel reliveLabel = Label("reliveLabel", panelIfRelive.transform, 0, 60, "$100");
		Button("ifreliveYes", panelIfRelive.transform, -120, -60, uiGo, "ifreliveYes");
		Button("ifreliveNo", panelIfRelive.transform, 120, -60, uiGo, "ifreliveNo");

		UIPanel panelBeforePlay = Panel("panelBeforePlay", anchor, 0, 480);
		UILabel beforeMoney = Label("LabelMoney", panelBeforePlay.transform, 0, 190, "0");
		Button("beforePlayCha", panelBeforePlay.transform, 0, -120, uiGo, "beforePlayCha", 200, 80);

		// This panel sits at the origin but starts inactive, so Look skips it until it is switched
		// on.
		UIPanel panel321Shoot = Panel("panel321Shoot", anchor, 0, 0);
		Label("Label321", panel321Shoot.transform, 0, 0, "3 2 1 Shoot!");
		panel321Shoot.gameObject.SetActive(false);

		UIPanel panelPause = Panel("panelPause", anchor, 0, 480);
		string[] pauseButtons = { "pauseResume", "pauseShop", "pauseUpgrade", "pauseHome" };
		for (int i = 0; i < 4; i++) Button(pauseButtons[i], panelPause.transform, 0, 120 - i * 80, uiGo, pauseButtons[i], 200, 60);

		UIPanel panelGameOver = Panel("panelGameOver", anchor, 0, 480);
		Transform over = panelGameOver.transform;
		UILabel odo = Label("Length_ODO", over, 60, 120, "0"), ctf = Label("Save_CTF", over, 60, 70, "0");
		UILabel tlk = Label("Kill_TLK", over, 60, 20, "0"), getMoney = Label("GetMoney", over, 60, -30, "0");
		UISprite odoRecord = Sprite("ODO_record", over, 200, 120, 60, 30), ctfRecord = Sprite("CTF_record", over, 200, 70, 60, 30);
		UISprite tlkRecord = Sprite("TLK_record", over, 200, 20, 60, 30);
		// The three record markers start hidden.
		odoRecord.gameObject.SetActive(false); ctfRecord.gameObject.SetActive(false); tlkRecord.gameObject.SetActive(false);
		string[] overButtons = { "gameoverMenu", "gameoverRetry", "gameoverUpgrade" };
		// The three buttons sit at x -200, 0 and 200; their names double as messages.
		for (int i = 0; i < 3; i++) Button(overButtons[i], over, -200 + i * 200, -150, uiGo, overButtons[i], 160, 60);

		UI2DSprite yinying = Add<UI2DSprite>(Make("Yinying", anchor, Vector3.zero)); // the shade behind dialogs
		// The shade covers the 800 by 480 view and starts fully transparent.
		yinying.width = 800; yinying.height = 480;
		Add<AnimatedAlpha>(yinying.gameObject).alpha = 0f;
		GameObject blackUI = Make("blackUI", anchor, Vector3.zero);
		// DestroySelf gets an empty name list rather than null.
		Add<DestroySelf>(blackUI).names = new string[0];
		sm.blackUI = blackUI;

		// ---- effect prefabs of the gun, under an inactive holder.
		GameObject prefabs = Make("Prefabs", null, new Vector3(0, -1000, 0));
		// Like UIPrefabs, this holder makes its children inactive in the hierarchy while it stays
		// inactive.
		prefabs.SetActive(false);
		ParticleSystem hitwithoutbullet = Particle("hitwithoutbulletParticle", prefabs.transform);
		ParticleSystem hitChicken = Particle("hitChickenParticle", prefabs.transform);
		GameObject concrete = Make("particle_concrete", prefabs.transform, Vector3.zero);
		// particle_concrete gets a 0.2 s system and a tracer, but no auto-destruct component.
		Add<ParticleSystem>(concrete).duration = 0.2f;
		Add<tracer>(concrete);

		// ---- GameManager and playerstate.
		GameObject gmGo = Make("GameManager", null, Vector3.zero);
		AudioClip[] music = Sounds(3);
		AudioSource musicSource = Add<AudioSource>(gmGo);
		// The looping source starts on the first of the three music clips; GameManager gets the
		// same array.
		musicSource.clip = music[0];
		musicSource.loop = true;
		GameManager gm = Add<GameManager>(gmGo);
		gm.backMusic = music;
		// These values come as minimum, maximum and growth triples for the throw chance, the
		// create chance and knife speed.
		gm.minimumThrowPercent = 10; gm.maximumThrowPercent = 60; gm.growthOfThrowPercent = 1;
		gm.minimumCreatePercent = 60; gm.maximumCreatePercent = 100; gm.growthOfCreatePercent = 1;
		gm.minimumKnifeSpeed = 4; gm.maximumKnifeSpeed = 10; gm.growthOfKnifeSpeed = 0.1f;
		gm.specialgrowthCreateTime = 20; gm.growthOfSpecialCreate = 2;
		// The kill and money labels also go to UIManager as gameoverKilled and gameoverMoney, so
		// both managers write to the same two labels.
		gm.Length_ODO = odo; gm.Save_CTF = ctf; gm.Kill_TLK = tlk; gm.GetMoney = getMoney;
		gm.ODO_record = odoRecord; gm.CTF_record = ctfRecord; gm.TLK_record = tlkRecord;
		gm.showEndMoney = Add<AudioSource>(Make("showEndMoney", gmGo.transform, Vector3.zero));
		gm.jiajinbi = new AudioClip();
		// playerstate shares the GameManager object.
		playerstate ps = Add<playerstate>(gmGo);
		ps.panelGun = panelGun; ps.healthbar = healthbar; ps.fenshuScore = fenshuScore;
		// Four coin labels are kept in step: the in-game one and those of the upgrade, shop and
		// before-play panels.
		ps.jinqianshu = coinLabel; ps.upgradeJinqianshu = upgradeMoney; ps.shopJinqianshu = shopMoney; ps.beforeplayJinqianshu = beforeMoney;
		ps.addGreenScore = addGreen; ps.addYellowScore = addYellow; ps.addRedScore = addRed;

		// ---- the player: root, camera, the knife wall Cube1, the gun.
		GameObject player = Make("Player", null, Vector3.zero);
		// Look finds the player by this tag and reads the camera under it.
		player.tag = "Player";
		// Children made with Make copy layer 8, including the camera, Cube1 and the gun. That
		// layer is not among the 10, 11 and 14 that Target prints, so the player's own colliders
		// never show as targets.
		player.layer = 8;
		CharacterController cc = Add<CharacterController>(player);
		// The capsule spans y 0 to 2 around a centre 1 unit up.
		cc.center = new Vector3(0, 1, 0); cc.radius = 0.4f; cc.height = 2f;
		PlayerControl pc = Add<PlayerControl>(player);
		Add<PlayerHealth>(player);
		Add<DeathEffects>(player);
		GameObject camGo = Make("Main Camera", player.transform, new Vector3(0, 1.5f, 0));
		camGo.tag = "MainCamera";
		Camera cam = Add<Camera>(camGo);
		cam.fieldOfView = 60;
		Add<Skybox>(camGo).material = new Material();
		Animation walk = Add<Animation>(camGo);
		walk.AddClip(new AnimationClip { length = 1f }, "Walk0");
		walk.AddClip(new AnimationClip { length = 0.5f }, "Walk3");
		GlowEffect glow = Add<GlowEffect>(camGo);
		// The 800 by 480 texture matches the screen box Target tests points against.
		glow.postEffectsRenderTexture = new RenderTexture(800, 480, 16);
		Add<FinalBlit>(camGo).glowEffect = glow;
		Add<AudioListener>(camGo);
		pc.wCamera = camGo;
		Add<BoxCollider>(Make("Cube1", camGo.transform, new Vector3(0, 0, 1))).size = new Vector3(2, 4, 0.3f); // down to the feet, where knives aim
		GameObject shield = Make("shield", camGo.transform, new Vector3(0, 0, 0.8f)); // the ice shield's look
		GameObject gunGo = Make("gun", camGo.transform, new Vector3(0.3f, -0.3f, 0.5f));
		Add<AudioSource>(gunGo);
		gunfire gf = Add<gunfire>(gunGo);
		// Four fire sounds, twelve reload sounds and four snow sounds.
		gf.gfiresound = Sounds(4); gf.reloadsound = Sounds(12); gf.snowforbing = Sounds(4);
		gf.hitWithoutbullet = new AudioClip(); gf.hitWudi = new AudioClip(); gf.hitDoublescore = new AudioClip();
		gf.justforsnow = Add<AudioSource>(Make("justforsnow", gunGo.transform, Vector3.zero));
		// A damage of 100 equals the hit points World gives every zombie role except M, which has
		// 50.
		gf.damage = 100; gf.penetrateVal = 1; gf.reloadtime = 1f;
		gf.weaponCam = cam; gf.player = player;
		gf.firecross = firecross.gameObject; gf.spark = spark.gameObject; gf.fireWhite = fireWhite;
		gf.danjia = danjia; gf.onebullet_1 = onebullet1; gf.onebullet_2 = onebullet2;
		gf.noBullet_1 = noBullet1; gf.noBullet_2 = noBullet2;
		gf.bing = bonus[0]; gf.huo = bonus[1]; gf.jian = bonus[2];
		gf.shield = shield;
		gf.particle_concrete = concrete; gf.hitwithoutbulletParticle = hitwithoutbullet; gf.hitChickenParticle = hitChicken;
		gf.ammopercent = 10; gf.doublescorepercent = 10; gf.shieldpercent = 10; gf.bombpercent = 10; gf.medicinepercent = 10; gf.moneypercent = 30;
		GameObject flash = Make("MuzzleFlash", gunGo.transform, new Vector3(0, 0, 0.5f));
		Add<MuzzleFlash>(flash);
		Add<ParticleEmitter>(Make("flash", flash.transform, Vector3.zero));
		// Now that the gun exists, the reload button is pointed at it.
		reloadButton.GetComponent<UIButtonMessage>().target = gunGo;
		ps.gun = gunGo;
		gm.player = player;

		GameObject drag = Make("DragCross", null, Vector3.zero);
		DragCross dc = Add<DragCross>(drag);
		dc.player = player; dc.wcamera = cam; dc.hitpoint = firecross.gameObject;

		// ---- the world: maps, sections, missions, zombies, boxes, the branch sign.
		sm.player = player;
		World.Build(sm, player);

		// ---- UIManager last (see the top). PaymentSDK answers to it by its name.
		Add<AudioSource>(uiGo);
		// UIManager receives its AudioSource before it is added.
		UIManager ui = Add<UIManager>(uiGo);
		ui.panelPause = panelPause; ui.panelGameOver = panelGameOver; ui.panelGun = panelGun; ui.panelGotoplay = panelGotoplay;
		ui.panelGift = panelGift; ui.panelShop = panelShop; ui.panelUpgrade = panelUpgrade; ui.panelIfExchange = panelIfExchange;
		ui.panelIfRelive = panelIfRelive; ui.panelBeforePlay = panelBeforePlay; ui.panel321Shoot = panel321Shoot;
		ui.Yinying = yinying; ui.buyCoinsNum = buyCoinsNum; ui.reliveLabel = reliveLabel;
		// The shop coin labels and the relive label are handed over here.
		ui.gameoverKilled = tlk; ui.gameoverMoney = getMoney;
		ui.TTOPlay = new AudioClip(); ui.reliveSuccess = new AudioClip();
	}
}
