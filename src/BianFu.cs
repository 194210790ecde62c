/*
 * Shows bianfuPS and plays bianfuSound once the zombie's move time has passed, then hides the
 * effect after the stay time as well.
 */
using UnityEngine;

public class BianFu : MonoBehaviour {
	
    public GameObject bianfuPS;		//粒子特效
    public AudioClip bianfuSound;	//音效
	void Start () {
		 // Both times come from the zombieinfo on the sibling ZombieDamageReceiver's beforeTrans,
		 // so that must be assigned before Start.
		 float moveTime = (transform.GetComponent<ZombieDamageReceiver>().beforeTrans.GetComponent<zombieinfo>().zombieMoveTime);
		 float stayTime = (transform.GetComponent<ZombieDamageReceiver>().beforeTrans.GetComponent<zombieinfo>().zombieStayTime);
		//启动变幅
		Invoke("BianfuSkill", moveTime);
		
		//关闭变幅
		Invoke("BianfuRun", moveTime + stayTime);
	}
	
	//变幅生效
	private void BianfuSkill() {
		bianfuPS.SetActive(true);
		audio.PlayOneShot(bianfuSound,1f);
	}
	
	//变幅失效
	private void BianfuRun() {
		bianfuPS.SetActive(false);
	}
	
}
