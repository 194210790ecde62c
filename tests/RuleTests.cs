// The rules the jobs rest on: where a shot stops, what each target does when hit, pickup bands,
// score multipliers and clamps, the digit split, upgrade prices and levels, records, difficulty
// caps, special zombies, the branch choice.
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test drives a real round or menu through helpers inherited from Game, sets the player state
/// it needs directly, then checks scores, prefs, panels and scene objects after the play loop has
/// run.
/// </summary>
public class RuleTests : Game
{
	/// <summary>
	/// The point on the camera's forward ray the given number of metres ahead; with 0 it is the
	/// camera position itself.
	/// </summary>
	static Vector3 Ahead(float metres) { return Cam.transform.position + Cam.transform.forward * metres; }

	/// <summary>A new box (SceneManager.box[1]) whose crate stands on the line of sight this far ahead.</summary>
	static Transform BoxAhead(float metres)
	{
		// Placed at the origin first, so the crate's offset from the box origin can be measured
		// from the fresh instance.
		var box = (GameObject)Object.Instantiate(SceneManager.self.box[1], Vector3.zero, Quaternion.identity);
		var crate = box.transform.GetChild(0);
		// Shifts the box by the crate's offset, so the crate's centre, not the box origin, lands
		// on the ray; if the crate centre sits 0.5 above the box origin, the box goes 0.5 below
		// the target point.
		box.transform.position = Ahead(metres) - (Centre(crate) - box.transform.position);
		return crate;
	}

	[Fact]
	public void AShotPassesWhatItsPenetrationAllowsNearestFirstAndStopsAtTheFloor()
	{
		StartRound();
		playerstate.withoutHurtedShield = 1000;
		// Excludes zombies carrying a guaiwu12 component or a dunpai child, so one tap kills the
		// chosen one, as the isDead check relies on.
		System.Func<ZombieDamageReceiver, bool> plain = z => z.zombieID == 0 && z.GetComponentInChildren<guaiwu12>() == null && z.transform.FindChild("guaiwu/dunpai") == null;
		var zombie = WaitFor(plain);
		var aim = Aim(zombie, null);
		var dir = (aim - Cam.transform.position).normalized;
		var crate = BoxAhead(0);
		// Moves the box so the crate centre sits 1.5 m past the zombie on the same ray; the shot
		// meets the zombie first and reaches the crate only by passing through.
		crate.parent.position += aim + dir * 1.5f - Centre(crate);
		TapAt(aim);
		Assert.True(zombie.isDead);
		// With the default penetration the shot goes through the zombie and also breaks the crate,
		// which deactivates it.
		Assert.False(crate.gameObject.activeSelf);
		var second = WaitFor(plain);
		aim = Aim(second, null);
		crate = BoxAhead(0);
		crate.parent.position += aim + (aim - Cam.transform.position).normalized * 1.5f - Centre(crate);
		// With penetration 0 the shot stops at its nearest hit, the zombie, so this crate must
		// stay active.
		Gun.penetrateVal = 0;
		TapAt(aim);
		Assert.True(second.isDead);
		Assert.True(crate.gameObject.activeSelf);
		// A point 3 m ahead and 1.5 m below the camera, checked to hit the floor before anything
		// else.
		var floor = Cam.transform.position + Cam.transform.forward * 3 - Vector3.up * 1.5f;
		Assert.Equal("Floor", FirstHit(floor).tag);
		TapAt(floor);
		Assert.NotNull(GameObject.Find("particle_concrete(Clone)"));
	}

	[Fact]
	public void EachBandGivesItsPickupAndShootingThePickupAppliesIt()
	{
		StartRound();
		var gun = Gun;
		playerstate.specialCreateProbability = 92;
		string[] names = { "ammo", "doubleScore", "shield", "bomb", "medicine", "money", "bigmoney" };
		for (int i = 0; i < names.Length; i++)
		{
			// The bigmoney flag is on only for the last pass, the only case that differs from the
			// money pass.
			PlayerPrefs.SetInt("isbigmoney", names[i] == "bigmoney" ? 1 : 0);
			int[] p = new int[6];
			// Only one band gets weight; Min folds both money and bigmoney (i = 5 and 6) onto the
			// money band, e.g. i = 3 gives {0,0,0,101,0,0}, so bombpercent is 101.
			p[System.Math.Min(i, 5)] = i == 0 ? 100 : 101;
			gun.ammopercent = p[0]; gun.doublescorepercent = p[1]; gun.shieldpercent = p[2]; gun.bombpercent = p[3]; gun.medicinepercent = p[4]; gun.moneypercent = p[5];
			// Called after all six percents are set, so the crate shot next draws from the new
			// bands.
			gun.defineInboxpercents();
			var crate = BoxAhead(4);
			TapAt(Centre(crate));
			// Single fails if the crate released no active inbox child or more than one.
			Assert.Equal(names[i], crate.parent.Cast<Transform>().Single(t => t.gameObject.activeSelf && t.tag == "inbox").name);
			// Taken before the pickup is shot, so each case can compare against it.
			int health = playerstate.health, coins = playerstate.jinqian;
			TapAt(Centre(crate.parent.FindChild(names[i])));
			Assert.False(crate.parent.FindChild(names[i]).gameObject.activeSelf);
			switch (names[i])
			{
				case "doubleScore": Assert.True(playerstate.doubleScore > 9 && gun.jian.gameObject.activeSelf); break;
				case "shield": Assert.True(playerstate.withoutHurtedShield > 9 && gun.justforsnow.isPlaying && gun.shield.activeSelf); playerstate.withoutHurtedShield = 0; break;
				case "bomb": Assert.Equal(health - 1, playerstate.health); break;
				case "medicine": Assert.Equal(health + 1, playerstate.health); break;
				// Double score is still running from the earlier pickup here; clearing it means
				// the bigmoney pass is measured without it, and both passes add 20 for the 40
				// saved below.
				case "money": Assert.Equal(coins + 20, playerstate.jinqian); playerstate.doubleScore = 0; break;
				case "bigmoney": Assert.Equal(coins + 20, playerstate.jinqian); break;
			}
			// Takes this pass's box out of play before the next one is placed at the same spot.
			crate.parent.gameObject.SetActive(false);
		}
		Assert.Equal(40, PlayerPrefs.GetInt("jinqian"));
		playerstate.health = 3;
		var medicine = BoxAhead(4).parent.FindChild("medicine");
		medicine.gameObject.SetActive(true);
		TapAt(Centre(medicine));
		// At health 3 the medicine pickup does not raise health any further.
		Assert.Equal(3, playerstate.health);
	}

	[Fact]
	public void ScoresScaleByTheMultiplierLevelDoubleUnderDoubleScoreAndStayInRange()
	{
		// Upgrade levels are stored prefs, so they are set before StartRound.
		PlayerPrefs.SetInt("scoretimes", 2);
		PlayerPrefs.SetInt("headshotscoretimes", 1);
		StartRound();
		var ps = playerstate.self;
		float times = LevelManager.self.scoreTimesLevel[2], head = LevelManager.self.headshotScoreTimesLevel[1];
		// Expected values repeat the code's int truncations; 270 pins times*150 to at least 270
		// and below 271, saved is doubled because double score is on, and hostageHead is a
		// penalty.
		int enemy = (int)(times * 150), headshot = (int)(times * (2 * (int)(150 * head))), saved = (int)(times * 1000) * 2, hostageHead = (int)(times * (int)(-250 * head * 2));
		Assert.Equal(270, enemy);
		ps.AddEnemy(false);
		Assert.Equal(enemy, playerstate.missionfenshu);
		ps.AddEnemy(true);
		Assert.Equal(enemy + headshot, playerstate.missionfenshu);
		playerstate.doubleScore = 5;
		ps.AddSaveHostage();
		Assert.Equal(enemy + headshot + saved, playerstate.missionfenshu);
		Assert.NotNull(GameObject.Find("UI Root (2D)/Anchor/PanelGun/addGreenScore(Clone)"));
		playerstate.doubleScore = 0;
		ps.AddHostage(true);
		Assert.Equal(enemy + headshot + saved + hostageHead, playerstate.missionfenshu);
		Assert.Contains("" + hostageHead, GameObject.Find("UI Root (2D)/Anchor/PanelGun").GetComponentsInChildren<UILabel>().Select(l => l.text));
		playerstate.missionfenshu = 100;
		ps.AddHostage(false);
		// A hostage penalty larger than the score clamps it at 0 instead of going negative.
		Assert.Equal(0, playerstate.missionfenshu);
		playerstate.missionfenshu = 999999990;
		ps.AddMouse();
		// Adding points near the top clamps at 999999999, the most nine digits can show.
		Assert.Equal(999999999, playerstate.missionfenshu);
		playerstate.jinqian = 999990;
		playerstate.doubleScore = 5;
		ps.adJinqian(10);
		// Coins clamp at 999999, yet the popup still shows the doubled amount.
		Assert.Equal(999999, playerstate.jinqian);
		Assert.Contains("$ 20", GameObject.Find("UI Root (2D)/Anchor/PanelGun").GetComponentsInChildren<UILabel>().Select(l => l.text));
	}

	[Fact]
	public void TheScoreSplitsIntoNineDigitsInEveryRange()
	{
		Menu();
		var labels = Enumerable.Range(1, 9).Select(i => GameObject.Find("UI Root (2D)/Anchor/PanelGun/SpriteScore/fenshuScore/LabelScore" + i).GetComponent<UILabel>()).ToArray();
		foreach (int score in new[] { 7, 42, 305, 1000, 99999, 100000, 1234567, 12345678, 123456789, 0 })
		{
			playerstate.missionfenshu = score;
			playerstate.self.getScores();
			// The labels are read after this wait, not straight after getScores.
			Host.Run(0.6f);
			// Reversed because LabelScore1 holds the lowest digit; D9 pads to nine, so 305 gives
			// "000000305" with LabelScore1 "5" and LabelScore3 "3", and the closing 0 checks that
			// every label resets.
			Assert.Equal(score.ToString("D9"), string.Concat(labels.Reverse().Select(l => l.text)));
		}
	}

	[Fact]
	public void UpgradePricesFollowTheLevelTheTopLevelStopsAndLevelsChangePlay()
	{
		PlayerPrefs.SetInt("jinqian", 5000);
		PlayerPrefs.SetInt("lifestars", 3);
		PlayerPrefs.SetInt("scoretimes", 2);
		Menu();
		var lm = LevelManager.self;
		// Lifestars is at its top level 3, so its price label is hidden and the star sprite is 108
		// wide.
		Assert.False(lm.lifeStars_Label.gameObject.activeSelf);
		Assert.Equal(108, lm.lifeStars_Sprite.width);
		Assert.Equal("350", lm.scoreTimes_Label.text);
		Send("UIManager", "menuUpgrade");
		// Upgrading at the top level takes no coins and leaves the level at 3.
		Send("UIManager", "upgradeLifestars");
		Assert.Equal(5000, playerstate.jinqian);
		Assert.Equal(3, PlayerPrefs.GetInt("lifestars"));
		Send("UIManager", "upgradeScoreTimes");
		// 5000 minus the shown price of 350 is 4650, and the next level's price of 450 is shown.
		Assert.Equal(4650, playerstate.jinqian);
		Assert.Equal("450", lm.scoreTimes_Label.text);
		Send("UIManager", "upgradeMaxbullet");
		Send("UIManager", "upgradeReloadTime");
		Send("UIManager", "upgradeShieldTime");
		Send("UIManager", "upgradeDoubleScoreTime");
		Send("UIManager", "upgradePowerupTime");
		Send("UIManager", "upgradeHeadshotScoretimes");
		// The six further upgrades are charged in the order sent.
		Assert.Equal(4650 - 1000 - 150 - 500 - 150 - 150 - 150, playerstate.jinqian);
		Send("UIManager", "upgradeBackMenu");
		Send("UIManager", "gamePlay");
		Send("UIManager", "beforePlayCha");
		Host.Run(4.1f);
		// Health, ammo and reload time now reflect the levels just bought.
		Assert.Equal(6, playerstate.health);
		Assert.Equal(8, playerstate.ammoleft);
		Assert.Equal(0.9f, Gun.reloadtime);
		playerstate.self.AddEnemy(true);
		// Score multiplier level 3 after its upgrade, headshot multiplier level 1.
		Assert.Equal((int)(lm.scoreTimesLevel[3] * (2 * (int)(150 * lm.headshotScoreTimesLevel[1]))), playerstate.missionfenshu);
	}

	[Fact]
	public void ARecordIsMarkedOnlyWhenBeaten()
	{
		// A stored TLK of 5 beats this round's 3 kills; a stored CTF of 0 is beaten by one saved
		// hostage.
		PlayerPrefs.SetInt("TLK", 5);
		PlayerPrefs.SetInt("CTF", 0);
		StartRound();
		playerstate.killedEnemyCount = 3;
		playerstate.saveHostageCount = 1;
		// Health 0 ends the round; declining the revive leads to the game-over panel.
		playerstate.health = 0;
		Host.Run(1);
		Send("UIManager", "ifreliveNo");
		Host.Run(2);
		Assert.Null(GameObject.Find("UI Root (2D)/Anchor/panelGameOver/TLK_record"));
		Assert.NotNull(GameObject.Find("UI Root (2D)/Anchor/panelGameOver/CTF_record"));
		Assert.NotNull(GameObject.Find("UI Root (2D)/Anchor/panelGameOver/ODO_record"));
		Assert.Equal(5, PlayerPrefs.GetInt("TLK"));
		Assert.Equal(1, PlayerPrefs.GetInt("CTF"));
		Assert.Equal(1f, PlayerPrefs.GetFloat("giftbombP"));
		Send("UIManager", "gameoverRetry");
		Host.Run(1);
		// Retry brings the pre-play panel back to the origin.
		Assert.Equal(Vector3.zero, PanelPos("panelBeforePlay"));
	}

	[Fact]
	public void DifficultyStopsAtItsMaximumsAndSpecialZombiesWaitTheirTime()
	{
		StartRound();
		playerstate.withoutHurtedShield = 1000;
		var gm = GameManager.self;
		playerstate.zombieCreateProbability = 100;
		// Throw starts just under its cap and knife speed at its cap, so 5 s of growth must stop
		// at the maximums.
		playerstate.zombieThrowProbability = gm.maximumThrowPercent - 0.001f;
		playerstate.zombieKnifeSpeed = gm.maximumKnifeSpeed;
		Host.Run(5);
		Assert.InRange(playerstate.zombieCreateProbability, 100, 100);
		// Allows the throw rate to pass its cap by at most one growthOfThrowPercent/60 step.
		Assert.InRange(playerstate.zombieThrowProbability, gm.maximumThrowPercent, gm.maximumThrowPercent + gm.growthOfThrowPercent / 60);
		Assert.Equal(gm.maximumKnifeSpeed, playerstate.zombieKnifeSpeed);
		// Restarts the round clock, so the special-zombie wait counts from here.
		playerstate.sceneStartTime = Time.time;
		playerstate.specialCreateProbability = 100;
		System.Func<bool> special = () => Object.FindObjectsOfType<ZombieDamageReceiver>().Select(z => z.beforeTrans.GetComponent<zombieinfo>().zombietype).Any(t => t == 8 || t == 14);
		// No zombie of types 8 or 14 may appear before specialgrowthCreateTime minus a second; one
		// must appear within 90 s.
		Assert.False(Until(special, gm.specialgrowthCreateTime - 1));
		Assert.True(Until(special, 90));
		Assert.InRange(playerstate.specialCreateProbability, 100, 100 + gm.growthOfSpecialCreate / 60);
	}

	[Fact]
	public void HostagesShieldsChickensMiceKnivesAndPopupsAnswerShotsByTheirRules()
	{
		StartRound();
		playerstate.withoutHurtedShield = 1000;
		var hostage = WaitFor(z => z.zombieID == 1, "guaiwu/beijiuqian/lock", 120);
		TapAt(Aim(hostage, "guaiwu/beijiuqian/lock"));
		// Shooting the lock scores 1000 and counts one saved hostage.
		Assert.Equal(1000, playerstate.missionfenshu);
		Assert.Equal(1, playerstate.saveHostageCount);
		Assert.True(hostage.isDead);
		Assert.True(hostage.GetComponentInChildren<renzhi1>().beijiuhou.activeSelf);
		Host.Run(1.5f);
		Assert.True(hostage.GetComponentInChildren<renzhi1>().isbeijiu);

		var shielded = WaitFor(z => z.transform.FindChild("guaiwu/dunpai") != null, "guaiwu/dunpai", 120);
		TapAt(Aim(shielded, "guaiwu/dunpai"));
		// A shot into the shield leaves the zombie on 90 hit points.
		Assert.Equal(90, shielded.hitPoints);

		var holder = WaitFor(z => z.GetComponentInChildren<guaiwu12>() != null, "guaiwu/chicken_1/chickenbox", 120);
		TapAt(Aim(holder, "guaiwu/chicken_1/chickenbox"));
		// Hitting the chicken box adds 100 and releases the chicken, which scores another 100 once
		// shot.
		Assert.Equal(1100, playerstate.missionfenshu);
		var chicken = Object.FindObjectsOfType<chickenDamageReceiver>().Single();
		Assert.False(holder.GetComponentInChildren<guaiwu12>().chicken_1.activeSelf);
		Host.Run(0.2f);
		TapAt(Centre(chicken.transform.FindChild("chickenbox")));
		Assert.True(chicken.chickenChildern.GetComponent<Animation>().IsPlaying("jump"));
		Assert.Equal(1200, playerstate.missionfenshu);

		var mouse = WaitFor(z => z.zombieID == 2, null, 120);
		TapAt(Aim(mouse, null));
		// A mouse is worth 200.
		Assert.Equal(1400, playerstate.missionfenshu);

		playerstate.zombieThrowProbability = 100;
		Flyknife knife = null;
		// Picks a knife whose collider is the first hit at its own centre, so the tap reaches it.
		Assert.True(Until(() => (knife = Object.FindObjectsOfType<Flyknife>().FirstOrDefault(k => FirstHit(Centre(k)) == k.GetComponent<BoxCollider>())) != null, 60));
		TapAt(Centre(knife));
		Assert.Equal(1500, playerstate.missionfenshu);
		// A shot knife falls under gravity.
		Assert.True(knife.rigidbody.useGravity);

		playerstate.zombieThrowProbability = 0;
		Send("gun", "reloadForButton");
		Host.Run(1.1f);
		// A popup zombie that does not fire, with ID 0, excluding isBianfu ones.
		var popup = WaitFor(z => z.myStye == Zombiestye.nofire && z.zombieID == 0 && !z.isBianfu, null, 120);
		int health = playerstate.health;
		// Shield off, with double score and always-fire running, so the health check sees the
		// popup's cost.
		playerstate.withoutHurtedShield = 0;
		playerstate.doubleScore = 5;
		playerstate.canAlwaysFire = 5;
		TapAt(Aim(popup, null));
		Assert.True(popup.isDead);
		Assert.NotNull(GameObject.Find("arrowbase(Clone)"));
		Host.Run(0.25f);
		Assert.NotNull(GameObject.Find("thunderbolt(Clone)"));
		// Killing the popup still spawns an arrow, then a thunderbolt, and costs one health.
		Assert.Equal(health - 1, playerstate.health);
	}

	[Fact]
	public void WithoutAShotTheBranchFollowsTheSignsFacingAtTheLastMission()
	{
		StartRound();
		playerstate.withoutHurtedShield = 1000;
		var sm = SceneManager.self;
		Assert.True(Until(() => sm.gameChooseLR != null, 200));
		var sign = sm.gameChooseLR.GetComponent<chooseLRrotate>();
		// Without the auto-rotation the sign keeps the facing set next.
		Object.Destroy(sign.GetComponent<CFX2_AutoRotate>());
		// The sign faces the player's forward direction when the branch resolves.
		sign.transform.rotation = Quaternion.LookRotation(sm.player.transform.forward);
		var scene = sign.transform.parent.parent;
		Assert.True(Until(() => sm.gameChooseLR == null, 60));
		// Facing forward resolves to the right branch: its scene number, the Right position, and a
		// walk step of 4.
		Assert.Equal(sm.rightNum, sm.currentMadScene);
		Assert.Equal(scene.FindChild("Right").position, SceneManager.playpositin);
		Assert.Equal(4f, sm.player.GetComponent<PlayerControl>().WalkStep);
	}
}
