/*
 * Runs one zombie's life from its zombieinfo timings: appear, move or turn back, self-destroy, and
 * death. Start schedules the return at move+stay time and destruction later. ApplyDamage or
 * HeadShotDead leads to SetDead. SetDead counts the kill by zombieID and calls Detonate. Detonate
 * then calls DestroyObject to show fragments and end the zombie after 2 s.
 */
using UnityEngine;

public enum Zombiestye
{
	nofire,
	onefire,
	doublefire
}


public class ZombieDamageReceiver : MonoBehaviour {

	public Transform player;
	/// <summary>
	/// Every damage point removes one from this, and death happens at zero or below.
	/// </summary>
	public float hitPoints = 100f;
	public bool isActive = true;

	BoxCollider[] headCollider;

	public Zombiestye myStye;
	//0敌对僵尸 1站起的人质 2撞击鼠
	public int zombieID;

	//zombie idle clip
	public AudioClip appearSound;
	public AudioClip deathSound;

	Animation zombieAnim;
	public bool isDead = false;
	

	public GameObject headshotted;

	//死亡撞击用
	public GameObject particles;
	[HideInInspector]
	private GameObject playerObject;

	public bool isBianfu = false;		//是变幅僵尸
	
	private bool isRotating = false;
	private float rotatingTime = 0f;
	/// <summary>
	/// Degrees per second about the x axis, applied in Update while isRotating is true.
	/// </summary>
	private Vector3 rotatingSpeed;


	//记录现在位置
	public Transform beforeTrans;

	//触电爆炸用
	public GameObject thunderbolt;
	//精准标记用
	public GameObject arrowbase;

	//playanimation of idle
	void playIdle(){
		zombieAnim.CrossFade("idle");
	}

	// Use this for initialization
	void Start () {

		isDead=false;	//所有产生的僵尸初始化为活的
		//play appear sound
		if (appearSound) {
			audio.clip = appearSound;
			audio.volume = 0.5f;
			audio.Play();
		}

		zombieAnim = gameObject.GetComponentInChildren<Animation>();
		// A turning zombie (isFanqi) rotates back, others move back; both happen at stay+move
		// time.
		if(beforeTrans.GetComponent<zombieinfo>().isFanqi)
		{
			Invoke("zombieRotateback",beforeTrans.GetComponent<zombieinfo>().zombieStayTime+beforeTrans.GetComponent<zombieinfo>().zombieMoveTime);
		}
		else
		{
			Invoke("zombieMoveback",beforeTrans.GetComponent<zombieinfo>().zombieStayTime+beforeTrans.GetComponent<zombieinfo>().zombieMoveTime);
		}
		if( ! playerObject){
			playerObject=GameObject.FindWithTag("Player");	
		}
		
	//以一定的频率生成僵尸 调用僵尸移动函数和僵尸销毁函数
		float destroyTime=beforeTrans.GetComponent<zombieinfo>().zombieMoveTime*2+beforeTrans.GetComponent<zombieinfo>().zombieStayTime;
		// Example: move 2 and stay 3 give 7 s, but a nofire non-bianfu zombie lasts only 2 s.
		if(myStye==Zombiestye.nofire&&!isBianfu)		//如果标准僵尸(即不会射击的僵尸)，则生存时间=移动时间
		{
			destroyTime = beforeTrans.GetComponent<zombieinfo>().zombieMoveTime;
		}
		Invoke( "destroySelfZombie",destroyTime);
		
		
	}

	void destroySelfZombie()
	{
		Destroy(gameObject);
	}




	void zombieMoveback()		//僵尸移动
	{
		// These zombies never move back; they are destroyed at move time anyway.
		if(myStye==Zombiestye.nofire && !isBianfu)		//如果是射击，则僵尸不向后移动
			return ;
		if(beforeTrans!=null && !gameObject.GetComponent<ZombieDamageReceiver>().isDead)
		{
			Transform temp = beforeTrans;
			// The destination is the child of beforeTrans that shares its name.
			Vector3 beforeposition = temp.FindChild(temp.name).position;

			Vector3 destination = new Vector3(beforeposition.x,beforeposition.y,beforeposition.z);
			zombieMoveTo(destination,beforeTrans.GetComponent<zombieinfo>().zombieMoveTime);
		}
	}

	//zombie move to a destination with moveTime
	public void zombieMoveTo(Vector3 destination,float moveTime)
	{
		// Constant velocity over moveTime; for example, a distance of (0,0,-4) over 2 s gives
		// (0,0,-2). moveTime must be above zero.
		Vector3 moveDistance=(destination-transform.position);
		
		if(rigidbody!=null)		//因为射击僵尸和弹出僵尸均没有刚体，所以这里要判断一下
		rigidbody.velocity = new Vector3(moveDistance.x/moveTime, moveDistance.y/moveTime, moveDistance.z/moveTime);
			
		
		//time to stop the zombie
		Invoke("zombieStop", moveTime);
	}

	
	//zombie stop
	public void zombieStop()
	{
		if(rigidbody!=null)
		{
			rigidbody.velocity = new Vector3(0,0,0);
			isRotating = false;
		}
	}

	//僵尸转身
	public void zombieRotateTo(Vector3 destinationRotation,float rotateTime)
	{
		isRotating = true;		//转身标记
		rotatingTime = rotateTime;
		// The parameters are not used; the speed always gives a 90 degree turn over the zombieinfo
		// move time, for example 180 degrees per second for 0.5 s.
		rotatingSpeed = new Vector3(90/beforeTrans.GetComponent<zombieinfo>().zombieMoveTime,0,0);
	}
	
	//僵尸转回
	private void zombieRotateback()
	{
		// isRotating is not set here, so the turn back only runs while the flag from
		// zombieRotateTo is still set.
		rotatingTime = beforeTrans.GetComponent<zombieinfo>().zombieMoveTime;
		rotatingSpeed = new Vector3(-90/beforeTrans.GetComponent<zombieinfo>().zombieMoveTime,0,0);
	}
	
	void Update()		//僵尸规则性变化交给Update函数
	{
		if(rotatingTime>0)		//检查转身与否
		{
			rotatingTime -= Time.deltaTime;
			if(isRotating)
			{
				transform.Rotate(rotatingSpeed*Time.deltaTime);
			}
		}

	}
	//击打判定
	void ApplyDamage(object[] Arr){
		if (! isActive ||isDead||hitPoints<=0)
			return;

		// Arr[0] must be a boxed int, or the cast throws; Arr[2] is the hit point or null.
		int damage = (int)Arr[0];
		
		hitPoints -= damage;
		if (hitPoints <= 0.0f) {
			isDead = true;
			if(Arr[2]!=null)
			{
				SetDead(false,(Vector3)Arr[2]);
			}
			else SetDead(false);

		}
	}
	
	//爆头判定
	void HeadShotDead(Vector3 hitp){		
		if (!isActive ) 	//爆头杀死
			return;
		if (!isDead) {
			GameObject child = NGUITools.AddChild(GameObject.Find("UI Root (2D)/Anchor/PanelGun"), headshotted);
			Vector3 temp = player.GetComponentInChildren<Camera>().WorldToScreenPoint(hitp);
			// Converts to an 800x480 frame centred on the screen; for example, (1200,720) on a
			// 1600x960 screen becomes (200,120).
			temp = new Vector3((temp.x - Screen.width/2) * 800 / Screen.width, (temp.y - Screen.height / 2) * 480 / Screen.height,0);
			child.transform.localPosition = temp;
			playerstate.headshot += 1;
			// Kills outright whatever hitPoints remain; the isDead check above keeps a second
			// headshot from counting.
			SetDead(true,hitp);
			
		}


	}
	
	//死亡判定
	private void SetDead(bool isHeadDead){
		zombieStop();
		Destroy(rigidbody);
		isDead=true;
		playerstate.killedTotal ++;
		// IDs 0, 1 and 2 add an enemy, a hostage and a mouse; other IDs only count toward
		// killedTotal.
		switch(zombieID)
		{
		case 0:
			playerstate.self.AddEnemy(isHeadDead);
			break;
		case 1:
			playerstate.self.AddHostage(isHeadDead);
			break;
		case 2:
			playerstate.self.AddMouse();
			break;
		default:
			break;
		}
		//播放音效
		Detonate(isHeadDead);

	}
	
	private void SetDead(bool isHeadDead, Vector3 hitp){		
		zombieStop();
		Destroy(rigidbody);
		isDead=true;
		playerstate.killedTotal ++;
		switch(zombieID)
		{
		case 0:
			playerstate.self.AddEnemy(isHeadDead);
			break;
		case 1:
			playerstate.self.AddHostage(isHeadDead);
			break;
		case 2:
			playerstate.self.AddMouse();
			break;
		default:
			break;
		}
		//双倍分数时的指示标记
		if(playerstate.doubleScore>0)
		{
			// Spawns the double-score marker at the hit point, facing the player.
			GameObject doubleArrow = (GameObject)Instantiate(arrowbase,hitp ,Random.rotation);
			doubleArrow.transform.LookAt(player);
		}

		//播放音效+销毁僵尸
		Detonate(isHeadDead);
	}

	private void Detonate(bool isHead){
		if (deathSound) {
			audio.clip = deathSound;
			audio.volume = 1f;
			audio.Play();
		}

		if (gameObject.GetComponent<CharacterController>()) {
			gameObject.GetComponent<CharacterController>().enabled=false;
		}
		zombieAnim.Stop();
		if (playerstate.doubleScore > 0) {
			// Under double score, DestroyObject runs 0.2 s later instead of at once.
			Invoke ("DestroyObject", 0.2f); 
		
		} else {
			DestroyObject();
		}
	}

	void DestroyObject()
	{
		if(playerstate.canAlwaysFire>0)
		{
			Instantiate(thunderbolt,transform.position,transform.rotation);
		}
		//僵尸类型为射击僵尸
		if(myStye==Zombiestye.nofire)
		{
			// A nofire zombie deals 1 damage to the player when it is destroyed this way.
			object[] arr = new object[3]{1, true,player.position};
			player.GetComponentInChildren<PlayerHealth>().ApplyDamage(arr); 
		}
		transform.FindChild("suipian").gameObject.SetActive(true);
		transform.FindChild("guaiwu").gameObject.SetActive(false);

		// Replaces the earlier scheduled destruction, so the fragment child stays visible for 2 s.
		CancelInvoke("destroySelfZombie");
		Invoke( "destroySelfZombie",2);
	}

}
