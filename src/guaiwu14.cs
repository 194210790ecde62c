/*
 * Plays a throwing attack. Once the attack clip finishes, play_3 hides both thrown objects and
 * their bone and returns to idle, and they stay hidden afterwards.
 */
using UnityEngine;

public class guaiwu14 : MonoBehaviour {
	public GameObject throwthing_1;
	public GameObject throwthing_2;
	
	public GameObject throwBone;
	
	// Use this for initialization
	void Start () {
		play_1();
	}
	
	public void play_1(){
		animation.Play("idle");		
	}
	public void play_2(){
		animation.Play("attack1");
		
		Invoke("play_3",animation["attack1"].length);
			
	}
	
	
public void play_3(){
		throwthing_1.SetActive(false);
		throwthing_2.SetActive(false);
	
		throwBone.SetActive(false);
	
		animation.Play("idle");	
	}
}
