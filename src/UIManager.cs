/*
 * Drives the game's menu and in-game panels from one singleton MonoBehaviour. Button handlers hide
 * one panel and show another. Each hide/show helper slides objects with iTween, toggles their
 * BoxColliders so off-screen buttons cannot be clicked, and sets a target alpha that Update fades
 * a shared backdrop sprite toward. Awake starts the payment helper, and handleResult turns
 * comma-separated purchase results into coins. Upgrade purchases read levels from PlayerPrefs,
 * charge prices from LevelManager tables and refresh the display through ShowUpgradeData. The shop
 * and upgrade panels are reached from several screens, so each caller first leaves exactly one
 * back button active on them to decide where "back" returns.
 */
using UnityEngine;
using System.Collections;

public class UIManager : MonoBehaviour {
	////////////////////////////////////////////////////////////////////Public
	public static UIManager self;
	
	public UIPanel panelPause,panelGameOver,panelGun,panelGotoplay,panelGift,panelShop,panelUpgrade,panelIfExchange,panelIfRelive,panelBeforePlay,panel321Shoot;
	/// <summary>
	/// Backdrop sprite whose AnimatedAlpha alpha Update eases toward depthofYinying.
	/// </summary>
	public UI2DSprite Yinying;
	/// <summary>
	/// Target alpha for Yinying: 1 while a dimming panel (upgrade, gift, pause, game over, shop,
	/// before-play) is shown, 0 otherwise.
	/// </summary>
	float depthofYinying;

	/// <summary>
	/// Coin amounts for purchase items 1 to 4, read with int.Parse from the label text in
	/// handleResult, so each label must hold a plain integer or that parse throws.
	/// </summary>
	public UILabel[] buyCoinsNum;
	string myresult;
	
	public UILabel gameoverKilled,gameoverMoney;
	Hashtable myhash=new Hashtable();
	
	public int[] gunLupP={200,400,800,1000};

	public AudioClip TTOPlay;
	public AudioClip reliveSuccess;
	
	//////////////////////////////////////////////////////////////////Unity Function
	void Awake(){
		//launch payment sdk
		PaymentSDK.getInstance.initPaymentSDK();
		PaymentSDK.getInstance.setHandleName(gameObject.name);
		// Keeps the device screen on and caps rendering at 60 frames per second for the whole app.
		Screen.sleepTimeout=SleepTimeout.NeverSleep;
		Application.targetFrameRate=60;
		// A second UIManager stays alive but never replaces self.
		if(self==null){
			self=this;
		}
	}
	/// <summary>
	/// True only while the main play panel is shown: playPanelShow sets it and playPanelGone clears
	/// it, so the Android back key exits only from the main menu.
	/// </summary>
	bool canExit;
	void Start () {
		canExit=true;
		// Fills the upgrade bars and prices at launch; LevelManager.self and SceneManager.self
		// must already be set by Start, since ShowUpgradeData dereferences both.
		ShowUpgradeData();

		// The session starts in the menus; threetwoonePlay sets isplaying to true once the
		// countdown ends.
		GameManager.isplaying=false;
		depthofYinying=0.0f;
		
		//Ad SDK
		Adunion4Unity.Instance.showInterstitialAd("gamestart");
		Adunion4Unity.Instance.showBannerAd(AdUnionBannerPos.POS_MID_BOTTOM);
	}
	
	void Update () {
		// The back key is polled only on Android, and only while canExit allows it.
		if(Application.platform==RuntimePlatform.Android){
		if (Input.GetKeyDown(KeyCode.Escape) && canExit) {
			Exit();
		}
		}
		
		// Eases the backdrop alpha by 1.5 per real second toward the target, so a full fade from 0
		// to 1 takes about 0.67 s. It uses unscaled time, so Time.timeScale does not affect it.
		// Targets are only 0 or 1, so the clamp lands exactly on them and the fade then stops.
		if(Yinying.GetComponent<AnimatedAlpha>().alpha>depthofYinying){
			Yinying.GetComponent<AnimatedAlpha>().alpha=Mathf.Clamp(Yinying.GetComponent<AnimatedAlpha>().alpha-1.5f*Time.unscaledDeltaTime,0.0f,1.0f);
		}else if(Yinying.GetComponent<AnimatedAlpha>().alpha<depthofYinying){
			Yinying.GetComponent<AnimatedAlpha>().alpha=Mathf.Clamp(Yinying.GetComponent<AnimatedAlpha>().alpha+1.5f*Time.unscaledDeltaTime,0.0f,1.0f);
		}
		
	}
	
	/////////////////////////////////////////////////////////////////All Function
	
	////////////////////////////////////////////////////////giftpanel
	void giftbacktomenu(){
		// Gift panel back button: slides the gift panel out and the main menu buttons back in.
		giftPanelGone();
		playPanelShow();
	}
	////////////////////////////////////////////////////////playpanel
	//click more app
	void MoreGame(){
		// The SDK's more-games screen opens only if it reports one, but the ad link below is
		// followed either way.
		if(PaymentSDK.getInstance.haveMoreGame()){
			PaymentSDK.getInstance.startMoreGame();
		}
		Adunion4Unity.Instance.linkTo("moregame");
	}
	//click score
	 void Rate(){	
		 Adunion4Unity.Instance.linkTo("gamescore");
	 }
	
	//click share
	void Share(){
		PaymentSDK.getInstance.startShare("Choose an APP to share the game:","Angry Gun is so funny, let's play together!",string.Empty);
	}

	//////////////////////////////////////////////////////
	void Buy1(){
		// Buy1 to Buy4 only start a charge for items 1 to 4; coins are credited later, when
		// handleResult receives the outcome.
		PaymentSDK.getInstance.doCharge(1);
	}
	void Buy2(){
		PaymentSDK.getInstance.doCharge(2);
	}
	void Buy3(){
		PaymentSDK.getInstance.doCharge(3);
	}
	void Buy4(){
		PaymentSDK.getInstance.doCharge(4);
	}
	/// <summary>
	/// Expects "status,item". Status "1" is success and the item number picks the reward; any other
	/// status, such as cancel or error, changes nothing. Items 1 to 4 add the number shown on
	/// buyCoinsNum[0] to [3]; for example "1,2" with that label reading "500" adds 500 coins. Each
	/// branch saves the new balance to PlayerPrefs at once. An unmatched item number on success is
	/// ignored.
	/// </summary>
	public void handleResult(string result){
		string[] resultArray=result.Split(',');
		if(resultArray[0]=="1"){
			if(resultArray[1]=="1"){
				playerstate.jinqian=playerstate.jinqian+int.Parse(buyCoinsNum[0].text);
				PlayerPrefs.SetInt("jinqian",playerstate.jinqian);
			}else if(resultArray[1]=="2"){
				playerstate.jinqian=playerstate.jinqian+int.Parse(buyCoinsNum[1].text);
				PlayerPrefs.SetInt("jinqian",playerstate.jinqian);
			}else if(resultArray[1]=="3"){
				playerstate.jinqian=playerstate.jinqian+int.Parse(buyCoinsNum[2].text);
				PlayerPrefs.SetInt("jinqian",playerstate.jinqian);
			}else if(resultArray[1]=="4"){
				playerstate.jinqian=playerstate.jinqian+int.Parse(buyCoinsNum[3].text);
				PlayerPrefs.SetInt("jinqian",playerstate.jinqian);
			}else if(resultArray[1]=="5"){
				// Item 5 is a bundle: a fixed 8000 coins plus gift values stored in PlayerPrefs.
				// threetwoonePlay reads giftShield into withoutHurtedShield at the next round
				// start, and defineInboxpercents is called on the player's gunfire right away.
				playerstate.jinqian=playerstate.jinqian+8000;
				PlayerPrefs.SetInt("jinqian",playerstate.jinqian);
				PlayerPrefs.SetInt("giftShield",15);
				PlayerPrefs.SetInt("isbigmoney",1);
				PlayerPrefs.SetFloat("giftbombP",0.8f);
				PlayerPrefs.SetFloat("giftmoneyP",1.2f);
				SceneManager.self.player.GetComponentInChildren<gunfire>().defineInboxpercents();
			}
			
		}else{
			//cancel or error
		}
	}

	
	//////////////////////////////////////////////////////////////////////////
	void Exit(){
		// Hands exit to the payment SDK and requests an interstitial ad, in that order.
		PaymentSDK.getInstance.exitGame();
		Adunion4Unity.Instance.showInterstitialAd("gameexit");
	}
	
	
	/// <summary>
	/// Main menu Play leads to the before-play panel; its handler beforePlayCha then starts the
	/// countdown.
	/// </summary>
	public void gamePlay(){
		playPanelGone();
		beforePanelShow();
	}
	void beforePlayCha(){
		beforePanelGone();
		panel321ShootActive();
	}
	
	void panel321ShootActive(){
		// Prepares a round. It equips the gun, sets health from lifeStarsLevel at the saved
		// lifestars level (0 if never saved) and resets the revive price to 100. It then shows the
		// countdown panel for 4 seconds, after which threetwoonePlay starts play.
		SceneManager.self.player.GetComponentInChildren<gunfire>().changegun();
		playerstate.health=LevelManager.self.lifeStarsLevel[PlayerPrefs.GetInt("lifestars",0)];
		playerstate.self.getScores();
		audio.PlayOneShot(TTOPlay);
		// Stamped when the countdown begins, so time measured from it includes the 4-second
		// countdown.
		playerstate.sceneStartTime = Time.time;
		playerstate.reliveMoney=100;
		panel321Shoot.gameObject.SetActive(true);
		// Invoke calls the method by its name string, so renaming panel321ShootActiveFalse needs
		// this string changed too. Invoke runs on scaled time, so a changed Time.timeScale
		// stretches or shortens the delay.
		Invoke("panel321ShootActiveFalse",4.0f);
	}
	
	void panel321ShootActiveFalse(){
		panel321Shoot.gameObject.SetActive(false);
		threetwoonePlay();
	}
	
	/// <summary>
	/// Hiding the HUD also re-shows the banner ad. GameManager and the payment SDK are then paused
	/// before the interstitial and the pause panel appear.
	/// </summary>
	public void gamePause(){
		gunPanelGone();
		GameManager.self.Pause();
		PaymentSDK.getInstance.pause();
		Adunion4Unity.Instance.showInterstitialAd("gamepause");
		pausePanelShow();
	}
	void menuShop(){
		playPanelGone();
		// Exactly one of the four shop back buttons is left active, making shop "back" return to
		// the main menu. pauseShop, upgradeToShop, ifreliveYes and nomoneyToUpgrade make the same
		// choice for their own screens.
		panelShop.transform.FindChild("shopBacktoMenu").gameObject.SetActive(true);
		panelShop.transform.FindChild("shopBacktoPause").gameObject.SetActive(false);
		panelShop.transform.FindChild("shopBacktoIfrelive").gameObject.SetActive(false);
		panelShop.transform.FindChild("shopBacktoUpgrade").gameObject.SetActive(false);
		shopPanelShow();
	}
	void menuUpgrade(){
		playPanelGone();
		// Same scheme for the upgrade panel: only upgradeBackMenu stays active, so "back" runs
		// upgradeBackMenu.
		panelUpgrade.transform.FindChild("upgradeBackGameover").gameObject.SetActive(false);
		panelUpgrade.transform.FindChild("upgradeBackPause").gameObject.SetActive(false);
		panelUpgrade.transform.FindChild("upgradeBackMenu").gameObject.SetActive(true);
		upgradePanelShow();
	}
	void menuGift(){
		// Without a gift reported by the payment SDK, the button does nothing and the menu stays
		// up.
		if(PaymentSDK.getInstance.haveGift()){
			playPanelGone();
			giftPanelShow();
		}
	}
	void giftCode(){
		if(PaymentSDK.getInstance.haveGift()){
			PaymentSDK.getInstance.startGetFreeKey(5);
		}
	}
	void giftSpree(){
		if(PaymentSDK.getInstance.haveGift()){
			PaymentSDK.getInstance.startExchangeGift(5);
		}
	}
	public void pauseResume(){
		// Hides the pause panel, brings the HUD back (closing the banner ad) and resumes the game.
		pausePanelGone();
		gunPanelShow();
		GameManager.self.Run();
	}
	public void pauseShop(){
		// Pause-menu shop: only shopBacktoPause stays active, so leaving the shop reopens the
		// pause panel.
		pausePanelGone();
		panelShop.transform.FindChild("shopBacktoMenu").gameObject.SetActive(false);
		panelShop.transform.FindChild("shopBacktoPause").gameObject.SetActive(true);
		panelShop.transform.FindChild("shopBacktoIfrelive").gameObject.SetActive(false);
		panelShop.transform.FindChild("shopBacktoUpgrade").gameObject.SetActive(false);
		shopPanelShow();
	}
	public void pauseUpgrade(){
		pausePanelGone();
		panelUpgrade.transform.FindChild("upgradeBackGameover").gameObject.SetActive(false);
		panelUpgrade.transform.FindChild("upgradeBackPause").gameObject.SetActive(true);
		panelUpgrade.transform.FindChild("upgradeBackMenu").gameObject.SetActive(false);
		upgradePanelShow();
	}
	public void pauseHome(){
		GameManager.self.dataReset();
		pausePanelGone();
		playPanelShow();
	}
	public void gameoverMenu(){
		// Game data is reset and the game resumed before returning to the menu. gameoverRetry does
		// the same but opens the before-play panel, so a retry passes through panel321ShootActive
		// again for fresh health and revive price.
		GameManager.self.dataReset();
		GameManager.self.Run();
		gameoverPanelGone();
		playPanelShow();
	}
	public void gameoverRetry(){

		GameManager.self.dataReset();

		GameManager.self.Run();

		gameoverPanelGone();

		beforePanelShow();
	}
	public void gameoverUpgrade(){
		gameoverPanelGone();
		panelUpgrade.transform.FindChild("upgradeBackGameover").gameObject.SetActive(true);
		panelUpgrade.transform.FindChild("upgradeBackPause").gameObject.SetActive(false);
		panelUpgrade.transform.FindChild("upgradeBackMenu").gameObject.SetActive(false);
		upgradePanelShow();
	}
	public void upgradeHome(){
		// Leaves from the upgrade panel straight to the main menu, resetting game data and
		// resuming, like gameoverMenu.
		GameManager.self.dataReset();
		GameManager.self.Run();
		upgradePanelGone();
		playPanelShow();
	}
	public void upgradeToShop(){
		upgradePanelGone();
		panelShop.transform.FindChild("shopBacktoMenu").gameObject.SetActive(false);
		panelShop.transform.FindChild("shopBacktoPause").gameObject.SetActive(false);
		panelShop.transform.FindChild("shopBacktoIfrelive").gameObject.SetActive(false);
		panelShop.transform.FindChild("shopBacktoUpgrade").gameObject.SetActive(true);
		shopPanelShow();
	}
	public void upgradeBackPause(){
		// upgradeBackPause, upgradeBackGameover and upgradeBackMenu each match the one upgrade
		// back button that the opening handler activated.
		upgradePanelGone();
		pausePanelShow();
	}
	public void upgradeBackGameover(){

		upgradePanelGone();
		gameoverPanelShow();

	}
	public void upgradeBackMenu(){
		upgradePanelGone();
		playPanelShow();
	}
	void shopBackToMenu(){
		shopPanelGone();
		playPanelShow();
	}
	void shopBackToPause(){
		shopPanelGone();
		pausePanelShow();
	}
	void shopBackToIfrelive(){
		shopPanelGone();
		ifrelivePanelShow();
	}
	void shopBackToUpgrade(){
		// upgradePanelShow also reruns ShowUpgradeData, so the upgrade panel is refreshed when
		// coming back from the shop.
		upgradePanelShow();
		shopPanelGone();
	}
	void shopToMenu(){
		GameManager.self.dataReset();
		GameManager.self.Run();
		shopPanelGone();
		playPanelShow();
	}
	
	void ifreliveYes(){
		ifrelivePanelGone();
		// A revive costs reliveMoney, which doubles after each paid revive: 100, then 200, then
		// 400. It returns to 100 only when panel321ShootActive starts a new round. Success
		// restores full health from the lifeStarsLevel table, clears playerdead and resumes play
		// with the HUD.
		if(playerstate.jinqian>=playerstate.reliveMoney){
			audio.PlayOneShot(reliveSuccess);
			playerstate.jinqian=playerstate.jinqian-playerstate.reliveMoney;
			playerstate.reliveMoney=playerstate.reliveMoney*2;
			playerstate.health=LevelManager.self.lifeStarsLevel[PlayerPrefs.GetInt("lifestars",0)];
			GameManager.playerdead = false;
			GameManager.self.Run();
			gunPanelShow();
		}else{
			// Without enough coins, the shop's back button and the exchange prompt's "no" button
			// are both pointed back to the revive prompt before the exchange prompt appears.
			panelShop.transform.FindChild("shopBacktoMenu").gameObject.SetActive(false);
			panelShop.transform.FindChild("shopBacktoPause").gameObject.SetActive(false);
			panelShop.transform.FindChild("shopBacktoIfrelive").gameObject.SetActive(true);
			panelShop.transform.FindChild("shopBacktoUpgrade").gameObject.SetActive(false);
			
			panelIfExchange.transform.FindChild("ButtonNotoIfrelive").gameObject.SetActive(true);
			panelIfExchange.transform.FindChild("ButtonNotoUpgrade").gameObject.SetActive(false);
			ifexchangePanelShow();
		}
	}
	void ifreliveNo(){
		// GameManager is resumed before GameOver is called; then the game-over panel and an
		// interstitial ad are shown.
		GameManager.self.Run();
		GameManager.self.GameOver();
		ifrelivePanelGone();
		gameoverPanelShow();
		Adunion4Unity.Instance.showInterstitialAd("gamegift");
	}
	void ifexchangeYes(){
		// Opens the shop; which back button it shows was already chosen by ifreliveYes or
		// nomoneyToUpgrade.
		shopPanelShow();
		ifexchangePanelGone();
	}
	void ifexchangeNotoIfrelive(){
		// "No" on the exchange prompt returns to the revive prompt; ifexchangeNotoUpgrde returns
		// to the upgrade panel instead.
		ifrelivePanelShow();
		ifexchangePanelGone();
	}
	void ifexchangeNotoUpgrde(){
		upgradePanelShow();
		ifexchangePanelGone();
	}
	void upgradePanelGone(){
		depthofYinying=0.0f;
		// Hide helpers move their panel to y = 480 over 0.2 s and clear the backdrop target.
		UIMove(0,480,0.2f,panelUpgrade.gameObject);
		foreach(BoxCollider box in panelUpgrade.GetComponentsInChildren<BoxCollider>()){
			// Disabled colliders keep the hidden panel's buttons from taking clicks while it sits
			// off screen; the matching show helper turns them back on.
			box.enabled=false;
		}
	}	
	void upgradePanelShow(){
		Screenforsmoothcamera.self.changeposition();
		// Upgrade data is re-read on every show, so levels and prices reflect any purchase made
		// since the last display.
		ShowUpgradeData();
		depthofYinying=1.0f;
		UIMove(0,0,panelUpgrade.gameObject);
		foreach(BoxCollider box in panelUpgrade.GetComponentsInChildren<BoxCollider>()){
			box.enabled=true;
		}
	}	
	void playPanelGone(){
		
		// Leaving the main menu turns off the Android back-key exit until playPanelShow runs
		// again.
		canExit=false;
		depthofYinying=0.0f;
		// Each menu sprite slides to its own off-screen spot over 0.4 s; the gift sprite, for
		// example, goes to x = -500 - 50 + 50 = -500.
		UIMove(-500-50+50,-50,0.4f,panelGotoplay.transform.FindChild("SpriteGift").gameObject);
		UIMove(-500,-295,0.4f,panelGotoplay.transform.FindChild("SpriteUpgrade").gameObject);
		UIMove(-10,450,0.4f,panelGotoplay.transform.FindChild("SpritePlay").gameObject);
		UIMove(500,-295,0.4f,panelGotoplay.transform.FindChild("SpriteShop").gameObject);
		UIMove(-445,285,0.4f,panelGotoplay.transform.FindChild("SpriteExit").gameObject);
		UIMove(520,40,0.4f,panelGotoplay.transform.FindChild("SpriteMore").gameObject);
		UIMove(520,110,0.4f,panelGotoplay.transform.FindChild("SpriteRate").gameObject);
		UIMove(520,180,0.4f,panelGotoplay.transform.FindChild("SpriteShare").gameObject);
		foreach(BoxCollider box in panelGotoplay.GetComponentsInChildren<BoxCollider>()){
			box.enabled=false;
		}
	}	
	void playPanelShow(){
		canExit=true;
		
		depthofYinying=0.0f;
		// Sprites return to their on-screen spots over the default 0.6 s, for example the gift
		// sprite to x = -360 + 50 = -310 and the exit sprite to x = -350.
		UIMove(-360+50,-50,panelGotoplay.transform.FindChild("SpriteGift").gameObject);
		UIMove(-325,-185,panelGotoplay.transform.FindChild("SpriteUpgrade").gameObject);
		UIMove(-10,47,panelGotoplay.transform.FindChild("SpritePlay").gameObject);
		UIMove(330,-185,panelGotoplay.transform.FindChild("SpriteShop").gameObject);
		
		UIMove(-310-40,190,panelGotoplay.transform.FindChild("SpriteExit").gameObject);
		
		UIMove(330,40,panelGotoplay.transform.FindChild("SpriteMore").gameObject);
		UIMove(330,110,panelGotoplay.transform.FindChild("SpriteRate").gameObject);
		UIMove(325,180,panelGotoplay.transform.FindChild("SpriteShare").gameObject);
		foreach(BoxCollider box in panelGotoplay.GetComponentsInChildren<BoxCollider>()){
			box.enabled=true;
		}
	}
	void giftPanelGone(){
		depthofYinying=0.0f;
		UIMove(800,0,0.2f,panelGift.gameObject);
		foreach(BoxCollider box in panelGift.GetComponentsInChildren<BoxCollider>()){
			box.enabled=false;
		}	
	}
	void giftPanelShow(){
		depthofYinying=1.0f;
		UIMove(0,0,panelGift.gameObject);
		foreach(BoxCollider box in panelGift.GetComponentsInChildren<BoxCollider>()){
			box.enabled=true;
		}	
	}
	/// <summary>
	/// Public so other scripts can remove the HUD; its parts slide out over 0.2 s and the bottom
	/// banner ad is shown again.
	/// </summary>
	public void gunPanelGone(){
		depthofYinying=0.0f;
		UIMove(0,275,0.2f,panelGun.transform.FindChild("SpriteScore").gameObject);
		UIMove(-300,-100,0.2f,panelGun.transform.FindChild("withgun").gameObject);
		UIMove(462,294,0.2f,panelGun.transform.FindChild("SpritePAUSE").gameObject);
		UIMove(-550,280,0.2f,panelGun.transform.FindChild("SpriteMONEY").gameObject);
		UIMove(760,-320,0.2f,panelGun.transform.FindChild("SpriteBG").gameObject);
		UIMove(0,-480,0.2f,panelGun.transform.FindChild("SpriteNoBullet").gameObject);
		foreach(BoxCollider box in panelGun.GetComponentsInChildren<BoxCollider>()){
			box.enabled=false;
		}
		
		Adunion4Unity.Instance.showBannerAd( AdUnionBannerPos.POS_MID_BOTTOM);
		
	}	
	void gunPanelShow(){
		depthofYinying=0.0f;
		UIMove(0,185,panelGun.transform.FindChild("SpriteScore").gameObject);
		UIMove(0,0,panelGun.transform.FindChild("withgun").gameObject);
		UIMove(360,205,panelGun.transform.FindChild("SpritePAUSE").gameObject);
		UIMove(-370,210,panelGun.transform.FindChild("SpriteMONEY").gameObject);
		UIMove(400,-240,panelGun.transform.FindChild("SpriteBG").gameObject);
		UIMove(0,0,panelGun.transform.FindChild("SpriteNoBullet").gameObject);
		foreach(BoxCollider box in panelGun.GetComponentsInChildren<BoxCollider>()){
			box.enabled=true;
		}
		// Closing the banner here hides it while the HUD is up; gunPanelGone shows it again when
		// the HUD leaves.
		Adunion4Unity.Instance.closeBannerAd();
	}	
	void pausePanelGone(){
		depthofYinying=0.0f;
		UIMove(0,480,0.2f,panelPause.gameObject);
		foreach(BoxCollider box in panelPause.GetComponentsInChildren<BoxCollider>()){
			box.enabled=false;
		}
	}
	void pausePanelShow(){
		depthofYinying=1.0f;
		UIMove(0,0,panelPause.gameObject);
		foreach(BoxCollider box in panelPause.GetComponentsInChildren<BoxCollider>()){
			box.enabled=true;
		}
	}
	void gameoverPanelGone(){
		depthofYinying=0.0f;
		UIMove(0,480,0.2f,panelGameOver.gameObject);
		foreach(BoxCollider box in panelGameOver.GetComponentsInChildren<BoxCollider>()){
			box.enabled=false;
		}
	}
	void gameoverPanelShow(){
		depthofYinying=1.0f;
		UIMove(0,0,panelGameOver.gameObject);
		foreach(BoxCollider box in panelGameOver.GetComponentsInChildren<BoxCollider>()){
			box.enabled=true;
		}
	}
	void shopPanelGone(){
		depthofYinying=0.0f;
		UIMove(0,480,0.2f,panelShop.gameObject);
		foreach(BoxCollider box in panelShop.GetComponentsInChildren<BoxCollider>()){
			box.enabled=false;
		}
	}
	void shopPanelShow(){
		depthofYinying=1.0f;
		UIMove(0,0,panelShop.gameObject);
		foreach(BoxCollider box in panelShop.GetComponentsInChildren<BoxCollider>()){
			box.enabled=true;
		}
	}
	void ifexchangePanelGone(){
		depthofYinying=0.0f;
		UIMove(0,480,0.2f,panelIfExchange.gameObject);
		foreach(BoxCollider box in panelIfExchange.GetComponentsInChildren<BoxCollider>()){
			box.enabled=false;
		}
	}
	public void ifexchangePanelShow(){
		// Unlike most show helpers, this one and ifrelivePanelShow keep the backdrop target at 0
		// and slide in more slowly, over 0.7 s.
		depthofYinying=0.0f;
		UIMove(0,0,0.7f,panelIfExchange.gameObject);
		foreach(BoxCollider box in panelIfExchange.GetComponentsInChildren<BoxCollider>()){
			box.enabled=true;
		}
	}
	void ifrelivePanelGone(){
		depthofYinying=0.0f;
		UIMove(0,480,0.2f,panelIfRelive.gameObject);
		foreach(BoxCollider box in panelIfRelive.GetComponentsInChildren<BoxCollider>()){
			box.enabled=false;
		}
	}
	public UILabel reliveLabel;
	public void ifrelivePanelShow(){
		// The label is refreshed before the panel appears, so after one paid revive it reads
		// "$200".
		reliveLabel.text="$"+playerstate.reliveMoney;
		depthofYinying=0.0f;
		UIMove(0,0,0.7f,panelIfRelive.gameObject);
		foreach(BoxCollider box in panelIfRelive.GetComponentsInChildren<BoxCollider>()){
			box.enabled=true;
		}
	}
	public void beforePanelGone(){
		depthofYinying=0.0f;
		UIMove(0,480,0.2f,panelBeforePlay.gameObject);
		foreach(BoxCollider box in panelBeforePlay.GetComponentsInChildren<BoxCollider>()){
			box.enabled=false;
		}
	}
	public void beforePanelShow(){
		// Dims the backdrop and slides the before-play panel in; its handler beforePlayCha starts
		// the countdown.
		depthofYinying=1.0f;
		UIMove(0,0,panelBeforePlay.gameObject);
		foreach(BoxCollider box in panelBeforePlay.GetComponentsInChildren<BoxCollider>()){
			box.enabled=true;
		}
	}
	/// <summary>
	/// Starts an iTween move of obj to (desX, desY) over a fixed 0.6 s. Most show helpers use this
	/// overload; hides and the two slower prompts pass their own duration.
	/// </summary>
	void UIMove(float desX,float desY,GameObject obj){
		Hashtable myhash=new Hashtable();
		myhash.Clear();
        myhash.Add("x", desX);
		myhash.Add("y", desY);
		myhash.Add("time",0.6f);
		iTween.moveTo(obj,myhash);
	}
	
	/// <summary>
	/// Same move with a caller-chosen duration in seconds.
	/// </summary>
	void UIMove(float desX,float desY,float moveTime,GameObject obj){
		Hashtable myhash=new Hashtable();
		myhash.Clear();
        myhash.Add("x", desX);
		myhash.Add("y", desY);
		myhash.Add("time",moveTime);
		iTween.moveTo(obj,myhash);
	}
	
	void threetwoonePlay(){
		// Starts play after the countdown: special spawns begin at 0, and zombie spawn chance,
		// throw chance and knife speed begin at GameManager's minimums.
		playerstate.specialCreateProbability=0.0f;
		 playerstate.zombieCreateProbability=GameManager.self.minimumCreatePercent;
		 playerstate.zombieThrowProbability=GameManager.self.minimumThrowPercent;
		 playerstate.zombieKnifeSpeed=GameManager.self.minimumKnifeSpeed;
		GameManager.isplaying = true;
		// Loads the shield count saved by bundle item 5 (0 if never bought), then applies it
		// through shieldSetActive before the HUD appears.
		playerstate.withoutHurtedShield=PlayerPrefs.GetInt("giftShield",0);
		SceneManager.self.player.GetComponentInChildren<gunfire>().shieldSetActive();
		gunPanelShow();
	}
	
	public void Quit(){
		 
	}
	
	/// <summary>
	/// Each upgrade level (0 if never saved) sets its bar width to 36 per level, so level 3 gives a
	/// width of 108. The price label shows that upgrade's table entry at the current level and is
	/// hidden once the level reaches the table's length. The gun's bullet display is refreshed
	/// last.
	/// </summary>
	public void ShowUpgradeData(){
		int lifestars=PlayerPrefs.GetInt("lifestars",0);
		int maxbullet=PlayerPrefs.GetInt("maxbullet",0);
		int scoretimes=PlayerPrefs.GetInt("scoretimes",0);
		int shieldtime=PlayerPrefs.GetInt("shieldtime",0);
		int reloadtime=PlayerPrefs.GetInt("reloadtime",0);
		int doublescoretime=PlayerPrefs.GetInt("doublescoretime",0);
		int headshotscoretimes=PlayerPrefs.GetInt("headshotscoretimes",0);
		int poweruptime=PlayerPrefs.GetInt("poweruptime",0);
		LevelManager.self.lifeStars_Sprite.width=36*lifestars;
		LevelManager.self.maxBullet_Sprite.width=36*maxbullet;
		LevelManager.self.scoreTimes_Sprite.width=36*scoretimes;
		LevelManager.self.shieldTime_Sprite.width=36*shieldtime;
		LevelManager.self.reloadTime_Sprite.width=36*reloadtime;
		LevelManager.self.doubleScoreTime_Sprite.width=36*doublescoretime;
		LevelManager.self.headshotScoreTimes_Sprite.width=36*headshotscoretimes;
		LevelManager.self.powerupTime_Sprite.width=36*poweruptime;
		
		
		if(lifestars>=LevelManager.self.lifeStarsUpgrade.Length){
			LevelManager.self.lifeStars_Label.gameObject.SetActive(false);
		}else{
			LevelManager.self.lifeStars_Label.text=string.Empty+LevelManager.self.lifeStarsUpgrade[lifestars];
		}
		if(maxbullet>=LevelManager.self.maxBulletUpgrade.Length){
			LevelManager.self.maxBullet_Label.gameObject.SetActive(false);
		}else{
			LevelManager.self.maxBullet_Label.text=string.Empty+LevelManager.self.maxBulletUpgrade[maxbullet];
		}
		if(scoretimes>=LevelManager.self.scoreTimesUpgrade.Length){
			LevelManager.self.scoreTimes_Label.gameObject.SetActive(false);
		}else{
			LevelManager.self.scoreTimes_Label.text=string.Empty+LevelManager.self.scoreTimesUpgrade[scoretimes];
		}
		if(shieldtime>=LevelManager.self.shieldTimeUpgrade.Length){
			LevelManager.self.shieldTime_Label.gameObject.SetActive(false);
		}else{
			LevelManager.self.shieldTime_Label.text=string.Empty+LevelManager.self.shieldTimeUpgrade[shieldtime];
		}
		if(reloadtime>=LevelManager.self.reloadTimeUpgrade.Length){
			LevelManager.self.reloadTime_Label.gameObject.SetActive(false);
		}else{
			LevelManager.self.reloadTime_Label.text=string.Empty+LevelManager.self.reloadTimeUpgrade[reloadtime];
		}
		if(doublescoretime>=LevelManager.self.doubleScoreTimesUpgrade.Length){
			LevelManager.self.doubleScoreTime_Label.gameObject.SetActive(false);
		}else{
			LevelManager.self.doubleScoreTime_Label.text=string.Empty+LevelManager.self.doubleScoreTimesUpgrade[doublescoretime];
		}
		if(headshotscoretimes>=LevelManager.self.headshotScoreTimesUpgrade.Length){
			LevelManager.self.headshotScoreTimes_Label.gameObject.SetActive(false);
		}else{
			LevelManager.self.headshotScoreTimes_Label.text=string.Empty+LevelManager.self.headshotScoreTimesUpgrade[headshotscoretimes];
		}
			
		if(poweruptime>=LevelManager.self.powerupTimeUpgrade.Length){
			LevelManager.self.powerupTime_Label.gameObject.SetActive(false);
		}else{
			LevelManager.self.powerupTime_Label.text=string.Empty+LevelManager.self.powerupTimeUpgrade[poweruptime];
		}
			
			
		//update Bulletleft
		SceneManager.self.player.GetComponentInChildren<gunfire>().UpgradeBulletUI();
	}
	
	void nomoneyToUpgrade(){
		// Reached when coins fall short for an upgrade. The shop's back button and the exchange
		// prompt's "no" both point back to the upgrade panel, so either choice returns there.
		upgradePanelGone();
		panelShop.transform.FindChild("shopBacktoMenu").gameObject.SetActive(false);
		panelShop.transform.FindChild("shopBacktoPause").gameObject.SetActive(false);
		panelShop.transform.FindChild("shopBacktoIfrelive").gameObject.SetActive(false);
		panelShop.transform.FindChild("shopBacktoUpgrade").gameObject.SetActive(true);
			
		panelIfExchange.transform.FindChild("ButtonNotoIfrelive").gameObject.SetActive(false);
		panelIfExchange.transform.FindChild("ButtonNotoUpgrade").gameObject.SetActive(true);
		ifexchangePanelShow();
	}
	
	public void upgradeLifestars(){
		// The level is capped at lifeStarsLevel.Length - 1; with 5 entries it stops at 4, and a
		// press at the cap does nothing. The price is lifeStarsUpgrade at the current level. A
		// short balance leads to the exchange prompt. Otherwise buyLS runs, the coins are deducted
		// and saved, the level is saved one higher and the display refreshed. Current health also
		// rises by one.
		int lifestars=PlayerPrefs.GetInt("lifestars",0);
		if(lifestars>=LevelManager.self.lifeStarsLevel.Length-1){
		//already at max level
		}else if(playerstate.jinqian<LevelManager.self.lifeStarsUpgrade[lifestars]){
			nomoneyToUpgrade();
		}else{
			LevelManager.self.buyLS();
			playerstate.jinqian=playerstate.jinqian-LevelManager.self.lifeStarsUpgrade[lifestars];
			PlayerPrefs.SetInt("jinqian",playerstate.jinqian);
			PlayerPrefs.SetInt("lifestars",lifestars+1);
			ShowUpgradeData();
			playerstate.health+=1;
		}
	}
	public void upgradeMaxbullet(){
		// Same flow as upgradeLifestars with the maxbullet key and tables, capped at
		// maxBulletLevel.Length - 1, and without changing health.
		int maxbullet=PlayerPrefs.GetInt("maxbullet",0);
		if(maxbullet>=LevelManager.self.maxBulletLevel.Length-1){
		//already at max level
		}else if(playerstate.jinqian<LevelManager.self.maxBulletUpgrade[maxbullet]){
			nomoneyToUpgrade();
		}else{
			LevelManager.self.buyMB();
			playerstate.jinqian=playerstate.jinqian-LevelManager.self.maxBulletUpgrade[maxbullet];
			PlayerPrefs.SetInt("jinqian",playerstate.jinqian);
			if(maxbullet<LevelManager.self.maxBulletLevel.Length)
			PlayerPrefs.SetInt("maxbullet",maxbullet+1);
			ShowUpgradeData();

		}
	}
	public void upgradeScoreTimes(){
		// Same flow for scoretimes: cap from scoreTimesLevel, price from scoreTimesUpgrade, and
		// buyST before the balance and level are saved.
		int scoretimes=PlayerPrefs.GetInt("scoretimes",0);
		if(scoretimes>=LevelManager.self.scoreTimesLevel.Length-1){
		//already at max level
		}else if(playerstate.jinqian<LevelManager.self.scoreTimesUpgrade[scoretimes]){
			nomoneyToUpgrade();
		}else{
			LevelManager.self.buyST();
			playerstate.jinqian=playerstate.jinqian-LevelManager.self.scoreTimesUpgrade[scoretimes];
			PlayerPrefs.SetInt("jinqian",playerstate.jinqian);
			PlayerPrefs.SetInt("scoretimes",scoretimes+1);
			ShowUpgradeData();

		}
	}
	public void upgradeShieldTime(){
		// Same flow for shieldtime, using shieldTimeLevel for the cap, shieldTimeUpgrade for the
		// price and buySHT.
		int shieldtime=PlayerPrefs.GetInt("shieldtime",0);
		if(shieldtime>=LevelManager.self.shieldTimeLevel.Length-1){
		//already at max level
		}else if(playerstate.jinqian<LevelManager.self.shieldTimeUpgrade[shieldtime]){
			nomoneyToUpgrade();
		}else{
			LevelManager.self.buySHT();
			playerstate.jinqian=playerstate.jinqian-LevelManager.self.shieldTimeUpgrade[shieldtime];
			PlayerPrefs.SetInt("jinqian",playerstate.jinqian);
			PlayerPrefs.SetInt("shieldtime",shieldtime+1);
			ShowUpgradeData();

		}
	}
	public void upgradeReloadTime(){
		// Same flow for reloadtime, using reloadTimeLevel, reloadTimeUpgrade and buyRT.
		int reloadtime=PlayerPrefs.GetInt("reloadtime",0);
		if(reloadtime>=LevelManager.self.reloadTimeLevel.Length-1){
		//already at max level
		}else if(playerstate.jinqian<LevelManager.self.reloadTimeUpgrade[reloadtime]){
			nomoneyToUpgrade();
		}else{
			LevelManager.self.buyRT();
			playerstate.jinqian=playerstate.jinqian-LevelManager.self.reloadTimeUpgrade[reloadtime];
			PlayerPrefs.SetInt("jinqian",playerstate.jinqian);
			PlayerPrefs.SetInt("reloadtime",reloadtime+1);
			ShowUpgradeData();

		}
	}
	public void upgradeDoubleScoreTime(){
		// Same flow for doublescoretime; the price table is doubleScoreTimesUpgrade while the cap
		// comes from doubleScoreTimeLevel.
		int doublescoretime=PlayerPrefs.GetInt("doublescoretime",0);
		if(doublescoretime>=LevelManager.self.doubleScoreTimeLevel.Length-1){
		//already at max level
		}else if(playerstate.jinqian<LevelManager.self.doubleScoreTimesUpgrade[doublescoretime]){
			nomoneyToUpgrade();
		}else{
			LevelManager.self.buyDS();
			playerstate.jinqian=playerstate.jinqian-LevelManager.self.doubleScoreTimesUpgrade[doublescoretime];
			PlayerPrefs.SetInt("jinqian",playerstate.jinqian);
			PlayerPrefs.SetInt("doublescoretime",doublescoretime+1);
			ShowUpgradeData();

		}
	}
	public void upgradeHeadshotScoretimes(){
		// Same flow for headshotscoretimes, using headshotScoreTimesLevel,
		// headshotScoreTimesUpgrade and buyHS.
		int headshotscoretimes=PlayerPrefs.GetInt("headshotscoretimes",0);
		if(headshotscoretimes>=LevelManager.self.headshotScoreTimesLevel.Length-1){
		//already at max level
		}else if(playerstate.jinqian<LevelManager.self.headshotScoreTimesUpgrade[headshotscoretimes]){
			nomoneyToUpgrade();
		}else{
			LevelManager.self.buyHS();
			playerstate.jinqian=playerstate.jinqian-LevelManager.self.headshotScoreTimesUpgrade[headshotscoretimes];
			PlayerPrefs.SetInt("jinqian",playerstate.jinqian);
			PlayerPrefs.SetInt("headshotscoretimes",headshotscoretimes+1);
			ShowUpgradeData();

		}
	}
	public void upgradePowerupTime(){
		// Same flow for poweruptime, using powerupTimeLevel, powerupTimeUpgrade and buyPT.
		int poweruptime=PlayerPrefs.GetInt("poweruptime",0);
		if(poweruptime>=LevelManager.self.powerupTimeLevel.Length-1){
		//already at max level
		}else if(playerstate.jinqian<LevelManager.self.powerupTimeUpgrade[poweruptime]){
			nomoneyToUpgrade();
		}else{
			LevelManager.self.buyPT();
			playerstate.jinqian=playerstate.jinqian-LevelManager.self.powerupTimeUpgrade[poweruptime];
			PlayerPrefs.SetInt("jinqian",playerstate.jinqian);
			PlayerPrefs.SetInt("poweruptime",poweruptime+1);
			ShowUpgradeData();

		}
	}
	
	/// <summary>
	/// Adds an inspector context-menu entry that wipes every PlayerPrefs key, including coins,
	/// upgrade levels and gift values.
	/// </summary>
	[ContextMenu("DeleteData")]
	void DeleteData(){PlayerPrefs.DeleteAll();}
}
