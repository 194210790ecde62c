// One test for each job the game offers, played through the example's scenes.
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class JobTests : Game
{
	/// <summary>
	/// Swaps Console.Out for a StringWriter while the action runs and returns what was written. The
	/// finally puts the old writer back even when the action throws, so a failed test does not
	/// leave later output captured. The Java bridge prints its calls, and the billing and ad lines
	/// checked below are printed too, so this is how tests see them.
	/// </summary>
	static string Printed(System.Action action)
	{
		var old = System.Console.Out;
		var text = new StringWriter();
		System.Console.SetOut(text);
		try { action(); } finally { System.Console.SetOut(old); }
		return text.ToString();
	}

	[Fact]
	public void LoadingScreenFollowsTheLoadThenTheGameReplacesIt()
	{
		// Level 0 is the loading scene. Its widgets are sampled after 0.2 s, and 0.1 s later each
		// one must have moved, turned, faded or swapped.
		Host.LoadLevel(0);
		Host.Run(0.2f);
		var panel = GameObject.Find("UI Root (2D)/Anchor/PanelLoading").transform;
		var bar = panel.FindChild("loadingBullet").GetComponent<UISprite>();
		Transform bullet = panel.FindChild("bullet"), sun = panel.FindChild("sun"), strip = panel.FindChild("shamo");
		int width = bar.width;
		float bulletX = bullet.localPosition.x, stripX = strip.localPosition.x, alpha = panel.FindChild("LabelLoading").GetComponent<AnimatedAlpha>().alpha;
		Quaternion sunTurn = sun.localRotation;
		// Single demands exactly one active horse frame, and its name is compared later to show
		// that the frames cycle.
		string horse = panel.FindChild("aGuyOnAHourse").Cast<Transform>().Single(t => t.gameObject.activeSelf).name;
		Host.Run(0.1f);
		Assert.True(bar.width > width && bullet.localPosition.x > bulletX && strip.localPosition.x < stripX);
		// The bar's width follows the bullet: the expected width is 10 + (x + 360) / 800 * 740,
		// and the real width may lag it by up to one pixel. For a bullet at x = 40 that is 10 +
		// 400 / 800 * 740 = 380, so the width must be 379 to 380.
		Assert.InRange(10 + (bullet.localPosition.x + 360) / 800 * 740 - bar.width, 0, 1);
		Assert.NotEqual(sunTurn, sun.localRotation);
		Assert.NotEqual(alpha, panel.FindChild("LabelLoading").GetComponent<AnimatedAlpha>().alpha);
		Assert.NotEqual(horse, panel.FindChild("aGuyOnAHourse").Cast<Transform>().Single(t => t.gameObject.activeSelf).name);
		// Until runs for at most 3 s, 180 frames, while the load finishes; after that the loading
		// scene's manager is gone and the menu's is present.
		Assert.True(Until(() => Host.Level == 1, 3));
		Assert.Null(GameObject.Find("YLUIManager"));
		Assert.NotNull(GameObject.Find("UIManager"));
	}

	[Fact]
	public void MenuShowsWhileTheFirstMapsSectionsLoopBehindIt()
	{
		// Menu loads level 1 and runs for 0.5 s while output is captured, so the interstitial
		// request made on entering the menu can be read.
		string printed = Printed(Menu);
		Assert.Contains("Adunion4Unity showInterstitialAd gamestart", printed);
		Assert.Equal(new Vector3(-10, 47, 0), GameObject.Find("UI Root (2D)/Anchor/panelGotoplay/SpritePlay").transform.localPosition);
		var sm = SceneManager.self;
		// The first map is one of the first three, so the first music and skybox apply under the
		// rule checked after the branch.
		Assert.InRange(sm.currentMadScene, 0, 2);
		var gm = GameManager.self;
		Assert.Same(gm.backMusic[0], gm.GetComponent<AudioSource>().clip);
		Assert.Same(sm.skyBoxMaterial[0], Cam.GetComponent<Skybox>().material);
		GameObject first = sm.testScene[0], last = sm.testScene[sm.testScene.Length - 1];
		Vector3 start = sm.player.transform.position;
		// Behind the menu the player keeps riding, and within 40 s the front section slot must
		// change.
		Assert.True(Until(() => sm.testScene[0] != first, 40));
		Assert.NotEqual(start, sm.player.transform.position);
		// The first section moved to the second-to-last slot, the branch section stays last, and
		// the next section waits at the current one's end.
		Assert.Same(first, sm.testScene[sm.testScene.Length - 2]);
		Assert.Same(last, sm.testScene[sm.testScene.Length - 1]);
		Assert.Equal(1, sm.currentScene);
		Assert.Equal(sm.bbScene.transform.FindChild("end").position, sm.aaScene.transform.position);
		Assert.False(GameManager.isplaying);
		Assert.Equal(0, sm.zombiesParent.childCount);
	}

	[Fact]
	public void StartingARoundCountsDownThenPlaysAtTheMinimums()
	{
		// Fifteen gift-shield seconds saved in prefs should become the round's shield.
		PlayerPrefs.SetInt("giftShield", 15);
		Menu();
		Send("UIManager", "gamePlay");
		// One second lets the before-play panel slide to the centre.
		Host.Run(1);
		Assert.Equal(Vector3.zero, PanelPos("panelBeforePlay"));
		Send("UIManager", "beforePlayCha");
		Assert.True(GameObject.Find("UI Root (2D)/Anchor/panel321Shoot").activeSelf);
		// The countdown takes four seconds: at 3.9 s it is still running, and one more tenth of a
		// second starts play and removes the panel.
		Host.Run(3.9f);
		Assert.False(GameManager.isplaying);
		Host.Run(0.1f);
		var gm = GameManager.self;
		Assert.True(GameManager.isplaying);
		Assert.Null(GameObject.Find("UI Root (2D)/Anchor/panel321Shoot"));
		// Each rate starts at its minimum; the 0.1 slack allows for the per-second rise shown in
		// DifficultyRisesPerSecondWhilePlaying during the frames since play began.
		Assert.InRange(playerstate.zombieCreateProbability, gm.minimumCreatePercent, gm.minimumCreatePercent + 0.1f);
		Assert.InRange(playerstate.zombieThrowProbability, gm.minimumThrowPercent, gm.minimumThrowPercent + 0.1f);
		Assert.InRange(playerstate.zombieKnifeSpeed, gm.minimumKnifeSpeed, gm.minimumKnifeSpeed + 0.1f);
		Assert.Equal(0, playerstate.specialCreateProbability);
		// The shield starts at the saved 15 and may already have counted down by up to a tenth.
		Assert.InRange(playerstate.withoutHurtedShield, 14.9f, 15);
		Assert.True(Gun.bing.gameObject.activeSelf && Gun.shield.activeSelf);
		// A fresh round has three lives and a full six-round clip.
		Assert.Equal(3, playerstate.health);
		Assert.Equal(6, playerstate.ammo);
		Assert.Equal(6, playerstate.ammoleft);
		Host.Run(1);
		Assert.Equal(new Vector3(0, 185, 0), GameObject.Find("UI Root (2D)/Anchor/PanelGun/SpriteScore").transform.localPosition);
	}

	[Fact]
	public void PlayingRidesSectionsToTheBranchSignAndShootingItPicksTheMap()
	{
		StartRound();
		// A long shield keeps the player from being hurt while the test waits.
		playerstate.withoutHurtedShield = 1000;
		var sm = SceneManager.self;
		var walk = sm.player.GetComponent<PlayerControl>();
		var mission = sm.bbScene.transform.FindChild("scene/mission1").GetComponent<missioninfo>();
		Assert.Equal(PlayerState.Stop, playerstate.mPlayerState);
		// The player stands still when play starts, sets off within 5 s, and walks at the speed
		// the section's mission sets.
		Assert.True(Until(() => playerstate.mPlayerState == PlayerState.Walk, 5));
		Assert.Equal(mission.playerSpeed, walk.WalkStep);
		// The first section's boxes are spawned under bbParentBox, as many as its sceneinfo asks
		// for.
		Assert.Equal(sm.bbScene.transform.FindChild("scene").GetComponent<sceneinfo>().boxNums, sm.bbParentBox.transform.childCount);
		int sections = sm.madScene[sm.currentMadScene].transform.childCount;
		Assert.True(Until(() => sm.currentScene == 3, 60));
		// The section left behind lost its boxes; the one ahead got its own.
		Assert.Empty(sm.bbParentBox.GetComponentsInChildren<destroyBox>());
		// Allows up to 60 s per section of the current map for the branch sign to appear. The sign
		// comes once every section has been passed, so currentScene is then one more than the
		// section count.
		Assert.True(Until(() => sm.gameChooseLR != null, 60 * sections));
		Assert.Equal(sections + 1, sm.currentScene);
		Host.Run(1);
		var sign = sm.gameChooseLR;
		bool left = sign.GetComponent<chooseLRrotate>().isLeft;
		// Tapping the centre of the sign's collider chooses the side the sign shows: left gives
		// leftNum and right gives rightNum.
		TapAt(Centre(sign.transform));
		Assert.Equal(left ? sm.leftNum : sm.rightNum, sm.currentMadScene);
		Assert.Equal(4f, walk.WalkStep);
		// Maps 0 to 5 use skybox 0 and later maps use skybox 1. Music 0 is for maps 0 to 2, music
		// 1 for maps 3 to 5 and music 2 after that, so map 4 gets skybox 0 and music 1.
		Assert.Same(sm.skyBoxMaterial[sm.currentMadScene <= 5 ? 0 : 1], Cam.GetComponent<Skybox>().material);
		Assert.Same(GameManager.self.backMusic[sm.currentMadScene <= 2 ? 0 : sm.currentMadScene <= 5 ? 1 : 2], GameManager.self.GetComponent<AudioSource>().clip);
		Assert.Contains(sm.madScene[sm.currentMadScene].transform.FindChild("testscene1").gameObject, new[] { sm.aaScene, sm.bbScene });
	}

	[Fact]
	public void ZombiesSpawnWalkInThrowHomingKnivesAndLeave()
	{
		StartRound();
		var sm = SceneManager.self;
		// Forcing the throw chance to 100 makes the thrower throw.
		playerstate.zombieThrowProbability = 100;
		// WaitFor also forces spawning to 100 and returns a one-fire knife thrower in plain view
		// whose marker's isFanqi is false.
		var thrower = WaitFor(z => z.GetComponent<throwknife>() != null && z.myStye == Zombiestye.onefire && !z.beforeTrans.GetComponent<zombieinfo>().isFanqi);
		var marker = thrower.beforeTrans;
		Assert.Same(sm.zombiesParent, thrower.transform.parent);
		// The zombie walks to its marker within 3 s.
		Assert.True(Until(() => Vector3.Distance(thrower.transform.position, marker.position) < 0.1f, 3));
		Flyknife knife = null;
		Assert.True(Until(() => (knife = Object.FindObjectsOfType<Flyknife>().FirstOrDefault()) != null, 5));
		float far = Vector3.Distance(knife.transform.position, sm.player.transform.position);
		Host.Frame();
		// One frame later the knife is nearer the player, so it is flying at him.
		Assert.True(Vector3.Distance(knife.transform.position, sm.player.transform.position) < far);
		var info = marker.GetComponent<zombieinfo>();
		// The thrower leaves within its marker's move time twice, there and back, plus its stay
		// time and 0.1 s of slack: a move time of 1 and a stay of 2 give 4.1 s.
		Assert.True(Until(() => !thrower, info.zombieMoveTime * 2 + info.zombieStayTime + 0.1f));
	}

	[Fact]
	public void TapsFireTheClipAndTheReloadButtonRefillsIt()
	{
		StartRound();
		var gun = Gun;
		var sound = gun.GetComponent<AudioSource>();
		// A tap at (400, 470) lands in the play area: it fires one of the six rounds, moves the
		// cross, shows the spark and plays the first fire sound.
		Host.Tap(400, 470);
		Host.Frame();
		Assert.Equal(5, playerstate.ammoleft);
		Assert.Equal(new Vector3(0, 230, 0), gun.firecross.transform.localPosition);
		Assert.True(gun.spark.activeSelf);
		Assert.Same(gun.gfiresound[0], sound.lastOneShot);
		Host.Run(0.1f);
		// After 0.1 s the clip display shows one sprite for each round left.
		Assert.Equal(5, gun.danjia.GetComponentsInChildren<UISprite>().Length);
		// Five more taps empty the clip and bring up the first no-bullet hint.
		for (int i = 0; i < 5; i++) { Host.Tap(400, 470); Host.Frame(); }
		Assert.Equal(0, playerstate.ammoleft);
		Assert.True(gun.noBullet_1.activeSelf);
		// Firing on an empty clip brings up the second hint.
		Host.Tap(400, 470);
		Host.Frame();
		Assert.True(gun.noBullet_2.activeSelf);
		Host.Run(0.5f); // the gun panel has slid in
		Host.Tap(60, 120); // the reload button: it reloads, and the tap does not fire
		Host.Frame();
		// The tap landed on the reload button's collider, and reloading hides both hints.
		Assert.Equal("ButtonReload", UICamera.lastHit.collider.name);
		Assert.False(gun.noBullet_1.activeSelf || gun.noBullet_2.activeSelf);
		// After twice reloadtime plus 0.1 s there are two rounds, so each reloadtime adds one
		// round.
		Host.Run(gun.reloadtime * 2 + 0.1f);
		Assert.Equal(2, playerstate.ammoleft);
		Assert.Equal(2, gun.danjia.GetComponentsInChildren<UISprite>().Length);
		// With the always-fire power-up, a shot uses the second sound and costs no round.
		playerstate.canAlwaysFire = 5;
		Host.Tap(400, 470);
		Host.Frame();
		Assert.Same(gun.gfiresound[1], sound.lastOneShot);
		Assert.Equal(2, playerstate.ammoleft);
	}

	[Fact]
	public void BodyShotsAndHeadshotsKillForTheirScores()
	{
		StartRound();
		// Plain enemies: zombie ID 0, able to fire, and with no guaiwu12 part.
		System.Func<ZombieDamageReceiver, bool> enemy = z => z.zombieID == 0 && z.myStye != Zombiestye.nofire && z.GetComponentInChildren<guaiwu12>() == null;
		var body = WaitFor(enemy);
		// A body shot kills at once for 150 points, counts one kill, and swaps the model for its
		// broken pieces.
		TapAt(Aim(body, null));
		Assert.True(body.isDead);
		Assert.Equal(150, playerstate.missionfenshu);
		Assert.Equal(1, playerstate.killedEnemyCount);
		Assert.True(body.transform.FindChild("suipian").gameObject.activeSelf);
		Assert.False(body.transform.FindChild("guaiwu").gameObject.activeSelf);
		// Waits for a zombie whose head collider is the first thing the gun's ray meets.
		var head = WaitFor(enemy, "head");
		TapAt(Aim(head, "head"));
		Assert.True(head.isDead);
		// The headshot adds 300, taking the score from 150 to 450, and shows a headshot sign in
		// the gun panel.
		Assert.Equal(450, playerstate.missionfenshu);
		Assert.Equal(1, playerstate.headshot);
		Assert.NotNull(GameObject.Find("UI Root (2D)/Anchor/PanelGun/headshot(Clone)"));
	}

	[Fact]
	public void ABrokenBoxGivesItsPickupAndThePickupsTimerRunsOut()
	{
		StartRound();
		var gun = Gun;
		// With the ammo chance at 100, defineInboxpercents makes the boxes hold ammo.
		gun.ammopercent = 100;
		gun.defineInboxpercents();
		Transform box = null;
		// Waits up to 10 s for a spawned box whose first child's collider is the first thing the
		// ray meets at its centre.
		Assert.True(Until(() => (box = Object.FindObjectsOfType<destroyBox>().Select(b => b.transform.GetChild(0)).FirstOrDefault(b => FirstHit(Centre(b)) == b.GetComponent<BoxCollider>())) != null, 10));
		TapAt(Centre(box));
		// Breaking the box scores 50, hides it, and shows its pieces and the ammo pickup.
		Assert.Equal(50, playerstate.missionfenshu);
		Assert.False(box.gameObject.activeSelf);
		Assert.True(box.parent.FindChild("suipian").gameObject.activeSelf);
		var ammo = box.parent.FindChild("ammo");
		Assert.True(ammo.gameObject.activeSelf);
		TapAt(Centre(ammo));
		Assert.False(ammo.gameObject.activeSelf);
		// Taking the pickup starts the always-fire timer at the first power-up level, checked to
		// one decimal place, and shows the flame.
		Assert.Equal(LevelManager.self.powerupTimeLevel[0], playerstate.canAlwaysFire, 1);
		Assert.True(gun.huo.gameObject.activeSelf);
		// Half a second before the timer ends the flame is fading, and 0.1 s after it ends the
		// flame is off.
		Host.Run(LevelManager.self.powerupTimeLevel[0] - 0.5f);
		Assert.True(gun.huo.GetComponent<AnimatedAlpha>().alpha < 1);
		Host.Run(0.6f);
		Assert.False(gun.huo.gameObject.activeSelf);
	}

	[Fact]
	public void ScoreDigitsRollThenSettleHalfASecondLater()
	{
		StartRound();
		// 12345 plus the 50 that a box adds makes 12395.
		playerstate.missionfenshu = 12345;
		playerstate.self.AddBox();
		var labels = Enumerable.Range(1, 9).Select(i => GameObject.Find("UI Root (2D)/Anchor/PanelGun/SpriteScore/fenshuScore/LabelScore" + i).GetComponent<UILabel>()).ToArray();
		Host.Frame();
		// The first digit is still rolling, so it is not yet the final 5.
		Assert.NotEqual("5", labels[0].text);
		Assert.Equal("+50", GameObject.Find("UI Root (2D)/Anchor/PanelGun/addYellowScore(Clone)/LabelAddScores").GetComponent<UILabel>().text);
		Host.Run(0.6f);
		// After 0.6 s the nine labels settle, lowest digit first and padded with zeros: 12395
		// reads 5, 9, 3, 2, 1 and then four zeros.
		Assert.Equal("593210000", string.Concat(labels.Select(l => l.text)));
	}

	[Fact]
	public void AKnifeAtCube1HurtsAndShakesAndZeroHealthOffersRelive()
	{
		StartRound();
		// With one life left, one knife ends the round.
		playerstate.health = 1;
		var anim = Cam.GetComponent<Animation>();
		var cube = Cam.transform.FindChild("Cube1");
		var knifePrefab = SceneManager.self.zombies.First(z => z.GetComponent<throwknife>() != null).GetComponent<throwknife>().knife.gameObject;
		// A thrower's knife prefab placed 3 units in front of Cube1 must reach it and be gone
		// within 2 s.
		var knife = (GameObject)Object.Instantiate(knifePrefab, cube.position + cube.forward * 3, Quaternion.identity);
		Assert.True(Until(() => !knife, 2));
		Assert.Equal(0, playerstate.health);
		// The hit takes the last life and plays the camera's Walk3 animation as the shake, with a
		// tip shown in PanelTips.
		Assert.True(anim.IsPlaying("Walk3"));
		Assert.NotNull(GameObject.Find("UI Root (2D)/Anchor/PanelTips/daoba(Clone)"));
		Host.Frame();
		// On the next frame time stops and the player is dead; a second later the relive panel
		// offers a revive for $100.
		Assert.Equal(0, Time.timeScale);
		Assert.True(GameManager.playerdead);
		Host.Run(1);
		Assert.Equal(Vector3.zero, PanelPos("panelIfRelive"));
		Assert.Equal("$100", GameObject.Find("UI Root (2D)/Anchor/panelIfRelive/reliveLabel").GetComponent<UILabel>().text);
	}

	[Fact]
	public void RelivePaysItsPriceAndDecliningEndsWithTheSummary()
	{
		// 150 coins pay for one $100 revive but not the next.
		PlayerPrefs.SetInt("jinqian", 150);
		StartRound();
		playerstate.missionfenshu = 12345;
		playerstate.killedEnemyCount = 3;
		playerstate.health = 0;
		Host.Run(1);
		// Reviving takes 100 coins, leaving 50. It doubles the price to 200 and gives back three
		// lives and normal time.
		Send("UIManager", "ifreliveYes");
		Assert.Equal(50, playerstate.jinqian);
		Assert.Equal(200, playerstate.reliveMoney);
		Assert.Equal(3, playerstate.health);
		Assert.Equal(1, Time.timeScale);
		Assert.False(GameManager.playerdead);
		playerstate.health = 0;
		Host.Run(1);
		Assert.Equal("$200", GameObject.Find("UI Root (2D)/Anchor/panelIfRelive/reliveLabel").GetComponent<UILabel>().text);
		// At $200 with only 50 coins, the exchange panel comes up with a way back to relive rather
		// than to upgrade.
		Send("UIManager", "ifreliveYes");
		Host.Run(1);
		Assert.Equal(Vector3.zero, PanelPos("panelIfExchange"));
		Assert.NotNull(GameObject.Find("UI Root (2D)/Anchor/panelIfExchange/ButtonNotoIfrelive"));
		Assert.Null(GameObject.Find("UI Root (2D)/Anchor/panelIfExchange/ButtonNotoUpgrade"));
		Send("UIManager", "ifexchangeNotoIfrelive");
		Host.Run(1);
		Assert.Equal(Vector3.zero, PanelPos("panelIfRelive"));
		// Declining ends the round. The summary shows 3 kills and 123 coins, a hundredth of 12345
		// rounded down, so 50 + 123 = 173 coins are kept and 3 is saved as the kill record.
		Send("UIManager", "ifreliveNo");
		Host.Run(2);
		Assert.Equal(Vector3.zero, PanelPos("panelGameOver"));
		Assert.Equal("3", Get<UILabel>("UI Root (2D)/Anchor/panelGameOver/Kill_TLK").text);
		Assert.Equal("123", Get<UILabel>("UI Root (2D)/Anchor/panelGameOver/GetMoney").text);
		Assert.NotNull(GameObject.Find("UI Root (2D)/Anchor/panelGameOver/TLK_record"));
		Assert.Equal(3, PlayerPrefs.GetInt("TLK"));
		Assert.Equal(173, playerstate.jinqian);
		// Leaving the summary shows the menu again, with no round running.
		Send("UIManager", "gameoverMenu");
		Host.Run(1);
		Assert.Equal(new Vector3(-10, 47, 0), GameObject.Find("UI Root (2D)/Anchor/panelGotoplay/SpritePlay").transform.localPosition);
		Assert.False(GameManager.isplaying);
	}

	[Fact]
	public void PauseFreezesTimeAndReachesShopUpgradeAndHome()
	{
		StartRound();
		// Pause stops the clock: a second of frames leaves Time.time unchanged, mutes the listener
		// and stops the music.
		Send("UIManager", "gamePause");
		float time = Time.time;
		Host.Run(1);
		Assert.Equal(time, Time.time);
		Assert.Equal(0, AudioListener.volume);
		Assert.Equal(GameState.Pause, GameManager.State);
		Assert.False(GameManager.self.GetComponent<AudioSource>().isPlaying);
		Assert.Equal(Vector3.zero, PanelPos("panelPause"));
		// When reached from pause, the shop and upgrade panels each carry a back button to pause.
		Send("UIManager", "pauseShop");
		Host.Run(1);
		Assert.Equal(Vector3.zero, PanelPos("panelShop"));
		Assert.NotNull(GameObject.Find("UI Root (2D)/Anchor/panelShop/shopBacktoPause"));
		Send("UIManager", "shopBackToPause");
		Send("UIManager", "pauseUpgrade");
		Host.Run(1);
		Assert.Equal(Vector3.zero, PanelPos("panelUpgrade"));
		Assert.NotNull(GameObject.Find("UI Root (2D)/Anchor/panelUpgrade/upgradeBackPause"));
		Send("UIManager", "upgradeBackPause");
		Host.Run(1);
		Assert.Equal(Vector3.zero, PanelPos("panelPause"));
		// Resuming runs time again and restores the volume.
		Send("UIManager", "pauseResume");
		Host.Run(0.5f);
		Assert.True(Time.time > time);
		Assert.Equal(1, AudioListener.volume);
		Send("UIManager", "gamePause");
		playerstate.missionfenshu = 500;
		// Going home from pause drops the round's score, sets the time scale back to 1 and returns
		// to the menu.
		Send("UIManager", "pauseHome");
		Host.Run(1);
		Assert.Equal(1, Time.timeScale);
		Assert.False(GameManager.isplaying);
		Assert.Equal(0, playerstate.missionfenshu);
		Assert.Equal(new Vector3(-10, 47, 0), GameObject.Find("UI Root (2D)/Anchor/panelGotoplay/SpritePlay").transform.localPosition);
	}

	[Fact]
	public void UpgradesTakeCoinsSaveTheLevelAndChangePlay()
	{
		// With 2000 coins, the first life-star level costs 1000 and the next is then priced at
		// 3000.
		PlayerPrefs.SetInt("jinqian", 2000);
		Menu();
		Send("UIManager", "menuUpgrade");
		Host.Run(1);
		Assert.Equal(Vector3.zero, PanelPos("panelUpgrade"));
		var lm = LevelManager.self;
		Send("UIManager", "upgradeLifestars");
		Assert.Equal(1000, playerstate.jinqian);
		Assert.Equal(1, PlayerPrefs.GetInt("lifestars"));
		// Level one fills the star bar to 36 pixels; the bar is displaced and settles back to zero
		// within 0.5 s.
		Assert.Equal(36, lm.lifeStars_Sprite.width);
		Assert.Equal("3000", lm.lifeStars_Label.text);
		Assert.NotEqual(Vector3.zero, lm.lifestars.transform.localPosition);
		Host.Run(0.5f);
		Assert.Equal(Vector3.zero, lm.lifestars.transform.localPosition);
		// A second buy, with 1000 coins of the 3000 needed, takes nothing and opens the exchange
		// panel. Its yes leads to the shop, which has a back button to upgrade.
		Send("UIManager", "upgradeLifestars");
		Host.Run(1);
		Assert.Equal(1000, playerstate.jinqian);
		Assert.Equal(Vector3.zero, PanelPos("panelIfExchange"));
		Assert.NotNull(GameObject.Find("UI Root (2D)/Anchor/panelIfExchange/ButtonNotoUpgrade"));
		Send("UIManager", "ifexchangeYes");
		Host.Run(1);
		Assert.Equal(Vector3.zero, PanelPos("panelShop"));
		Assert.NotNull(GameObject.Find("UI Root (2D)/Anchor/panelShop/shopBacktoUpgrade"));
		Send("UIManager", "shopBackToUpgrade");
		Send("UIManager", "upgradeBackMenu");
		Send("UIManager", "gamePlay");
		Send("UIManager", "beforePlayCha");
		Host.Run(4.1f);
		// The one life star adds a life: 3 + 1 = 4.
		Assert.Equal(4, playerstate.health);
	}

	[Fact]
	public void ShopChargesGoToBillingWhichAnswersUnpaidAndLinksAndBackKeyWork()
	{
		Menu();
		// Buying while billing answers unpaid prints the charge and adds no coins.
		string printed = Printed(() => { Send("UIManager", "menuShop"); Send("UIManager", "Buy1"); });
		Assert.Contains("PaymentSDK doCharge 1 -> 0,1", printed);
		Assert.Equal(0, playerstate.jinqian);
		PaymentSDK.getInstance.answerPaid = true;
		// With paid answers, Buy2 gives 3000 coins and saves them. The gift spree adds 8000 for
		// 11000, saves 15 shield seconds and sets isbigmoney.
		Send("UIManager", "Buy2");
		Assert.Equal(3000, playerstate.jinqian);
		Assert.Equal(3000, PlayerPrefs.GetInt("jinqian"));
		Send("UIManager", "giftSpree");
		Assert.Equal(11000, playerstate.jinqian);
		Assert.Equal(15, PlayerPrefs.GetInt("giftShield"));
		Assert.Equal(1, PlayerPrefs.GetInt("isbigmoney"));
		PaymentSDK.getInstance.answerPaid = false;
		Send("UIManager", "shopBackToMenu");
		Send("UIManager", "menuGift");
		Host.Run(1);
		Assert.Equal(Vector3.zero, PanelPos("panelGift"));
		Send("UIManager", "giftbacktomenu");
		// More games, rate and share each print their call.
		printed = Printed(() => { Send("UIManager", "MoreGame"); Send("UIManager", "Rate"); Send("UIManager", "Share"); });
		Assert.Contains("startMoreGame", printed);
		Assert.Contains("Adunion4Unity linkTo gamescore", printed);
		Assert.Contains("startShare", printed);
		Host.Run(1);
		// Escape on the menu asks the app to quit.
		Host.PressKey(KeyCode.Escape);
		Host.Frame();
		Assert.True(Host.QuitRequested);
	}

	[Fact]
	public void DifficultyRisesPerSecondWhilePlaying()
	{
		StartRound();
		// The shield holds off damage so the round runs its full 10 s.
		playerstate.withoutHurtedShield = 1000;
		var gm = GameManager.self;
		Host.Run(10);
		// Over 10 s the spawn and throw chances rise by about 1 a second and knife speed by about
		// 0.1 a second, each within 2 percent.
		Assert.InRange(playerstate.zombieCreateProbability, gm.minimumCreatePercent + 9.8f, gm.minimumCreatePercent + 10.2f);
		Assert.InRange(playerstate.zombieThrowProbability, gm.minimumThrowPercent + 9.8f, gm.minimumThrowPercent + 10.2f);
		Assert.InRange(playerstate.zombieKnifeSpeed, gm.minimumKnifeSpeed + 0.98f, gm.minimumKnifeSpeed + 1.02f);
		Assert.Equal(0, playerstate.specialCreateProbability);
		// The special chance stays at 0 for the first 10 s and is between 7 and 9 by 20 s.
		Host.Run(10);
		Assert.InRange(playerstate.specialCreateProbability, 7f, 9f);
	}

	[Fact]
	public void CoinsUpgradesAndRecordsStayAcrossRunsUntilDeleteData()
	{
		// ODO = 7 is set to check that it is kept across runs.
		PlayerPrefs.SetInt("jinqian", 1000);
		PlayerPrefs.SetInt("ODO", 7);
		Menu();
		// Buying a score-times level costs 150 of the 1000 coins.
		Send("UIManager", "upgradeScoreTimes");
		Host.PressKey(KeyCode.Escape);
		Host.Frame();
		Assert.True(Host.QuitRequested);
		// Host.Reset starts a new run, but PlayerPrefs lives in the test's own file (see Game), so
		// the coins, the upgrade and ODO are still there.
		Host.Reset();
		Menu();
		Assert.Equal(850, playerstate.jinqian);
		Assert.Equal(36, LevelManager.self.scoreTimes_Sprite.width);
		Assert.Equal(7, PlayerPrefs.GetInt("ODO"));
		// DeleteData followed by Save clears the prefs, so the next run starts with no coins and
		// no upgrade.
		Send("UIManager", "DeleteData");
		PlayerPrefs.Save();
		Host.Reset();
		Menu();
		Assert.Equal(0, playerstate.jinqian);
		Assert.Equal(0, LevelManager.self.scoreTimes_Sprite.width);
	}

	[Fact]
	public void MenuAndGunPanelWidgetsAnimate()
	{
		Menu();
		// The menu turns on multi-touch and gives DragCross a touch area one third of the screen
		// wide.
		Assert.True(Input.multiTouchEnabled);
		Assert.Equal(Screen.width / 3, GameObject.Find("DragCross").GetComponent<DragCross>().touchRect.width);
		var play = GameObject.Find("UI Root (2D)/Anchor/panelGotoplay/SpritePlay").transform;
		var star = play.FindChild("menuStar");
		var reload = GameObject.Find("UI Root (2D)/Anchor/PanelGun/withgun/ButtonReload/reloadIcon").transform;
		Vector3 scale = play.localScale;
		Quaternion starTurn = star.rotation, reloadTurn = reload.localRotation;
		// In 0.5 s the play button pulses between scale 1 and 1.2, its star turns, and the reload
		// icon turns 45 degrees, which is 90 a second.
		Host.Run(0.5f);
		Assert.NotEqual(scale, play.localScale);
		Assert.InRange(play.localScale.x, 1f, 1.2f);
		Assert.NotEqual(starTurn, star.rotation);
		Assert.InRange(Quaternion.Angle(reloadTurn, reload.localRotation), 44.9f, 45.1f);
		var scroll = GameObject.Find("UI Root (2D)/Anchor/panelUpgrade/UpgradeScroll").transform;
		Host.Run(0.2f);
		// After 0.7 s in the menu, the upgrade list has scrolled to a fixed spot.
		Assert.Equal(new Vector3(110.4678f, 2259, 0), scroll.localPosition);
		var bar = GameObject.Find("UI Root (2D)/Anchor/panelUpgrade/SpriteScroll/scrollbar").GetComponent<UISprite>();
		Assert.Equal(UIWidget.Pivot.Center, bar.pivot);
		// Scrolling to 2360 pins the scrollbar to the top and shrinks it to 23 pixels.
		scroll.localPosition = new Vector3(0, 2360, 0);
		Host.Frame();
		Assert.Equal(UIWidget.Pivot.Top, bar.pivot);
		Assert.Equal(23, bar.height);
		var noBullet = Gun.noBullet_1.GetComponent<NoBulletUI>();
		// The two no-bullet frames show one at a time and swap within 0.125 s.
		noBullet.gameObject.SetActive(true);
		Host.Frame();
		bool first = noBullet.noBullet1.activeSelf;
		Assert.NotEqual(first, noBullet.noBullet2.activeSelf);
		Host.Run(0.125f);
		Assert.NotEqual(first, noBullet.noBullet1.activeSelf);
		// Each testsceneinfo points at its own object.
		Assert.All(Object.FindObjectsOfType<testsceneinfo>(), t => Assert.Same(t.gameObject, t.testScene));
		// Seen side-on from 8 m off, a metre below, the box's ammo swaps to doubleScore.
		var box = (GameObject)Object.Instantiate(SceneManager.self.box[1], Vector3.zero, Quaternion.identity);
		var ammo = box.transform.FindChild("ammo");
		box.transform.position = Cam.transform.position + new Vector3(0, 1, 8) - ammo.localPosition;
		ammo.gameObject.SetActive(true);
		Host.Run(0.4f);
		Assert.True(box.transform.FindChild("doubleScore").gameObject.activeSelf && !ammo.gameObject.activeSelf);
	}

	[Fact]
	public void EffectPrefabsPlayOutAndRemoveThemselves()
	{
		StartRound();
		var z = SceneManager.self.zombies[1].GetComponent<ZombieDamageReceiver>();
		Vector3 at = Cam.transform.position + Cam.transform.forward * 5;
		// The effects are dropped 5 units in front of the camera, and each must run and remove
		// itself on its own timing.
		var bolt = (GameObject)Object.Instantiate(z.thunderbolt, at, Quaternion.identity);
		var arrow = (GameObject)Object.Instantiate(z.arrowbase, at, Quaternion.identity);
		var drop = (GameObject)Object.Instantiate(z.particles, at, Quaternion.identity);
		var box = (GameObject)Object.Instantiate(SceneManager.self.box[1], at, Quaternion.identity);
		var chicken = (ParticleSystem)Object.Instantiate(Gun.hitChickenParticle, at, Quaternion.identity);
		Host.Run(0.1f);
		// After 0.1 s the bolt has turned and the chicken particles are still alive.
		Assert.NotEqual(Quaternion.identity, bolt.transform.rotation);
		Assert.True(chicken.IsAlive(true));
		Host.Run(0.2f);
		// The arrow is gone by 0.3 s; the drop is gone within 3 s more and leaves an explosion
		// behind.
		Assert.False(arrow);
		Assert.True(Until(() => !drop, 3));
		Assert.NotNull(GameObject.Find("explosion(Clone)"));
		// Showing the box's money and pieces sets the pieces flying on the next frame.
		box.transform.FindChild("money").gameObject.SetActive(true);
		box.transform.FindChild("suipian").gameObject.SetActive(true);
		Host.Frame();
		Assert.NotEqual(Vector3.zero, box.transform.FindChild("suipian/piece0").GetComponent<Rigidbody>().velocity);
		Host.Run(1.5f);
		// 1.5 s later the bolt is gone and the money has turned.
		Assert.False(bolt);
		Assert.NotEqual(Quaternion.identity, box.transform.FindChild("money").localRotation);
		Host.Run(1.5f);
		// Another 1.5 s removes the pieces, and 4.2 s after that the box itself is gone.
		Assert.Null(box.transform.FindChild("suipian"));
		Host.Run(4.2f);
		Assert.False(box);
		// The muzzle-flash message emits one particle from the gun's emitter, and blackUI's
		// Destroyself removes blackUI.
		string printed = Printed(() => Send("MuzzleFlash", "MuzzleFlash1"));
		Assert.Equal(1, Gun.GetComponentInChildren<ParticleEmitter>().emitted);
		Send("blackUI", "Destroyself");
		Assert.Null(GameObject.Find("blackUI"));
	}

	[Fact]
	public void CombineMeshesMergesItsChildrenAndFinalBlitBlitsTheGlow()
	{
		Menu();
		// Activating the section runs its mesh combiner: the parent takes the first child's
		// material, and one frame later the parent's mesh holds both children's meshes.
		var section = SceneManager.self.madScene[0].transform.FindChild("testscene3");
		var whole = section.FindChild("CombineMeshes");
		section.gameObject.SetActive(true);
		whole.SendMessage("GetChildMaterial");
		Assert.Same(whole.GetChild(0).GetComponent<MeshRenderer>().sharedMaterial, whole.GetComponent<MeshRenderer>().sharedMaterial);
		Host.Frame();
		var mesh = whole.GetComponent<MeshFilter>().sharedMesh;
		// 8 vertices and 12 indices mean two meshes of 4 vertices and 2 triangles each.
		// CombineMeshes shifts the second mesh's indices by the 4 vertices before them, and a
		// corner of the second child appears at its world position plus (1, 1, 0).
		Assert.Equal(8, mesh.vertices.Length);
		Assert.Equal(12, mesh.triangles.Length);
		Assert.Contains(whole.GetChild(1).position + new Vector3(1, 1, 0), mesh.vertices);
		// The children lose their mesh filters, and the glow effect's render texture is what was
		// last blitted.
		Assert.Null(whole.GetChild(0).GetComponent<MeshFilter>());
		Assert.Same(Cam.GetComponent<GlowEffect>().postEffectsRenderTexture, Graphics.lastSource);
	}

	[Fact]
	public void MathHelpersGiveSmoothNoiseAndTriangleAndEdgeAnswers()
	{
		// Over 600 frames, 10 s, the smooth noise for 100 never moves more than 0.05 in one frame,
		// but it does change.
		float last = SmoothRandom.Get(100), min = last, max = last;
		for (int i = 0; i < 600; i++)
		{
			Host.Frame();
			float v = SmoothRandom.Get(100);
			Assert.InRange(v - last, -0.05f, 0.05f);
			min = Mathf.Min(min, v); max = Mathf.Max(max, v);
			last = v;
		}
		Assert.True(max > min);
		Assert.InRange(SmoothRandom.GetVector3(1).magnitude, 0, 4);
		Vector3 a = Vector3.zero, b = new Vector3(4, 0, 0), c = new Vector3(0, 4, 0), inside = new Vector3(1, 1, 0), outside = new Vector3(3, 3, 0), edge = new Vector3(2, 0, 0);
		// A point on an edge counts as inside, and a triangle with two corners the same contains
		// nothing.
		Assert.True(Tools.IsPointInsideTriangle(ref inside, ref a, ref b, ref c));
		Assert.True(Tools.IsPointInsideTriangle(ref edge, ref a, ref b, ref c));
		Assert.False(Tools.IsPointInsideTriangle(ref outside, ref a, ref b, ref c));
		Assert.False(Tools.IsPointInsideTriangle(ref inside, ref a, ref b, ref b));
		// An edge's line is its end minus its start: from c to b that is (4, -4, 0).
		Assert.Equal(b - c, new Edge(new Point { position = c }, new Point { position = b }).line);
	}

	[Fact]
	public void AdunionInsCallsTheJavaBridgeAfterInit()
	{
		// Init asks the bridge for the current activity and passes it on; each ad call after that
		// prints as a static call on the bridge class.
		var ads = AdunionIns.Instance;
		string printed = Printed(() =>
		{
			ads.InitAdunionInsCs();
			ads.ShowFullScreenAdCs("pause");
			ads.ShowBannerAdCs(2);
			ads.CloseBannerAdCs();
		});
		Assert.Contains("com.unity3d.player.UnityPlayer.currentActivity", printed);
		Assert.Contains("com.freeworld.unions.JoyAd4Unity.InitAdunionUnity(", printed);
		Assert.Contains("com.freeworld.unions.JoyAd4Unity.ShowAd(pause)", printed);
		Assert.Contains("com.freeworld.unions.JoyAd4Unity.ShowBannerAd(2)", printed);
		Assert.Contains("com.freeworld.unions.JoyAd4Unity.CloseBannerAd()", printed);
	}
}
