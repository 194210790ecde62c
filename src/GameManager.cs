/*
 * Runs one scene's round state, background music, difficulty ramp and results screen, and exposes
 * itself through the static self. Awake turns off physics contacts between fixed pairs of layers.
 * Start marks the game as running and starts the music. While isplaying is true, Update raises
 * playerstate's throw, spawn and knife-speed statics toward their maximums. GameOver pays out
 * coins and captures three totals; 0.8 s later Update counts the labels up, Isdeading_jiesuandone
 * writes the final values and saves any new bests, and Update then shrinks the coin label.
 * dataReset zeroes playerstate's counters and restarts the level through SceneManager.
 */
using UnityEngine;

public class GameManager : MonoBehaviour {

	public static int State;
	private AudioSource backMC;
	/// <summary>
	/// PlayBackMusic1 to PlayBackMusic3 read elements 0 to 2 of this array, so it must keep at
	/// least three entries when edited in the inspector.
	/// </summary>
	public AudioClip[] backMusic = new AudioClip[3];

	public GameObject player;
	public static bool playerdead;

	public static bool isplaying=false;

	/*****************难度控制*****************/
	public float minimumThrowPercent;
	/// <summary>
	/// Each growth value is added per second, scaled by Time.deltaTime, to the matching playerstate
	/// static until that static reaches the maximum; for example, growth 0.01 takes a value from
	/// 0.2 to a maximum of 0.5 in 30 seconds.
	/// </summary>
	public float maximumThrowPercent;
	public float growthOfThrowPercent;

	public float minimumCreatePercent;
	public float maximumCreatePercent;
	public float growthOfCreatePercent;

	/*刀子速度*/
	public float minimumKnifeSpeed;
	public float maximumKnifeSpeed;
	public float growthOfKnifeSpeed;

	/*特殊僵尸*/
	public float specialgrowthCreateTime;
	public float growthOfSpecialCreate;
	/*****************难度控制*****************/

	/*************游戏结束界面显示参数*********/
	public UILabel Length_ODO;
	public UILabel Save_CTF;
	public UILabel Kill_TLK;
	public UILabel GetMoney;
	//new record
	public UISprite ODO_record;
	public UISprite CTF_record;
	public UISprite TLK_record;
	private float ODO;
	private float CTF;
	private float TLK;
	private float odo_show;
	private float ctf_show;
	private float tlk_show;
	private float GMoney;
	
	
	/// <summary>
	/// Phase flags for the results screen: jiesuan is the count-up and jinbi is the shrinking coin
	/// label; the methods that set them keep at most one true.
	/// </summary>
	private bool isdeading_jiesuan=false;
	private bool isdeading_jinbi=false;
	private float addx;
	private float addy;
	/*************游戏结束界面显示参数*********/

	void Awake()
	{
		// If no one else is mastering, becomes the master
		if(self == null)
		{
			self = this;
		}

		// Each call stops physics contacts between colliders on the two layers; the setting is
		// symmetric, so a pair repeated with its arguments swapped changes nothing further.
		Physics.IgnoreLayerCollision(9, 9);
		Physics.IgnoreLayerCollision(11, 11);
		Physics.IgnoreLayerCollision(13, 13);
		Physics.IgnoreLayerCollision(9, 11);
		Physics.IgnoreLayerCollision(11, 13);
		Physics.IgnoreLayerCollision(13, 11);
		Physics.IgnoreLayerCollision(9, 13);
		Physics.IgnoreLayerCollision(9, 15);
		
		Physics.IgnoreLayerCollision(14, 13);
		Physics.IgnoreLayerCollision(14, 11);
		Physics.IgnoreLayerCollision(15, 11);
		
		Physics.IgnoreLayerCollision(9, 14);
		Physics.IgnoreLayerCollision(15, 13);
		Physics.IgnoreLayerCollision(14, 14);
		
		Physics.IgnoreLayerCollision(10, 18);
		Physics.IgnoreLayerCollision(18, 10);		
		
		Physics.IgnoreLayerCollision(11, 18);//扔刀男和刀
		Physics.IgnoreLayerCollision(18, 11);
		
		Physics.IgnoreLayerCollision(13, 18);//站着的僵尸和刀
		Physics.IgnoreLayerCollision(18, 13);
		
		Physics.IgnoreLayerCollision(10, 13);//普通男npc和僵尸
		
		Physics.IgnoreLayerCollision(10, 11);//扔刀男与普通男
		Physics.IgnoreLayerCollision(11, 10);//扔刀男与普通男
		
		Physics.IgnoreLayerCollision(13, 10);//站着僵尸和普通男
		
		
		//特殊僵尸的碰撞层
		Physics.IgnoreLayerCollision(19, 11);
		Physics.IgnoreLayerCollision(11, 19);
		Physics.IgnoreLayerCollision(19, 13);
		Physics.IgnoreLayerCollision(13, 19);
	}

	public static GameManager self =null;

	// Use this for initialization
	void Start () {
		State = GameState.Run;
		// Overwrites whatever Awake kept, so the last GameManager to run Start is the one that
		// ZeroBlood and dataReset reach through self.
		self = this;
		playerdead = false;

		isdeading_jiesuan = false;
		isdeading_jinbi=false;
		backMC = gameObject.GetComponent<AudioSource>();
		PlayBackMusic();
	}
	
	public void PlayBackMusic()
	{
		GetComponent<AudioSource>().Play();
	}
	
	
	public void PlayBackMusic1(){
		GetComponent<AudioSource>().clip = backMusic[0];
		GetComponent<AudioSource>().Play();
	}
	public void PlayBackMusic2(){
		GetComponent<AudioSource>().clip = backMusic[1];
		GetComponent<AudioSource>().Play();
	}
	public void PlayBackMusic3(){
		GetComponent<AudioSource>().clip = backMusic[2];
		GetComponent<AudioSource>().Play();
	}
	public void Pause()
	{
		PauseBackMusic();
		// A time scale of 0 freezes changes driven by Time.deltaTime and also Invoke timers, so a
		// pending results count-up waits until Run; a listener volume of 0 mutes every audio
		// source, not just the music.
		Time.timeScale = 0f;
		AudioListener.volume = 0f;
		State = GameState.Pause;
	}
	
	public void Run()
	{
		PlayBackMusic();
		Time.timeScale = 1f;
		AudioListener.volume = 1f;
		State = GameState.Run;
	}

	//被僵尸击中后
	public void ZeroBlood()
	{
		self.Pause();
		UIManager.self.gunPanelGone();
		UIManager.self.ifrelivePanelShow();
	}
	
	public void GameOver()
	{
		PlayerPrefs.SetInt("giftShield",0);
		PlayerPrefs.SetInt("isbigmoney",0);
		PlayerPrefs.SetFloat("giftbombP",1f);
		PlayerPrefs.SetFloat("giftmoneyP",1f);
		
		State = GameState.GameOver;
		playerdead = true;
		isdeading_jiesuan=false;
		isdeading_jinbi=false;
		
		odo_show=0;
		ctf_show=0;
		tlk_show=0;
		
		Length_ODO.text=""+0;
		Save_CTF.text=""+0;
		Kill_TLK.text=""+0;
		// The payout is 1% of the round's score, truncated: a score of 12345 shows and adds 123
		// coins.
		GetMoney.text=""+(int)(playerstate.missionfenshu*0.01f);
		GetMoney.transform.localScale=new Vector3(0,0,0);
		
		
		playerstate.jinqian+=(int)(playerstate.missionfenshu*0.01f);
		PlayerPrefs.SetInt("jinqian",playerstate.jinqian);
		
		
		
		ODO=Time.time-playerstate.sceneStartTime;
		CTF=playerstate.saveHostageCount;
		TLK=playerstate.killedEnemyCount;
		ODO_record.gameObject.SetActive(false);
		CTF_record.gameObject.SetActive(false);
		TLK_record.gameObject.SetActive(false);
		
		// Invoke runs on scaled time, so the count-up starts 0.8 s of game time after this call.
		Invoke("setIsdeading_jiesuan",0.8f);
	}
	
	public void setIsdeading_jiesuan()
	{
		isdeading_jiesuan = true;
		isdeading_jinbi=false;
	}
	
	public void Isdeading_jiesuandone()
	{
		isdeading_jiesuan = false;
		isdeading_jinbi=true;
		GetMoney.transform.localScale=new Vector3(3f,3f,3f);
		if(jiajinbi)
		{
			showEndMoney.PlayOneShot((jiajinbi),1f);
		}
		
		
		Length_ODO.text=""+(int)ODO;
		Save_CTF.text=""+(int)CTF;
		Kill_TLK.text=""+(int)TLK;
		
		// Each total is compared with its stored best, which defaults to 0; a higher total shows
		// its badge and is saved as an int.
		if((int)ODO>PlayerPrefs.GetInt("ODO",0))
		{
			ODO_record.gameObject.SetActive(true);
			PlayerPrefs.SetInt("ODO",(int)ODO);
		}
		
		if(CTF>PlayerPrefs.GetInt("CTF",0))
		{
			CTF_record.gameObject.SetActive(true);
			PlayerPrefs.SetInt("CTF",(int)CTF);
		}
		
		if(TLK>PlayerPrefs.GetInt("TLK",0))
		{
			TLK_record.gameObject.SetActive(true);
			PlayerPrefs.SetInt("TLK",(int)TLK);
		}
		
		// The reward label starts at 3x, then it shrinks at 2 per second until it reaches 1x.
		addx=3f;
		addy=3f;
	}
	public AudioSource showEndMoney;
	public AudioClip jiajinbi;
	
	public void isdeading_jinbidone()
	{
		isdeading_jinbi = false;
		GetMoney.transform.localScale=new Vector3(1,1,1);
	}
	
	// Update is called once per frame
	void Update () {

		if(isplaying)
		{
			// The cap is checked before the add, so a value can end up past its maximum by at most
			// one frame's growth.
			if(playerstate.zombieThrowProbability<maximumThrowPercent)
			{
				playerstate.zombieThrowProbability+=growthOfThrowPercent*Time.deltaTime;
			}
			if(playerstate.zombieCreateProbability<maximumCreatePercent)
			{
				playerstate.zombieCreateProbability+=growthOfCreatePercent*Time.deltaTime;
			}
			if(playerstate.specialCreateProbability<maximumCreatePercent&&Time.time-playerstate.sceneStartTime>specialgrowthCreateTime)
			{
				playerstate.specialCreateProbability+=growthOfSpecialCreate*Time.deltaTime;
			}
			
			if(playerstate.zombieKnifeSpeed<maximumKnifeSpeed)
			{
				playerstate.zombieKnifeSpeed+=growthOfKnifeSpeed*Time.deltaTime;
			}
		}
		
		
		
		if(isdeading_jiesuan)
		{
			// Each counter gains total/0.7 per second, so all three reach their totals in about
			// 0.7 s whatever their size; 35 kills count up at 50 per second. A total of 0 meets
			// its part of the check at once.
			odo_show +=ODO/0.7f*Time.deltaTime;
			ctf_show +=CTF/0.7f*Time.deltaTime;
			tlk_show +=TLK/0.7f*Time.deltaTime;
			
			Length_ODO.text=""+(int)odo_show;
			Save_CTF.text=""+(int)ctf_show;
			Kill_TLK.text=""+(int)tlk_show;
			
			if(odo_show>=ODO&&ctf_show>=CTF&&tlk_show>=TLK)
			{
				Isdeading_jiesuandone();
			}
			
		}
		
		if(isdeading_jinbi)
		{
			addx -=Time.deltaTime*2;
			addy -=Time.deltaTime*2;
			
			GetMoney.transform.localScale=new Vector3(addx,addy,1);
			// The last frame can step below 1, so isdeading_jinbidone sets the scale back to
			// exactly 1.
			if(addx<=1f&&addy<=1f)
			{
				isdeading_jinbidone();
			}
		}
	}
	
	public void PauseBackMusic()
	{
		if(backMC.isPlaying)
		{
			backMC.Pause();
		}
	}
	
	public void StopBackMusic()
	{
		if(backMC.isPlaying)
		{
			backMC.Stop();
		}
	}
	
	public void SetState(int state)
	{
		State = state;
	}
	
	public void dataReset()
	{

		playerstate.saveHostageCount=0;
		playerstate.attackChickenCount=0;
		playerstate.destroyBoxCount=0;
		playerstate.destroyKnifeCount=0;
		playerstate.headshot=0;
		playerstate.killedEnemyCount=0;
		playerstate.killedHostageCount=0;
		playerstate.killedMouseCount=0;
		playerstate.missionfenshu=0;
		playerstate.killedTotal=0;
		
		// Run restores the time scale, volume and music before the state and the power-up timers
		// are cleared.
		self.Run();
		State = GameState.Run;
		playerdead=false;
		playerstate.withoutHurtedShield=0f;
		playerstate.canAlwaysFire=0f;
		playerstate.doubleScore=0f;
		
		SceneManager.self.aaScene.SetActive(false);
		SceneManager.self.bbScene.SetActive(false);
		SceneManager.self.Start();
	}
}
