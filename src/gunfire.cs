/*
 * Handles the player's shooting: a left click that misses every NGUI collider moves the crosshair
 * and fires a ray through the weapon camera, and the hits are handled nearest first. Ammo is kept
 * in static playerstate fields, and bulletui holds one UI sprite per round, created under danjia.
 * Firing destroys the last sprite, and reloading adds sprites back one at a time on a timer. A
 * shot box rolls a number against running thresholds built by defineInboxpercents to reveal a
 * pickup, and shooting a pickup starts a timed effect that Update counts down and shows through
 * the huo, jian and bing sprites. getGunData must run before bulletui is sized, because it sets
 * playerstate.ammo.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Random = UnityEngine.Random;
using System;
public class gunfire : MonoBehaviour
{
	public AudioClip[] gfiresound;
	public AudioClip[] reloadsound;
	public AudioClip hitWithoutbullet;
	public AudioClip hitWudi;
	public AudioClip hitDoublescore;
	public ParticleSystem hitwithoutbulletParticle;
	public ParticleSystem hitChickenParticle;
	public GameObject firecross;
	public GameObject onebullet_1;
	public GameObject onebullet_2;
	public GameObject danjia;
	public GameObject[] bulletui;
	public int damage;
	public float reloadtime;

	public Camera weaponCam;//武器的相机
	public GameObject particle_concrete;
	public GameObject player;
	public int penetrateVal;
	public bool isloading;
	public Vector2 fcross;	
	public GameObject spark;
	public UISprite fireWhite;
	public float sparkAppearTime = 0.3f;
	public GameObject shield;
	public GameObject noBullet_1;
	public GameObject noBullet_2;
	public UISprite bing;
	public UISprite huo;
	public UISprite jian;
	public AudioSource justforsnow;
	public AudioClip[] snowforbing;

	void Start()
	{
		spark.gameObject.SetActive(false);


		fireWhite.gameObject.SetActive(false);
		// Reads the saved gift multipliers once here, so box drop odds use the PlayerPrefs values
		// present when the scene starts.
		defineInboxpercents();

	}
	public int ammopercent;
	public int doublescorepercent;
	public int shieldpercent;
	public int bombpercent;
	public int medicinepercent;
	public int moneypercent;
	/// <summary>
	/// Running upper bounds for a roll of 1 to 100, built by defineInboxpercents from the public
	/// percentages.
	/// </summary>
	private int ammop;
	private int doublep;
	private int shieldp;
	private int bombp;
	private int medicinep;
	private int moneyp;

	public void getGunData()
	{
		// Saved upgrade levels index the LevelManager tables, and a missing key reads as 0, the
		// first entry.
		int reloadLevel = PlayerPrefs.GetInt("reloadtime", 0);

		int bulletLevel = PlayerPrefs.GetInt("maxbullet", 0);

		reloadtime = LevelManager.self.reloadTimeLevel[reloadLevel];

		// Sets only the magazine size and leaves ammoleft as it is, so callers such as changegun
		// refill it separately.
		playerstate.ammo = LevelManager.self.maxBulletLevel[bulletLevel];
	}

	public void UpgradeBulletUI()
	{
		getGunData();
		// The array is resized before bullet() redraws, because addOneBullet writes by index up to
		// ammoleft - 1.
		bulletui = new GameObject[playerstate.ammo];
		bullet();
	}

	/// <summary>
	/// A reused payload for ApplyDamage messages: the damage amount, a true flag, and the hit
	/// point.
	/// </summary>
	private object[] Arr = new object[3];

	// Update is called once per frame
	void Update()
	{
		if (Input.GetMouseButtonDown(0))
		{
			// Maps mouse pixels to an 800x480 space centred on the screen. For example, on a
			// 1600x960 screen, a click at (1200, 480) gives (200, 0).
			firecross.transform.localPosition = new Vector2((Input.mousePosition.x- Screen.width/2)*(800f/ Screen.width),(Input.mousePosition.y- Screen.height/2)*(480f/ Screen.height));
			// Clicks that land on a UI collider do not fire, so pressing a button never also
			// shoots.
			if (UICamera.lastHit.collider == null)
			{
				fire();
			}
		}
		// Each effect timer counts down in seconds. The ring scrolls at 20/(t+1), about 2 at t = 9
		// and 20 at t = 0. With under one second left, the icon alpha blinks between 0 and 1.
		if (playerstate.canAlwaysFire > 0)
		{
			playerstate.canAlwaysFire -= Time.deltaTime;
			huo.transform.FindChild("ring").GetComponent<NcUvAnimation>().m_fScrollSpeedX = 20 / (playerstate.canAlwaysFire + 1);
			if (playerstate.canAlwaysFire < 1)
			{
				huo.transform.GetComponent<AnimatedAlpha>().alpha = (Mathf.Sin(Time.time * 30) + 1) * 0.5f;
			}
		}
		else
		{
			// Once the timer is spent, the icon is hidden every frame until a new ammo pickup
			// shows it again.
			huo.gameObject.SetActive(false);

		}
		if (playerstate.doubleScore > 0)
		{
			playerstate.doubleScore -= Time.deltaTime;
			
			jian.transform.FindChild("ring").GetComponent<NcUvAnimation>().m_fScrollSpeedX = 20 / (playerstate.doubleScore + 1);
			if (playerstate.doubleScore < 1)
			{
				jian.transform.GetComponent<AnimatedAlpha>().alpha = (Mathf.Sin(Time.time * 30) + 1) * 0.5f;
			}
		}
		else
		{
			jian.gameObject.SetActive(false);

		}
		if (playerstate.withoutHurtedShield > 0)
		{
			playerstate.withoutHurtedShield -= Time.deltaTime;
			
			bing.transform.FindChild("ring").GetComponent<NcUvAnimation>().m_fScrollSpeedX = 20 / (playerstate.withoutHurtedShield + 1);
			if (playerstate.withoutHurtedShield < 1)
			{
				// The looping pickup sound is left to finish its current play instead of
				// repeating.
				justforsnow.loop = false;
				bing.transform.GetComponent<AnimatedAlpha>().alpha = (Mathf.Sin(Time.time * 30) + 1) * 0.5f;
			}
		}
		else
		{
			bing.gameObject.SetActive(false);

			shield.SetActive(false);

		}

	}

	void sparkhide()
	{
		spark.gameObject.SetActive(false);
	}
	void firewhitehide()
	{
		fireWhite.gameObject.SetActive(false);
	}

	void sparkappear()
	{
		spark.gameObject.SetActive(true);
		fireWhite.gameObject.SetActive(true);
		// The fireWhite flash lasts a quarter of the spark time: with the default 0.3 s, the spark
		// shows for 0.3 s and the flash for 0.075 s.
		Invoke("sparkhide", sparkAppearTime);
		Invoke("firewhitehide", sparkAppearTime * 0.25f);
	}

	void fire()
	{
		// 在游戏中才能射击
		if (GameManager.State == GameState.Run && GameManager.isplaying)
		{
			if (playerstate.ammoleft > 0)
			{		
				isloading = false;
				// Converts the crosshair's 800x480 position back to screen pixels, undoing the
				// mapping in Update, so the camera ray starts at the click.
				fcross = new Vector2(firecross.transform.localPosition.x * (Screen.width / 800f) + (Screen.width / 2), firecross.transform.localPosition.y * (Screen.height / 480f) + (Screen.height / 2));
				FireOneBullet(fcross);

				// Sound 0 plays when no effect is active. Otherwise the effect with the most time
				// left picks the sound: 1 for canAlwaysFire, 2 for withoutHurtedShield, 3 for
				// doubleScore. Ties fall to the later checks.
				if(playerstate.canAlwaysFire <=0 && playerstate.withoutHurtedShield <= 0 && playerstate.doubleScore <= 0)
				GetComponent<AudioSource>().PlayOneShot(gfiresound[0], 1.0F);
            
				else if (playerstate.canAlwaysFire > playerstate.withoutHurtedShield&& playerstate.canAlwaysFire > playerstate.doubleScore)
					GetComponent<AudioSource>().PlayOneShot(gfiresound[1], 1.0F);
				else if (playerstate.withoutHurtedShield > playerstate.doubleScore)
					GetComponent<AudioSource>().PlayOneShot(gfiresound[2], 1.0F);
				else
					GetComponent<AudioSource>().PlayOneShot(gfiresound[3], 1.0F);


				//获得无限弹药情况下子弹数不减
				if (playerstate.canAlwaysFire <= 0)
				{
					//子弹数减1
					playerstate.ammoleft--;
					// After the decrement, ammoleft equals the index of the highest-numbered
					// sprite, so that round's sprite is removed.
					Destroy(bulletui[playerstate.ammoleft]);
				}
				//子弹数为0时,显示换弹
				if (playerstate.ammoleft <= 0)
				{
					noBullet_1.SetActive(true);
				}

				sparkappear();
			}
			else
			{
				// A click with zero rounds shows the second prompt instead of firing.
				noBullet_2.SetActive(true);
			}
		}
	}

	public void reloadForButton()
	{
		// Stops a second reload timer from stacking. A shot sets isloading back to false, which
		// also ends a running reload chain at its next step.
		if (isloading)
		{
			return;
		}
		noBullet_1.SetActive(false);
		noBullet_2.SetActive(false);
		isloading = true;
		// The first round is added only after one reloadtime delay.
		Invoke("PlayReload", reloadtime);
	}

	private void PlayReload()
	{
		StartCoroutine("reload");
	}

	public IEnumerator reload()
	{
		if (GameManager.State == GameState.Run)
		{
			// Each pass adds one round, waits reloadtime, and then starts a fresh coroutine for
			// the next round. The chain ends when the magazine is full, when a shot clears
			// isloading, or when the game leaves the Run state.
			if (playerstate.ammoleft < playerstate.ammo && isloading == true)
			{
				// The clip is indexed by the current count, which stays below ammo, so reloadsound
				// needs as many entries as the largest magazine.
				GetComponent<AudioSource>().clip = reloadsound[playerstate.ammoleft];
				GetComponent<AudioSource>().volume = 1.0f;
				GetComponent<AudioSource>().Play();
				//子弹数加1
				addOneBullet(playerstate.ammoleft);
				playerstate.ammoleft++;

				yield return new WaitForSeconds(reloadtime);
				StartCoroutine("reload");
			}
			else
			{
				StopCoroutine("reload");
			}
		}
	}



	public void defineInboxpercents()
	{
		// Turns the percentages into running totals, with the bomb and money shares scaled by
		// saved multipliers that default to 1. For example, 10, 5, 5, 10, 10, 20 give 10, 15, 20,
		// 30, 40, 60, so a roll above 60 drops nothing.
		ammop = ammopercent;
		doublep = ammop + doublescorepercent;
		shieldp = doublep + shieldpercent;
		bombp = shieldp + (int)(bombpercent * PlayerPrefs.GetFloat("giftbombP", 1));

		medicinep = bombp + medicinepercent;
		moneyp = medicinep + (int)(moneypercent * PlayerPrefs.GetFloat("giftmoneyP", 1));
	}

	/// <summary>      
	/// 发射子弹，处理子弹碰撞以后的效果    
	/// </summary>  
	/// <param name="fc">射击的屏幕坐标</param>  
	void FireOneBullet(Vector2 fc)
	{

		// Once canPenetrative is cleared, every farther hit is skipped. tempPenetrative is the
		// budget spent on each BulletPenetration the bullet passes.
		bool canPenetrative = true;
		int tempPenetrative = penetrateVal;
		// Only layers 10, 11 and 14 are hit by the ray.
		int TEST1 = 1 << 10;
		int TEST2 = 1 << 11;
		int TEST3 = 1 << 14;
		int allTest = TEST1 + TEST2 + TEST3;

		RaycastHit[] hits;
		var ray = weaponCam.ScreenPointToRay(fc);//将屏幕二维坐标转成从相机起始的射出的射线
		// Hits up to 100 units away are collected and then sorted nearest first, since RaycastAll
		// returns them in no set order.
		hits = Physics.RaycastAll(ray, 100, allTest);
		Array.Sort(hits, Comparison);
		if (hits.Length == 0)
		{
			return;
		}

		for (int i = 0; i < hits.Length; i++)
		{
			//获得碰撞的物体的Penetration
			BulletPenetration bp = hits[i].transform.GetComponent<BulletPenetration>();
			// A hit with no BulletPenetration, or one whose value exceeds the budget left, is
			// still handled but stops the bullet there. For example, penetrateVal 3 passes objects
			// of value 1 and 2, leaving 0, and a third object of value 1 stops it.
			if (canPenetrative)
			{
				if (bp == null)
				{
					canPenetrative = false;
				}
				else if (tempPenetrative < bp.penetrateValue)
				{
					canPenetrative = false;
				}
				else
				{
					tempPenetrative -= bp.penetrateValue;
				}



				// Floor, box, chicken, dunpai, hostagelock, inbox and chooseLR hits all break out
				// of the loop, so nothing behind them is handled.
				if (hits[i].collider.tag == "Floor")
				{
					Instantiate(particle_concrete, hits[i].point, particle_concrete.transform.rotation);
					break;
				}
				else if (hits[i].collider.tag == "box")
				{

					// A box collider whose parent is named suipian is not opened, but it still
					// stops the bullet.
					if (hits[i].collider.transform.parent.name != "suipian")
					{

						playerstate.self.AddBox();


						hits[i].collider.gameObject.SetActive(false);


						// Integer Random.Range excludes the upper bound, so the roll is 1 to 100.
						// The first threshold uses <=, and the later ones use <.
						int ranNum = Random.Range(1, 101);
						if (ranNum <= ammop)
						{
							hits[i].collider.transform.parent.FindChild("ammo").gameObject.SetActive(true);

						}
						else if (ranNum < doublep)
						{
							hits[i].collider.transform.parent.FindChild("doubleScore").gameObject.SetActive(true);

						}
						else if (ranNum < shieldp)
						{
							hits[i].collider.transform.parent.FindChild("shield").gameObject.SetActive(true);

						}

						else if (ranNum < shieldp + (int)(bombpercent * PlayerPrefs.GetFloat("giftbombP", 1) * (playerstate.specialCreateProbability * 10f) / 920f))
						{
							hits[i].collider.transform.parent.FindChild("bomb").gameObject.SetActive(true);

						}

						else if ((ranNum < medicinep && ranNum >= bombp))
						{
							hits[i].collider.transform.parent.FindChild("medicine").gameObject.SetActive(true);

						}
						else if (ranNum < moneyp)
						{
							// The saved isbigmoney flag chooses the pickup, and 0 or unset shows
							// money.
							if (PlayerPrefs.GetInt("isbigmoney", 0)== 0)
							{
								hits[i].collider.transform.parent.FindChild("money").gameObject.SetActive(true);
							}
							else
							{
								hits[i].collider.transform.parent.FindChild("bigmoney").gameObject.SetActive(true);
							}
						}
						else
						{

						}

						// suipian is shown after every roll, including a roll that drops nothing.
						hits[i].collider.transform.parent.FindChild("suipian").gameObject.SetActive(true);
					}
					break;
				}
				else if (hits[i].collider.tag == "chicken")
				{
					Instantiate(hitChickenParticle, hits[i].point, Quaternion.identity);
					playerstate.self.AddChicken();
					hits[i].collider.SendMessageUpwards("play_4", SendMessageOptions.DontRequireReceiver);
					break;
				}
				else if (hits[i].collider.tag == "dunpai")
				{

					// dunpai takes full damage only while canAlwaysFire or doubleScore is active.
					// Otherwise it takes a tenth by integer division, so damage 25 gives 2.
					if (playerstate.canAlwaysFire > 0 || playerstate.doubleScore > 0)
					{
						Arr[0] = damage;
					}
					else
					{
						Arr[0] = damage / 10;
					}
					Arr[1] = true;
					Arr[2] = hits[i].point;
					hits[i].collider.SendMessageUpwards("ApplyDamage", Arr, SendMessageOptions.DontRequireReceiver);
					break;
				}
				else if (hits[i].collider.tag == "hostagelock")
				{
					// The collider named Bone006 pays 30 through adJinqian instead of counting a
					// saved hostage.
					if (hits[i].collider.name == "Bone006")
					{
						playerstate.self.adJinqian(30);
					}
					else
					{

						playerstate.self.AddSaveHostage();
					}

					hits[i].collider.SendMessageUpwards("play_2", SendMessageOptions.DontRequireReceiver);
					break;
				}
				else if (hits[i].collider.tag == "inbox")
				{
					Instantiate(hitwithoutbulletParticle, hits[i].point, Quaternion.identity);

					if (hits[i].collider.name == "money")
					{
						playerstate.self.adJinqian(10);
					}
					else if (hits[i].collider.name == "bigmoney")
					{
						playerstate.self.adJinqian(20);
					}
					else if (hits[i].collider.name == "bomb")
					{
						// A bomb sends ApplyDamage of 1 at the player's position up this object's
						// own hierarchy, not to the hit object.
						Arr[0] = 1;
						Arr[1] = true;
						Arr[2] = player.transform.position;
						gameObject.SendMessageUpwards("ApplyDamage", Arr, SendMessageOptions.DontRequireReceiver);

					}
					else if (hits[i].collider.name == "ammo")
					{
						// An ammo pickup resets the timer to the upgraded duration even if more
						// time remained, whereas the shield branch only ever raises its timer.
						playerstate.canAlwaysFire = LevelManager.self.powerupTimeLevel[PlayerPrefs.GetInt("poweruptime",0)];
						GetComponent<AudioSource>().PlayOneShot(hitWithoutbullet, 1.0F);
						huo.gameObject.SetActive(true);
						huo.transform.GetComponent<AnimatedAlpha>().alpha = 1;
					}
					else if (hits[i].collider.name == "shield")
					{
						if (playerstate.withoutHurtedShield < LevelManager.self.shieldTimeLevel[PlayerPrefs.GetInt("shieldtime", 0)])
						{
							playerstate.withoutHurtedShield = LevelManager.self.shieldTimeLevel[PlayerPrefs.GetInt("shieldtime", 0)];
						}


						if (justforsnow != null)
						{
							// Integer Range(0, 4) gives 0 to 3, so snowforbing needs four clips.
							justforsnow.clip = snowforbing[UnityEngine.Random.Range(0, 4)];
							justforsnow.volume = 1.0F;
							justforsnow.loop = true;
							justforsnow.Play();
						}

						shieldSetActive();
						
					}
					else if (hits[i].collider.name == "doubleScore")
					{
						playerstate.doubleScore = LevelManager.self.doubleScoreTimeLevel[PlayerPrefs.GetInt("doublescoretime", 0)];
						GetComponent<AudioSource>().PlayOneShot(hitDoublescore, 1.0F);

						jian.gameObject.SetActive(true);
						jian.transform.GetComponent<AnimatedAlpha>().alpha = 1;
					}
					else if (hits[i].collider.name == "medicine")
					{
						// Health rises by one, capped by the lifestars level's maximum.
						playerstate.health = Mathf.Clamp(playerstate.health + 1, 0, LevelManager.self.lifeStarsLevel[PlayerPrefs.GetInt("lifestars", 0)]);
					}

					//隐藏该物体
					hits[i].collider.gameObject.SetActive(false);

					break;
				}
				else if (hits[i].collider.name == "chooseLR(Clone)")
				{
					if (hits[i].collider.GetComponent<chooseLRrotate>().isLeft == true)
					{
						SceneManager.self.chooseLeft();
					}
					else
					{
						SceneManager.self.chooseRight();
					}
					break;
				}
				else if (hits[i].collider.tag == "head")
				{
					// A head hit sends HeadShotDead with the default option, under which Unity
					// logs an error if no receiver exists. There is no break, so the hit also
					// takes the ApplyDamage below.
					Vector3 a = hits[i].point;
					hits[i].collider.SendMessageUpwards("HeadShotDead", a);
				}


				// Any hit not handled above, including head and knife hits, takes full damage, and
				// the loop goes on while canPenetrative holds.
				Arr[0] = damage;
				Arr[1] = true;
				Arr[2] = hits[i].point;
				hits[i].collider.SendMessageUpwards("ApplyDamage", Arr, SendMessageOptions.DontRequireReceiver);

				//射击到刀
				if (hits[i].collider.tag == "knife")
				{
					playerstate.self.AddKnife();

					// The knife is pushed by a random vector with x from 5 to 9 and y and z from
					// -10 to 9, scaled by 1000 at the hit point.
					Vector3 forcev = new Vector3(Random.Range(5, 10), Random.Range(-10, 10), Random.Range(-10, 10));
					hits[i].rigidbody.AddForceAtPosition(forcev * 1000, hits[i].point);
				}
			}
		}
	}

	


    /// <summary>
    /// Shows the bing icon at full alpha and the shield, and Update hides both when
    /// withoutHurtedShield runs out.
    /// </summary>
    public void shieldSetActive()
    {
		bing.gameObject.SetActive(true);
		bing.transform.GetComponent<AnimatedAlpha>().alpha = 1;
		shield.SetActive(true);
    }




	void OnGUI()
	{
	}



	/// <summary>  
	/// 对碰撞点进行排序的委托函数,返回int的比较方法  
	/// </summary>  
	/// <param name="x">给定的碰撞点</param>  
	/// <param name="y">被比较的碰撞点</param>  
	/// <returns>返回距离的比较结果</returns>  
	private int Comparison(RaycastHit x, RaycastHit y)
	{
		// Ascending distance, so the nearest hit comes first.
		return x.distance.CompareTo(y.distance);
	}

	public void bullet()
	{
		// Clears every UISprite under danjia, then rebuilds one sprite per remaining round.
		deletebullet();
		for(int i=0;i< playerstate.ammoleft; i++)
		{
			addOneBullet(i);
		}

	}

	void addOneBullet(int bulletNum)
    {
		// The first six rounds form an upper row at y 30 starting from x -81, and later rounds
		// form a lower row at y 12 starting from x -65. Rounds are spaced by width*30/26 in
		// integer math, so width 26 gives a step of 30, and round 2 sits at x -21.
		if (bulletNum < 6)
		{
			bulletui[bulletNum] = NGUITools.AddChild(danjia, onebullet_1);
			bulletui[bulletNum].transform.localPosition = new Vector3(-81+ bulletNum * (onebullet_1.GetComponent<UISprite>().width*30/26),30,0);
		}
		else
		{
			bulletui[bulletNum] = NGUITools.AddChild(danjia, onebullet_2);
			bulletui[bulletNum].transform.localPosition = new Vector3(-65 + (bulletNum-6) * (onebullet_2.GetComponent<UISprite>().width * 30 / 26), 12, 0);
		}
	}

	void deletebullet()
	{
		UISprite[] alltags = danjia.GetComponentsInChildren<UISprite>();
		foreach (UISprite tp in alltags)
			Destroy(tp.gameObject);
	}

	public void changegun()
	{
		// Hides both empty prompts, reloads the upgrade data, fills the magazine completely and
		// redraws every round.
		noBullet_1.SetActive(false);
		noBullet_2.SetActive(false);
		getGunData();
		
		bulletui = new GameObject[playerstate.ammo];
		playerstate.ammoleft = playerstate.ammo;
		bullet();
	}
}
