/*
 * Decides at spawn whether a zombie throws knives and when. If so, throwoneknife plays the throw
 * sound and starts the attack animation by message. Halfway through that clip, getknife spawns one
 * knife for onefire, or two for doublefire when knifepoint_1 is set, each aimed at the player.
 * Both steps do nothing once the zombie is dead.
 */
using UnityEngine;

public class throwknife : MonoBehaviour {

	public Transform knifepoint;
	public Transform knifepoint_1;
	public Rigidbody knife;
	private Vector3 direction1;
	public Transform player;		//玩家

	public AudioClip throwSound;	//扔飞刀声
	private Vector3 rantarget ;
	private Animation zombieAnim;
	private GameObject guaiwu;		//僵尸整体
	// Use this for initialization
	void Start () {
		// The chance is out of 1000; for example, a value of 20 gives 200, a 20% chance.
		float knifePublishProbability = playerstate.zombieThrowProbability * 10;		//僵尸扔飞刀触发概率
		if(Random.Range(0,1000)<knifePublishProbability)	//随机扔飞刀
		{

			Transform temp = transform.GetComponent<ZombieDamageReceiver>().beforeTrans;
			// Picks a time in 0.1 s steps from the move time to one second before move+stay; for
			// example, move 1 and stay 3 give 1.0 to 2.9 s.
			float randomPublishTime = 0.1f * Random.Range((int)(temp.GetComponent<zombieinfo>().zombieMoveTime*10),(int)((temp.GetComponent<zombieinfo>().zombieMoveTime+temp.GetComponent<zombieinfo>().zombieStayTime -1)*10));
			Invoke("throwoneknife",randomPublishTime);
		}
		guaiwu = transform.FindChild("guaiwu").gameObject;
		zombieAnim = guaiwu.GetComponent<Animation>();

	}
	// Update is called once per frame
	void Update () {
	}


	void throwoneknife()		//扔飞刀函数
	{
		if(this.transform.GetComponent<ZombieDamageReceiver>().isDead == false)
		{
			if(throwSound!=null)
			{
				audio.PlayOneShot(throwSound);
			}
			
			if(transform.GetComponent<ZombieDamageReceiver>().myStye == Zombiestye.onefire)		//扔单手飞刀的僵尸
			{
				guaiwu.SendMessage("play_2",SendMessageOptions.DontRequireReceiver);
				// The knife is released halfway through the attack clip.
				Invoke("getknife",zombieAnim["attack1"].length*0.5f);
			}
			
			else if(transform.GetComponent<ZombieDamageReceiver>().myStye == Zombiestye.doublefire)		//扔双手飞刀的僵尸
			{
				guaiwu.SendMessage("play_3",SendMessageOptions.DontRequireReceiver);
				Invoke("getknife",zombieAnim["attack2"].length*0.5f);
			}
		}
	}


	void getknife() 			//收刀函数
	{
		if(this.transform.GetComponent<ZombieDamageReceiver>().isDead == false)
		{
			if(transform.GetComponent<ZombieDamageReceiver>().myStye==Zombiestye.onefire || transform.GetComponent<ZombieDamageReceiver>().myStye==Zombiestye.doublefire)	{
				rantarget = player.position;
				direction1 = rantarget - knifepoint.position;

				Quaternion rotation1 = Quaternion.LookRotation(direction1);
				Rigidbody knife_clone = (Rigidbody) Instantiate(knife, knifepoint.position, rotation1);
				// The clone is activated explicitly, so an inactive template still gives a live
				// knife.
				knife_clone.gameObject.SetActive(true);
				// Parenting to the zombie's parent keeps the knife alive when the zombie is
				// destroyed.
				knife_clone.transform.parent = transform.parent;
			}

			// The second knife comes from knifepoint_1, in addition to the first one above.
			if(transform.GetComponent<ZombieDamageReceiver>().myStye==Zombiestye.doublefire&&knifepoint_1!=null ) {
				rantarget = player.position;
				direction1 = rantarget - knifepoint_1.position;
				
				Quaternion rotation1 = Quaternion.LookRotation(direction1);
				Rigidbody knife_clone = (Rigidbody) Instantiate(knife, knifepoint_1.position, rotation1);
				knife_clone.gameObject.SetActive(true);
				knife_clone.transform.parent = transform.parent;
			}
		}
	}


}
